/*
 * Request with no fields of its own for fetching the category/form list; anything it sends is
 * inherited from BaseRequest.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetCategoryFormListRequest : BaseRequest
    {
        public GetCategoryFormListRequest()
        {
        }
    }
}
