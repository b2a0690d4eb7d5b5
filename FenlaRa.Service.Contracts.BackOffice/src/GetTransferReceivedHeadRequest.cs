/*
 * Request for the received head of a sent transfer, identified by the required TransferSentHeadId.
 */
using System;

namespace FenlaRa.Service.Contracts.BackOffice
{
	public class GetTransferReceivedHeadRequest : RequestAndResponse.BaseRequest
	{
		public GetTransferReceivedHeadRequest()
		{
			this.TransferSentHeadId = Guid.Empty;
		}

		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
		public Guid TransferSentHeadId { get; set; }
	}
}
