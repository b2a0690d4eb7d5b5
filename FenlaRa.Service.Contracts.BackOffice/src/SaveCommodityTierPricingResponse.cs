/*
 * Response to a tier pricing save; it adds no members to BaseResponse.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveCommodityTierPricingResponse : BaseResponse
    {
        
    }
}
