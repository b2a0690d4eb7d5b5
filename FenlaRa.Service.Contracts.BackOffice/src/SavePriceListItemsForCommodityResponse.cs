/*
 * Response to a per-commodity price list save; it adds no members to BaseResponse.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SavePriceListItemsForCommodityResponse : BaseResponse
    {
    }
}
