/*
 * Defines no members beyond BaseRequest.
 */
namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class GetMobileContainersRequest : BaseRequest
    {
        public GetMobileContainersRequest()
        {
            
        }
    }
}
