/*
 * Carries a single ApiCommodity for a save call; unlike its neighbours, it derives from no base
 * request.
 */
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice.Api;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Commodity.Api
{
    public class ApiSaveCommodityRequest
    {
        public ApiCommodity ApiCommodity { get; set; }
    }
}
