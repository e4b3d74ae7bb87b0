/*
 * Carries three strings, token, device and user, that are serialized under the keys token, device
 * and user.
 */
using System.Runtime.Serialization;

namespace BioScan.Jsons
{
    [DataContract()]
    internal class AuthHeader
    {
        [DataMember(Name = "token")]
        public string token { get; set; }

        [DataMember(Name = "device")]
        public string device { get; set; }

        [DataMember(Name = "user")]
        public string user { get; set; }
    }
}
