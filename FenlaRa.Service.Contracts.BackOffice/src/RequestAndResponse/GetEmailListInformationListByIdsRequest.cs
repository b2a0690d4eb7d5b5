/*
 * Asks for email lists by id. EmailListIds starts as an empty list, so an untouched request names
 * no lists.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
	[DataContract]
	public class GetEmailListInformationListByIdsRequest : BaseRequest
	{
		public GetEmailListInformationListByIdsRequest()
		{
			EmailListIds = new List<Guid>();
		}

		[DataMember(IsRequired = true)]
		public List<Guid> EmailListIds { get; set; }
	}
}
