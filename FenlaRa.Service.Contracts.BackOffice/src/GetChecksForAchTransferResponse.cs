/*
 * Returns the checks found for an ACH transfer in Checks, which the constructor sets to an empty
 * list so a new response with no matches holds no null.
 */
using FenlaRa.Service.Contracts.BackOffice.Information.Ach;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetChecksForAchTransferResponse : BaseResponse
    {
        public List<AchTransferCheckInformation> Checks { get; set; }

        public GetChecksForAchTransferResponse()
        {
            this.Checks = new List<AchTransferCheckInformation>();
        }
    }
}
