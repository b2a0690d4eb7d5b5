using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Report;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Defines a request object used by <see cref="IPurchaseOrderStatusReportRequestHandler"/> to process a "PurchaseOrderStatusReportRequest"
    /// </summary>
    public class PurchaseOrderStatusReportRequest : BaseRequest
    {
        /// <summary>
        /// Parameters are read by position: index 0 is YardId and index 1 is HeadId.
        /// </summary>
        public PurchaseOrderStatusReportRequest()
        {
            Parameters = new List<ReportParameterInformation>();
        }

        /// <summary>
        /// Report parameters, 0=YardId, 1=HeadId
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<ReportParameterInformation> Parameters { get; set; }
    }
}
