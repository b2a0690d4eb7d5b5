#region

using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.Information.Report;

#endregion

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Returns the voided ticket rows together with the date ranges the report covered.
    /// </summary>
    public class GetVoidedTicketReportResponse : BaseResponse
    {
        public GetVoidedTicketReportResponse()
        {
            // Both lists start empty, so a report with no rows still sends present, empty members.
            VoidedTicket = new List<VoidedTicketsReportInformation>();
            DateRange = new List<ReportExtendedDateInfo>();
        }

        /// <summary>
        ///     Gets or sets the voided tickets.
        /// </summary>
        /// <value>The voided tickets.</value>
        [DataMember(IsRequired = true)]
        public List<VoidedTicketsReportInformation> VoidedTicket { get; set; }

        /// <summary>
        ///     Gets or sets the date range.
        /// </summary>
        /// <value>The date range.</value>
        [DataMember(IsRequired = true)]
        public List<ReportExtendedDateInfo> DateRange { get; set; }
    }
}
