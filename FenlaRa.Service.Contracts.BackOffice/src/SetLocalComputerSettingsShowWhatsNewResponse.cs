/*
 * Response message that adds nothing to BaseResponse, so any result it carries is inherited.
 */
using System.ServiceModel;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SetLocalComputerSettingsShowWhatsNewResponse : BaseResponse
    {
        public SetLocalComputerSettingsShowWhatsNewResponse() :
            base()
        {
        }
    }
}
