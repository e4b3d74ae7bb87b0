/*
 * Describes a device as five strings, each written and read under a lowercase JSON key equal to
 * its property name.
 */
using System.Runtime.Serialization;

namespace BioScan.Jsons
{
    /// <summary>
    /// Any of the five keys missing from the input leaves that string null.
    /// </summary>
    [DataContract()]
    internal class DeviceInfo
    {
        [DataMember(Name = "deviceid")]
        public string deviceid { get; set; }
        [DataMember(Name = "devicemodel")]
        public string devicemodel { get; set; }
        [DataMember(Name = "devicename")]
        public string devicename { get; set; }
        [DataMember(Name = "devicemanufacturer")]
        public string devicemanufacturer { get; set; }
        [DataMember(Name = "deviceproduct")]
        public string deviceproduct { get; set; }
    }
}
