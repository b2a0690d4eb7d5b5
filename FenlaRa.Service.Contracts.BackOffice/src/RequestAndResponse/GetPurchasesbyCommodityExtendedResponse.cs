/*
 * Extends the purchases-by-commodity report response with an integer RecordCount and keeps the
 * inherited report data.
 */
#region

using System.Runtime.Serialization;
using System.ServiceModel;
using FenlaRa.Service.Contracts.BackOffice.Information.Report;

#endregion

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class GetPurchasesbyCommodityExtendedResponse : GetPurchasesbyCommodityReportResponse
    {
        public GetPurchasesbyCommodityExtendedResponse()
        {
            // The base constructor runs first and creates ReportData, so this only zeroes the
            // count.
            RecordCount = 0;
        }

        [DataMember(IsRequired = true)]
        public int RecordCount { get; set; }
    }
}
