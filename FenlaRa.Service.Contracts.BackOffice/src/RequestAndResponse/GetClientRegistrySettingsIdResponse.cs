/*
 * Returns a client registry's settings id. The nullable SettingsId starts at Guid.Empty, so an
 * unfilled reply sends Guid.Empty rather than null.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
	[DataContract]
	public class GetClientRegistrySettingsIdResponse : BaseResponse
	{
		public GetClientRegistrySettingsIdResponse()
		{
			SettingsId = Guid.Empty;
		}

		[DataMember(IsRequired = true)]
		public Guid? SettingsId { get; set; }
	}
}
