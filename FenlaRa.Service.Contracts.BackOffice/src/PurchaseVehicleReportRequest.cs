/*
 * Request for a purchase vehicle report whose only input is a list of report parameters, created
 * empty by the constructor; PurchaseVehicleExtendedRequest builds on it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class PurchaseVehicleReportRequest : BaseRequest
    {
        public PurchaseVehicleReportRequest()
        {
            Parameters = new List<ReportParameterInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<ReportParameterInformation> Parameters { get; set; }
    }
}
