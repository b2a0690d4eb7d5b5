/*
 * Request for an email address; it adds nothing to BaseRequest.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.Security
{
    public class GetUserEmailRequest : BaseRequest
    {
        public GetUserEmailRequest()
        {
            
        }
     
    }
}
