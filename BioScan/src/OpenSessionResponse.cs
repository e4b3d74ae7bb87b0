/*
 * JSON contract for an open-session reply: a message plus content that reuses the close-session
 * body type.
 */
using System.Runtime.Serialization;

namespace BioScan
{
    [DataContract]
    class OpenSessionResponse
    {
        [DataMember(Name = "message")]
        public string message { get; set; }

        [DataMember(Name = "content")]
        public CloseSessionBody content { get; set; }
    }
}
