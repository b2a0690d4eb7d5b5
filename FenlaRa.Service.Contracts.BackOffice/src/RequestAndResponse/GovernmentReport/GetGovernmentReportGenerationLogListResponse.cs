/*
 * Paged reply listing generation log entries. It uses the non-generic PaginatedResponse for Page,
 * TotalPages and PaginatedId, and keeps its items in its own LogInformationList rather than in a
 * generic Collection; the constructor starts that list empty rather than null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice.Information.GovernmentReport;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.GovernmentReport
{
    public class GetGovernmentReportGenerationLogListResponse : PaginatedResponse
    {
        public GetGovernmentReportGenerationLogListResponse()
        {
            LogInformationList = new List<GovernmentReportGenerationLogInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<GovernmentReportGenerationLogInformation> LogInformationList { get; set; }
    }
}
