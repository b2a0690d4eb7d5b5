/*
 * Request and response for reading report parameters. The request names a report id, a parameter
 * id and whether to include the report tag. The response returns the parameters with a tag string.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Windows;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice {
    #region Get All Report Parameters
    public class GetReportParameterRequest : BaseRequest {
		public GetReportParameterRequest() {
            ReportId = Guid.Empty;
            ParameterId = Guid.Empty;
            IncludeReportTag = false;
		}

        [DataMemberAttribute(IsRequired = true)]
        public Boolean IncludeReportTag { get; set; }
        
        [DataMemberAttribute(IsRequired = true)]
        public Guid ParameterId { get; set; }

        [DataMemberAttribute(IsRequired = true)]
        public Guid ReportId { get; set; }
	}

	public class GetReportParameterResponse : BaseResponse {

		public GetReportParameterResponse() {

            ReportParameters = new List<ReportParameterInformation>();
            // ReportTag starts as null rather than String.Empty, so readers should expect null
            // whenever it has not been filled in.
            ReportTag = null;
		}

        [DataMemberAttribute(IsRequired = true)]
        public List<ReportParameterInformation> ReportParameters { get; set; }

        [DataMemberAttribute(IsRequired = true)]
        public String ReportTag { get; set; }
	}
    #endregion
}
