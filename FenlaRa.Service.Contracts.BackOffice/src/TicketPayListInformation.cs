/*
 * Describes one payment row for a ticket: the ticket number and status, creation time, amount, and
 * currency code and id.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    using System;
    using System.Runtime.Serialization;

    [DataContract]
    public class TicketPayListInformation
    {
        public TicketPayListInformation()
        {
            this.Id = Guid.NewGuid();
            this.TicketNumber = 0;
            // A new instance defaults to TicketHeaderStatus.Closed, not an open status, and takes
            // its creation time from DateHelper.Now().
            this.TicketHeaderStatus = TicketHeaderStatus.Closed;
            this.DateCreated = DateHelper.Now();
            this.Amount = 0m;
            this.CurrencyCode = string.Empty;
            this.CurrencyId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public long TicketNumber { get; set; }

        [DataMember(IsRequired = true)]
        public TicketHeaderStatus TicketHeaderStatus { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime DateCreated { get; set; }

        [DataMember(IsRequired = true)]
        public decimal Amount { get; set; }

        [DataMember(IsRequired = true)]
        public string CurrencyCode { get; set; }

        /// <summary>
        /// CurrencyId is nullable, but the constructor sets Guid.Empty, so an unset currency shows
        /// as the empty Guid, not null.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? CurrencyId { get; set; }
    }
}
