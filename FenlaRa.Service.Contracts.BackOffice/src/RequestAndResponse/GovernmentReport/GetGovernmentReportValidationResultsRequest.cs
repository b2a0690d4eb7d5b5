/*
 * Request for validation results tied to one referenced record. RefId starts as Guid.Empty and
 * Type as TicketHead, so a request with both left unset asks about ticket heads under the empty
 * id.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.MiddleTier;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.GovernmentReport
{
    public class GetGovernmentReportValidationResultsRequest : BaseRequest
    {
        public GetGovernmentReportValidationResultsRequest()
        {
            RefId = Guid.Empty;
            Type = GovernmentReportValidationType.TicketHead;
        }

        [DataMember]
        public Guid RefId { get; set; }

        [DataMember]
        public GovernmentReportValidationType Type { get; set; }
    }
}
