using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{ /// <summary>
    /// Customer EZ Cash Postcard Report Information
    /// </summary>
    public class CustomerEzCashPostcardReportInformation
    { /// <summary>
        /// Default Constructor
        /// </summary>
        public CustomerEzCashPostcardReportInformation()
        {
            // Guid.Empty means the postcard is not tied to a saved ticket yet. Strings start empty
            // so every required member has a value when it is sent.
            TicketHeadId = Guid.Empty;
            YardCompany = string.Empty;
            YardAddress1 = string.Empty;
            YardAddress2 = string.Empty;
            YardCity = string.Empty;
            YardState = string.Empty;
            YardZip = string.Empty;
            // DateClosed is nullable but starts at the current time from DateHelper.Now, so a new
            // postcard record counts as closed when it is built.
            DateClosed = DateHelper.Now();
            // The amount due starts at exactly zero with two decimal places. Because it is a
            // decimal, it adds up cents without rounding drift.
            AmountDue = 0.00m;
            CustomerNumber = string.Empty;
            // Ticket number 0 and ByTicket false together mean no specific ticket has been chosen.
            TicketNumber = 0;
            PayToCompany = string.Empty;
            Address1 = string.Empty;
            Address2 = string.Empty;
            City = string.Empty;
            State = string.Empty;
            Zip = string.Empty;
            ByTicket = false;
            EzCashBarcode = string.Empty;
        }

        /// <summary>
        /// Ticket Head Id
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid TicketHeadId { get; set; }

        /// <summary>
        /// Yard Company
        /// </summary>
        [DataMember(IsRequired = true)]
        public string YardCompany { get; set; }

        /// <summary>
        /// Yard Address 1
        /// </summary> 
        [DataMember(IsRequired = true)]
        public string YardAddress1 { get; set; }

        /// <summary>
        /// Yard Address 2
        /// </summary> 
        [DataMember(IsRequired = true)]
        public string YardAddress2 { get; set; }

        /// <summary>
        /// Yard City
        /// </summary>
        [DataMember(IsRequired = true)]
        public string YardCity { get; set; }

        /// <summary>
        /// Yard Zip
        /// </summary>
        [DataMember(IsRequired = true)]
        public string YardZip { get; set; }

        /// <summary>
        /// Date Closed
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime? DateClosed { get; set; }

        /// <summary>
        /// Extended Amount Total
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal AmountDue { get; set; }

        /// <summary>
        /// Customer Number
        /// </summary>
        [DataMember(IsRequired = true)]
        public string CustomerNumber { get; set; }

        /// <summary>
        /// Pay To Company
        /// </summary>
        [DataMember(IsRequired = true)]
        public string PayToCompany { get; set; }

        /// <summary>
        /// Address 1
        /// </summary> 
        [DataMember(IsRequired = true)]
        public string Address1 { get; set; }

        /// <summary>
        /// Address 2
        /// </summary> 
        [DataMember(IsRequired = true)]
        public string Address2 { get; set; }

        /// <summary>
        /// City
        /// </summary>
        [DataMember(IsRequired = true)]
        public string City { get; set; }

        /// <summary>
        /// Zip
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Zip { get; set; }

        /// <summary>
        /// Yard State
        /// </summary>
        [DataMember(IsRequired = true)]
        public string YardState { get; set; }

        /// <summary>
        /// State
        /// </summary>
        [DataMember(IsRequired = true)]
        public string State { get; set; }

        /// <summary>
        /// By Ticket
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool ByTicket { get; set; }

        /// <summary>
        /// Ticket Number
        /// </summary>
        [DataMember(IsRequired = true)]
        public long TicketNumber { get; set; }

        /// <summary>
        /// Ez Cash Barcode
        /// </summary>
        [DataMember(IsRequired = true)]
        public string EzCashBarcode { get; set; }
    }

}
