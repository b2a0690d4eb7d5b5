/*
 * A request with no fields of its own; everything it sends comes from BaseRequest.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetYardsAndVariablesRequest : BaseRequest
    {
        public GetYardsAndVariablesRequest()
        {
        }
    }
}
