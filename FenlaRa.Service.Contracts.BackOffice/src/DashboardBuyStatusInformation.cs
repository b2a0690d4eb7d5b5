using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Dashboard Buy Status Information
    /// </summary>
    [DataContract]
    public class DashboardBuyStatusInformation
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public DashboardBuyStatusInformation()
        {
            // The list starts empty rather than null, so callers can add to it or loop over it
            // straight away. An empty list means no tickets are in the buy status.
            Tickets = new List<DashboardTicketStatusInformation>();
        }

        /// <summary>
        /// Tickets
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<DashboardTicketStatusInformation> Tickets { get; set; }
    }

    /// <summary>
    /// Dashboard Ticket Status Information
    /// </summary>
    [DataContract]
    public class DashboardTicketStatusInformation
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public DashboardTicketStatusInformation()
        {
            // A ticket entry always starts with a TicketInfo object. VoidInformation stays null
            // unless the ticket has been voided.
            TicketInfo = new ShortTicketInformation(); 
            VoidInformation = null;
        }

        /// <summary>
        /// Ticket
        /// </summary>
        [DataMember(IsRequired = true)]
        public ShortTicketInformation TicketInfo { get; set; }
        /// <summary>
        /// Void information
        /// </summary>
        [DataMember(IsRequired = true)] 
        public VoidedItemsInformation VoidInformation { get; set; }
    }  
    
    /// <summary>
    /// Short Ticket Information
    /// </summary>
    [DataContract]
    public class ShortTicketInformation
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public ShortTicketInformation()
        {
            Id = Guid.Empty;
            TicketNumber = 0;
            TicketStatus = 0;
            // The creation date defaults to the time of construction. Closed and paid stay null
            // until those events happen, and null here means "not yet".
            DateCreated = DateHelper.Now();
            DateClosed = null;
            DatePaid = null;
            ExtendedAmountTotal = Decimal.Zero;
        }

        /// <summary>
        ///  Ticket Head Id
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
        /// <summary>
        /// Ticket number
        /// </summary>
        [DataMember(IsRequired = true)]
        public long TicketNumber { get; set; }
        /// <summary>
        /// Ticket status
        /// </summary>
        [DataMember(IsRequired = true)]
        public int TicketStatus { get; set; }
        /// <summary>
        /// Created Date
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime DateCreated { get; set; }
        /// <summary>
        /// Closed Date
        /// </summary>
        [DataMember(IsRequired = true)] 
        public DateTime? DateClosed { get; set; }
        /// <summary>
        /// Paid Date
        /// </summary>
        [DataMember(IsRequired = true)] 
        public DateTime? DatePaid { get; set; }
        /// <summary>
        /// Extended amount total
        /// </summary>
        [DataMember(IsRequired = true)] 
        public decimal ExtendedAmountTotal { get; set; }

    }
}
