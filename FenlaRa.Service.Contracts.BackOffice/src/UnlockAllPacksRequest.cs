using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	/// <summary>
	/// UnlockAllPacksRequest is the parameters to be sent to the service for
	/// the LockItemService request. 
	/// </summary>
	public class UnlockAllPacksRequest : BaseRequest
	{
		/// <summary>
		/// Standard constructor.
		/// </summary>
		public UnlockAllPacksRequest()
		{
		}
	}
}
