/*
 * Enrollment body that combines a person, photo and sign strings, and ten Fingerprint members
 * keyed lt, li, lm, lr, lp, rt, ri, rm, rr and rp.
 */
using System.Runtime.Serialization;

namespace BioScan.Jsons
{
    [DataContract()]
    internal class NetEnroll
    {
        /// <summary>
        /// person uses the Person type, not MainPerson as in EnrollPayload, so the two payloads
        /// nest different types under the same key.
        /// </summary>
        [DataMember(Name = "person")]
        public Person person { get; set; }

        [DataMember(Name = "photo")]
        public string photo { get; set; }

        [DataMember(Name = "sign")]
        public string sign { get; set; }

        /// <summary>
        /// Each Fingerprint member serializes as a nested object; one left unset stays null.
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
