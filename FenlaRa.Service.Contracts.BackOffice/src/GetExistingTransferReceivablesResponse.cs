/*
 * Returns sent-transfer heads along with lock details: a lock state and, as strings, who holds the
 * lock and on which workstation.
 */
using System.Collections.Generic;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
	public class GetExistingTransferReceivablesResponse : BaseResponse
	{
		public GetExistingTransferReceivablesResponse()
			: base()
		{
			Transfers = new List<TransferSentHeadInformation>();
			// Starts as not locked, with the two lock strings left null to match.
			TransferLockEnum = ItemLockEnum.ItemIsNotLocked;
			TransferLockedBy = null;
			TransferLockedOnWorkstation = null;
		}

		/// <summary>
		/// Null in a default-built reply; nothing here ties it to TransferLockEnum.
		/// </summary>
		[DataMember(IsRequired = true)]
		public string TransferLockedBy { get; set; }

		[DataMember(IsRequired = true)]
		public string TransferLockedOnWorkstation { get; set; }

		[DataMember(IsRequired = true)]
		public ItemLockEnum TransferLockEnum { get; set; }

		[DataMember(IsRequired = true)]
		public List<TransferSentHeadInformation> Transfers { get; set; }
	}
}
