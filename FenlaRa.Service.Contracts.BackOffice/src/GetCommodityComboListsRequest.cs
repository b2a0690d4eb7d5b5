/*
 * Request for the commodity combo lists; it has no members of its own beyond BaseRequest.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetCommodityComboListsRequest : FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BaseRequest
    {
        public GetCommodityComboListsRequest()
            : base()
        {

        }
    }
}
