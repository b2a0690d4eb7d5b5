/*
 * Response message with no members of its own; everything it returns comes from BaseResponse.
 */
using System.ServiceModel;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveBillOfLadingResponse : BaseResponse
    {
        public SaveBillOfLadingResponse() :
            base() { }
    }
}
