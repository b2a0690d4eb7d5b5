/*
 * Pairs a ticket's basic header data, inherited from BasicTicketHeadInformation, with the list of
 * required-field validation log records kept for that ticket.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information.TicketHead;

namespace FenlaRa.Service.Contracts.BackOffice.Information.GovernmentReport
{
    public class GovernmentReportInvalidRequiredFieldLogReportInformation : BasicTicketHeadInformation
    {
        public GovernmentReportInvalidRequiredFieldLogReportInformation()
        {
            // Starts empty rather than null, so callers can add records or iterate without a null
            // check.
            LogCollection = new List<GovernmentReportInvalidRequiredFieldLogInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<GovernmentReportInvalidRequiredFieldLogInformation> LogCollection { get; set; }
    }
}
