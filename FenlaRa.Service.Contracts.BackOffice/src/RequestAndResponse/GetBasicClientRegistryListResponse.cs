/*
 * Returns BasicClientRegistryInformation entries for a name search. The constructor creates an
 * empty list, so a response left unfilled still sends the required collection rather than null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
	[DataContract]
	public class GetBasicClientRegistryListResponse : BaseResponse
	{
		public GetBasicClientRegistryListResponse()
		{
			BasicClientRegistryInformationList = new List<BasicClientRegistryInformation>();
		}

		[DataMember(IsRequired = true)]
		public List<BasicClientRegistryInformation> BasicClientRegistryInformationList { get; set; }
	}
}
