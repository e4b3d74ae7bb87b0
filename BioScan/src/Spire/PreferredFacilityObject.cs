/*
 * Facility chosen under a policy: code, name and other, each a plain string read from the JSON key
 * of the same name.
 */
using System.Runtime.Serialization;

namespace BioScan.Spire
{
    [DataContract]  
    public class PreferredFacilityObject  
    {  
       [DataMember(Name = "code")] 
       public string code { get; set; }

       [DataMember(Name = "name")] 
       public string name { get; set; }

       [DataMember(Name = "other")] 
       public string other { get; set; }
    }
}
