/*
 * Carries one channel message as four strings that a data-contract serializer reads and writes
 * under the keys cmd, args, data and dest.
 */
using System.Runtime.Serialization;

namespace BioScan.Jsons
{
    [DataContract]
    class ChannelComms
    {
        [DataMember(Name = "cmd")]
        public string cmd { get; set; }

        [DataMember(Name = "args")]
        public string args { get; set; }

        [DataMember(Name = "data")]
        public string data { get; set; }
        [DataMember(Name = "dest")]
        public string dest { get; set; }
    }
}
