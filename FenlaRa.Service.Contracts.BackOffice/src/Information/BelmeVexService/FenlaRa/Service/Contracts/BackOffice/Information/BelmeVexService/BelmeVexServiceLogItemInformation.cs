/*
 * Describes one logged transaction: the ticket and customer it concerns, its ticket and receipt
 * numbers, when it was paid, and whether it produced errors, with the error text held in Errors.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information.BelmeVexService
{
    /// <summary>
    /// One logged transaction from a dealer-service run. It is linked to its run through
    /// BelmeVexServiceLogId.
    /// </summary>
    [DataContract]
    public class BelmeVexServiceLogItemInformation
    {
        /// <summary>
        /// Every member gets a non-null default, so a new item serializes without null strings; the
        /// Guids start empty and TicketNumber at 0.
        /// </summary>
        public BelmeVexServiceLogItemInformation()
        {
            Id = Guid.Empty;
            BelmeVexServiceLogId = Guid.Empty;
            HasErrors = false;
            TicketHeadId = Guid.Empty;
            Company =  string.Empty;
            CustomerId = Guid.Empty;
            FirstName = string.Empty;
            LastName = string.Empty;
            TicketNumber = 0;
            ReceiptNumber = string.Empty;
            // This is the UTC moment the object was built, not a payment time, until a caller
            // overwrites it.
            PaidDate = DateTime.UtcNow;
            Errors = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid TicketHeadId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }

        [DataMember(IsRequired = true)]
        public string Company { get; set; }

        [DataMember(IsRequired = true)]
        public string FirstName { get; set; }

        [DataMember(IsRequired = true)]
        public string LastName { get; set; }

        [DataMember(IsRequired = true)]
        public Guid BelmeVexServiceLogId { get; set; }

        /// <summary>
        /// HasErrors and Errors are separate members and nothing here ties one to the other, so
        /// code that records an error should set both.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool HasErrors { get; set; }

        [DataMember(IsRequired = true)]
        public long TicketNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string ReceiptNumber { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime PaidDate { get; set; }

        [DataMember(IsRequired = true)]
        public string Errors { get; set; }
    }
}
