/*
 * Reply to a spot contract void that adds nothing to BaseResponse.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class VoidSpotContractResponse : BaseResponse
    {
        public VoidSpotContractResponse()
        {

        }
    }
}
