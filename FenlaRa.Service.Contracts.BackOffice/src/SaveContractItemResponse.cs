/*
 * Reply to a contract item save that adds no fields to BaseResponse.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.ServiceModel;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveContractItemResponse: BaseResponse
    {
        public SaveContractItemResponse()
        {

        }
    }
}
