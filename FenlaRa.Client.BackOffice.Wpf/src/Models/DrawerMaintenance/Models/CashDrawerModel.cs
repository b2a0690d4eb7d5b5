/*
 * Holds one cash drawer session's amounts, user ids and open and close dates as bindable
 * properties. Each property pairs a private field with a setter that stores the value and calls
 * NotifyChanged with the property's name. There is no equality check, so every assignment raises a
 * notification, even when the value is unchanged. The constructor puts every property into a known
 * starting state.
 */
using System;
using System.ComponentModel.DataAnnotations;
using FenlaRa.Client.BackOffice.Wpf.Classes;

namespace FenlaRa.Client.BackOffice.Wpf.Models.DrawerMaintenance.Models
{

    public class CashDrawerModel : ViewModelLite
    {
        /// <summary>
        /// Assigns through the setters, so each line also raises a change notification; all amounts
        /// start at zero and all ids at Guid.Empty.
        /// </summary>
        public CashDrawerModel()
        {
            BeginingBalance = Decimal.Zero;
            CashAdded = Decimal.Zero;
            CashinDrawer = Decimal.Zero;
            CashOverorShort = Decimal.Zero;
            CashPayements = Decimal.Zero;
            CashRemoved = Decimal.Zero;
            CloseOutUserId = Guid.Empty;
            // Both dates start at the local time of construction rather than a default date, with
            // DateClosed read from the clock just before DateOpen.
            DateClosed = DateTime.Now;
            DateOpen = DateTime.Now;
            DrawerId = Guid.Empty;
            EndingBalance = Decimal.Zero;
            Id = Guid.Empty;
            UserId = Guid.Empty;
        }

        private decimal _beginingBalance;

        public decimal BeginingBalance
        {
            get
            {
                return _beginingBalance;
            }
            set
            {
                _beginingBalance = value;
                // The name string must match the property name exactly as spelled, including
                // BeginingBalance, or bound controls will not pick up the change.
                NotifyChanged("BeginingBalance");
            }
        }
        private decimal _cashAdded;

        public decimal CashAdded
        {
            get
            {
                return _cashAdded;
            }
            set
            {
                _cashAdded = value;
                NotifyChanged("CashAdded");
            }
        }
        private decimal _cashinDrawer;

        public decimal CashinDrawer
        {
            get
            {
                return _cashinDrawer;
            }
            set
            {
                _cashinDrawer = value;
                NotifyChanged("CashinDrawer");
            }
        }
        /// <summary>
        /// Stored as given; nothing in this class computes it from the other amounts, so it changes
        /// only when a caller sets it.
        /// </summary>
        private decimal _cashOverorShort;

        public decimal CashOverorShort
        {
            get
            {
                return _cashOverorShort;
            }
            set
            {
                _cashOverorShort = value;
                NotifyChanged("CashOverorShort");
            }
        }
        private decimal _cashPayements;

        public decimal CashPayements
        {
            get
            {
                return _cashPayements;
            }
            set
            {
                _cashPayements = value;
                NotifyChanged("CashPayements");
            }
        }
        private decimal _cashRemoved;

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
        private Guid _closeOutUserId;

        public Guid CloseOutUserId
        {
            get
            {
                return _closeOutUserId;
            }
            set
            {
                _closeOutUserId = value;
                NotifyChanged("CloseOutUserId");
            }
        }
        /// <summary>
        /// DateClosed is a non-nullable DateTime, so a model always carries a closing value; the
        /// constructor fills it with the current time.
        /// </summary>
        private DateTime _dateClosed;

        public DateTime DateClosed
        {
            get
            {
                return _dateClosed;
            }
            set
            {
                _dateClosed = value;
                NotifyChanged("DateClosed");
            }
        }
        private DateTime _dateOpen;

        public DateTime DateOpen
        {
            get
            {
                return _dateOpen;
            }
            set
            {
                _dateOpen = value;
                NotifyChanged("DateOpen");
            }
        }
        private Guid _drawerId;

        public Guid DrawerId
        {
            get
            {
                return _drawerId;
            }
            set
            {
                _drawerId = value;
                NotifyChanged("DrawerId");
            }
        }
        private decimal _endingBalance;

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
        /// <summary>
        /// Starts as Guid.Empty from the constructor until a caller sets it.
        /// </summary>
        private Guid _id;

        public Guid Id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
                NotifyChanged("Id");
            }
        }
        private Guid _userId;

        public Guid UserId
        {
            get
            {
                return _userId;
            }
            set
            {
                _userId = value;
                NotifyChanged("UserId");
            }
        }
    }
}
