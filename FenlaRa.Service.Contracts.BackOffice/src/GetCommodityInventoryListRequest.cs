/*
 * Request for the commodity inventory list; it has no members of its own beyond BaseRequest.
 */
using FenlaRa.MiddleTier;

namespace FenlaRa.Service.Contracts.BackOffice 
{
    public class GetCommodityInventoryListRequest : FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BaseRequest
    {
        public GetCommodityInventoryListRequest()
            : base()
        {

        }
    }
}
