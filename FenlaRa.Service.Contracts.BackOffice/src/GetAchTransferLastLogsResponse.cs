/*
 * Returns ACH transfer log entries in Logs, which the constructor sets to an empty list so a new
 * response with no logs holds no null.
 */
using FenlaRa.Service.Contracts.BackOffice.Information.Ach;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetAchTransferLastLogsResponse : BaseResponse
    {
        public List<AchTransferLogInformation> Logs { get; set; }

        public GetAchTransferLastLogsResponse()
        {
            this.Logs = new List<AchTransferLogInformation>();
        }
    }
}
