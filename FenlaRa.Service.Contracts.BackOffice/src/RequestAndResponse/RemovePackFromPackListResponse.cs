using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Contains response for remove pack from packlist request
    /// </summary>
    public class RemovePackFromPackListResponse : BaseResponse
    {
    }
}
