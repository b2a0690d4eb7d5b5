/*
 * Request and response pair for deleting one report parameter, named by ReportParameterId. That id
 * stays Guid.Empty until the caller assigns it, and the response adds no members.
 */
using System;
using System.Runtime.Serialization;
using System.Windows;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice {
	public class DeleteReportParameterResponse : BaseResponse {
		public DeleteReportParameterResponse() {
            
		}
	}


    public class DeleteReportParameterRequest : BaseRequest
    {
        public DeleteReportParameterRequest()
        {
            ReportParameterId = Guid.Empty;
        }
        
        [DataMemberAttribute(IsRequired = true)]
        public Guid ReportParameterId { get; set; }
    }
}
