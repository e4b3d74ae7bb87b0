using System.Runtime.Serialization;

namespace BioScan.Spire
{
    /// <summary>
    /// Verify or identify content; memberId "?" asks the registry to search every member.
    /// </summary>
    [DataContract]
    public class VerifyBodyObject
    {
       [DataMember(Name = "images")]
       public FingersObject images { get; set; }

       [DataMember(Name = "internalContent")]
       public string internalContent { get; set; }

       [DataMember(Name = "internalType")]
       public string internalType { get; set; }

       [DataMember(Name = "memberId")]
       public string memberId { get; set; }

       [DataMember(Name = "contentType")]
       public string contentType { get; set; }
    }
}
