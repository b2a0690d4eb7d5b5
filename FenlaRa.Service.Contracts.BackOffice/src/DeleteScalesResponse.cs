/*
 * Empty response message: every member it carries is inherited from BaseResponse.
 */
using System.ServiceModel;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class DeleteScalesResponse : BaseResponse
    {
        public DeleteScalesResponse() :
            base()
        {
        }
    }
}
