/*
 * Policy and employment details of a member, nested in both principal-enrollment content objects.
 * SpireObjectifier.policyObject can also read one on its own. Every value is a string except
 * preferredFacility, which is a nested PreferredFacilityObject.
 */
using System.Runtime.Serialization;

namespace BioScan.Spire
{
    [DataContract]  
    public class PolicyObject  
    {  
       [DataMember(Name = "groupId")] 
       public string groupId { get; set; }

       [DataMember(Name = "employerCode")] 
       public string employerCode { get; set; }

       /// <summary>
       /// Held as text, so no date format is checked when it is read.
       /// </summary>
       [DataMember(Name = "appointmentDate")] 
       public string appointmentDate { get; set; }

       [DataMember(Name = "payrollNumber")] 
       public string payrollNumber { get; set; }

       [DataMember(Name = "dutyStation")] 
       public string dutyStation { get; set; }

       [DataMember(Name = "insuranceType")] 
       public string insuranceType { get; set; }

       /// <summary>
       /// Null when absent from the JSON, so readers must check it before using its code or name.
       /// </summary>
       [DataMember(Name = "preferredFacility")] 
       public PreferredFacilityObject preferredFacility { get; set; }

       [DataMember(Name = "workCounty")] 
       public string workCounty { get; set; }

       [DataMember(Name = "countyDevolved")] 
       public string countyDevolved { get; set; }

       [DataMember(Name = "ministryDepartment")] 
       public string ministryDepartment { get; set; }

       [DataMember(Name = "sponsorCode")] 
       public string sponsorCode { get; set; }

       [DataMember(Name = "payment")] 
       public string payment { get; set; }
    }
}
