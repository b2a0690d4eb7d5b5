/*
 * Returns the tax report rows in ReportItems, a ReportInformation<TaxReportInformation> that the
 * constructor creates empty. PurchaseTaxExtendedResponse adds a record count on top.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.Information.Report;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class TaxReportResponse : BaseResponse
    {
        public TaxReportResponse()
        {
            ReportItems = new ReportInformation<TaxReportInformation>();
        }

        [DataMember(IsRequired = true)]
        public ReportInformation<TaxReportInformation> ReportItems { get; set; }
    }
}
