/*
 * Request for the commodity quantity list; it has no members of its own beyond BaseRequest.
 */
using FenlaRa.MiddleTier;

namespace FenlaRa.Service.Contracts.BackOffice 
{
    public class GetCommodityQuantityListRequest : FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BaseRequest
    {
        public GetCommodityQuantityListRequest()
            : base()
        {

        }
    }
}
