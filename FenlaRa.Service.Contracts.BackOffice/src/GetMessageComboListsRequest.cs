/*
 * Requests the message combo lists; it carries no members beyond BaseRequest.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetMessageComboListsRequest : BaseRequest
    {
        public GetMessageComboListsRequest()
        {
        }
    }
}
