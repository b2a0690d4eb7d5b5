using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	/// <summary>
	/// DeleteInventoryCommodityResponse contains the return parameters to the calling
	/// function.
	/// </summary>
	public class DeleteInventoryCommodityResponse : BaseResponse
	{
		/// <summary>
		/// Standard constructor
		/// </summary>
		public DeleteInventoryCommodityResponse()
		{
		}

	}
}
