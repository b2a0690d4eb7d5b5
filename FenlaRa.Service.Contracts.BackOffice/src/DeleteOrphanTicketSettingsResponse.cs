/*
 * Response message that declares nothing beyond BaseResponse, so its whole content is inherited.
 */
using System.ServiceModel;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class DeleteOrphanTicketSettingsResponse : BaseResponse
    {
        public DeleteOrphanTicketSettingsResponse() :
            base()
        {
        }
    }
}
