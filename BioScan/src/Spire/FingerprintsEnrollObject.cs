/*
 * One fingerprint for enrollment as JSON: an int nistindex, a format string and image data carried
 * as text, all under lower-case keys.
 */
using System.Runtime.Serialization;

namespace BioScan.Spire
{
    [DataContract]  
    public class FingerprintsEnrollObject  
    {  
       [DataMember(Name = "nistindex")] 
       public int nistindex { get; set; }

       [DataMember(Name = "format")] 
       public string format { get; set; }

       [DataMember(Name = "imagedata")] 
       public string imagedata { get; set; }
    }
}
