/*
 * Returns one BatchReportEmailInformation. The constructor supplies an empty instance, so an
 * unfilled response sends a blank object rather than null.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
	[DataContract]
	public class GetBatchReportEmailResponse : BaseResponse
	{
		public GetBatchReportEmailResponse()
		{
			BatchReportEmailInformation = new BatchReportEmailInformation();
		}

		[DataMember(IsRequired = true)]
		public BatchReportEmailInformation BatchReportEmailInformation { get; set; }
	}
}
