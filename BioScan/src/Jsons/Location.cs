/*
 * Holds latitude, longitude, altitude, bearing and speed as strings, so any numeric formatting and
 * parsing happens outside this type, and missing keys stay null.
 */
using System.Runtime.Serialization;

namespace BioScan.Jsons
{
    [DataContract()]
    internal class Location
    {
        [DataMember(Name = "latitude")]
        public string latitude { get; set; }

        [DataMember(Name = "longitude")]
        public string longitude { get; set; }

        [DataMember(Name = "altitude")]
        public string altitude { get; set; }

        [DataMember(Name = "bearing")]
        public string bearing { get; set; }

        [DataMember(Name = "speed")]
        public string speed { get; set; }
    }
}
