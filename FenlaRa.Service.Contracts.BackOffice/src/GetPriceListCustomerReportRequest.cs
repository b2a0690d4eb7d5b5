/*
 * Request message that declares no members beyond those of BaseRequest.
 */
using System.ServiceModel;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetPriceListCustomerReportRequest : BaseRequest
    {
        public GetPriceListCustomerReportRequest() : base() { }
    }
}
