using System.Runtime.Serialization;

namespace BioScan.Spire
{
    /// <summary>
    /// Request envelope for identifying a member from a probe image.
    /// </summary>
    [DataContract]
    public class IdentifyObject
    {
       [DataMember(Name = "transactionId")]
       public string transactionId { get; set; }

       [DataMember(Name = "sessionId")]
       public string sessionId { get; set; }

       [DataMember(Name = "sequence")]
       public int sequence { get; set; }

       [DataMember(Name = "content")]
       public VerifyBodyObject content { get; set; }
    }
}
