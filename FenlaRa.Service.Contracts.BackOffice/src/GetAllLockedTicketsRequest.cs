/*
 * A request with no fields of its own; it sends only what BaseRequest carries.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetAllLockedTicketsRequest : BaseRequest
    {
        public GetAllLockedTicketsRequest()
        {
        }
    }
}
