using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Contains collection of <see cref="ClientRegistryInformation"/>
    /// </summary>
    public class GetClientsAssignedToSettingResponse : GetCollectionResponse<ClientRegistryInformation>
    {
    }
}
