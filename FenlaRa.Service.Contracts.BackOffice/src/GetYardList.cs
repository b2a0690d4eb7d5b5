using System.Collections.Generic;
using System.Security.Principal;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	#region GetYardList

	/// <summary>
	/// Creates a new instance of the GetYardListRequest class.
	/// </summary>
	public class GetYardListRequest : BaseRequest
	{
		/// <summary>
		/// Creates a new instance of the GetYardListRequest class.
		/// </summary>
		public GetYardListRequest()
		{
			// Both filters start off, so a default request asks for every yard, active or not,
			// member or not.
			ActiveOnly = false;
			MemberYardsOnly = false;
		}

		[DataMember(IsRequired = true)]
		public bool ActiveOnly
		{ get; set; }

		[DataMember(IsRequired = true)]
		public bool MemberYardsOnly
		{ get; set; }
	}

	/// <summary>
	/// Creates a new instance of the GetYardListResponse class.
	/// </summary>
	public class GetYardListResponse : BaseResponse
	{
		/// <summary>
		/// Creates a new instance of the GetYardListResponse class.
		/// </summary>
		public GetYardListResponse()
		{
			// An empty list, not null, is the no-yards result, so callers can iterate without a
			// null check.
			Yards = new List<YardListInformation>();
		}

		[DataMember(IsRequired = true)]
		public List<YardListInformation> Yards
		{ get; set; }
	}

	#endregion
}
