/*
 * Editable model of a checking account: name, description, yard, priority, next number, payment
 * options and currency details. Each property setter stores the value and calls NotifyChanged with
 * the property's name. The constructor runs each setter once to fill in blank or default values.
 * Clone returns a shallow copy that can be edited without changing the original's fields.
 */
using System;
using FenlaRa.Client.BackOffice.Wpf.Classes;

namespace FenlaRa.Client.BackOffice.Wpf.Models.LocalComputerSettings.Models
{
    public class CheckingAccountModel : ViewModelLite, ICloneable
    {
        public CheckingAccountModel()
        {
            Id = Guid.Empty;
            Name = String.Empty;
            Description = String.Empty;
            YardId = Guid.Empty;
            PriorityNumber = 0;
            IsDisabled = false;
            // NextNo starts at 1, while PriorityNumber starts at 0.
            NextNo = 1;
            PosiPay = false;
            AllowAchTransfer = false;
            // CurrencyId is a nullable Guid but starts as Guid.Empty, not null, so a check for
            // HasValue is true on a new instance.
            CurrencyId = Guid.Empty;
            CurrencyDescription = String.Empty;
            CurrencyConversionFactor = 0;
        }

        #region Properties

        public Guid Id
        {
            get { return _id; }
            set
            {
                _id = value;
                NotifyChanged("Id");
            }
        }

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                NotifyChanged("Name");
            }
        }

        public string Description
        {
            get { return _description; }
            set
            {
                _description = value;
                NotifyChanged("Description");
            }
        }

        public Guid YardId
        {
            get { return _yardId; }
            set
            {
                _yardId = value;
                NotifyChanged("YardId");
            }
        }

        public int PriorityNumber
        {
            get { return _priorityNumber; }
            set
            {
                _priorityNumber = value;
                NotifyChanged("PriorityNumber");
            }
        }

        public bool IsDisabled
        {
            get { return _isDisabled; }
            set
            {
                _isDisabled = value;
                NotifyChanged("IsDisabled");
            }
        }

        public int NextNo
        {
            get { return _nextNo; }
            set
            {
                _nextNo = value;
                NotifyChanged("NextNo");
            }
        }

        public bool PosiPay
        {
            get { return _posiPay; }
            set
            {
                _posiPay = value;
                NotifyChanged("PosiPay");
            }
        }

        public bool AllowAchTransfer
        {
            get { return _allowAchTransfer; }
            set
            {
                _allowAchTransfer = value;
                NotifyChanged("AllowAchTransfer");
            }
        }

        public Guid? CurrencyId
        {
            get { return _currencyId; }
            set
            {
                _currencyId = value;
                NotifyChanged("CurrencyId");
            }
        }

        public string CurrencyDescription
        {
            get { return _currencyDescription; }
            set
            {
                _currencyDescription = value;
                NotifyChanged("CurrencyDescription");
            }
        }

        public decimal CurrencyConversionFactor
        {
            get { return _currencyConversionFactor; }
            set
            {
                _currencyConversionFactor = value;
                NotifyChanged("CurrencyConversionFactor");
            }
        }

        #endregion
        #region Fields

        private Guid _id;

        private string _name;

        private string _description;

        private Guid _yardId;

        private int _priorityNumber;

        private bool _isDisabled;

        private int _nextNo;

        private bool _posiPay;

        private bool _allowAchTransfer;

        private Guid? _currencyId;

        private string _currencyDescription;

        private decimal _currencyConversionFactor;

        #endregion

        /// <summary>
        /// MemberwiseClone copies every field, including any held by the base class, without
        /// running the constructor or any setter, so cloning calls no NotifyChanged. The fields
        /// here are value types, Guids or immutable strings, so changing a property on the copy
        /// leaves the original as it was. For example, clone an account named "Main" and set the
        /// clone's Name to "Payroll": the original still reads "Main".
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
