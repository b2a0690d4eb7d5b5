/*
 * Identifies a complete check payment receipt by paid AP line item, ticket head and receipt
 * number.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetReportCheckPaymentCompleteReceiptRequest : BaseRequest
    {
        public GetReportCheckPaymentCompleteReceiptRequest()
            : base()
        {
            // Only ReceiptNumber is set here. The two Guid properties are value types, so they
            // start as Guid.Empty without being assigned.
            ReceiptNumber = 0;
        }

        [DataMember(IsRequired = true)]
        public Guid PaidApLineItemId { get; set; }

        [DataMember(IsRequired = true)]
        public int ReceiptNumber { get; set; }

        [DataMember(IsRequired = true)]
        public Guid TicketHeadId { get; set; }
    }
}
