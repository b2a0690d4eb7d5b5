using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.Information.Report;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Defines a response object returned by <see cref="ITicketsAwaitingApprovalExtendedRequestHandler"/> 
    /// to a "TicketsAwaitingApprovalExtendedRequest" request.
    /// </summary>
    public class TicketsAwaitingApprovalExtendedResponse : TicketsAwaitingApprovalReportResponse
    {
        public TicketsAwaitingApprovalExtendedResponse()
        {
            // Stays zero unless the request set GetRecordCount.
            RecordCount = 0;
        }
        /// <summary>
        /// RecordCount
        /// </summary>
        [DataMember(IsRequired = true)]
        public int RecordCount { get; set; }
    }
}
