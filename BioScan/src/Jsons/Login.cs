/*
 * Holds an apiuser string and a token string, keyed apiuser and token.
 */
using System.Runtime.Serialization;

namespace BioScan.Jsons
{
    [DataContract()]
    internal class Login
    {
        [DataMember(Name = "apiuser")]
        public string apiuser { get; set; }

        [DataMember(Name = "token")]
        public string token { get; set; }
    }
}
