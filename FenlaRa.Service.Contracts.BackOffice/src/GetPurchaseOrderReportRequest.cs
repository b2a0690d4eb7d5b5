/*
 * Request message carrying a list of report parameters for a purchase order report.
 */
using System.Collections.Generic;
using CODE.Framework.Core.Utilities;
using System.Runtime.Serialization;
namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetPurchaseOrderReportRequest
    {
        public GetPurchaseOrderReportRequest()
        {
            // Starting with an empty list lets callers add parameters without a null check.
            Parameters = new List<ReportParameterInformation>();
        }
        [DataMember(IsRequired = true)]
        public List<ReportParameterInformation> Parameters { get; set; }
    }
}
