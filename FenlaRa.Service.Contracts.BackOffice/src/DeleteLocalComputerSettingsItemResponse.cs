/*
 * Response message that adds no members, so any result it reports comes from BaseResponse alone.
 */
using System.ServiceModel;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class DeleteLocalComputerSettingsItemResponse : BaseResponse
    {
        public DeleteLocalComputerSettingsItemResponse() :
            base()
        {
        }
    }
}
