/*
 * Request message with no members of its own beyond BaseRequest.
 */
using System.ServiceModel;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetPaymentTermListRequest : BaseRequest
    {
        public GetPaymentTermListRequest() : base() { }
    }
}
