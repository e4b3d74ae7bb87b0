/*
 * Declares the client details nested as content in OpenConnectionObject, keyed by their DataMember
 * names.
 */
using System.Runtime.Serialization;

namespace BioScan.Spire
{
    /// <summary>
    /// Client details sent inside an open request.
    /// </summary>
    [DataContract]
    public class ConnectionObject
    {
       [DataMember(Name = "sessionIdProvided")]
       public string sessionIdProvided { get; set; }

       [DataMember(Name = "client")]
       public string client { get; set; }

       /// <summary>
       /// Unlike the envelopes' int sequence, this one is a string, so it is written quoted: "3"
       /// rather than 3.
       /// </summary>
       [DataMember(Name = "sequence")]
       public string sequence { get; set; }

       [DataMember(Name = "user")]
       public string user { get; set; }

       [DataMember(Name = "clientRegistrationId")]
       public string clientRegistrationId { get; set; }

       [DataMember(Name = "centerId")]
       public string centerId { get; set; }

       [DataMember(Name = "internalType")]
       public string internalType { get; set; }
    }
}
