using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// An information class used for showing tickets list in client side in UP extended format
    /// </summary>
    [DataContract]
    public class TicketExtendedListInformation
    {
        /// <summary>
        /// The default constructor of this class
        /// </summary>
        public TicketExtendedListInformation()
        {
            // CustomerId starts as Guid.Empty here, while TicketListInformation uses a fresh Guid.
            // Code must not treat the two defaults the same way.
            Id = Guid.NewGuid();
            CustomerId = Guid.Empty;
            TicketNumber = 0L;
            // The local amount is zero. It is assigned to BalanceDue so that the nullable balance
            // starts at zero rather than null.
            decimal amount = default(decimal);
            BalanceDue = amount;
            BarCode = string.Empty;
            CompanyName = string.Empty;
            CustomerName = string.Empty;
            CustomerNumber = string.Empty;
            // DatePaid, DateTimeOut, DueDate and VoidedDate start as null, meaning the ticket is
            // not paid, not weighed out, has no due date and is not voided.
            DatePaid = null;
            // DateTimeIn is not nullable, so every ticket has an entry time. It defaults to now
            // from DateHelper.
            DateTimeIn = DateHelper.Now();
            DateTimeOut = null;
            DeliveryVehicle = string.Empty;
            DueDate = null;
            HoldDescription = string.Empty;
            LastName = string.Empty;
            LicensePlate = string.Empty;
            // The amount local is reset to zero and reused so that TicketAmount also starts at
            // zero instead of null.
            Passengers = 0;
            amount = default(decimal);
            TicketAmount = amount;
            // HomeMenuId stays null and DateInFilter stays DateTime.MinValue, because neither is
            // set here. DateInFilter keeps only tickets at or before its value, so MinValue would
            // match almost nothing.
            VoidedDate = null;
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
        /// Ticket's balance due
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal? BalanceDue { get; set; }

        ///<summary>
        /// The Barcode for this ticket
        ///</summary>
        [DataMember(IsRequired = true)]
        public string BarCode { get; set; }

        ///<summary>
        /// The company for this ticket
        ///</summary>
        [DataMember(IsRequired = true)]
        public string CompanyName { get; set; }

        /// <summary>
        /// The customer name for this ticket
        /// </summary>
        [DataMember(IsRequired = true)]
        public string CustomerName { get; set; }

        /// <summary>
        /// Ticket's customer number
        /// </summary>
        [DataMember(IsRequired = true)]
        public string CustomerNumber { get; set; }

        /// <summary>
        /// Ticket's date paid
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime? DatePaid { get; set; }

        ///<summary>
        /// The DateTimeIn of this ticket
        ///</summary>
        [DataMember(IsRequired = true)]
        public DateTime DateTimeIn { get; set; }

        /// <summary>
        /// Ticket's date time out
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime? DateTimeOut { get; set; }

        ///<summary>
        /// The Delivery Vehicle for this ticket
        ///</summary>
        [DataMember(IsRequired = true)]
        public string DeliveryVehicle { get; set; }

        ///<summary>
        /// The Hold Description for this ticket
        ///</summary>
        [DataMember(IsRequired = true)]
        public string HoldDescription { get; set; }

        /// <summary>
        /// Ticket's due date
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime? DueDate { get; set; }

        ///<summary>
        /// The last name of a Customer person
        ///</summary>
        [DataMember(IsRequired = true)]
        public string LastName { get; set; }

        ///<summary>
        /// The License Plate for this ticket
        ///</summary>
        [DataMember(IsRequired = true)]
        public string LicensePlate { get; set; }

        ///<summary>
        /// The Passengers for this ticket
        ///</summary>
        [DataMember(IsRequired = true)]
        public int Passengers { get; set; }

        /// <summary>
        /// Ticket's amount
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal? TicketAmount { get; set; }

        /// <summary>
        /// The home menu Id for this ticket
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? HomeMenuId { get; set; }

        ///<summary>
        /// The Number for this ticket
        ///</summary>
        [DataMember(IsRequired = true)]
        public Int64 TicketNumber { get; set; }

        ///<summary>
        /// The DateTimeIn of this ticket for using as the filter and only return ticket equals or below this date time.
        ///</summary>
        [DataMember(IsRequired = true)]
        public DateTime DateInFilter { get; set; }

        ///<summary>
        /// The first name of a Customer person
        ///</summary>
        [DataMember(IsRequired = true)]
        public string FirstName { get; set; }

        /// <summary>
        /// Ticket's voided date
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime? VoidedDate { get; set; }
    }
}
