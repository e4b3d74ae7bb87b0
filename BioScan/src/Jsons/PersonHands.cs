/*
 * Two booleans, left and right, matching the left and right flags of EnrollHandResponse without
 * its success flag.
 */
using System.Runtime.Serialization;

namespace BioScan.Jsons
{
    [DataContract()]
    internal class PersonHands
    {
        [DataMember(Name = "left")]
        public bool left { get; set; }

        [DataMember(Name = "right")]
        public bool right { get; set; }
    }
}
