/*
 * Request for the position list; it adds no members to BaseRequest.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.Security
{
    public class GetPositionsRequest : BaseRequest
    {
        public GetPositionsRequest()
        {
            
        }
     
    }
}
