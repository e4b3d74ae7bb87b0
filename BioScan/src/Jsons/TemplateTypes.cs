/*
 * Maps an integer id to a template string and a shortname string, with the same shape as
 * FingerTypes.
 */
using System.Runtime.Serialization;

namespace BioScan.Jsons
{
    [DataContract()]
    internal class TemplateTypes
    {
        [DataMember(Name = "id")]
        public int id { get; set; }

        [DataMember(Name = "template")]
        public string template { get; set; }

        [DataMember(Name = "shortname")]
        public string shortname { get; set; }
    }
}
