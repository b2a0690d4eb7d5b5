using System;
using System.Security.Principal;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	#region GetDefaultWeightUnitByYard

	/// <summary>
	/// Creates a new instance of the GetDefaultWeightUnitByYardRequest class.
	/// </summary>
	[DataContract]
	public class GetDefaultWeightUnitByYardRequest : BaseRequest
	{
		/// <summary>
		/// Creates a new instance of the GetDefaultWeightUnitByYardRequest class.
		/// </summary>
		public GetDefaultWeightUnitByYardRequest()
		{
			// Guid.Empty means no yard chosen; the caller sets the yard whose unit is wanted.
			YardId = Guid.Empty;
		}

		[DataMember(IsRequired = true)]
		public Guid YardId
		{ get; set; }
	}

	/// <summary>
	/// Creates a new instance of the GetDefaultWeightUnitByYardResponse class.
	/// </summary>
	[DataContract]
	public class GetDefaultWeightUnitByYardResponse : BaseResponse
	{
		/// <summary>
		/// Creates a new instance of the GetDefaultWeightUnitByYardResponse class.
		/// </summary>
		public GetDefaultWeightUnitByYardResponse()
		{
			// LB is the starting value, so a response built but not filled reports pounds. This
			// default does not apply on deserialization, where the sent value is used.
			DefaultScaleWeight = DefaultScaleWeight.LB;
		}

		/// <summary>
		/// The enum value must match a member that both ends know, or the data contract serializer
		/// rejects it.
		/// </summary>
		[DataMember(IsRequired = true)]
		public DefaultScaleWeight DefaultScaleWeight
		{ get; set; }
	}

	#endregion
}
