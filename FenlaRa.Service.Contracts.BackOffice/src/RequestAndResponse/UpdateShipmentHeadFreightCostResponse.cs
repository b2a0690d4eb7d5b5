using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Response to update the shipment head freight cost.
    /// </summary>
    public class UpdateShipmentHeadFreightCostResponse : BaseResponse
    {
    }
}
