/*
 * Session update request that saves a cashier entry from one AP line item. It carries check and
 * credit card details, a receipt number, an optional cash drawer id, rounding values, the cash
 * remainder paid and a payment deduction amount. The constructor creates the three detail objects
 * and zeroes every amount, so a caller fills in only the parts that apply.
 */
using System;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveAccountPayableCashierFromApLineRequest : SessionUpdateRequest
    {
        public SaveAccountPayableCashierFromApLineRequest()
        {
            ApLineItemInfo = new AccountPayableLineItemInformation();//object for AccountPayableLineItemInformation class
            ReceiptNumber = 0; //for saving receiptnumber
            ApCheckInfo = new AccountPayableCheckInformation(); //object for AccountPayableCheckInformation clas
            ApCreditCardInfo = new AccountPayableCreditCardInformation(); //object for AccountPayableCreditCardInformation clas
            // The cash drawer id is a nullable Guid and starts as null, whereas
            // VoidAccountPayableAndCashierRequest uses a plain Guid set to Guid.Empty.
            CashDrawerId = null; //for variale CashDrawerId
            RoundAmount = 0.0M; //for saving RoundAmount
            // RoundAction starts at 2 while RoundAmount starts at 0.0M, and this class passes both
            // values on without checking them.
            RoundAction = 2; //for RoundAction
            CashRemainderPaid = decimal.Zero; //for CashRemainderPaid
            SessionItemType = 0;
            PaymentDeductionAmount = decimal.Zero;
        }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public AccountPayableCheckInformation ApCheckInfo { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public AccountPayableCreditCardInformation ApCreditCardInfo { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public AccountPayableLineItemInformation ApLineItemInfo { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public Guid? CashDrawerId { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public decimal CashRemainderPaid { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public long ReceiptNumber { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public int RoundAction { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public decimal RoundAmount { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public decimal PaymentDeductionAmount { get; set; }
    }
}
