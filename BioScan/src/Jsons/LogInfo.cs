/*
 * Describes one log entry as six strings plus a list of strings under the iplist key.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BioScan.Jsons
{
    [DataContract()]
    internal class LogInfo
    {
        [DataMember(Name = "time")]
        public string time { get; set; }

        [DataMember(Name = "location")]
        public string location { get; set; }

        [DataMember(Name = "facility")]
        public string facility { get; set; }

        /// <summary>
        /// iplist deserializes into a List of strings; when the key is absent it stays null, so
        /// callers must check it before iterating.
        /// </summary>
        [DataMember(Name = "iplist")]
        public List<string> iplist { get; set; }

        [DataMember(Name = "content")]
        public string content { get; set; }

        [DataMember(Name = "task")]
        public string task { get; set; }

        [DataMember(Name = "user")]
        public string user { get; set; }
    }
}
