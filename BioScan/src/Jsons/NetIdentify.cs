/*
 * Pairs an fp string with an integer index; an absent index deserializes as 0.
 */
using System.Runtime.Serialization;

namespace BioScan.Jsons
{
    [DataContract()]
    internal class NetIdentify
    {
        [DataMember(Name = "fp")]
        public string fp { get; set; }

        [DataMember(Name = "index")]
        public int index { get; set; }
    }
}
