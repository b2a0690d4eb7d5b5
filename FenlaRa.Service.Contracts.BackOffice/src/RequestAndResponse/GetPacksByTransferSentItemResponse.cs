/*
 * Returns PackInformation entries for a transfer sent item. The list starts empty, so this
 * required collection is never null when a reply is sent unfilled.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
	[DataContract]
	public class GetPacksByTransferSentItemResponse : BaseResponse
	{
		public GetPacksByTransferSentItemResponse()
		{
			PackInformationList = new List<PackInformation>();
		}

		[DataMember(IsRequired = true)]
		public List<PackInformation> PackInformationList { get; set; }
	}
}
