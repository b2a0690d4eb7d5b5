/*
 * Carries a sent-transfer head to save as a session update.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
	public class SaveTransferSentHeadRequest : SessionUpdateRequest
	{
		public SaveTransferSentHeadRequest()
			: base()
		{
			Transfer = new TransferSentHeadInformation();
            // Tags the session item as TransferSent, cast to the int that the base property holds.
            this.SessionItemType = (int)BackOffice.SessionItemType.TransferSent;
		}

		[DataMember(IsRequired = true)]
		public TransferSentHeadInformation Transfer { get; set; }
	}
}
