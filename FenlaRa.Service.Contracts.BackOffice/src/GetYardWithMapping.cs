using System;
using System.Linq;
using System.Security.Principal;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	#region GetYardWithMapping

	/// <summary>
	/// Creates a new instance of the GetYardWithMappingRequest class.
	/// </summary>
	public class GetYardWithMappingRequest : BaseRequest
	{
		/// <summary>
		/// Creates a new instance of the GetYardWithMappingRequest class.
		/// </summary>
		public GetYardWithMappingRequest()
		{
			// Guid.Empty means no yard chosen; the caller must always set Id. Unlike
			// GetYardRequest, this request sets no session item type.
			Id = Guid.Empty;
		}

		[DataMember(IsRequired = true)]
		public Guid Id
		{ get; set; }
	}

	/// <summary>
	/// Creates a new instance of the GetYardWithMappingResponse class.
	/// </summary>
	public class GetYardWithMappingResponse : BaseResponse
	{
		/// <summary>
		/// Creates a new instance of the GetYardWithMappingResponse class.
		/// </summary>
		public GetYardWithMappingResponse()
		{
			// Returns the list-shaped YardListInformation rather than the full YardInformation
			// that GetYardResponse returns.
			Yard = new YardListInformation();
		}

		/// <summary>
		///     The Requested Yard from the request.
		/// </summary>
		[DataMember(IsRequired = true)]
		public YardListInformation Yard
		{ get; set; }
	}

	#endregion
}
