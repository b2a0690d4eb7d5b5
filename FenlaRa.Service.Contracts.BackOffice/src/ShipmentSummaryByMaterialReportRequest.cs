/*
 * Carries the parameters for the shipment summary by material report. The list starts empty, so
 * callers add entries to it directly.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class ShipmentSummaryByMaterialReportRequest : BaseRequest
    {
        public ShipmentSummaryByMaterialReportRequest()
        {
            Parameters = new List<ReportParameterInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<ReportParameterInformation> Parameters { get; set; }
    }
}
