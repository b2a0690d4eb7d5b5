/*
 * A request with no fields of its own beyond those of BaseRequest.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class UnlockAllTicketsRequest : BaseRequest
    {
        public UnlockAllTicketsRequest()
        {
        }
    }
}
