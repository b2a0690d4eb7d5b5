using System.Collections.Generic;
using System.Security.Principal;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	#region SearchYards

	/// <summary>
	/// Creates a new instance of the SearchYardsRequest class.
	/// </summary>
	public class SearchYardsRequest : BaseRequest
	{
		/// <summary>
		/// Creates a new instance of the SearchYardsRequest class.
		/// </summary>
		public SearchYardsRequest()
		{
			// An empty string is the starting search text. How an empty search is treated is up to
			// the service.
			SearchText = string.Empty;
		}

		[DataMember(IsRequired = true)]
		public string SearchText
		{ get; set; }
	}

	/// <summary>
	/// Creates a new instance of the SearchYardsResponse class.
	/// </summary>
	public class SearchYardsResponse : BaseResponse
	{
		/// <summary>
		/// Creates a new instance of the SearchYardsResponse class.
		/// </summary>
		public SearchYardsResponse()
		{
			// An empty list, not null, is the no-match result.
			Yards = new List<YardListInformation>();
		}

		[DataMember(IsRequired = true)]
		public List<YardListInformation> Yards
		{ get; set; }
	}
	#endregion
}
