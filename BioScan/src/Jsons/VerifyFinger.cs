/*
 * Data contract pairing a type string with a value string, written as JSON keys "type" and
 * "value".
 */
using System.Runtime.Serialization;
using System.Web;

namespace BioScan.Jsons
{
    [DataContract]
    class VerifyFinger
    {
        [DataMember(Name = "type")]
        public string type { get; set; }
        [DataMember(Name = "value")]
        public string value { get; set; }
    }
}
