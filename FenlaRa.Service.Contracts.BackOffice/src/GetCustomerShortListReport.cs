/*
 * Request and response for the short customer list report. A list of report parameters goes in,
 * and a report container of customer rows comes back.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Windows;
using FenlaRa.Service.Contracts.BackOffice.Information.Report;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice {
	public class GetCustomerShortListReportRequest : BaseRequest {
		public GetCustomerShortListReportRequest() {
            // Starts as an empty list rather than null, so parameters can be added to a new
            // request directly.
            Parameters = new List<ReportParameterInformation>();	
		}

        [DataMemberAttribute(IsRequired = true)]
       public List<ReportParameterInformation> Parameters { get; set; }
	}

	public class GetCustomerShortListReportResponse : BaseResponse {
		public GetCustomerShortListReportResponse() {

            CustomerShortReport = new ReportInformation<CustomerReportInformation>();
		}

        [DataMemberAttribute(IsRequired = true)]
        public ReportInformation<CustomerReportInformation> CustomerShortReport { get; set; }
	}

}
