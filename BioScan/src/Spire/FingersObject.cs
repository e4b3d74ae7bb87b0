using System.Runtime.Serialization;

namespace BioScan.Spire
{
    /// <summary>
    /// The probe images of a verify or identify request.
    /// </summary>
    [DataContract]
    public class FingersObject
    {
       [DataMember(Name = "image")]
       public FingerprintObject[] image { get; set; }
    }
}
