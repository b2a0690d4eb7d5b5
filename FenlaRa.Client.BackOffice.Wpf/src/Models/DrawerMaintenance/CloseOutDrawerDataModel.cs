/*
 * Backs the close-out screen for a single drawer by holding the session's balances and payment
 * totals, the denomination rows being counted and the counted cash total, then working out whether
 * the drawer is balanced, over or short. Most values are plain properties filled from outside, and
 * only a few setters raise change notices. The counted total comes in through
 * MoneyCounterCashinDrawer and is exposed rounded as CashinDrawer. CashOverorShort compares that
 * total with EndingBalance and updates CashInDrawerTitle each time it is read. Several display
 * properties have empty setters, so two-way bindings can write to them without effect.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Models.User;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.DrawerMaintenance
{
    public class CloseOutDrawerDataModel : ViewModel
    {
        private string _drawerName;
        private decimal _endingBalance;
        private decimal _cashOverorShort;
        private decimal _cashRemoved;
        private bool _isPreview;
        private Action _previewAction;
        /// <summary>
        /// Placeholder title that stays until CashOverorShort is first read and replaces it with
        /// Balanced, Over or Short.
        /// </summary>
        private string _cashInDrawerTitle = "CashInDrawerTitle";
        /// <summary>
        /// Both fields start non-null, so bindings and callers can use them before anything is
        /// assigned.
        /// </summary>
        private List<DenominationDataViewModel> _denominationList = new List<DenominationDataViewModel>();
        private CashDrawerDataViewModel _drawerTotals = new CashDrawerDataViewModel();

        public DateTime LastClosingDate { get; set; }

        /// <summary>
        /// Username of current Drawer 
        /// </summary>
        public string CurrentUser { get; set; }

        /// <summary>
        /// Flag to see if data was processed
        /// </summary>
        public bool DataProcessed { get; set; }

        /// <summary>
        /// Flag to see if cash was actually entered (no cash
        /// can be entered in many cases)
        /// </summary>
        public bool CashEntered { get; set; }

        public string DrawerName
        {
            get
            {
                // The stored name is only the suffix, and reading always adds the fixed prefix, so
                // assigning the read value back would double the prefix.
                return "Close Out Drawer " + _drawerName;

            }
            set
            {
                _drawerName = value;
                NotifyChanged("DrawerName");
            }
        }

        public decimal MoneyCounterCashinDrawer { get; set; }

        /// <summary>
        /// Id of the Logical Drawer
        /// </summary>
        public Guid DrawerId { get; set; }

        public Guid? UserId { get; set; }

        public string UserName { get; set; }

        /// <summary>
        /// Beginning balance from the Cash Drawer
        /// </summary>
        public decimal BeginingBalance { get; set; }
        public decimal EndingBalance
        {
            get
            {
                return _endingBalance;
            }
            set
            {
                _endingBalance = value;
                NotifyChanged("EndingBalance");
            }
        }
        public Guid CashDrawerId { get; set; }
        public decimal CashAdded { get; set; }
        public decimal CashRemoved
        {
            get
            {
                return _cashRemoved;
            }
            set
            {
                _cashRemoved = value;
                NotifyChanged("CashRemoved");

            }
        }

        public decimal DrawerCashPayments
        {
            get
            {
                // Read-only mirror of CashPayments: the empty setter discards writes, and no
                // change notice is raised for this property when CashPayments changes.
                return CashPayments;
            }
            set { }
        }

        /// <summary>
        /// Total of the sum of all denominations in the drawer.
        /// </summary>
        /// 
        public decimal CashinDrawer
        {
            // Math.Round uses banker's rounding by default, so a counted 12.345 shows as 12.34 and
            // 12.355 as 12.36; writes to this property are discarded.
            get { return Math.Round(MoneyCounterCashinDrawer, 2); }
            set { }
        }


        public string CashInDrawerTitle
        {
            get { return _cashInDrawerTitle; }
            set
            {
                _cashInDrawerTitle = value;
                NotifyChanged("CashInDrawerTitle");
            }
        }

        public decimal CashOverorShort
        {
            get
            {
                // Example: CashinDrawer 95.50 and EndingBalance 100.00 give -4.50 and the title
                // Short, while 100.00 gives 0 and Balanced. Reading this getter sets
                // CashInDrawerTitle, which raises that property's change notice, so the title is
                // current only after this property has been read.
                decimal diffenceThis = CashinDrawer - EndingBalance;
                if (diffenceThis == 0)
                {
                    CashInDrawerTitle = "Balanced";

                }
                else if (diffenceThis < 0)
                {
                    CashInDrawerTitle = "Short";
                }
                else if (diffenceThis > 0)
                {
                    CashInDrawerTitle = "Over";
                }

                return diffenceThis;
            }
            set
            {

            }
        }

        /// <summary>
        /// Date Opened for this session of the drawer
        /// </summary>
        public DateTime DateOpened { get; set; }

        /// <summary>
        /// Date Closed for this session of the drawer (may be null)
        /// </summary>
        public DateTime? DateClosed { get; set; }

        public string MyCurrentDrawer
        {
            get
            {
                // Looks up the drawer for the signed-in user through LockScreenDetails on every
                // read and returns an empty name when no entry is found.
                var drawerinfo = LockScreenDetails.UserApplicationInfo(FenlaRaPrincipal.CurrentUserId);
                if (drawerinfo != null)
                {
                    return drawerinfo.DrawerName;
                }

                return string.Empty;

            }
        }

        public string DateClosedDisplay
        {
            get
            {

                // Formats LastClosingDate, not DateClosed, with the invariant culture, so the text
                // does not follow the machine's regional settings.
                return LastClosingDate.ToString(CultureInfo.InvariantCulture);
            }
            set { }
        }

        public List<DenominationDataViewModel> DenominationList
        {
            get
            {
                return _denominationList;
            }
            set { _denominationList = value; }
        }

        public DrawerStatusType DrawerStatus { get; set; }

        /// <summary>
        /// Shows the enum member name of DrawerStatus.
        /// </summary>
        public string DrawerStatusDisplay { get { return DrawerStatus.ToString(); } }

        public CashDrawerDataViewModel DrawerTotals
        {
            get { return _drawerTotals; }
            set
            {
                // Replaces the totals object without a change notice, so this setter does not
                // refresh bindings to DrawerTotals.
                _drawerTotals = value;



            }
        }


        public decimal EzCashPayments { get; set; }

        public decimal InvoicePayments { get; set; }

        public decimal CreditCardPayments { get; set; }

        public decimal CashPayments { get; set; }
        public decimal CheckPayments { get; set; }

        public decimal WriteOffs { get; set; }

        public decimal PaymentMethodDeductions { get; set; }

        public decimal TotalTicketPayments { get; set; }
    }
}
