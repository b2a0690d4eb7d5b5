/*
 * Looks up a client registry by Name and MAC address list. GetClientRegistryRequest adds no
 * members, so the basic and full request types carry identical data and differ only in their type.
 * Both members start empty, not null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
	[DataContract]
	public class GetBasicClientRegistryRequest : BaseRequest
	{
		public GetBasicClientRegistryRequest()
		{
			Name = string.Empty;
			MacAddressInformationList = new List<Information.MacAddressInformation>();
		}

		[DataMember(IsRequired = true)]
		public string Name { get; set; }

		[DataMember(IsRequired = true)]
		public List<Information.MacAddressInformation> MacAddressInformationList { get; set; }
	}

	[DataContract]
	public class GetClientRegistryRequest : GetBasicClientRegistryRequest
	{
		public GetClientRegistryRequest()
		{
		}
	}
}
