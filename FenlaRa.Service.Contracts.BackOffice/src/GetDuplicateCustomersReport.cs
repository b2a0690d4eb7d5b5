/*
 * Request and response for the duplicate customers report. The request carries a list of strings
 * used as a customer filter, and the response returns a list of duplicate customer entries.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Windows;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.Information.Report;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice {
	public class GetDuplicateCustomersReportRequest : BaseRequest
    {
		public GetDuplicateCustomersReportRequest() {
            // Starts as an empty list, not null, so callers can add filter strings to a new
            // request directly.
            CustomerFilter = new List<string>();
            
		}

        [DataMemberAttribute(IsRequired = true)]
        public List<string> CustomerFilter { get; set; }
	}

    public class GetDuplicateCustomersReportResponse : BaseResponse
    {
		public GetDuplicateCustomersReportResponse() {

            DuplicateCustomer = new List<DuplicateCustomersReportInformation>();
		}

        [DataMemberAttribute(IsRequired = true)]
        public List<DuplicateCustomersReportInformation> DuplicateCustomer { get; set; }
	}

}
