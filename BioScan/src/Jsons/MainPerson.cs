/*
 * Holds the person record that EnrollPayload nests under its person key. Almost every member is a
 * string, including dateofbirth and dateadded, so no date parsing happens here; only principal is
 * a bool, and photowidth and photolength are ints.
 */
using System.Runtime.Serialization;

namespace BioScan.Jsons
{
    [DataContract()]
    internal class MainPerson
    {
        [DataMember(Name = "bionumber")]
        public string bionumber { get; set; }

        /// <summary>
        /// principal is a plain bool, so a missing key reads as false rather than unknown.
        /// </summary>
        [DataMember(Name = "principal")]
        public bool principal { get; set; }

        /// <summary>
        /// principalnhif and dependantnhif are separate strings; nothing in this type links either
        /// one to the principal flag.
        /// </summary>
        [DataMember(Name = "principalnhif")]
        public string principalnhif { get; set; }

        [DataMember(Name = "dependantnhif")]
        public string dependantnhif { get; set; }

        [DataMember(Name = "dependanttype")]
        public string dependanttype { get; set; }

        [DataMember(Name = "enrolltype")]
        public string enrolltype { get; set; }

        [DataMember(Name = "nationalid")]
        public string nationalid { get; set; }

        [DataMember(Name = "phonenumber")]
        public string phonenumber { get; set; }

        /// <summary>
        /// dateofbirth is text in whatever format the sender wrote, and this type does not validate
        /// it.
        /// </summary>
        [DataMember(Name = "dateofbirth")]
        public string dateofbirth { get; set; }

        [DataMember(Name = "sex")]
        public string sex { get; set; }

        [DataMember(Name = "branchcode")]
        public string branchcode { get; set; }

        [DataMember(Name = "firstname")]
        public string firstname { get; set; }

        [DataMember(Name = "surname")]
        public string surname { get; set; }

        [DataMember(Name = "othername")]
        public string othername { get; set; }

        [DataMember(Name = "countycode")]
        public string countycode { get; set; }

        [DataMember(Name = "regcentercode")]
        public string regcentercode { get; set; }

        [DataMember(Name = "employercode")]
        public string employercode { get; set; }

        [DataMember(Name = "insurancetype")]
        public string insurancetype { get; set; }

        [DataMember(Name = "addedby")]
        public string addedby { get; set; }

        [DataMember(Name = "dateadded")]
        public string dateadded { get; set; }

        /// <summary>
        /// location here is a plain string, unlike LoginRequest, where location is a nested
        /// Location object.
        /// </summary>
        [DataMember(Name = "location")]
        public string location { get; set; }

        [DataMember(Name = "regcenter")]
        public string regcenter { get; set; }

        [DataMember(Name = "addedbyid")]
        public string addedbyid { get; set; }

        /// <summary>
        /// photo sits beside phototype, photowidth and photolength, and nothing here checks that
        /// the width and length integers match the photo string.
        /// </summary>
        [DataMember(Name = "photo")]
        public string photo { get; set; }

        [DataMember(Name = "phototype")]
        public string phototype { get; set; }

        [DataMember(Name = "photowidth")]
        public int photowidth { get; set; }

        [DataMember(Name = "photolength")]
        public int photolength { get; set; }

        [DataMember(Name = "hospitalcode")]
        public string hospitalcode { get; set; }

        [DataMember(Name = "hospital")]
        public string hospital { get; set; }
    }
}
