/*
 * Asks which settings id belongs to one client registry, named by ClientRegistryId, which defaults
 * to Guid.Empty.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
	[DataContract]
	public class GetClientRegistrySettingsIdRequest : BaseRequest
	{
		public GetClientRegistrySettingsIdRequest()
		{
			ClientRegistryId = Guid.Empty;
		}

		[DataMember(IsRequired = true)]
		public Guid ClientRegistryId { get; set; }
	}
}
