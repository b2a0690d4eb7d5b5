/*
 * Requests the shortcut list; it adds no members to BaseRequest.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetShortcutsRequest : BaseRequest
    {
        public GetShortcutsRequest()
        {

        }
    }
}
