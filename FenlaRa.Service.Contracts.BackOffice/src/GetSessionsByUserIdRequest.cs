/*
 * Holds a request with no members of its own and a response whose public Sessions field is never
 * initialized, so that field is null until set.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice
{
	public class GetSessionsByUserIdRequest : RequestAndResponse.BaseRequest
	{
		public GetSessionsByUserIdRequest()
		{
		}
	}

	public class GetSessionsByUserIdResponse : RequestAndResponse.BaseResponse
	{
		[DataMember]
		public List<Information.Session.SessionInformation> Sessions;

		public GetSessionsByUserIdResponse() { }
	}
}
