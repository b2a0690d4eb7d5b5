using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	/// <summary>
	/// CanDeleteInventoryCommodityResponse contains the return parameters to the calling
	/// function.
	/// </summary>
	public class CanDeleteInventoryCommodityResponse : BaseResponse
	{
		/// <summary>
		/// Standard constructor
		/// </summary>
		public CanDeleteInventoryCommodityResponse()
		{
			// The answer defaults to false, so a response that never has its flag set reads as
			// "cannot delete" rather than allowing a delete.
			CanDelete = false;
		}

		/// <summary>
		/// Flag is true if the commodity can be deleted false otherwise
		/// </summary>
		[DataMember(IsRequired = true)]
		public bool CanDelete { get; set; }
	}
}
