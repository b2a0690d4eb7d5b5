/*
 * Response message with no added members, so all it returns comes from BaseResponse.
 */
using System.ServiceModel;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SetLocalComputerSettingsWhatsNewVersionResponse : BaseResponse
    {
        public SetLocalComputerSettingsWhatsNewVersionResponse() :
            base()
        {
        }
    }
}
