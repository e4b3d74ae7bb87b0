/*
 * Wraps a data string with a type string, under the keys data and type.
 */
using System.Runtime.Serialization;

namespace BioScan.Jsons
{
    [DataContract()]
    internal class LogRequest
    {
        [DataMember(Name = "data")]
        public string data { get; set; }

        [DataMember(Name = "type")]
        public string type { get; set; }
    }
}
