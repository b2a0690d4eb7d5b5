/*
 * Response message that adds no members, so its whole content is inherited from BaseResponse.
 */
using System.ServiceModel;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SavePaymentTermResponse : BaseResponse
    {
        public SavePaymentTermResponse() :
            base()
        {
        }
    }
}
