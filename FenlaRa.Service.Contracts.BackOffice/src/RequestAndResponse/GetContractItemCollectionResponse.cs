using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Contains data for <see cref="GetContractItemCollectionResponse"/>
    /// </summary>
    public class GetContractItemCollectionResponse : GetCollectionResponse<ContractItemInformation>
    {
    }
}
