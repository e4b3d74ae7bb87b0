using System.Runtime.Serialization;

namespace BioScan.Spire
{
    /// <summary>
    /// The ten enrolled fingerprint images of a member.
    /// </summary>
    [DataContract]
    public class ExplicitFingersObject
    {
       [DataMember(Name = "explicitFingers")]
       public FingerprintsEnrollObject[] explicitFingers { get; set; }
    }
}
