/*
 * Declares a member's personal details as a data contract. Each DataMember Name, not the property
 * name, becomes the JSON key. Keys come out in ordinal order: addressDetail, addressLoctation,
 * addressPostcode, addressType, citizenshipID, dateOfBirth, and so on.
 */
using System.Runtime.Serialization;

namespace BioScan.Spire
{
    /// <summary>
    /// Personal details of a member, shared by every enrolment request.
    /// </summary>
    [DataContract]
    public class BiographicsObject
    {
       [DataMember(Name = "surname")]
       public string surname { get; set; }

       [DataMember(Name = "firstnames")]
       public string firstnames { get; set; }

       [DataMember(Name = "otherNames1")]
       public string otherNames1 { get; set; }

       /// <summary>
       /// Held as a string, so it is sent exactly as set, not in the \/Date(...)\/ form the
       /// serializer gives a DateTime.
       /// </summary>
       [DataMember(Name = "dateOfBirth")]
       public string dateOfBirth { get; set; }

       [DataMember(Name = "registeredPublicPersonId")]
       public string registeredPublicPersonId { get; set; }

       [DataMember(Name = "legacyId")]
       public string legacyId { get; set; }

       [DataMember(Name = "secondaryPublicId")]
       public string secondaryPublicId { get; set; }

       [DataMember(Name = "gender")]
       public string gender { get; set; }

       [DataMember(Name = "addressType")]
       public string addressType { get; set; }

       /// <summary>
       /// The key is fixed by Name as spelled. Renaming the property keeps the key; editing Name
       /// changes what is sent.
       /// </summary>
       [DataMember(Name = "addressLoctation")]
       public string addressLoctation { get; set; }

       [DataMember(Name = "addressPostcode")]
       public string addressPostcode { get; set; }

       [DataMember(Name = "addressDetail")]
       public string addressDetail { get; set; }

       [DataMember(Name = "citizenshipID")]
       public string citizenshipID { get; set; }

       [DataMember(Name = "passportID")]
       public string passportID { get; set; }

       [DataMember(Name = "mobileNo")]
       public string mobileNo { get; set; }

       /// <summary>
       /// Written as a nested object through its own contract, or as null when unset.
       /// </summary>
       [DataMember(Name = "preferredFacility")]
       public PreferredFacilityObject preferredFacility { get; set; }

       /// <summary>
       /// The bools and dependentHierarchy are always written, as false and 0 when never set.
       /// </summary>
       [DataMember(Name = "incomplete")]
       public bool incomplete { get; set; }

       [DataMember(Name = "pending")]
       public bool pending { get; set; }

       [DataMember(Name = "valid")]
       public bool valid { get; set; }

       [DataMember(Name = "dependentHierarchy")]
       public int dependentHierarchy { get; set; }

       [DataMember(Name = "dependent")]
       public bool dependent { get; set; }

       [DataMember(Name = "principal")]
       public bool principal { get; set; }

       [DataMember(Name = "spouse")]
       public bool spouse { get; set; }
    }
}
