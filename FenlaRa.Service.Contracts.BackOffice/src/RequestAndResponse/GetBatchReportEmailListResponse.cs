/*
 * Returns batch report emails in a HashSet, so entries that are equal under
 * BatchReportEmailInformation's Equals and GetHashCode appear only once. The set starts empty, not
 * null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
	[DataContract]
	public class GetBatchReportEmailListResponse : BaseResponse
	{
		public GetBatchReportEmailListResponse()
		{
			BatchReportEmailInformationList = new HashSet<BatchReportEmailInformation>();
		}

		[DataMember(IsRequired = true)]
		public HashSet<BatchReportEmailInformation> BatchReportEmailInformationList { get; set; }
	}
}
