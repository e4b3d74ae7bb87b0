/*
 * Login body with device, user and key strings plus a nested Location object, which serializes as
 * a JSON object under location.
 */
using System.Runtime.Serialization;

namespace BioScan.Jsons
{
    [DataContract()]
    internal class LoginRequest
    {
        [DataMember(Name = "device")]
        public string device { get; set; }

        [DataMember(Name = "user")]
        public string user { get; set; }

        [DataMember(Name = "key")]
        public string key { get; set; }

        [DataMember(Name = "location")]
        public Location location { get; set; }
    }
}
