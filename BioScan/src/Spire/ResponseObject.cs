using System.Runtime.Serialization;

namespace BioScan.Spire
{
    /// <summary>
    /// Answer from the member registry; content says SUCCESS or why not, and sessionId carries the session that open hands out.
    /// </summary>
    [DataContract]
    public class ResponseObject
    {
       [DataMember(Name = "sessionId")]
       public string sessionId { get; set; }

       [DataMember(Name = "content")]
       public string content { get; set; }

       [DataMember(Name = "contentType")]
       public string contentType { get; set; }
    }
}
