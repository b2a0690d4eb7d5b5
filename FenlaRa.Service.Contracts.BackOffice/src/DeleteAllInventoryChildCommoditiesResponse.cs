using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	/// <summary>
	/// DeleteAllInventoryChildCommoditiesResponse contains the return parameters to the 
	/// calling function.
	/// </summary>
	public class DeleteAllInventoryChildCommoditiesResponse : BaseResponse
	{
		/// <summary>
		/// Standard constructor
		/// </summary>
		public DeleteAllInventoryChildCommoditiesResponse()
		{
		}
		
	}
}
