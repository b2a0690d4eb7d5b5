/*
 * A response with no fields of its own beyond those of BaseResponse.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class UpdateSdVersionResponse :BaseResponse
    {
        public UpdateSdVersionResponse()
        {
        }
    }
}
