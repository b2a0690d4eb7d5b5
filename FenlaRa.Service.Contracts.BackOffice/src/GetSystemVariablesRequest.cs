/*
 * A request with no fields of its own beyond those that BaseRequest carries.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetSystemVariablesRequest : BaseRequest
    {
        public GetSystemVariablesRequest()
        {
        }
    }
}
