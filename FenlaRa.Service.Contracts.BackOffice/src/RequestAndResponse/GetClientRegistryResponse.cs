/*
 * Holds the two replies to a client registry lookup. GetBasicClientRegistryResponse carries a
 * BasicClientRegistryInformation and GetClientRegistryResponse carries a
 * ClientRegistryInformation, and the two share only BaseResponse. Each constructor creates an
 * empty payload, so an unfilled reply sends a blank object rather than null.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
	[DataContract]
	public class GetBasicClientRegistryResponse : BaseResponse
	{
		public GetBasicClientRegistryResponse()
		{
			BasicClientRegistryInformation = new BasicClientRegistryInformation();
		}

		[DataMember(IsRequired = true)]
		public BasicClientRegistryInformation BasicClientRegistryInformation { get; set; }
	}

	[DataContract]
	public class GetClientRegistryResponse : BaseResponse
	{
		public GetClientRegistryResponse()
		{
			ClientRegistryInformation = new ClientRegistryInformation();
		}

		[DataMember(IsRequired = true)]
		public ClientRegistryInformation ClientRegistryInformation { get; set; }
	}
}
