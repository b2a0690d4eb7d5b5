/*
 * Requests the message list; it carries no members beyond BaseRequest.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetMessageListRequest : BaseRequest
    {
        public GetMessageListRequest()
        {
        }
    }
}
