using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using BioScan.Models;

namespace BioScan.Util.AppSocket
{
    /// <summary>
    /// A command on the socket: what is done (action) to what (target). ToString gives it as JSON,
    /// with the enums written as numbers like every other contract here.
    /// </summary>
    [DataContract]
    class Command
    {
        [DataMember(Name = "action")]
        public Enums.SocketAction action { get; set; }

        [DataMember(Name = "target")]
        public Enums.SocketTarget target { get; set; }

        public override string ToString()
        {
            MemoryStream ms = new MemoryStream();
            new DataContractJsonSerializer(typeof(Command)).WriteObject(ms, this);
            ms.Position = 0;
            StreamReader sr = new StreamReader(ms);
            string result = sr.ReadToEnd();
            ms.Close(); sr.Close();
            return result;
        }
    }
}
