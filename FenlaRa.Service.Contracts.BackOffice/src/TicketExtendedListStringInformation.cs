/*
 * Carries one row of an extended ticket list in which most values, amounts and dates included, are
 * already text, so the receiver can show them without formatting. Alongside these strings it keeps
 * the ticket and customer ids, the ticket number and an optional home menu id. It also keeps a
 * DateTime held as a real date, apart from the text columns.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    using System;
    using System.Runtime.Serialization;

    [DataContract]
    public class TicketExtendedListStringInformation
    {
        public TicketExtendedListStringInformation()
        {
            // Each new instance gets a fresh random id, unlike CustomerId, which stays Guid.Empty
            // until set.
            this.Id = Guid.NewGuid();
            
            this.CustomerId = Guid.Empty;
            this.TicketNumber = 0;
            // Amounts and dates such as BalanceDue, DatePaid and DateTimeIn start as empty
            // strings, so a blank column means no value, not zero or a minimum date.
            this.BalanceDue = string.Empty;
            this.BarCode = string.Empty;
            this.CompanyName = string.Empty;
            this.CustomerName = string.Empty;
            this.CustomerNumber = string.Empty;
            this.DatePaid = string.Empty;
            this.DateTimeIn = string.Empty;
            this.DateTimeOut = string.Empty;
            this.DeliveryVehicle = string.Empty;
            this.DueDate = string.Empty;
            this.HoldDescription = string.Empty;
            this.LastName = string.Empty;
            this.LicensePlate = string.Empty;
            this.Passengers = string.Empty;
            this.TicketAmount = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }

        [DataMember(IsRequired = true)]
        public string BalanceDue { get; set; }

        [DataMember(IsRequired = true)]
        public string BarCode { get; set; }

        [DataMember(IsRequired = true)]
        public string CompanyName { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerName { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string DatePaid { get; set; }

        [DataMember(IsRequired = true)]
        public string DateTimeIn { get; set; }

        [DataMember(IsRequired = true)]
        public string DateTimeOut { get; set; }

        [DataMember(IsRequired = true)]
        public string DeliveryVehicle { get; set; }

        [DataMember(IsRequired = true)]
        public string HoldDescription { get; set; }

        [DataMember(IsRequired = true)]
        public string DueDate { get; set; }

        [DataMember(IsRequired = true)]
        public string LastName { get; set; }

        [DataMember(IsRequired = true)]
        public string LicensePlate { get; set; }

        [DataMember(IsRequired = true)]
        public string Passengers { get; set; }

        [DataMember(IsRequired = true)]
        public string TicketAmount { get; set; }

        /// <summary>
        /// HomeMenuId is not set in the constructor, so it stays null on a new instance.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? HomeMenuId { get; set; }

        [DataMember(IsRequired = true)]
        public long TicketNumber { get; set; }
        /// <summary>
        /// DateInFilter is not set either, so it holds default(DateTime), that is
        /// DateTime.MinValue, until a caller assigns it.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime DateInFilter { get; set; }
    }
}
