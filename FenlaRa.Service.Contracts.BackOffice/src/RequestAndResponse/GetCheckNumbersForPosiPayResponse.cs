using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Holds one entry per yard with the check numbers still to be sent for positive pay.
    /// </summary>
    public class GetCheckNumbersForPosiPayResponse : BaseResponse
    {
        public GetCheckNumbersForPosiPayResponse()
        {
            // An empty list, not null, means no yard returned numbers, so callers can loop without
            // a null check.
            Numbers = new List<CheckNumbersForPosiPayInformation>();
        }

        /// <summary>
        /// List of Checks Numbers
        /// </summary>
        [DataMember]
        public List<CheckNumbersForPosiPayInformation> Numbers { get; set; }
    }

    /// <summary>
    /// Contains Check Number Information
    /// </summary>
    public class CheckNumbersForPosiPayInformation
    {
        /// <summary>
        /// Highest Un-Transferred Check Numnber
        /// </summary>
        [DataMember(IsRequired = true)]
        public int LastCheckNotTransferred { get; set; }

        /// <summary>
        /// Lastest Check Number
        /// </summary>
        [DataMember(IsRequired = true)]
        public int LatestCheck { get; set; }

        /// <summary>
        /// YardId
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        /// <summary>
        /// Yard Name
        /// </summary>
        [DataMember(IsRequired = true)]
        public string YardName { get; set; }
    }
}
