/*
 * Face image as JSON: type, width, height and data as a string. Its keys start with capitals,
 * unlike the sibling contracts, and must match that case exactly.
 */
using System.Runtime.Serialization;

namespace BioScan.Spire
{
    [DataContract]  
    public class FacialObject  
    {  
       [DataMember(Name = "ImageType")] 
       public string ImageType { get; set; }

       [DataMember(Name = "Width")] 
       public int Width { get; set; }

       [DataMember(Name = "Height")] 
       public int Height { get; set; }

       [DataMember(Name = "Data")] 
       public string Data { get; set; }
    }
}
