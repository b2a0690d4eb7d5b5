/*
 * Returns the customer special pricing report inside ReportInformation of
 * CustomerSpecialPricingReportInformation, as one required member added to BaseResponse.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.Information.Report;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetCustomerSpecialPricingReportResponse : BaseResponse
    {
        public GetCustomerSpecialPricingReportResponse()
	    {
            // A new empty report object is created here, so the property is not null on a fresh
            // response.
            CustomerSpecialPriceReport = new ReportInformation<CustomerSpecialPricingReportInformation>();
        }

        [DataMember(IsRequired = true)]
        public ReportInformation<CustomerSpecialPricingReportInformation> CustomerSpecialPriceReport { get; set; }
    }
}
