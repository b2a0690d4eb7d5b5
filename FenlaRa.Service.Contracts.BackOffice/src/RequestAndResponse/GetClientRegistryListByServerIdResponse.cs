/*
 * Returns full ClientRegistryInformation entries for a server id, unlike the basic lists, which
 * carry BasicClientRegistryInformation. The list starts empty, so this required member is never
 * null when a reply is sent unfilled.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
	[DataContract]
	public class GetClientRegistryListByServerIdResponse : BaseResponse
	{
		public GetClientRegistryListByServerIdResponse()
		{
			ClientRegistryInformationList = new List<ClientRegistryInformation>();
		}

		[DataMember(IsRequired = true)]
		public List<ClientRegistryInformation> ClientRegistryInformationList { get; set; }
	}
}
