/*
 * Returns sent transfers in their list form, TransferSentListInformation, rather than as full head
 * records.
 */
using System.Collections.Generic;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
	public class GetSentTransfersForReceivedResponse : BaseResponse
	{
		public GetSentTransfersForReceivedResponse()
			: base()
		{
			// An empty list by default, so it is not null after construction.
			Transfers = new List<TransferSentListInformation>();
		}

		[DataMember(IsRequired = true)]
		public List<TransferSentListInformation> Transfers { get; set; }
	}
}
