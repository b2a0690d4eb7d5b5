/*
 * Returns the customer name and address list report as a ReportInformation of
 * CustomerNameAddressListInformation rows, beside whatever BaseResponse carries.
 */
using FenlaRa.Service.Contracts.BackOffice.Information.Report;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetCustomerNameAddressListReportResponse : BaseResponse
    {
        public GetCustomerNameAddressListReportResponse()
        {
            // Created in the constructor, so a new response never holds a null report.
            CustomerNameAddressList = new ReportInformation<CustomerNameAddressListInformation>();
        }

        [DataMember(IsRequired = true)]
        public ReportInformation<CustomerNameAddressListInformation> CustomerNameAddressList { get; set; }
    }
}
