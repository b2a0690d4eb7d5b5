/*
 * Requests shortcuts for a user; it adds no members to BaseRequest.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetShortcutsForUserRequest : BaseRequest
    {
        public GetShortcutsForUserRequest()
        {

        }
    }
}
