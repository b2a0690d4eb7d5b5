/*
 * Adds nothing to BaseResponse, so readers get only the base fields.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class PrepaidPreregistrationResponse : BaseResponse
    {
        public PrepaidPreregistrationResponse()
        {
        }
    }
}
