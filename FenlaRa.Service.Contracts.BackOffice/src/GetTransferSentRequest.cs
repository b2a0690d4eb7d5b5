/*
 * Asks for one sent transfer by TransferId, optionally filtering existing receivables or adding
 * its pack list.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
	public class GetTransferSentRequest : SessionUpdateRequest
	{
		public GetTransferSentRequest()
			: base()
		{
			TransferId = Guid.Empty;
			FilterExistingReceivables = false;
			IncludePackList = false;
            // The enum is qualified with BackOffice because inside this class the bare name
            // SessionItemType resolves to the inherited int property.
            this.SessionItemType = (int)BackOffice.SessionItemType.TransferSent;
		}

		[DataMember(IsRequired = true)]
		public bool FilterExistingReceivables { get; set; }

		[DataMember(IsRequired = true)]
		public bool IncludePackList { get; set; }

		[DataMember(IsRequired = true)]
		public Guid TransferId { get; set; }
	}
}
