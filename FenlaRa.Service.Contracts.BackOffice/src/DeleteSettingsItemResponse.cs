/*
 * Response message that adds no members; its content is whatever BaseResponse defines.
 */
using System.ServiceModel;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class DeleteSettingsItemResponse : BaseResponse
    {
        public DeleteSettingsItemResponse() :
            base()
        {
        }
    }
}
