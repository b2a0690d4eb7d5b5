/*
 * Request carrying one transfer-received head record to add. The constructor fills it with a new
 * empty record, and it is marked required.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
	public class AddTransferReceivedHeadRequest : RequestAndResponse.BaseRequest
	{
		public AddTransferReceivedHeadRequest()
		{
			this.TransferReceivedHead = new TransferReceivedHeadInformation();
		}

		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
		public TransferReceivedHeadInformation TransferReceivedHead { get; set; }
	}
}
