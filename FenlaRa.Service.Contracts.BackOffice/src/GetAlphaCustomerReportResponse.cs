/*
 * Response carrying the alpha customer report in the shared generic report container, typed to
 * AlphaCustomerReportInformation and created in the constructor so it is not null.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetAlphaCustomerReportResponse : BaseResponse
    {
        public GetAlphaCustomerReportResponse()
        {
            AlphaCustomer = new Information.Report.ReportInformation<AlphaCustomerReportInformation>();
        }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public Information.Report.ReportInformation<AlphaCustomerReportInformation> AlphaCustomer { get; set; }
    }
}
