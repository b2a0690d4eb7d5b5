/*
 * Asks for one mobile task by TaskId, which starts as Guid.Empty.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
	[DataContract]
	public class GetMobileTaskRequest : BaseRequest
	{
		public GetMobileTaskRequest()
		{
			TaskId = Guid.Empty;
		}

		[DataMember(IsRequired = true)]
		public Guid TaskId { get; set; }
	}
}
