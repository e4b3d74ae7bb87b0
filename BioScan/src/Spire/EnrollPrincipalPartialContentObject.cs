/*
 * Same JSON keys as EnrollPrincipalFullContentObject, but memberData is a MemberPartialObject.
 * That type has the registration and biographics fields and nothing else.
 */
using System.Runtime.Serialization;

namespace BioScan.Spire
{
    [DataContract]  
    public class EnrollPrincipalPartialContentObject  
    {  
       [DataMember(Name = "transactionId")] 
       public string transactionId { get; set; }

       [DataMember(Name = "complete")] 
       public bool complete { get; set; }

       [DataMember(Name = "principalMemberId")] 
       public string principalMemberId { get; set; }

       [DataMember(Name = "includefp")] 
       public bool includefp { get; set; }

       [DataMember(Name = "forupdate")] 
       public bool forupdate { get; set; }

       /// <summary>
       /// PolicyObject is shared with the full variant, so a change to its keys affects both.
       /// </summary>
       [DataMember(Name = "policy")] 
       public PolicyObject policy { get; set; }

       [DataMember(Name = "memberData")] 
       public MemberPartialObject memberData { get; set; }
    }
}
