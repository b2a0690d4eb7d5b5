/*
 * Asks for the customer price list by special listing report, passing its report parameters as a
 * list of ReportParameterInformation.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetCustomerPriceListbySpecialListingReportRequest : BaseRequest
    {
        public GetCustomerPriceListbySpecialListingReportRequest()
        {
            // The list starts empty, so callers add only the parameters they use.
            Parameters = new List<ReportParameterInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<ReportParameterInformation> Parameters { get; set; }
    }
}
