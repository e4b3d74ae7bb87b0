/*
 * Reads expiry and token as strings; expiry stays text and is not parsed into a date here.
 */
using System.Runtime.Serialization;

namespace BioScan.Jsons
{
    [DataContract()]
    internal class LoginResponse
    {
        [DataMember(Name = "expiry")]
        public string expiry { get; set; }

        [DataMember(Name = "token")]
        public string token { get; set; }
    }
}
