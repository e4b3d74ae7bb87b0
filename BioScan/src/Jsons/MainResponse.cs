/*
 * Pairs a message string with content typed as object, whose shape callers must interpret
 * themselves.
 */
using System.Runtime.Serialization;

namespace BioScan.Jsons
{
    [DataContract()]
    internal class MainResponse
    {
        [DataMember(Name = "message")]
        public string message { get; set; }

        [DataMember(Name = "content")]
        public object content { get; set; }
    }
}
