/*
 * Reads three booleans from a response, success, left and right; any missing key leaves its flag
 * false.
 */
using System.Runtime.Serialization;

namespace BioScan.Jsons
{
    [DataContract()]
    internal class EnrollHandResponse
    {
        [DataMember(Name = "success")]
        public bool success { get; set; }

        [DataMember(Name = "left")]
        public bool left { get; set; }

        [DataMember(Name = "right")]
        public bool right { get; set; }
    }
}
