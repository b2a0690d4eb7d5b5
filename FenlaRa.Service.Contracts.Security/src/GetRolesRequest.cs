/*
 * Request for the role list; it adds no members to BaseRequest.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.Security
{
    public class GetRolesRequest : BaseRequest
    {
        public GetRolesRequest()
        {

        }
       
    }
}
