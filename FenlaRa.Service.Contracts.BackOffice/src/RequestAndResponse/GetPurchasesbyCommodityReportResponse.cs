#region

using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information.Report;

#endregion

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Base message for the purchases-by-commodity report. The extended response inherits
    /// ReportData from it.
    /// </summary>
    public class GetPurchasesbyCommodityReportResponse : BaseResponse
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetPurchasesbyCommodityReportResponse"/> class.
        /// </summary>
        public GetPurchasesbyCommodityReportResponse()
        {
            //Assign Defaults
            ReportData = new ReportInformation<PurchasesbyCommodityReportInformation>();
        }

        /// <summary>
        /// Gets or sets the report data.
        /// </summary>
        /// <value>
        /// The report data.
        /// </value>
        [DataMember(IsRequired = true)]
        public ReportInformation<PurchasesbyCommodityReportInformation> ReportData { get; set; }
    }
}
