/*
 * Names the batch report email to delete by id; the id stays Guid.Empty until a caller assigns
 * one.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
	[DataContract]
	public class DeleteBatchReportEmailRequest : BaseRequest
	{
		public DeleteBatchReportEmailRequest()
		{
			BatchReportEmailId = Guid.Empty;
		}

		[DataMember(IsRequired = true)]
		public Guid BatchReportEmailId { get; set; }
	}
}
