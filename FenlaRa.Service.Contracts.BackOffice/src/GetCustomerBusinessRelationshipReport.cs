/*
 * Request and response for the customer business relationship report. The caller sends a list of
 * report parameters and gets back report rows together with a list of account types. The
 * constructors create both lists and the report container, so a new object starts with empty
 * collections rather than null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Windows;
using FenlaRa.Service.Contracts.BackOffice.Information.Report;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice {
	public class GetCustomerBusinessRelationshipReportRequest : BaseRequest {
		public GetCustomerBusinessRelationshipReportRequest() {
            Parameters = new List<ReportParameterInformation>();	
		}

        [DataMemberAttribute(IsRequired = true)]
        public List<ReportParameterInformation> Parameters { get; set; }
	}

	public class GetCustomerBusinessRelationshipReportResponse : BaseResponse {
		public GetCustomerBusinessRelationshipReportResponse() {

            GetCustomerBusinessRelationshipReport = new ReportInformation<CustomerBusinessRelationshipReportInformation>();
            // Both members are created empty, so code that adds items to a new response needs no
            // null check first.
            AccountTypeList = new List<FenlaRa.Service.Contracts.BackOffice.Information.ReportExtendedGenericIdInformation>();
		}

        [DataMemberAttribute(IsRequired = true)]
        public ReportInformation<CustomerBusinessRelationshipReportInformation> GetCustomerBusinessRelationshipReport { get; set; }
 
        /// <summary>
        /// List of Account businesss
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public List<FenlaRa.Service.Contracts.BackOffice.Information.ReportExtendedGenericIdInformation> AccountTypeList { get; set; }
	}

}
