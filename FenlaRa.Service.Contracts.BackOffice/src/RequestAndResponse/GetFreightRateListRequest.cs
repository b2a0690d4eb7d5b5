/*
 * Searches freight rates by SearchString within the yard ids in YardIds. Both start empty, not
 * null, and both must be present in every message.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
	[DataContract]
	public class GetFreightRateListRequest : BaseRequest
	{
		public GetFreightRateListRequest()
		{
			SearchString = string.Empty;
			YardIds = new List<Guid>();
		}

		[DataMember(IsRequired = true)]
		public string SearchString { get; set; }

		[DataMember(IsRequired = true)]
		public List<Guid> YardIds { get; set; }
	}
}
