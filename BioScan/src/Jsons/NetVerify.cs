/*
 * Carries the same fp and index members as NetIdentify plus type and value strings; an absent
 * index reads as 0.
 */
using System.Runtime.Serialization;

namespace BioScan.Jsons
{
    [DataContract()]
    internal class NetVerify
    {
        [DataMember(Name = "type")]
        public string type { get; set; }

        [DataMember(Name = "value")]
        public string value { get; set; }

        [DataMember(Name = "fp")]
        public string fp { get; set; }

        [DataMember(Name = "index")]
        public int index { get; set; }
    }
}
