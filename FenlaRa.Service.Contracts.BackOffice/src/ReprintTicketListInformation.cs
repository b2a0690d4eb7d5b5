using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.MiddleTier;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// This class is ussed to display the Reprint ticket list
    /// </summary>
    [DataContract]
    public class ReprintTicketListInformation
    {
        /// <summary>
        /// The default constructor of this class
        /// </summary>
        public ReprintTicketListInformation()
        {
            // Id is the account payable's key, not the ticket's. TicketHeadId and TicketNumbers
            // identify the tickets.
            Id = Guid.NewGuid();
            CustomerId = Guid.NewGuid();
            // The collections start as empty lists, so a receipt with no tickets or line items is
            // sent as empty lists rather than null.
            TicketNumbers = new List<Int64>();
            // PaidDate is nullable but starts at the current time. Unpaid rows need it reset to
            // null explicitly.
            PaidDate = DateHelper.Now();
            Company = string.Empty;
            TicketHeadId = Guid.Empty;
            YardId = Guid.Empty;
            FirstName = string.Empty;
            MiddleName = string.Empty;
            LastName = string.Empty;
            YardName = string.Empty;
            AmountPaid = decimal.Zero;
            AccountPayableLineItems = new List<AccountPayableLineItemInformation>();
            // PaymentMethod is a plain int starting at 0. The meaning of its values is defined
            // outside this class.
            PaymentMethod = 0;
            // CashRemainderPaid is the part paid in cash on top of AmountPaid. It starts at zero
            // for payments that are not cash.
            CashRemainderPaid = decimal.Zero;
        }

        ///<summary>
        /// The Id representing the AccountPayable
        ///</summary>
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        /// <summary>
        /// The Number representing the Account Payable Header 
        /// </summary>
        [DataMember(IsRequired = true)]
        public string ReceiptNumber { get; set; }

        ///<summary>
        /// The Customer that is associated to this Account Payable
        ///</summary>
        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }

        ///<summary>
        /// The PaidDate that was made for this Payable
        ///</summary>
        [DataMember(IsRequired = true)]
        public DateTime? PaidDate { get; set; }

        ///<summary>
        /// The Company that is associated to this Account Payable
        ///</summary>
        [DataMember(IsRequired = true)]
        public string Company { get; set; }

        ///<summary>
        /// The TicketHead that was used to make this Account Payable
        ///</summary>
        [DataMember(IsRequired = true)]
        public Guid TicketHeadId { get; set; }

        ///<summary>
        /// The Yard this AccountPayable belongs to
        ///</summary>
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        ///<summary>
        /// The TicketHead that was used to make this Account Payable
        ///</summary>
        [DataMember(IsRequired = true)]
        public List<Int64> TicketNumbers { get; set; }

        ///<summary>
        /// The FirstName of the scrap seller
        ///</summary>
        [DataMember(IsRequired = true)]
        public string FirstName { get; set; }

        ///<summary>
        /// The MiddleName of the scrap seller
        ///</summary>
        [DataMember(IsRequired = true)]
        public string MiddleName { get; set; }

        ///<summary>
        /// The LastName of the scrap seller
        ///</summary>
        [DataMember(IsRequired = true)]
        public string LastName { get; set; }

        ///<summary>
        /// The yard information
        ///</summary>
        [DataMember(IsRequired = true)]
        public string YardName { get; set; }

        /// <summary>
        /// The amount paid
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal AmountPaid { get; set; }

        /// <summary>
        /// The account payable line items
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<AccountPayableLineItemInformation> AccountPayableLineItems { get; set; }

        /// <summary>
        /// The payment method used for the account payable
        /// </summary>
        [DataMember(IsRequired = true)]
        public int PaymentMethod { get; set; }

        /// <summary>
        /// the remainder from the amount paid to ticket when paying with cash.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal CashRemainderPaid { get; set; }
    }
}
