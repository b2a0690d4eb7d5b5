/*
 * Asks for the packs linked to one transfer sent item, named by TransferSentItemId, which defaults
 * to Guid.Empty.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
	[DataContract]
	public class GetPacksByTransferSentItemRequest : BaseRequest
	{
		public GetPacksByTransferSentItemRequest()
		{
			TransferSentItemId = Guid.Empty;
		}

		[DataMember(IsRequired = true)]
		public Guid TransferSentItemId { get; set; }
	}
}
