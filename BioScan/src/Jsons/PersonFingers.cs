/*
 * Holds pid, uid and taldario strings alongside the same ten Fingerprint keys that NetEnroll uses,
 * lt through rp.
 */
using System.Runtime.Serialization;

namespace BioScan.Jsons
{
    [DataContract()]
    internal class PersonFingers
    {
        [DataMember(Name = "pid")]
        public string pid { get; set; }

        [DataMember(Name = "uid")]
        public string uid { get; set; }

        /// <summary>
        /// taldario is also returned by IdentifyResponse, where it is a string under the same key.
        /// </summary>
        [DataMember(Name = "taldario")]
        public string taldario { get; set; }

        /// <summary>
        /// Each Fingerprint member is nested; an unset one stays null, and a present one can still
        /// be marked skipped through its own skip flag.
        /// </summary>
        [DataMember(Name = "lt")]
        public Fingerprint lt { get; set; }

        [DataMember(Name = "li")]
        public Fingerprint li { get; set; }

        [DataMember(Name = "lm")]
        public Fingerprint lm { get; set; }

        [DataMember(Name = "lr")]
        public Fingerprint lr { get; set; }

        [DataMember(Name = "lp")]
        public Fingerprint lp { get; set; }

        [DataMember(Name = "rt")]
        public Fingerprint rt { get; set; }

        [DataMember(Name = "ri")]
        public Fingerprint ri { get; set; }

        [DataMember(Name = "rm")]
        public Fingerprint rm { get; set; }

        [DataMember(Name = "rr")]
        public Fingerprint rr { get; set; }

        [DataMember(Name = "rp")]
        public Fingerprint rp { get; set; }
    }
}
