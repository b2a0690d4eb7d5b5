/*
 * Returns the account numbers as plain strings. The list starts empty, so an unfilled reply sends
 * an empty collection rather than null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
	[DataContract]
	public class GetServerYardAccountNumberListResponse : BaseResponse
	{
		public GetServerYardAccountNumberListResponse()
		{
			AccountNumbers = new List<string>();
		}

		[DataMember(IsRequired = true)]
		public List<string> AccountNumbers { get; set; }
	}
}
