using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.Information.Report;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Defines a response object returned by <see cref="ITicketsAwaitingApprovalReportRequestHandler"/> 
    /// to a "TicketsAwaitingApprovalReportRequest" request.
    /// </summary>
    public class TicketsAwaitingApprovalReportResponse : BaseResponse
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public TicketsAwaitingApprovalReportResponse()
        {
            // Created up front so the required result is present even when no tickets are awaiting
            // approval.
            ReportData = new ReportInformation<TicketsAwaitingApprovalReportInformation>();
        }

        /// <summary>
        /// Report results
        /// </summary>
        [DataMember(IsRequired = true)]
        public ReportInformation<TicketsAwaitingApprovalReportInformation> ReportData { get; set; }
    }
}
