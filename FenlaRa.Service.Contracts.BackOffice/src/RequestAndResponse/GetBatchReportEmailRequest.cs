/*
 * Names one batch report email to fetch by id; BatchReportEmailId defaults to Guid.Empty.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
	[DataContract]
	public class GetBatchReportEmailRequest : BaseRequest
	{
		public GetBatchReportEmailRequest()
		{
			BatchReportEmailId = Guid.Empty;
		}

		[DataMember(IsRequired = true)]
		public Guid BatchReportEmailId { get; set; }
	}
}
