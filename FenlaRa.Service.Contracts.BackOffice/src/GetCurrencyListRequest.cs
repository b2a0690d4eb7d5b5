/*
 * Request for the currency list; it adds no fields to BaseRequest.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetCurrencyListRequest : BaseRequest
    {
        public GetCurrencyListRequest()
        {

        }
    }
}
