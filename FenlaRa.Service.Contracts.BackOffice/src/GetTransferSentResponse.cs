/*
 * Returns one sent-transfer head, an optional pack list, and the transfer's lock state with who
 * locked it and where.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
	public class GetTransferSentResponse : BaseResponse
	{
		public GetTransferSentResponse()
			: base()
		{
			Transfer = new TransferSentHeadInformation();
			// PackList stays null unless it is filled, unlike Transfer, which starts as an empty
			// head.
			PackList = null;
			// The default lock state is not locked, with both lock strings null.
			TransferLockEnum = ItemLockEnum.ItemIsNotLocked;
			TransferLockedBy = null;
			TransferLockedOnWorkstation = null;
		}

		[DataMember(IsRequired = true)]
		public TransferPackListHeadInformation PackList { get; set; }

		[DataMember(IsRequired = true)]
		public TransferSentHeadInformation Transfer { get; set; }

		[DataMember(IsRequired = true)]
		public string TransferLockedBy { get; set; }

		[DataMember(IsRequired = true)]
		public string TransferLockedOnWorkstation { get; set; }

		[DataMember(IsRequired = true)]
		public ItemLockEnum TransferLockEnum { get; set; }
	}
}
