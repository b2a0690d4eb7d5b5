/*
 * Carries one row of a detailed drawer close report: per-method amounts (cash, check, EZCash,
 * invoice, write-off), drawer and user names, receipt and ticket numbers, paid time, payment
 * amount and status, and the close date. The constructor zeroes amounts and counters, empties
 * strings and sets both dates to DateTime.Today.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information
{
    [DataContract]
    public class DetailedDrawerCloseReportInformation
    {
        public DetailedDrawerCloseReportInformation()
        {
            Cash = decimal.Zero;
            Check = decimal.Zero;
            // CurrentDrawerStatus and PaidOffMethod are plain ints set to 0 here; this type does
            // not define the codes they hold.
            CurrentDrawerStatus = 0;
            DrawerDescription = string.Empty;
            EZCash = decimal.Zero;
            Fullname = string.Empty;
            Invoice = decimal.Zero;
            PaidOffAmount = decimal.Zero;
            PaidOffMethod = 0;
            PaidTime = DateTime.Today;
            // Subtracting decimal.Zero from the default 0 leaves PaymentAmount at 0, the same
            // result as assigning it.
            PaymentAmount -= decimal.Zero;
            PayToCompany = string.Empty;
            ReceiptNumber = 0;
            TicketNumber = 0;
            Total = decimal.Zero;
            UserName = string.Empty;
            WriteOff = decimal.Zero;
            DateClosed = DateTime.Today;
        }

        [DataMember(IsRequired = true)]
        public decimal Cash { get; set; }

        [DataMember(IsRequired = true)]
        public decimal Check { get; set; }

        [DataMember(IsRequired = true)]
        public int CurrentDrawerStatus { get; set; }

        [DataMember(IsRequired = true)]
        public string DrawerDescription { get; set; }

        [DataMember(IsRequired = true)]
        public decimal EZCash { get; set; }

        [DataMember(IsRequired = true)]
        public string Fullname { get; set; }

        [DataMember(IsRequired = true)]
        public decimal Invoice { get; set; }

        [DataMember(IsRequired = true)]
        public decimal PaidOffAmount { get; set; }

        [DataMember(IsRequired = true)]
        public int PaidOffMethod { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime PaidTime { get; set; }

        /// <summary>
        /// PaymentStatus is not set in the constructor and keeps the int default of 0.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int PaymentStatus { get; set; }

        [DataMember(IsRequired = true)]
        public int ReceiptNumber { get; set; }

        /// <summary>
        /// TicketNumber is a long while ReceiptNumber is an int, so their ranges differ when values
        /// are mapped into them.
        /// </summary>
        [DataMember(IsRequired = true)]
        public long TicketNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string UserName { get; set; }

        [DataMember(IsRequired = true)]
        public decimal Total { get; set; }

        [DataMember(IsRequired = true)]
        public decimal WriteOff { get; set; }

        [DataMember(IsRequired = true)]
        public decimal PaymentAmount { get; set; }

        [DataMember(IsRequired = true)]
        public string PayToCompany { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime DateClosed { get; set; }
    }
}
