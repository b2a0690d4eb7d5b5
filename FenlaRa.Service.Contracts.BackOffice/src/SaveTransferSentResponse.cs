/*
 * Returns a transfer number, a pack list number, and an internal transfer number held as a string.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
	public class SaveTransferSentResponse : BaseResponse
	{
		public SaveTransferSentResponse()
			: base()
		{
			// Both numbers start at zero and the internal number starts as an empty string.
			TransferNumber = 0;
			InternalTransferNumber = string.Empty;
			PackListNumber = 0;
		}

		[DataMember(IsRequired = true)]
		public long PackListNumber { get; set; }

		[DataMember(IsRequired = true)]
		public long TransferNumber { get; set; }

		[DataMember(IsRequired = true)]
		public string InternalTransferNumber { get; set; }
	}
}
