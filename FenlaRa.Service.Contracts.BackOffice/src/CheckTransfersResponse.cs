/*
 * Returns a single yes or no answer on whether transfers exist.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
	public class CheckTransfersResponse : BaseResponse
	{
		public CheckTransfersResponse()
			: base()
		{
			// Defaults to false, so a reply that is never filled reads as no transfers.
			TransfersExist = false;
		}

		[DataMember(IsRequired = true)]
		public bool TransfersExist { get; set; }
	}
}
