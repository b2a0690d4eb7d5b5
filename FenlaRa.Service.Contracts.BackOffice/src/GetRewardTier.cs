using System;
using System.Security.Principal;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	#region GetRewardTier

	/// <summary>
	/// Creates a new instance of the GetRewardTierRequest class.
	/// </summary>
	[DataContract]
	public class GetRewardTierRequest : BaseRequest
	{
		/// <summary>
		/// Creates a new instance of the GetRewardTierRequest class.
		/// </summary>
		public GetRewardTierRequest()
		{
			// Guid.Empty means no yard chosen; the caller must always set the yard to look up.
			YardId = Guid.Empty;
		}

		[DataMember(IsRequired = true)]
		public Guid YardId
		{ get; set; }
	}

	/// <summary>
	/// Creates a new instance of the GetRewardTierResponse class.
	/// </summary>
	[DataContract]
	public class GetRewardTierResponse : BaseResponse
	{
		/// <summary>
		/// Creates a new instance of the GetRewardTierResponse class.
		/// </summary>
		public GetRewardTierResponse()
		{
			// Null, not 0, is the "no tier" value, so 0 stays free to be a real tier.
			Tier = null;
		}

		/// <summary>
		/// Required still allows null: the member must be present on the wire but may carry nil.
		/// </summary>
		[DataMember(IsRequired = true)]
		public int? Tier
		{ get; set; }
	}

	#endregion
}
