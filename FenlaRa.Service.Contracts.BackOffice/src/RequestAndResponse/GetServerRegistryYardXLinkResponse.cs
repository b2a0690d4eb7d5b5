/*
 * Returns a server's yard links in a property declared as IEnumerable, though the constructor
 * stores a List. Code reading the reply can only enumerate it, and must convert it before indexing
 * or adding items.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
	[DataContract]
	public class GetServerRegistryYardXLinkResponse : BaseResponse
	{
		public GetServerRegistryYardXLinkResponse()
		{
			ServerRegistryYardXLinkInformation = new List<ServerRegistryYardXLinkInformation>();
		}

		[DataMember(IsRequired = true)]
		public IEnumerable<ServerRegistryYardXLinkInformation> ServerRegistryYardXLinkInformation { get; set; }
	}
}
