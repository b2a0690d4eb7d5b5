/*
 * Returns the ticket adjustment report as separate lists of tickets, item logs, item tax logs and
 * date entries. The constructor creates every list empty, so each one is non-null after
 * construction even when the report has no rows.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Only the members marked [DataMember] below belong to this data contract.
    /// </summary>
    [DataContract]
    public class TicketAdjustmentReportResponse : BaseResponse
    {
        public TicketAdjustmentReportResponse()
        {
            TicketList = new List<TicketListInformation>();
            TicketItemLogList = new List<TicketItemLogInformation>();
            TicketItemTaxLogList = new List<TicketItemTaxLogInformation>();
            DateRange = new List<ReportExtendedDateInfo>();
        }

        [DataMember(IsRequired = true)]
        public List<TicketListInformation> TicketList { get; set; }

        [DataMember(IsRequired = true)]
        public List<TicketItemLogInformation> TicketItemLogList { get; set; }

        [DataMember(IsRequired = true)]
        public List<TicketItemTaxLogInformation> TicketItemTaxLogList { get; set; }

        [DataMember(IsRequired = true)]
        public List<ReportExtendedDateInfo> DateRange { get; set; }
    }
}
