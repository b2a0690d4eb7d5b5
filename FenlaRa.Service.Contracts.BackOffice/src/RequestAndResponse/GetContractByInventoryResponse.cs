/*
 * Reply typed as SearchResponse of ContractHeadInformation that adds no members, so results travel
 * only in the base type's members.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
	[DataContract]
	public class GetContractByInventoryResponse : SearchResponse<ContractHeadInformation>
	{
		public GetContractByInventoryResponse()
		{
		}
	}
}
