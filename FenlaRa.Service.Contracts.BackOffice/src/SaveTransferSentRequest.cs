/*
 * Carries a sent-transfer head and an optional pack list to save, as a TransferSent session
 * update.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
	public class SaveTransferSentRequest : SessionUpdateRequest
	{
		public SaveTransferSentRequest()
			: base()
		{
			Transfer = new TransferSentHeadInformation();
			// The pack list starts null, while the head starts empty.
			TransferPackList = null;
            this.SessionItemType = (int)BackOffice.SessionItemType.TransferSent;
		}

		[DataMember(IsRequired = true)]
		public TransferSentHeadInformation Transfer { get; set; }

		[DataMember(IsRequired = true)]
		public TransferPackListHeadInformation TransferPackList { get; set; }
	}
}
