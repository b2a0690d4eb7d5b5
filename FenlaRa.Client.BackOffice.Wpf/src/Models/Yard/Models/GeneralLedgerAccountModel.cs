/*
 * Holds one general ledger account of a yard as bindable state. Each setter stores its value and
 * then passes the property's name to NotifyChanged. The constructor sets every property through
 * its setter, so those notifications already fire during construction. GlAccountUdlvId is the only
 * property whose setter also sends a SelectionChanged alert, and that alert carries the account's
 * Id rather than the newly selected value.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;
using System;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Yard.Models
{
    public class GeneralLedgerAccountModel : ViewModelLite
    {
        public GeneralLedgerAccountModel()
        {
            // Id is assigned first, so the SelectionChanged alert raised when GlAccountUdlvId is
            // set three lines below carries Guid.Empty.
            Id = Guid.Empty;
            YardId = Guid.Empty;
            AccountType = GlAccountType.Debit;
            GlAccountUdlvId = Guid.Empty;
            CodeValue = string.Empty;
            Description = string.Empty;
            CurrencyId = Guid.Empty;
        }

        private Guid _id;
        public Guid Id
        {
            get { return _id; }
            set
            {
                _id = value;
                NotifyChanged("Id");
            }
        }

        private Guid _yardId;
        public Guid YardId
        {
            get { return _yardId; }
            set
            {
                _yardId = value;
                NotifyChanged("YardId");
            }
        }

        private GlAccountType _accountType;
        public GlAccountType AccountType
        {
            get { return _accountType; }
            set
            {
                _accountType = value;
                NotifyChanged("AccountType");
            }
        }

        /// <summary>
        /// Nullable here, while the vendor model's CurrencyId is not nullable.
        /// </summary>
        private Guid? _glAccountUdlvId;
        public Guid? GlAccountUdlvId
        {
            get { return _glAccountUdlvId; }
            // The alert is sent before NotifyChanged and on every assignment, even when the value
            // is unchanged.
            set {
                _glAccountUdlvId = value;
                SendAlert(AlertType.SelectionChanged, Id);
                NotifyChanged("GlAccountUdlvId");
            }
        }

        private string _codeValue;
        public string CodeValue
        {
            get { return _codeValue; }
            set
            {
                _codeValue = value;
                NotifyChanged("CodeValue");
            }
        }

        private string _description;
        public string Description
        {
            get { return _description; }
            set
            {
                _description = value;
                NotifyChanged("Description");
            }
        }

        private Guid? _currencyId;
        public Guid? CurrencyId
        {
            get { return _currencyId; }
            set
            {
                _currencyId = value;
                NotifyChanged("CurrencyId");
            }
        }
    }
}
