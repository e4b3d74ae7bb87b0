/*
 * Pairs a hand string with an available flag, which reads as false when its key is absent.
 */
using System.Runtime.Serialization;

namespace BioScan.Jsons
{
    [DataContract()]
    internal class EnrollHand
    {
        [DataMember(Name = "hand")]
        public string hand { get; set; }

        [DataMember(Name = "available")]
        public bool available { get; set; }
    }
}
