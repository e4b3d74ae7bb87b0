using System.Runtime.Serialization;

namespace BioScan.Jsons
{
    /// <summary>
    /// Identify result; taldario and bioid are only meaningful when found is true.
    /// </summary>
    [DataContract()]
    internal class IdentifyResponse
    {
        [DataMember(Name = "found")]
        public bool found { get; set; }

        [DataMember(Name = "taldario")]
        public string taldario { get; set; }

        [DataMember(Name = "bioid")]
        public string bioid { get; set; }
    }
}
