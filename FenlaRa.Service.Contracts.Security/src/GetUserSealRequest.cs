/*
 * Request for a user seal; it adds nothing to BaseRequest.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.Security
{
    public class GetUserSealRequest : BaseRequest
    {
        public GetUserSealRequest()
        {
            
        }
     
    }
}
