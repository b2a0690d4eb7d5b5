/*
 * Request that removes invalid required field logs tied to one ticket head. RemoveAll starts true
 * and TicketHeadId starts as Guid.Empty, while ResultType, which the constructor leaves alone,
 * starts at zero.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.MiddleTier;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.GovernmentReportInvalidRequiredFieldLog
{
    public class RemoveGovernmentReportInvalidRequiredFieldLogsRequest : BaseRequest
    {
        public RemoveGovernmentReportInvalidRequiredFieldLogsRequest()
        {
            TicketHeadId = Guid.Empty;
            RemoveAll = true;
        }

        [DataMember]
        public Guid TicketHeadId { get; set; }

        [DataMember]
        public bool RemoveAll { get; set; }

        [DataMember]
        public int ResultType { get; set; }
    }
}
