/*
 * Returns the id given to a newly registered server; ServerRegistryId is null until the service
 * sets it.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
	[DataContract]
	public class AddServerRegistryResponse : BaseResponse
	{
		public AddServerRegistryResponse()
		{
			ServerRegistryId = null;
		}

		[DataMember(IsRequired = true)]
		public Guid? ServerRegistryId { get; set; }
	}
}
