/*
 * Request with no members of its own; everything it sends comes from BaseRequest.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.Security
{
    public class GetUserAndPositionsRequest : BaseRequest
    {
        public GetUserAndPositionsRequest()
        {
            
        }
     
    }
}
