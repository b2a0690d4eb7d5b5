/*
 * Request for the validation fields of one GovernmentReportValidationType. The constructor picks
 * TicketHead, so a caller who leaves the type unset asks for ticket head fields.
 */
using System.Runtime.Serialization;
using FenlaRa.MiddleTier;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.GovernmentReport
{
    public class GetGovernmentReportValidationFieldCollectionRequest : BaseRequest
    {
        public GetGovernmentReportValidationFieldCollectionRequest()
        {
            GovernmentReportValidationType = GovernmentReportValidationType.TicketHead;
        }

        [DataMember]
        public GovernmentReportValidationType GovernmentReportValidationType { get; set; }
    }
}
