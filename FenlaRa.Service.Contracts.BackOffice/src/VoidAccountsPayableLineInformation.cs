/*
 * Groups the accounts-payable line items to void with the receipt number, ticket number, current
 * user, cashier, cash drawer, yard and payment method that go with them. ReceiptNumber and
 * TicketNumber are ints here, so they hold only 32-bit values, while other contracts carry ticket
 * numbers as long.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Web;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class VoidAccountsPayableLineInformation
    {
        public VoidAccountsPayableLineInformation()
        {
            ApLineItems = new List<AccountPayableLineItemInformation>();
            ReceiptNumber = 0;
            CurrentUserId = Guid.Empty;
            // CashierId is Guid? but starts as Guid.Empty rather than null, so code checking for
            // no cashier has to handle both values.
            CashierId = Guid.Empty;
            CashDrawerId = Guid.Empty;
            YardId = Guid.Empty;
            TicketNumber = 0;
            // Inside this class the name PaymentMethod refers both to the property and to its enum
            // type. C# resolves PaymentMethod.None to the enum member, so the default is None.
            PaymentMethod = PaymentMethod.None;
        }

        [DataMember(IsRequired = true)]
        public List<AccountPayableLineItemInformation> ApLineItems { get; set; }
        [DataMember(IsRequired = true)]
        public int ReceiptNumber { get; set; }
        [DataMember(IsRequired = true)]
        public Guid CurrentUserId { get; set; }
        [DataMember(IsRequired = true)]
        public Guid? CashierId { get; set; }
        [DataMember(IsRequired = true)]
        public Guid CashDrawerId { get; set; }
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
        [DataMember(IsRequired = true)]
        public int TicketNumber { get; set; }
        [DataMember(IsRequired = true)]
        public PaymentMethod PaymentMethod { get; set; }
    }
}
