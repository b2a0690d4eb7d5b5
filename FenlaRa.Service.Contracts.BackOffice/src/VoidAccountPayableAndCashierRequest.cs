/*
 * Session update request for voiding AP line items together with their cashier entries. It carries
 * the items, initial and available amounts, a receipt number, cashier, cash drawer and yard ids,
 * and two flags. The constructor zeroes the amounts and the receipt number, clears the ids and
 * sets both flags false.
 */
using System;
using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class VoidAccountPayableAndCashierRequest : SessionUpdateRequest
    {
        public VoidAccountPayableAndCashierRequest()
        {
            ApLineItems = new List<AccountPayableLineItemInformation>(); //object of ap line item account information
            InitialAmount = decimal.Zero; //for variable InitialAmount
            AvailableAmount = decimal.Zero;//for variable AvailableAmount
            ReceiptNumber = 0; //for receiptNumber
            // CashierId is nullable, but new Guid() equals Guid.Empty, so it starts with the value
            // Guid.Empty and HasValue is true rather than the value being null.
            CashierId = new Guid();
            // CashDrawerId is a plain Guid here, so a missing drawer is Guid.Empty, not null as in
            // SaveAccountPayableCashierFromApLineRequest.
            CashDrawerId = Guid.Empty;
            YardId = Guid.Empty;
            EzCashPartialPaid = false;
            OverridePaymethodWithCash = false;
            SessionItemType = 0;
        }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public List<AccountPayableLineItemInformation> ApLineItems { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public decimal AvailableAmount { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public Guid CashDrawerId { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public Guid? CashierId { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public bool EzCashPartialPaid { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public decimal InitialAmount { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public bool OverridePaymethodWithCash { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public long ReceiptNumber { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public Guid YardId { get; set; }
    }
}
