/*
 * Asks to void one sent transfer by TransferId, with a void reason and a flag about an existing
 * ticket, as a TransferSent session update.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
	public class VoidTransferSentRequest : SessionUpdateRequest
	{
		public VoidTransferSentRequest()
			: base()
		{
			TransferId = Guid.Empty;
			// VoidExistingTicket starts false and VoidReason starts as an empty reason object.
			VoidExistingTicket = false;
			VoidReason = new VoidReasonInformation();
            this.SessionItemType = (int)BackOffice.SessionItemType.TransferSent;
		}

		[DataMember(IsRequired = true)]
		public Guid TransferId { get; set; }

		[DataMember(IsRequired = true)]
		public bool VoidExistingTicket { get; set; }

		[DataMember(IsRequired = true)]
		public VoidReasonInformation VoidReason { get; set; }
	}
}
