/*
 * Returns ServerRegistryInformation entries for a server registry search. The constructor creates
 * an empty list, so a response sent unfilled still carries the required collection rather than
 * null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
	[DataContract]
	public class GetServerRegistryListResponse : BaseResponse
	{
		public GetServerRegistryListResponse()
		{
			ServerRegistryInformationList = new List<ServerRegistryInformation>();
		}

		[DataMember(IsRequired = true)]
		public List<ServerRegistryInformation> ServerRegistryInformationList { get; set; }
	}
}
