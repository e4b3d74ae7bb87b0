/*
 * Models an error body as four strings, type, status, timestamp and message, so this type does no
 * date or number conversion of its own.
 */
using System.Runtime.Serialization;

namespace BioScan.Jsons
{
    [DataContract()]
    internal class ErrorResponse
    {
        [DataMember(Name = "type")]
        public string type { get; set; }

        [DataMember(Name = "status")]
        public string status { get; set; }

        [DataMember(Name = "timestamp")]
        public string timestamp { get; set; }

        [DataMember(Name = "message")]
        public string message { get; set; }
    }
}
