/*
 * Parameterless request adding nothing to BaseRequest; its constructor body is empty.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetReportFieldRequest : BaseRequest
    {
        public GetReportFieldRequest()
        {
            
        }
    }
}
