/*
 * Returns the ticket lines of a check payment receipt as a list of
 * CheckPaymentReceiptTicketLineInfomation. The list is created empty, so a response with no lines
 * holds a zero-length list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetReportCheckPaymentReceiptResponse : BaseResponse
    {
        public GetReportCheckPaymentReceiptResponse()
            : base()
        {
            TicketItems = new List<CheckPaymentReceiptTicketLineInfomation>();
        }

        [DataMember(IsRequired = true)]
        public List<CheckPaymentReceiptTicketLineInfomation> TicketItems { get; set; }
    }
}
