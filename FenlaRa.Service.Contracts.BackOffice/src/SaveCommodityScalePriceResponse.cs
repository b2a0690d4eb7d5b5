/*
 * Response to a scale price save; it adds no members to BaseResponse.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveCommodityScalePriceResponse: BaseResponse
    {        
      
    }
}
