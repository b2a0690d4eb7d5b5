/*
 * Requests shortcut positions; it carries no members beyond BaseRequest.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetShortcutPositionsRequest : BaseRequest
    {
        public GetShortcutPositionsRequest()
        {

        }
    }
}
