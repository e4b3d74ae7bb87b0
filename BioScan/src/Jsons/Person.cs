/*
 * Declares the contract for a person record that Objectifier.personObject reads from JSON. Each
 * public property carries a DataMember Name equal to its JSON key, so renaming a property leaves
 * the wire format unchanged, but changing a Name does not.
 */
using System;
using System.Runtime.Serialization;

namespace BioScan.Jsons
{
    /// <summary>
    /// Only members marked with DataMember take part in reading or writing.
    /// </summary>
    [DataContract]
    class Person
    {

        /// <summary>
        /// No member sets IsRequired, so any key may be missing without an error, and a string
        /// member then stays null.
        /// </summary>
        [DataMember(Name = "bionumber")]
        public string bionumber { get; set; }

        [DataMember(Name = "principalnhif")]
        public string principalnhif { get; set; }

        [DataMember(Name = "dependantnhif")]
        public string dependantnhif { get; set; }

        [DataMember(Name = "nationalid")]

        public string nationalid { get; set; }

        [DataMember(Name = "branchcode")]
        public string branchcode { get; set; }

        [DataMember(Name = "regcentercode")]
        public string regcentercode { get; set; }

        [DataMember(Name = "deviceid")]
        public string deviceid { get; set; }

        [DataMember(Name = "devicemodel")]
        public string devicemodel { get; set; }

        [DataMember(Name = "devicename")]
        public string devicename { get; set; }

        [DataMember(Name = "devicemanufacturer")]
        public string devicemanufacturer { get; set; }

        [DataMember(Name = "deviceproduct")]
        public string deviceproduct { get; set; }

        /// <summary>
        /// A missing Boolean key leaves the value false, so absence and an explicit false read the
        /// same.
        /// </summary>
        [DataMember(Name = "principal")]
        public Boolean principal { get; set; }

        [DataMember(Name = "addedby")]
        public string addedby { get; set; }

        /// <summary>
        /// dateadded is held as a string, so the serializer does no date parsing and keeps whatever
        /// text was sent.
        /// </summary>
        [DataMember(Name = "dateadded")]
        public string dateadded { get; set; }

        [DataMember(Name = "location")]
        public string location { get; set; }

        [DataMember(Name = "desktop")]
        public Boolean desktop { get; set; }

        [DataMember(Name = "tablet")]
        public Boolean tablet { get; set; }

        [DataMember(Name = "branch")]
        public Boolean branch { get; set; }

        [DataMember(Name = "hospital")]
        public Boolean hospital { get; set; }



    }
}
