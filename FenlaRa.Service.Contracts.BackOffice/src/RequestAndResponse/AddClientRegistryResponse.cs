/*
 * Returns the id given to a newly registered client; ClientRegistryId stays null until the service
 * sets it.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
	[DataContract]
	public class AddClientRegistryResponse : BaseResponse
	{
		public AddClientRegistryResponse()
		{
			ClientRegistryId = null;
		}

		[DataMember(IsRequired = true)]
		public Guid? ClientRegistryId { get; set; }
	}
}
