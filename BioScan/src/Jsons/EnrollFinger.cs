/*
 * Pairs a finger string with a skip flag and a skipreason string; an absent skip key deserializes
 * as false.
 */
using System.Runtime.Serialization;

namespace BioScan.Jsons
{
    [DataContract()]
    internal class EnrollFinger
    {
        [DataMember(Name = "finger")]
        public string finger { get; set; }

        [DataMember(Name = "skip")]
        public bool skip { get; set; }

        [DataMember(Name = "skipreason")]
        public string skipreason { get; set; }
    }
}
