using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Contains response for add an empty packlist to a shipment
    /// </summary>
    public class AddEmtpyPackListToShipmentResponse : BaseResponse
    {
    }
}
