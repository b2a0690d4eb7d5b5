/*
 * Sends check numbers to be marked as transferred; it pairs with the request that reads, per yard,
 * the highest untransferred check number.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class PosiPayCheckTransferRequest : BaseRequest
    {
        public PosiPayCheckTransferRequest()
        {
            // The list starts empty, and each number is a plain int with no yard attached.
            CheckNumbers = new List<int>();
        }

        /// <summary>
        /// List of Check Numbers to Mark as Transferred
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<int> CheckNumbers { get; set; }
    }
}
