/*
 * Holds the totals of one cash drawer session as plain settable properties: ids, beginning and
 * ending balances, cash added, removed and paid, counted cash, the over/short amount, and the open
 * and close times. Nothing here computes values or raises change notices. The constructor starts a
 * new instance with empty ids, zero amounts, no close time and the current local time as the open
 * time.
 */
using System;

namespace FenlaRa.Client.BackOffice.Wpf.Models.DrawerMaintenance
{
    public class CashDrawerDataViewModel
    {
        public CashDrawerDataViewModel()
        {
            Id = Guid.Empty;
            UserId = Guid.Empty;
            BeginingBalance = 0M;
            EndingBalance = 0M;
            CashAdded = 0M;
            CashPayments = 0M;
            CashOverShort = 0M;
            CashinDrawer = 0M;
            CashOverShort = 0M;
            DateClosed = null;
            DateOpened = DateTime.Now;
        }

        public Guid Id { get; set; }
        public Guid UserId { get; set; }
        public decimal BeginingBalance { get; set; }
        public decimal EndingBalance { get; set; }
        public decimal CashAdded { get; set; }
        public decimal CashRemoved { get; set; }
        public decimal CashPayments { get; set; }
        public decimal CashinDrawer { get; set; }
        public decimal CashOverShort { get; set; }

        /// <summary>
        /// Date Opened for this session of the drawer
        /// </summary>
        public DateTime DateOpened { get; set; }

        /// <summary>
        /// Date Closed for this session of the drawer (may be null)
        /// </summary>
        public DateTime? DateClosed { get; set; }
    }
}
