/*
 * Response message with no added members; whatever it reports is carried by BaseResponse.
 */
using System.ServiceModel;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class DeletePaymentTermResponse : BaseResponse
    {
        public DeletePaymentTermResponse() :
            base()
        {
        }
    }
}
