using System.Collections.Generic;
using System.Security.Principal;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Service.Contracts.BackOffice
{
	#region GetYardTypes

	/// <summary>
	/// Creates a new instance of the GetYardTypesRequest class.
	/// </summary>
	[DataContract]
	public class GetYardTypesRequest : BaseRequest
	{
		/// <summary>
		/// Creates a new instance of the GetYardTypesRequest class.
		/// </summary>
		public GetYardTypesRequest()
		{ }
	}

	/// <summary>
	/// Creates a new instance of the GetYardTypesResponse class.
	/// </summary>
	[DataContract]
	public class GetYardTypesResponse : BaseResponse
	{
		/// <summary>
		/// Creates a new instance of the GetYardTypesResponse class.
		/// </summary>
		public GetYardTypesResponse()
		{
			// An empty list is the no-types result; callers can iterate without a null check.
			YardTypes = new List<UserDefinedListValueQuickInformation>();
		}

		/// <summary>
		///     List of yard types
		/// </summary>
		[DataMember(IsRequired = true)]
		public List<UserDefinedListValueQuickInformation> YardTypes
		{ get; set; }
	}

	#endregion
}
