/*
 * Maps an integer id to a finger string and a shortname string, each under the matching lowercase
 * JSON key.
 */
using System.Runtime.Serialization;

namespace BioScan.Jsons
{
    [DataContract()]
    internal class FingerTypes
    {
        [DataMember(Name = "id")]
        public int id { get; set; }

        [DataMember(Name = "finger")]
        public string finger { get; set; }

        [DataMember(Name = "shortname")]
        public string shortname { get; set; }
    }
}
