/*
 * Data contract describing one scanner, holding its handle, id, type and company id under the
 * lowercase JSON keys named in each DataMember.
 */
using System.Runtime.Serialization;
using System.Web;

namespace BioScan.Jsons
{
    [DataContract]
    class SupremaScanner
    {

        [DataMember(Name = "scanhandle")]
        public long scanhandle { get; set; }
        [DataMember(Name = "scanid")]
        public string scanid { get; set; }
        [DataMember(Name = "scannertype")]
        public string scannertype { get; set; }

        [DataMember(Name = "companyid")]
        public string companyid { get; set; }  

    }
}
