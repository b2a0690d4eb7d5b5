/*
 * Declares nothing beyond what BaseResponse defines.
 */
namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Dispatch.Api
{
    public class ApiUpdateDispatchTaskDetailsResponse : BaseResponse
    {
        public ApiUpdateDispatchTaskDetailsResponse()
            : base()
        {
        }
    }
}
