using System;
using System.Runtime.Serialization;
using FenlaRa.MiddleTier;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// An information class used for showing tickets list in client side
    /// </summary>
    [DataContract]
    public class TicketListInformation
    {
        /// <summary>
        /// The default constructor of this class
        /// </summary>
        public TicketListInformation()
        {
            // Both Id and CustomerId get fresh Guids, so an unfilled item never matches a real
            // ticket or customer.
            Id = Guid.NewGuid();
            CustomerId = Guid.NewGuid();
            Description = string.Empty;
            TicketNumber = 0L;
            // A new list item defaults to the Closed status, not to an open state.
            TicketStatus = TicketHeaderStatus.Closed;
            DateCreated = DateHelper.Now();
            Company = string.Empty;
            FirstName = string.Empty;
            LastName = string.Empty;
            YardId = Guid.Empty;
            // TicketTotal is nullable, but it starts at zero rather than null. TotalPayableAmount
            // is also zero.
            TicketTotal = decimal.Zero;
            TotalPayableAmount = decimal.Zero;
            // Guid.Empty leaves the currency unset until the ticket's currency is assigned.
            CurrencyId = Guid.Empty;
        }

        ///<summary>
        /// The Id of this ticket
        ///</summary>
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        ///<summary>
        /// The customer for this ticket
        ///</summary>
        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }

        ///<summary>
        /// The description for this ticket
        ///</summary>
        [DataMember(IsRequired = true)]
        public string Description { get; set; }

        ///<summary>
        /// The status for this ticket
        ///</summary>
        [DataMember(IsRequired = true)]
        public TicketHeaderStatus TicketStatus { get; set; }

        ///<summary>
        /// The time created for this ticket
        ///</summary>
        [DataMember(IsRequired = true)]
        public DateTime DateCreated { get; set; }

        ///<summary>
        /// The number for this ticket
        ///</summary>
        [DataMember(IsRequired = true)]
        public Int64 TicketNumber { get; set; }

        ///<summary>
        /// The company for this ticket
        ///</summary>
        [DataMember(IsRequired = true)]
        public string Company { get; set; }

        ///<summary>
        /// The Yard for this ticket
        ///</summary>
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        /// <summary>
        /// Ticket's total value
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal? TicketTotal { get; set; }

        /// <summary>
        /// The first name of a Customer person
        /// </summary>
        [DataMember(IsRequired = true)]
        public string FirstName { get; set; }

        /// <summary>
        /// The last name of a Customer person
        /// </summary>
        [DataMember(IsRequired = true)]
        public string LastName { get; set; }

        /// <summary>
        /// The Currency value
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid CurrencyId { get; set; }

        /// <summary>
        /// Ticket's total value
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal TotalPayableAmount { get; set; }
    }
}
