/*
 * Reply with the validation results for one reference. It has its own RefId and Type, matching
 * those of GetGovernmentReportValidationResultsRequest with the same defaults of Guid.Empty and
 * TicketHead, beside a ResultCollection of GovernmentReportValidationResultInformation that the
 * constructor starts empty rather than null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice.Information.GovernmentReport;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.GovernmentReport
{
    public class GetGovernmentReportValidationResultsResponse : BaseResponse
    {
        public GetGovernmentReportValidationResultsResponse()
        {
            ResultCollection = new List<GovernmentReportValidationResultInformation>();
            RefId = Guid.Empty;
            Type = GovernmentReportValidationType.TicketHead;
        }

        [DataMember]
        public Guid RefId { get; set; }

        [DataMember]
        public GovernmentReportValidationType Type { get; set; }

        [DataMember]
        public List<GovernmentReportValidationResultInformation> ResultCollection { get; set; }
    }
}
