/*
 * Carries one received-transfer head to be saved.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
	public class SaveTransferReceivedRequest : BaseRequest
	{
		public SaveTransferReceivedRequest()
			: base()
		{
			// Starts as an empty head, so Transfer is non-null on a new request.
			Transfer = new TransferReceivedHeadInformation();
		}

		[DataMember(IsRequired = true)]
        public TransferReceivedHeadInformation Transfer { get; set; }
	}
}
