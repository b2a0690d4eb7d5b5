/*
 * Request and response pair for deleting a report by its id. The id starts as Guid.Empty, so a
 * caller must assign the target report before sending.
 */
using System;
using System.Runtime.Serialization;
using System.Windows;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice {
	public class DeleteReportResponse : BaseResponse {
		public DeleteReportResponse() {
            
		}
	}

    public class DeleteReportRequest : BaseRequest
    {
        public DeleteReportRequest()
        {
            ReportId = Guid.Empty;
        }

        [DataMemberAttribute(IsRequired = true)]
        public Guid ReportId { get; set; }
    }
}
