using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Defines the request for getting the voided items report
    /// </summary>
    public class VoidedItemsReportRequest : BaseRequest
    {
        public VoidedItemsReportRequest()
        {
            // Starts as an empty list so the required member is never null; it carries the filter
            // values for the report.
            Parameters = new List<ReportParameterInformation>();
        }

        /// <summary>
        /// Setting/gettin pass Parameter Values to method
        /// </summary>               
        [DataMember(IsRequired = true)]
        public List<ReportParameterInformation> Parameters { get; set; } 
    }
}
