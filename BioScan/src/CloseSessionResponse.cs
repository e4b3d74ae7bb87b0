/*
 * Data contracts for a close-session exchange: a request body holding a session string, a response
 * body with a message, and a response whose content nests the request body type.
 */
using System.Runtime.Serialization;

namespace BioScan
{
    [DataContract]
    class CloseSessionBody
    {
        [DataMember(Name = "session")]
        public string session { get; set; }
    }

    [DataContract]
    class CloseSessionResponseBody
    {
        [DataMember(Name = "message")]
        public string message { get; set; }

    }

    [DataContract]
    class CloseSessionResponse
    {
        [DataMember(Name = "message")]
        public string message { get; set; }

        [DataMember(Name = "content")]
        public CloseSessionBody content { get; set; }
    }
}
