/*
 * Returns the purchasing held tickets report as a list of PurchasingHeldTicketsReportInformation
 * rows. The list is created empty, so a response with no rows holds a zero-length list, not null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetPurchasingHeldTicketsReportResponse : BaseResponse
    {
        public GetPurchasingHeldTicketsReportResponse()
            : base()
        {
            PurchasingHeldTickets = new List<PurchasingHeldTicketsReportInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<PurchasingHeldTicketsReportInformation> PurchasingHeldTickets { get; set; }        
    }
}
