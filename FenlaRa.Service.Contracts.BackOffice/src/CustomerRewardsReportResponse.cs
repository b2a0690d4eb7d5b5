/*
 * Response holding the customer rewards report in a ReportInformation wrapper typed with
 * CustomerRewardsReportInformation rows.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.Information.Report;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class CustomerRewardsReportResponse : BaseResponse
    {
        public CustomerRewardsReportResponse(): base()
        {
            // Created in the constructor so a new response never has a null ReportData.
            ReportData = new ReportInformation<CustomerRewardsReportInformation>();
        }

        [DataMember(IsRequired = true)]
        public ReportInformation<CustomerRewardsReportInformation> ReportData { get; set; }
    }
}
