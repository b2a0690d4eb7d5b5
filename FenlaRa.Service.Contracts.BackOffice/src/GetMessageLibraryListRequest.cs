/*
 * Requests the message library list; it carries no members beyond BaseRequest.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetMessageLibraryListRequest : BaseRequest
    {
        public GetMessageLibraryListRequest()
        {
        }
    }
}
