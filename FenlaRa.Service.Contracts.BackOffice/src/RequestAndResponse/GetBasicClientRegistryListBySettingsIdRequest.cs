/*
 * Asks for the basic client registry entries tied to one SettingsId, which stays Guid.Empty until
 * set.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
	[DataContract]
	public class GetBasicClientRegistryListBySettingsIdRequest : BaseRequest
	{
		public GetBasicClientRegistryListBySettingsIdRequest()
		{
			SettingsId = Guid.Empty;
		}

		[DataMember(IsRequired = true)]
		public Guid SettingsId { get; set; }
	}
}
