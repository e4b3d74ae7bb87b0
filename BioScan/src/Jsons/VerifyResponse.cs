/*
 * Data contract for a verification result: the matched flag and the bionumber string, under keys
 * with the same names.
 */
using System.Runtime.Serialization;

namespace BioScan.Jsons
{
    [DataContract]
    class VerifyResponse
    {
        [DataMember(Name = "matched")]
        public bool matched { get; set; }
        [DataMember(Name = "bionumber")]
        public string bionumber { get; set; }
    }
}
