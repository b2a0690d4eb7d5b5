/*
 * Returns the customer price list by special listing as a list of
 * CustomerPriceListbySpecialListingReportInformation, not wrapped in ReportInformation as some
 * other report responses here are.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetCustomerPriceListbySpecialListingReportResponse : BaseResponse
    {
        public GetCustomerPriceListbySpecialListingReportResponse()
	    {
            // Starts empty, so an empty report reads as an empty list.
            CustomerPriceList = new List<CustomerPriceListbySpecialListingReportInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<CustomerPriceListbySpecialListingReportInformation> CustomerPriceList { get; set; }
    }
}
