/*
 * Request and response for the Ixnolia test report. The request carries no members of its own, and
 * the response returns a list of IxnoliaTestReportInformation rows, created empty in the
 * constructor.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Windows;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice {
	public class GetIxnoliaTestReportRequest : BaseRequest {
		public GetIxnoliaTestReportRequest() {
            
		}
	}

	public class GetIxnoliaTestReportResponse : BaseResponse {
		public GetIxnoliaTestReportResponse() {

            IxnoliaTest = new List<IxnoliaTestReportInformation>();
		}

        [DataMemberAttribute(IsRequired = true)]
        public List<IxnoliaTestReportInformation> IxnoliaTest { get; set; }
	}

}
