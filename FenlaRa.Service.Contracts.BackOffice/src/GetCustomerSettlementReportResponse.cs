/*
 * Response holding the customer settlement report in a ReportInformation wrapper typed with
 * CustomerSettlementReportInformation rows.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.Information.Report;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetCustomerSettlementReportResponse : BaseResponse
    {
        public GetCustomerSettlementReportResponse(): base()
        {
            // Created in the constructor so a new response never has a null
            // CustomerSettlementsReport.
            CustomerSettlementsReport = new ReportInformation<CustomerSettlementReportInformation>();
        }

        [DataMember(IsRequired = true)]
        public ReportInformation<CustomerSettlementReportInformation> CustomerSettlementsReport { get; set; }
    }
}
