/*
 * Holds one verify request as a data contract. Each DataMember Name fixes its JSON key, so
 * renaming a property leaves the wire format unchanged. The tests put a memberId and finger images
 * under content and round-trip the object through SpireStringifier.verifyString and
 * SpireObjectifier.verifyObject.
 */
using System.Runtime.Serialization;

namespace BioScan.Spire
{
    /// <summary>
    /// Request envelope for verifying one member.
    /// </summary>
    [DataContract]
    public class VerifyObject
    {
       [DataMember(Name = "transactionId")]
       public string transactionId { get; set; }

       [DataMember(Name = "sessionId")]
       public string sessionId { get; set; }

       [DataMember(Name = "sequence")]
       public int sequence { get; set; }

       [DataMember(Name = "content")]
       public VerifyBodyObject content { get; set; }

       [DataMember(Name = "contentType")]
       public string contentType { get; set; }

       [DataMember(Name = "internalContent")]
       public string internalContent { get; set; }

       [DataMember(Name = "internalType")]
       public string internalType { get; set; }
    }
}
