/*
 * Identifies a check payment receipt by ticket head and paid AP line item. Unlike the complete
 * receipt request it has no receipt number, and both ids start as Guid.Empty.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetReportCheckPaymentReceiptRequest : BaseRequest
    {
        public GetReportCheckPaymentReceiptRequest()
            : base()
        {
            TicketHeadId = Guid.Empty;
            PaidApLineItemId = Guid.Empty;
        }
                
        [DataMember(IsRequired = true)]
        public Guid PaidApLineItemId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid TicketHeadId { get; set; }
    }
}
