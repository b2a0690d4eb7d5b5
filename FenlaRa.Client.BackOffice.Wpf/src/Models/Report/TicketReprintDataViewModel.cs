/*
 * Holds the ticket, customer, yard and payment values for a ticket reprint. The constructor fills
 * strings with empty, money and points with zero, and dates with the current local time.
 */
using System;
using CODE.Framework.Wpf.Mvvm;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Report
{
    public class TicketReprintDataViewModel : ViewModel
    {
        /// <summary>
        /// Country is the only string property not set here, so it starts as null.
        /// </summary>
        public TicketReprintDataViewModel()
        {
            TicketNumber = string.Empty;
            CustomerNumber = string.Empty;
            Description = string.Empty;
            Address1 = string.Empty;
            Address2 = string.Empty;
            State = string.Empty;
            Phone = string.Empty;
            Fax = string.Empty;
            Extension = string.Empty;
            LegalMessageBox = string.Empty;
            CustomerMessageBox = string.Empty;
            IdState = string.Empty;
            IdNumber = string.Empty;
            // Each DateTime.Now call reads the clock separately, so IdExpires, WeighIn, WeighOut
            // and DateCreated can differ by a few ticks.
            IdExpires = DateTime.Now;
            FirstName = string.Empty;
            MiddleName = string.Empty;
            LastName = string.Empty;
            City = string.Empty;
            Zip = string.Empty;
            WeighIn = DateTime.Now;
            WeighOut = DateTime.Now;
            YardName = string.Empty;
            YardPrivateName = string.Empty;
            YardAddress1 = string.Empty;
            YardAddress2 = string.Empty;
            YardCity = string.Empty;
            YardState = string.Empty;
            YardZip = string.Empty;
            YardPhone = string.Empty;
            YardFax = string.Empty;
            ReceiptNumber = string.Empty;
            DateCreated = DateTime.Now;
            // The four payment amounts are decimals and start at zero.
            TicketTotal = 0;
            ThisPayment = 0;
            BalanceDue = 0;
            TotalPaid = 0;
            // The payment value is kept as a string and starts empty.
            PaymentValue = string.Empty;
            // Reward points are a whole number and start at zero.
            LoyaltyRewardPoint = 0;
        }
        public string Address1 { get; set; }

        public string Address2 { get; set; }

        public decimal BalanceDue { get; set; }

        public string City { get; set; }

        /// <summary>
        /// Left at null by the constructor, unlike the other text fields.
        /// </summary>
        public string Country { get; set; }

        public string CustomerMessageBox { get; set; }

        public string CustomerNumber { get; set; }
        public DateTime DateCreated { get; set; }

        public string Description { get; set; }

        public string Extension { get; set; }

        public string Fax { get; set; }

        public string FirstName { get; set; }

        public DateTime IdExpires { get; set; }

        public string IdNumber { get; set; }

        public string IdState { get; set; }

        public string LastName { get; set; }

        public string LegalMessageBox { get; set; }

        public int LoyaltyRewardPoint { get; set; }

        public string MiddleName { get; set; }

        public string PaymentValue { get; set; }

        public string Phone { get; set; }

        public string ReceiptNumber { get; set; }

        public string State { get; set; }

        public decimal ThisPayment { get; set; }

        public string TicketNumber { get; set; }

        public decimal TicketTotal { get; set; }

        public decimal TotalPaid { get; set; }

        public DateTime WeighIn { get; set; }

        public DateTime WeighOut { get; set; }

        public string YardAddress1 { get; set; }

        public string YardAddress2 { get; set; }

        public string YardCity { get; set; }

        public string YardFax { get; set; }

        public string YardName { get; set; }

        public string YardPhone { get; set; }

        public string YardPrivateName { get; set; }

        public string YardState { get; set; }

        public string YardZip { get; set; }

        public string Zip { get; set; }
    }
}
