/*
 * Asks for the purchasing held tickets report; it carries nothing beyond BaseRequest.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetPurchasingHeldTicketsReportRequest : BaseRequest
    {
        public GetPurchasingHeldTicketsReportRequest()
            : base()
        { }
    }
}
