using System.Runtime.Serialization;

namespace BioScan.Spire
{
    /// <summary>
    /// One probe image for verification or identification.
    /// </summary>
    [DataContract]
    public class FingerprintObject
    {
       [DataMember(Name = "format")]
       public string format { get; set; }

       [DataMember(Name = "nistindex")]
       public int nistindex { get; set; }

       [DataMember(Name = "imagedata")]
       public string imagedata { get; set; }
    }
}
