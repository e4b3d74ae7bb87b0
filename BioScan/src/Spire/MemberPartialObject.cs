/*
 * Member record without facial, fingerprint, signature or document fields, used as
 * EnrollPrincipalPartialContentObject.memberData. Its registration keys are snake_case and must
 * match the JSON exactly, or the properties stay null.
 */
using System.Runtime.Serialization;

namespace BioScan.Spire
{
    [DataContract]  
    public class MemberPartialObject  
    {  
       [DataMember(Name = "transactionId")] 
       public string transactionId { get; set; }

       [DataMember(Name = "registration_date")] 
       public string registration_date { get; set; }

       [DataMember(Name = "registration_center")] 
       public string registration_center { get; set; }

       [DataMember(Name = "registration_officer_name")] 
       public string registration_officer_name { get; set; }

       [DataMember(Name = "registration_officer_id")] 
       public string registration_officer_id { get; set; }

       [DataMember(Name = "registration_station")] 
       public string registration_station { get; set; }

       /// <summary>
       /// Left null when the JSON has no biographics key.
       /// </summary>
       [DataMember(Name = "biographics")] 
       public BiographicsObject biographics { get; set; }
    }
}
