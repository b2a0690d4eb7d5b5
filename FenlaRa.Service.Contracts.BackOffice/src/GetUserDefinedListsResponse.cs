/*
 * Returns the user-defined lists.
 */
using System.Collections.Generic;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
	public class GetUserDefinedListsResponse : BaseResponse
	{
		public GetUserDefinedListsResponse() : base()
		{
			// Empty by default, so a reply that is never filled holds no lists rather than null.
			UserDefinedLists = new List<UserDefinedListInformation>();
		}

		[DataMember(IsRequired = true)]
		public List<UserDefinedListInformation> UserDefinedLists { get; set; }
	}
}
