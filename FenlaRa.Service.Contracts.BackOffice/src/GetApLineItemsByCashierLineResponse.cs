/*
 * Returns the line items for a cashier line along with payment details: ticket numbers, receipt
 * number, total paid, cash remainder, paid date and an int payment method code. All of this sits
 * on top of the generic session update response typed to the same line item class.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.MiddleTier;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetApLineItemsByCashierLineResponse : SessionUpdateResponse<AccountPayableLineItemInformation>
    {
        public GetApLineItemsByCashierLineResponse()
        {
            AccountsPayableLines = new List<AccountPayableLineItemInformation>();
            TicketNumbers = new List<string>();
            ReceiptNumber = string.Empty;
            // Amounts start at 0.0M and the receipt number starts empty. PaidDate holds whatever
            // DateHelper.Now() returned at construction, so a new response already carries a date
            // before any payment data is filled in.
            TotalAmountPaid = 0.0M;
            CashRemainderPaid = 0.0M;
            PaidDate = DateHelper.Now();
            CashierPaymentMethod = 0;
        }

        [DataMember(IsRequired = true)]
        public List<AccountPayableLineItemInformation> AccountsPayableLines { get; set; }

        [DataMember(IsRequired = true)]
        public decimal CashRemainderPaid { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime PaidDate { get; set; }

        [DataMember(IsRequired = true)]
        public string ReceiptNumber { get; set; }

        [DataMember(IsRequired = true)]
        public List<string> TicketNumbers { get; set; }

        [DataMember(IsRequired = true)]
        public decimal TotalAmountPaid { get; set; }

        [DataMember(IsRequired = true)]
        public int CashierPaymentMethod { get; set; }
    }
}
