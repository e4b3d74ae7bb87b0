/*
 * Full member record used as EnrollPrincipalFullContentObject.memberData: registration details,
 * nested biographics, a facial image, fingerprints, and signature and supporting-document strings.
 * Its first seven keys repeat those of MemberPartialObject, so a key renamed in one class is not
 * renamed in the other.
 */
using System.Runtime.Serialization;

namespace BioScan.Spire
{
    [DataContract]  
    public class MemberFullObject  
    {  
       [DataMember(Name = "transactionId")] 
       public string transactionId { get; set; }

       /// <summary>
       /// Kept as a string, so whatever text the JSON holds passes through with no date parsing or
       /// checking.
       /// </summary>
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

       [DataMember(Name = "biographics")] 
       public BiographicsObject biographics { get; set; }

       [DataMember(Name = "facial")] 
       public FacialObject facial { get; set; }

       [DataMember(Name = "fingerprints")] 
       public ExplicitFingersObject fingerprints { get; set; }
    
       [DataMember(Name = "signature")] 
       public string signature { get; set; }

       [DataMember(Name = "supportDocumentation")] 
       public string supportDocumentation { get; set; }
    }
}
