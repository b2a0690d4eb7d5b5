/*
 * Request carrying one ticket head id together with the invalid required field log entries to
 * update for it. The constructor sets TicketHeadId to Guid.Empty and stores an empty List in the
 * collection, so a new request has zero entries rather than null; the collection is exposed as
 * ICollection, so readers need a cast to index it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice.Information.GovernmentReport;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.GovernmentReportInvalidRequiredFieldLog
{
    public class UpdateTicketHeadGovernmentReportInvalidRequiredFieldLogsRequest : BaseRequest
    {
        public UpdateTicketHeadGovernmentReportInvalidRequiredFieldLogsRequest()
        {
            TicketHeadId = Guid.Empty;
            GovernmentReportInvalidRequiredFieldLogCollection = new List<GovernmentReportInvalidRequiredFieldLogInformation>();
        }

        [DataMember]
        public Guid TicketHeadId { get; set; }

        [DataMember]
        public ICollection<GovernmentReportInvalidRequiredFieldLogInformation> GovernmentReportInvalidRequiredFieldLogCollection { get; set; }
    }
}
