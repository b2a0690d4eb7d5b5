/*
 * Updates one transfer received head record. The request starts with an empty
 * TransferReceivedHeadInformation, and the response declares no members beyond BaseResponse.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	public class UpdateTransferReceivedHeadRequest : BaseRequest
	{
		public UpdateTransferReceivedHeadRequest()
		{
			TransferReceivedHead = new TransferReceivedHeadInformation();
		}

		[DataMember(IsRequired = true)]
		public TransferReceivedHeadInformation TransferReceivedHead { get; set; }
	}

	public class UpdateTransferReceivedHeadResponse : BaseResponse
	{
	}
}
