using System;
using System.Linq;
using System.Security.Principal;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.Information.Yard;

namespace FenlaRa.Service.Contracts.BackOffice
{
	#region GetYard

	/// <summary>
	/// Creates a new instance of the GetYardRequest class.
	/// </summary>
	public class GetYardRequest : SessionUpdateRequest
	{
		/// <summary>
		/// Creates a new instance of the GetYardRequest class.
		/// </summary>
		public GetYardRequest()
		{
			// Guid.Empty means no yard chosen; the caller must always set Id.
			Id = Guid.Empty;
			// Marks this request as touching a yard item in the session. Every yard request based
			// on SessionUpdateRequest sets the same type.
			SessionItemType = (int)BackOffice.SessionItemType.Yard;
		}

		[DataMember(IsRequired = true)]
		public Guid Id
		{ get; set; }
	}

	/// <summary>
	/// Creates a new instance of the GetYardResponse class.
	/// </summary>
	public class GetYardResponse : BaseResponse
	{
		/// <summary>
		/// Creates a new instance of the GetYardResponse class.
		/// </summary>
		public GetYardResponse()
		{
			// Starts with an empty YardInformation, not null, so readers can take members before
			// the service fills it.
			Yard = new YardInformation();
		}

		/// <summary>
		///     The Requested Yard from the request.
		/// </summary>
		[DataMember(IsRequired = true)]
		public YardInformation Yard
		{ get; set; }
	}

	#endregion
}
