using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Defines a request object used by <see cref="ITicketsAwaitingApprovalExtendedRequestHandler"/> to process a "TicketsAwaitingApprovalExtendedRequest"
    /// </summary>
    public class TicketsAwaitingApprovalExtendedRequest : TicketsAwaitingApprovalReportRequest
    {
        /// <summary>
        /// Adds paging on top of the report request; all paging values start at zero or false.
        /// </summary>
        public TicketsAwaitingApprovalExtendedRequest()
        {
            CurrentPage = 0;
            Take = 0;
            // When true, the response also fills RecordCount.
            GetRecordCount = false;
        }

        /// <summary>
        /// CurrentPage
        /// </summary>
        [DataMember(IsRequired = true)]
        public int CurrentPage { get; set; }

        /// <summary>
        /// Take
        /// </summary>
        [DataMember(IsRequired = true)]
        public int Take { get; set; }

        /// <summary>
        /// GetRecordCount
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool GetRecordCount { get; set; }
    }
}
