/*
 * Returns matching transfers as TransferSentListInformation items.
 */
using System.Collections.Generic;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
	public class GetYardTransfersByStatusResponse : BaseResponse
	{
		public GetYardTransfersByStatusResponse()
			: base()
		{
			// Starts empty, so the list is not null on a new reply.
			Transfers = new List<TransferSentListInformation>();
		}

		[DataMember(IsRequired = true)]
		public List<TransferSentListInformation> Transfers { get; set; }
	}
}
