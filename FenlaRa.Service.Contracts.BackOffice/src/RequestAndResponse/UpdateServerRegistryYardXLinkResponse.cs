#region


#endregion

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    ///     Basic Update Server Registry Yard XLink Response
    /// </summary>
    public class UpdateServerRegistryYardXLinkResponse : BaseResponse
    {
    }
}
