/*
 * Declares the dependant enrolment content. Its keys come out in ordinal order: complete,
 * forupdate, includefp, memberData, memberId, principalMemberId, transactionId.
 */
using System.Runtime.Serialization;

namespace BioScan.Spire
{
    /// <summary>
    /// Dependant enrolment; memberId names the dependant and principalMemberId the principal.
    /// </summary>
    [DataContract]
    public class EnrollDependantContentObject
    {
       [DataMember(Name = "transactionId")]
       public string transactionId { get; set; }

       /// <summary>
       /// complete, includefp and forupdate are always written, as false when never set.
       /// </summary>
       [DataMember(Name = "complete")]
       public bool complete { get; set; }

       [DataMember(Name = "principalMemberId")]
       public string principalMemberId { get; set; }

       [DataMember(Name = "memberId")]
       public string memberId { get; set; }

       [DataMember(Name = "includefp")]
       public bool includefp { get; set; }

       [DataMember(Name = "forupdate")]
       public bool forupdate { get; set; }

       /// <summary>
       /// Written nested through MemberFullObject's own contract; a null value is written as null.
       /// </summary>
       [DataMember(Name = "memberData")]
       public MemberFullObject memberData { get; set; }
    }
}
