/*
 * Session update request for paying several AP line items at once, given by their ids. It also
 * carries cashier, check and credit card details, a payment method, a receipt number, a yard id
 * and a list of ticket head customer and vehicle entries. The constructor creates the three detail
 * objects and an empty id list, and it sets PaymentMethod.None, a receipt number of zero and
 * Guid.Empty for the yard.
 */
using System;
using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SavePaymentBatchRequest : SessionUpdateRequest
    {
        public SavePaymentBatchRequest()
        {
            ApLineItemsToPay = new List<Guid>(); //list of lineitems that needs to be paid
            ApCheckInfo = new AccountPayableCheckInformation(); //object of check information
            ApCreditCardInfo = new AccountPayableCreditCardInformation(); //object of credit card information
            ApCashier = new AccountPayableCashierInformation();
            PaymentMethod = PaymentMethod.None;
            ReceiptNumber = 0;
            YardId = Guid.Empty;
            // TicketHeadInfoList is the only member that starts null rather than empty, so code
            // reading a request built with these defaults must check it for null before iterating.
            TicketHeadInfoList = null;
            SessionItemType = 0;
        }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public AccountPayableCashierInformation ApCashier { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public AccountPayableCheckInformation ApCheckInfo { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public AccountPayableCreditCardInformation ApCreditCardInfo { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public List<Guid> ApLineItemsToPay { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public PaymentMethod PaymentMethod { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public long ReceiptNumber { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public List<TicketHeadCustomerAndVehicleInformation> TicketHeadInfoList { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public Guid YardId { get; set; }
    }
}
