/*
 * Requests the customer name and address list report, passing its filters as a list of report
 * parameters.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetCustomerNameAddressListReportRequest : BaseRequest
    {
        public GetCustomerNameAddressListReportRequest()
        {
            // Starts empty rather than null, so parameters can be added directly.
            Parameters = new List<ReportParameterInformation>();            
        }       
        [DataMember(IsRequired = true)]
        public List<ReportParameterInformation> Parameters { get; set; }
    }
}
