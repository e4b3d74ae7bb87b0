/*
 * Holds one finger capture: integer templateid and fingerid, two string payloads fpiso and fpwsq
 * with separate size integers, a quality score, and a skip flag with its reason string.
 */
using System.Runtime.Serialization;

namespace BioScan.Jsons
{
    [DataContract()]
    internal class Fingerprint
    {
        [DataMember(Name = "templateid")]
        public int templateid { get; set; }

        [DataMember(Name = "fingerid")]
        public int fingerid { get; set; }

        [DataMember(Name = "fpiso")]
        public string fpiso { get; set; }

        [DataMember(Name = "fpwsq")]
        public string fpwsq { get; set; }

        [DataMember(Name = "fpquality")]
        public int fpquality { get; set; }

        /// <summary>
        /// fpisosize and fpwsqsize are set independently; nothing here checks them against fpiso or
        /// fpwsq.
        /// </summary>
        [DataMember(Name = "fpisosize")]
        public int fpisosize { get; set; }

        [DataMember(Name = "fpwsqsize")]
        public int fpwsqsize { get; set; }

        [DataMember(Name = "skip")]
        public bool skip { get; set; }

        [DataMember(Name = "skipreason")]
        public string skipreason { get; set; }
    }
}
