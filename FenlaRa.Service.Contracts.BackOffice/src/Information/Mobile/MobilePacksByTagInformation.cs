/*
 * Reports the result of a pack lookup: the pack numbers and one of four fixed responses, two of
 * which ask a yes-or-no question whose reply goes in ResponseAnswer.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information.Mobile
{
    public class MobilePacksByTagInformation
    {
        public MobilePacksByTagInformation()
        {
            // C# runs the AvailableResponses initializer before this body, so First() has entries
            // to read; it takes the first pair the dictionary enumerates.
            Response = AvailableResponses.First();
            InternalPackNumber = "";
            PackNumber = 0;
            ResponseAnswer = false;
        }

        public Dictionary<int, string> AvailableResponses = new Dictionary<int, string>
        {
            {0, "Pack found. No response needed."},
            {1, "Pack was voided. Would you like to unvoid?"},
            {2, "Pack was shipped. Would you like to recreate this pack with a new tag #?"},
            {3, "Pack not found. Please create a pack."}
        };

        [DataMember(IsRequired = true)]
        public string InternalPackNumber { get; set; }
        [DataMember(IsRequired = true)]
        public long PackNumber { get; set; }
        /// <summary>
        /// Holds a key and text pair taken from AvailableResponses; compare the key, 0 to 3, rather
        /// than the text.
        /// </summary>
        [DataMember(IsRequired = true)]
        public KeyValuePair<int,string> Response { get; set; }
        [DataMember(IsRequired = true)]
        public bool ResponseAnswer { get; set; }
    }
}
