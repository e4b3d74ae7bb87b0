/*
 * Carries the JSON shape of one message envelope: transaction, session, sequence, content and type
 * fields. Each property reads from and writes to the key named in its DataMember. The content key
 * holds a nested EnrollDependantContentObject.
 */
using System.Runtime.Serialization;

namespace BioScan.Spire
{
    [DataContract]  
    public class EnrollDependantObject  
    {  
       [DataMember(Name = "transactionId")] 
       public string transactionId { get; set; }

       [DataMember(Name = "sessionId")] 
       public string sessionId { get; set; }

       /// <summary>
       /// Declared int, so JSON without a sequence key reads back as 0.
       /// </summary>
       [DataMember(Name = "sequence")] 
       public int sequence { get; set; }

       [DataMember(Name = "content")] 
       public EnrollDependantContentObject content { get; set; }

       [DataMember(Name = "internalContent")] 
       public string internalContent { get; set; }

       [DataMember(Name = "contentType")] 
       public string contentType { get; set; }

       [DataMember(Name = "internalType")] 
       public string internalType { get; set; }



    }
}
