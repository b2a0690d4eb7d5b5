/*
 * Response holding the buying activity report in the shared generic report container, typed to
 * BuyingActivityReportInformation and created in the constructor so a new response holds an empty
 * report rather than null.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class BuyingActivityReportResponse : BaseResponse
    {
        public BuyingActivityReportResponse()
        {
            BuyingActivityReport = new Information.Report.ReportInformation<BuyingActivityReportInformation>();
        }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public Information.Report.ReportInformation<BuyingActivityReportInformation> BuyingActivityReport { get; set; }
    }
}
