/*
 * Holds a user's profile and session fields: name strings, hospital and branch details, two
 * DateTime expiry values and an accesstoken string.
 */
using System;
using System.Runtime.Serialization;

namespace BioScan.Jsons
{
    [DataContract()]
    internal class UserDetails
    {
        [DataMember(Name = "uid")]
        public int uid { get; set; }

        [DataMember(Name = "username")]
        public string username { get; set; }

        [DataMember(Name = "name")]
        public string name { get; set; }

        [DataMember(Name = "hospital")]
        public string hospital { get; set; }

        [DataMember(Name = "hospitalid")]
        public string hospitalid { get; set; }

        [DataMember(Name = "hospitalcode")]
        public string hospitalcode { get; set; }

        [DataMember(Name = "hospinitials")]
        public string hospinitials { get; set; }

        [DataMember(Name = "zoneid")]
        public string zoneid { get; set; }

        [DataMember(Name = "branch")]
        public string branch { get; set; }

        /// <summary>
        /// branchid and branchcode are ints here, while MainPerson carries branchcode as a string,
        /// so values must be converted when copied between them.
        /// </summary>
        [DataMember(Name = "branchid")]
        public int branchid { get; set; }

        [DataMember(Name = "branchcode")]
        public int branchcode { get; set; }

        [DataMember(Name = "location")]
        public string location { get; set; }

        [DataMember(Name = "pfnumber")]
        public string pfnumber { get; set; }

        /// <summary>
        /// expiry and tokenexpiry are DateTime, so the incoming text must be in a date format the
        /// serializer accepts or deserialization fails; a missing key leaves DateTime.MinValue.
        /// </summary>
        [DataMember(Name = "expiry")]
        public DateTime expiry { get; set; }

        [DataMember(Name = "tokenexpiry")]
        public DateTime tokenexpiry { get; set; }

        [DataMember(Name = "accesstoken")]
        public string accesstoken { get; set; }
    }
}
