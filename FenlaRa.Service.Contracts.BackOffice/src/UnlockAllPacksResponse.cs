using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	/// <summary>
	/// UnlockAllPacksResponse is the parameters returned to the requestor.
	/// </summary>
	public class UnlockAllPacksResponse : BaseResponse
	{
		/// <summary>
		/// Standard constructor.
		/// </summary>
		public UnlockAllPacksResponse()
		{
		}
	}
}
