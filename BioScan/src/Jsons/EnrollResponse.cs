/*
 * Holds a success flag plus a quality integer and four per-side count integers.
 */
using System.Runtime.Serialization;

namespace BioScan.Jsons
{
    [DataContract()]
    internal class EnrollResponse
    {
        [DataMember(Name = "success")]
        public bool success { get; set; }

        /// <summary>
        /// Each integer must arrive as a JSON number that fits in an int; an absent key stays 0, so
        /// 0 cannot be told apart from missing.
        /// </summary>
        [DataMember(Name = "quality")]
        public int quality { get; set; }

        [DataMember(Name = "leftenrollcount")]
        public int leftenrollcount { get; set; }

        [DataMember(Name = "rightenrollcount")]
        public int rightenrollcount { get; set; }

        [DataMember(Name = "leftskipcount")]
        public int leftskipcount { get; set; }

        [DataMember(Name = "rightskipcount")]
        public int rightskipcount { get; set; }
    }
}
