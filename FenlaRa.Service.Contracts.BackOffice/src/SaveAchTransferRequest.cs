/*
 * Sends the checks to include in an ACH transfer together with the log entry that records it. The
 * constructor gives an empty Checks list and a new AchTransferLogInformation so neither starts
 * null.
 */
using FenlaRa.Service.Contracts.BackOffice.Information.Ach;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveAchTransferRequest : BaseRequest
    {
        [DataMember(IsRequired = true)]
        public List<AchTransferCheckInformation> Checks { get; set; }

        [DataMember(IsRequired = true)]
        public AchTransferLogInformation Log { get; set; }

        public SaveAchTransferRequest()
        {
            this.Checks = new List<AchTransferCheckInformation>();
            this.Log = new AchTransferLogInformation();
        }
    }
}
