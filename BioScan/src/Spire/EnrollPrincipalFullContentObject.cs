/*
 * Principal-enrollment content whose memberData is a MemberFullObject, which carries facial,
 * fingerprint, signature and document fields. It has the same keys as
 * EnrollPrincipalPartialContentObject, and only memberData's type differs.
 */
using System.Runtime.Serialization;

namespace BioScan.Spire
{
    [DataContract]  
    public class EnrollPrincipalFullContentObject  
    {  
       [DataMember(Name = "transactionId")] 
       public string transactionId { get; set; }

       /// <summary>
       /// Bools read as false when their key is absent, so {"complete":true} gives includefp and
       /// forupdate false.
       /// </summary>
       [DataMember(Name = "complete")] 
       public bool complete { get; set; }

       [DataMember(Name = "principalMemberId")] 
       public string principalMemberId { get; set; }

       [DataMember(Name = "includefp")] 
       public bool includefp { get; set; }

       [DataMember(Name = "forupdate")] 
       public bool forupdate { get; set; }

       [DataMember(Name = "policy")] 
       public PolicyObject policy { get; set; }

       [DataMember(Name = "memberData")] 
       public MemberFullObject memberData { get; set; }
    }
}
