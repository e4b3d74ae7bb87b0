/*
 * Bundles a nested MainPerson object with photo and sign strings; person serializes as a JSON
 * object under the person key.
 */
using System.Runtime.Serialization;

namespace BioScan.Jsons
{
    [DataContract()]
    internal class EnrollPayload
    {
        [DataMember(Name = "person")]
        public MainPerson person { get; set; }

        [DataMember(Name = "photo")]
        public string photo { get; set; }

        [DataMember(Name = "sign")]
        public string sign { get; set; }
    }
}
