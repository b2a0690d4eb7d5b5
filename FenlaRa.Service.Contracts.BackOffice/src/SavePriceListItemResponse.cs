/*
 * Response to a price list save; it adds no members to BaseResponse.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SavePriceListItemResponse : BaseResponse
    {
    }
}
