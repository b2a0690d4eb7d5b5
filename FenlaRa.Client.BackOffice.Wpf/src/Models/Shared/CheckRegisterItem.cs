/*
 * Describes one check register row: account, check number, payee, ticket, amount, date and a
 * status stored as an int. That int is cast to the CheckStatus enum for its text and for the
 * Cleared flag. Amount and date are formatted with SystemSettings formats. No setter raises a
 * change notification.
 */
using System;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shared
{
    public class CheckRegisterItem : CODE.Framework.Wpf.Mvvm.StandardViewModel
    {
        /// <summary>
        /// The ticket number defaults to "". Status starts as Open and PaidDate as now.
        /// </summary>
        public CheckRegisterItem(string ticketNumber = "")
        {
            Id = Guid.Empty;
            AccountsPayableCashierId = Guid.Empty;
            CheckAccountName = String.Empty;
            CheckNumber = 0;
            PayeeName = String.Empty;
            TicketNumber = ticketNumber;
            PaidAmount = decimal.Zero;
            PaidDate = DateTime.Now;
            CheckStatus = (int)FenlaRa.Service.Contracts.BackOffice.CheckStatus.Open;
        }

        /// <summary>
        /// The Dummy value is ignored. This overload chains with "" and then overwrites fields with
        /// sample values; status stays Open.
        /// </summary>
        public CheckRegisterItem(bool Dummy)
            : this("")
        {
            Id = Guid.NewGuid();
            AccountsPayableCashierId = Guid.NewGuid();
            CheckAccountName = "Demo";
            CheckNumber = 2376;
            PayeeName = "SAMPLE PAYEE";
            TicketNumber = "VARIOUS";
            PaidAmount = 1121.0m;
            PaidDate = DateTime.Now;
        }

        public Guid Id { get; set; }

        public Guid AccountsPayableCashierId { get; set; }

        public String CheckAccountName { get; set; }

        public Int32 CheckNumber { get; set; }

        public String PayeeName { get; set; }

        public String TicketNumber { get; set; }

        public decimal PaidAmount { get; set; }

        public DateTime PaidDate { get; set; }

        public Int32 CheckStatus { get; set; }

        /// <summary>
        /// An int that matches no enum member comes back as its digits, for example 99 gives "99".
        /// </summary>
        public String CheckStatusDisplay { get { return ((FenlaRa.Service.Contracts.BackOffice.CheckStatus)CheckStatus).ToString(); } }

        /// <summary>
        /// True only when the status equals Paid; every other value, including unknown ints, gives
        /// false.
        /// </summary>
        public Boolean Cleared { get { return CheckStatus == (int)FenlaRa.Service.Contracts.BackOffice.CheckStatus.Paid; } }

        public String PaidAmountDisplay { get { return string.Format(SystemSettings.StandardCurrencyFormat, PaidAmount); } }

        public String PaidDateDisplay
        {
            get
            {
                // MinValue counts as no date and yields an empty string.
                if (PaidDate != DateTime.MinValue)
                    return PaidDate.ToString(SystemSettings.StandardDateFormat);

                return string.Empty;
            }
        }
    }
}
