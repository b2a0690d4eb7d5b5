/*
 * Request with no members of its own beyond BaseRequest.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.Security
{
    public class IsUserRequest : BaseRequest
    {
        public IsUserRequest()
        {

        }
      
    }
}
