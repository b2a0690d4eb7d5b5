/*
 * Request that removes one invalid required field log entry by its Guid. The id starts as
 * Guid.Empty, so a request sent without setting it names the empty Guid.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.MiddleTier;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.GovernmentReportInvalidRequiredFieldLog
{
    public class RemoveGovernmentReportInvalidRequiredFieldLogRequest : BaseRequest
    {
        public RemoveGovernmentReportInvalidRequiredFieldLogRequest()
        {
            GovernmentReportInvalidRequiredFieldLogId = Guid.Empty;
        }

        [DataMember]
        public Guid GovernmentReportInvalidRequiredFieldLogId { get; set; }
    }
}
