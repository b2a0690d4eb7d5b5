/*
 * Searches batch report emails by SearchString and also carries a separate ReturnAll flag.
 * SearchString starts empty and ReturnAll starts false.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
	[DataContract]
	public class GetBatchReportEmailListRequest : BaseRequest
	{
		public GetBatchReportEmailListRequest()
		{
			SearchString = string.Empty;
		}

		[DataMember(IsRequired = true)]
		public string SearchString { get; set; }

		[DataMember(IsRequired = true)]
		public bool ReturnAll { get; set; }
	}
}
