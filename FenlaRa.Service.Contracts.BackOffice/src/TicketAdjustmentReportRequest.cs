using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Defines the request for getting the ticket adjustments report
    /// </summary>
    [DataContract]
    public class TicketAdjustmentReportRequest : BaseRequest
    {
        public TicketAdjustmentReportRequest()
        {
            // Starts as an empty list so the required member is never null on the wire; the
            // service reads the filter values from it.
            Parameters = new List<ReportParameterInformation>();
        }

        /// <summary>
        /// Setting/gettin pass Parameter Values to method
        /// </summary>               
        [DataMember(IsRequired = true)]
        public List<ReportParameterInformation> Parameters { get; set; }
    }
}
