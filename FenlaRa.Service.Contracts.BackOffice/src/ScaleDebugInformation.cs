/*
 * Carries one character position from a scale reading as a WCF data contract: the character code,
 * its position, its text form and the whole weight string.
 */
using System.Runtime.Serialization;


namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class ScaleDebugInformation
    {
        public ScaleDebugInformation()
        {
            Character = 0;
            Position = 0;
            AsciiCharacter = string.Empty;
            WeightString = string.Empty;
        }

        /// <summary>
        /// Character and Position are ints starting at 0, and the two string members start empty.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int Character { get; set; }
        [DataMember(IsRequired = true)]
        public int Position { get; set; }
        [DataMember(IsRequired = true)]
        public string AsciiCharacter { get; set; }
        [DataMember(IsRequired = true)]
        public string WeightString { get; set; }
    }
}
