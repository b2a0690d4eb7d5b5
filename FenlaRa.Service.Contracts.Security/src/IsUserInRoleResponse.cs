/*
 * Adds no members of its own to BaseResponse.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.Security
{
    public class IsUserInRoleResponse : BaseResponse
    {
        public IsUserInRoleResponse()
        {
        }
    
    }

}
