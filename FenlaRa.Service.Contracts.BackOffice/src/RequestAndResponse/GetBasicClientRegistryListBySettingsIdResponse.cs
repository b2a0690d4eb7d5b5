/*
 * Returns the BasicClientRegistryInformation entries for a settings id. The list starts empty, so
 * a response built with new and left unfilled still sends a collection rather than null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
	[DataContract]
	public class GetBasicClientRegistryListBySettingsIdResponse : BaseResponse
	{
		public GetBasicClientRegistryListBySettingsIdResponse()
		{
			BasicClientRegistryInformationList = new List<BasicClientRegistryInformation>();
		}

		[DataMember(IsRequired = true)]
		public List<BasicClientRegistryInformation> BasicClientRegistryInformationList { get; set; }
	}
}
