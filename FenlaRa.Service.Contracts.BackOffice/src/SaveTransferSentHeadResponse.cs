/*
 * Adds nothing to BaseResponse; its constructor calls base() implicitly.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	public class SaveTransferSentHeadResponse : BaseResponse
	{
		public SaveTransferSentHeadResponse()
		{ }
	}
}
