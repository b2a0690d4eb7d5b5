/*
 * Represents one checking account as a tile, storing the account's identity, yard, priority, next
 * check number, currency details and flags, and exposing five derived Text properties plus an edit
 * command. Setters store the value and call NotifyChanged with the property name. The edit command
 * does not change the number itself: it raises an EditCheckNumber alert carrying the account Id. A
 * listener on Alert, such as CheckingAccountListViewModel, does the editing and writes the result
 * back through NextNo.
 */
using System;
using System.Windows.Input;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
    public class CheckingAccountButton : ViewModelLite, ITile
    {
        private decimal _currencyConversionFactor;
        private string _currencyDescription;
        private Guid? _currencyId;
        private bool _posiPay;
        private int _nextNo;
        private bool _isDisabled;
        private int _priorityNumber;
        private Guid _yardId;
        private string _description;
        private string _name;
        private Guid _id;

        /// <summary>
        /// Defaults go through the property setters, so each one also raises its notification. A
        /// new account starts at check number 1, with no currency and a conversion factor of 1.
        /// </summary>
        public CheckingAccountButton()
        {
            Id = Guid.Empty;
            Name = String.Empty;
            Description = String.Empty;
            YardId = Guid.Empty;
            PriorityNumber = 0;
            IsDisabled = false;
            NextNo = 1;
            PosiPay = false;
            CurrencyId = null;
            CurrencyDescription = String.Empty;
            CurrencyConversionFactor = 1;

            // The lambda reads Id when the command runs, not when it is built, so an Id set later
            // by mapping is the one sent with the alert.
            EditCheckNumberCommand = new ViewActionLite(a =>
            {
                SendAlert(AlertType.EditCheckNumber, Id);
            },null,String.Empty);
        }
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

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
                NotifyChanged("Name");
            }
        }

        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
                NotifyChanged("Description");
            }
        }

        public Guid YardId
        {
            get
            {
                return _yardId;
            }
            set
            {
                _yardId = value;
                NotifyChanged("YardId");
            }
        }

        public int PriorityNumber
        {
            get
            {
                return _priorityNumber;
            }
            set
            {
                _priorityNumber = value;
                NotifyChanged("PriorityNumber");
            }
        }

        public bool IsDisabled
        {
            get
            {
                return _isDisabled;
            }
            set
            {
                _isDisabled = value;
                NotifyChanged("IsDisabled");
            }
        }

        public int NextNo
        {
            get
            {
                return _nextNo;
            }
            set
            {
                _nextNo = value;
                NotifyChanged("NextNo");
                // Text3 is built from NextNo, so it is notified here as well; for NextNo = 1042
                // the tile shows "Next #: 1042".
                NotifyChanged("Text3");
            }
        }

        public bool PosiPay
        {
            get
            {
                return _posiPay;
            }
            set
            {
                _posiPay = value;
                NotifyChanged("PosiPay");
            }
        }

        public Guid? CurrencyId
        {
            get
            {
                return _currencyId;
            }
            set
            {
                _currencyId = value;
                NotifyChanged("CurrencyId");
            }
        }

        public string CurrencyDescription
        {
            get
            {
                return _currencyDescription;
            }
            set
            {
                _currencyDescription = value;
                NotifyChanged("CurrencyDescription");
            }
        }
        public decimal CurrencyConversionFactor
        {
            get
            {
                return _currencyConversionFactor;
            }
            set
            {
                _currencyConversionFactor = value;
                NotifyChanged("CurrencyConversionFactor");
            }
        }
        /// <summary>
        /// The TextN properties hold no state of their own and only re-read Name, Description,
        /// NextNo, PriorityNumber and CurrencyDescription. Of those sources, only NextNo's setter
        /// also notifies a TextN name.
        /// </summary>
        public string Text1
        {
            get { return Name; }
        }

        public string Text2
        {
            get { return Description; }
        }

        public string Text3
        {
            get { return string.Format("Next #: {0}", NextNo); }
        }

        public string Text4
        {
            // Formatted with the current culture's int ToString; for the default 0 the tile shows
            // "0".
            get { return PriorityNumber.ToString(); }
        }

        public string Text5
        {
            get { return CurrencyDescription; }
        }

        public ICommand EditCheckNumberCommand { get; set; }
    }
}
