/*
 * Response carrying a transfer-received head plus a TransferReceivedHeadExists flag. The
 * constructor pre-fills the record, so it is not null on a new response, and the separate flag
 * starts false.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
	public class GetTransferReceivedHeadResponse : RequestAndResponse.BaseResponse
	{
		public GetTransferReceivedHeadResponse()
		{
			this.TransferReceivedHead = new TransferReceivedHeadInformation();
		}

		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
		public TransferReceivedHeadInformation TransferReceivedHead { get; set; }

		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
		public bool TransferReceivedHeadExists { get; set; }
	}
}
