/*
 * Response message with no added members; its content is whatever BaseResponse carries.
 */
using System.ServiceModel;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveLocalComputerSettingsResponse : BaseResponse
    {
        public SaveLocalComputerSettingsResponse() :
            base()
        {
        }
    }
}
