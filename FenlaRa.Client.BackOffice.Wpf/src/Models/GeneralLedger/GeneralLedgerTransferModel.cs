/*
 * Holds the parameters of one general ledger transfer as bindable properties: the date range, yard
 * choice, GL account selections, vendor and reference text, data source choices, and flags for how
 * purchases and checks are handled. Most setters just store the value and raise NotifyChanged. Two
 * do more: EndDate moves any time to the last tick of its day, and YardId sends a
 * SelectedYardChanged alert before its change notice. Clone returns a shallow copy, so lists and
 * account objects are shared between copy and original.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Models.GeneralLedger.BuyModels;
using FenlaRa.GeneralLedger.Objects;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;
using CODE.Framework.Wpf.Mvvm;

namespace FenlaRa.Client.BackOffice.Wpf.Models.GeneralLedger
{
    public class GeneralLedgerTransferModel : ViewModelLite, ICloneable
    {
        private GlAccountNumberInformation _accountsPayableAccountNumberInformation;

        private string _alternateCurrencyVendor;

        private GlAccountNumberInformation _cashAccountNumberInformation;

        private string _classCode;

        private Guid _currencyId;

        private string _dataSource;

        private List<string> _dataSourceList;

        private GlAccountNumberInformation _defaultExchangeGainOrLossAccount;

        private DateTime _endDate;

        /// <summary>
        /// Backing field for ExchangeRateGainOrLossAccountInformation; the field name and the
        /// property name differ, so search for both when tracing uses.
        /// </summary>
        private GlAccountNumberInformation _exchangeRageGainOrLossAccountInformation;

        private GlAccountNumberInformation _ezCashAccountNumberInformation;

        private DateTime? _lastTransferDate;

        private string _lastTransferNumber;

        private bool _matchByInventoryGlId;

        private string _odbcDataSourceName;

        private bool _postPurchasesToCogs;

        private bool _postPurchasesToInventory;

        private string _referenceNumber;

        private DateTime _startDate;

        private bool _transferByGlAccountSelected;

        private bool _transferByItemSelected;

        private bool _transferIndividualChecks;

        private string _vendorName;

        private GlAccountNumberInformation _writeOffAccountNumberInformation;

        private Guid _yardId;

        private List<YardListInformation> _yards;

        /// <summary>
        /// TransferIndividualChecks is the only flag that starts true. Five account selections
        /// start as new, empty GlAccountNumberInformation instances, while CurrencyId stays
        /// Guid.Empty and OdbcDataSourceName and DefaultExchangeGainOrLossAccount stay null.
        /// </summary>
        public GeneralLedgerTransferModel()
        {
            AlternateCurrencyVendor = string.Empty;
            VendorName = string.Empty;
            ClassCode = string.Empty;
            ReferenceNumber = string.Empty;
            LastTransferDate = null;
            LastTransferNumber = string.Empty;
            TransferByItemSelected = false;
            MatchByInventoryGlId = false;
            TransferByGlAccountSelected = false;
            PostPurchasesToInventory = false;
            PostPurchasesToCogs = false;
            TransferIndividualChecks = true;
            // ToShortDateString then Parse drops the time of day, so StartDate begins at midnight
            // today; EndDate gets the same value and its setter then extends it to the last tick
            // of today.
            StartDate = DateTime.Parse(DateTime.Now.ToShortDateString());
            EndDate = DateTime.Parse(DateTime.Now.ToShortDateString());
            Yards = new List<YardListInformation>();
            // Assigning YardId here runs its setter, so a SelectedYardChanged alert is sent during
            // construction, while Yards is still the empty list set just above.
            YardId = Guid.Empty;
            DataSource = string.Empty;
            DataSourceList = new List<string>();
            AccountsPayableAccountNumberInformation = new GlAccountNumberInformation();
            CashAccountNumberInformation = new GlAccountNumberInformation();
            WriteOffAccountNumberInformation = new GlAccountNumberInformation();
            ExchangeRateGainOrLossAccountInformation = new GlAccountNumberInformation();
            EzCashAccountNumberInformation = new GlAccountNumberInformation();
        }

        public GlAccountNumberInformation AccountsPayableAccountNumberInformation
        {
            get { return _accountsPayableAccountNumberInformation; }
            set
            {
                _accountsPayableAccountNumberInformation = value;
                NotifyChanged("AccountsPayableAccountNumberInformation");
            }
        }

        public string AlternateCurrencyVendor
        {
            get { return _alternateCurrencyVendor; }
            set
            {
                _alternateCurrencyVendor = value;
                NotifyChanged("AlternateCurrencyVendor");
            }
        }

        public GlAccountNumberInformation CashAccountNumberInformation
        {
            get { return _cashAccountNumberInformation; }
            set
            {
                _cashAccountNumberInformation = value;
                NotifyChanged("CashAccountNumberInformation");
            }
        }

        public string ClassCode
        {
            get { return _classCode; }
            set
            {
                _classCode = value;
                NotifyChanged("ClassCode");
            }
        }

        public Guid CurrencyId
        {
            get { return _currencyId; }
            set
            {
                _currencyId = value;
                NotifyChanged("CurrencyId");
            }
        }

        public string DataSource
        {
            get { return _dataSource; }
            set
            {
                _dataSource = value;
                NotifyChanged("DataSource");
            }
        }

        /// <summary>
        /// DataSourceList is a plain List, so adding to it raises no change event; only assigning a
        /// new list notifies.
        /// </summary>
        public List<string> DataSourceList
        {
            get { return _dataSourceList; }
            set
            {
                _dataSourceList = value;
                NotifyChanged("DataSourceList");
            }
        }

        public GlAccountNumberInformation DefaultExchangeGainOrLossAccount
        {
            get { return _defaultExchangeGainOrLossAccount; }
            set
            {
                _defaultExchangeGainOrLossAccount = value;
                NotifyChanged("DefaultExchangeGainOrLossAccount");
            }
        }

        public DateTime EndDate
        {
            get { return _endDate; }
            set
            {
                // Example: any time on a given day is cut to that day's midnight by the short-date
                // round trip, AddDays(1) gives the next midnight, and AddTicks(-1) gives
                // 23:59:59.9999999 of the original day. Applying it again yields the same value,
                // so re-setting EndDate is stable. Both the formatting and the parsing use the
                // current culture.
                _endDate = DateTime.Parse(value.ToShortDateString()).AddDays(1).AddTicks(-1);
                NotifyChanged("EndDate");
            }
        }

        public GlAccountNumberInformation ExchangeRateGainOrLossAccountInformation
        {
            get { return _exchangeRageGainOrLossAccountInformation; }
            set
            {
                _exchangeRageGainOrLossAccountInformation = value;
                NotifyChanged("ExchangeRateGainOrLossAccountInformation");
            }
        }

        public GlAccountNumberInformation EzCashAccountNumberInformation
        {
            get { return _ezCashAccountNumberInformation; }
            set
            {
                _ezCashAccountNumberInformation = value;
                NotifyChanged("EzCashAccountNumberInformation");
            }
        }

        public DateTime? LastTransferDate
        {
            get { return _lastTransferDate; }
            set
            {
                _lastTransferDate = value;
                NotifyChanged("LastTransferDate");
            }
        }

        public string LastTransferNumber
        {
            get { return _lastTransferNumber; }
            set
            {
                _lastTransferNumber = value;
                NotifyChanged("LastTransferNumber");
            }
        }

        public bool MatchByInventoryGlId
        {
            get { return _matchByInventoryGlId; }
            set
            {
                _matchByInventoryGlId = value;
                NotifyChanged("MatchByInventoryGlId");
            }
        }

        public string OdbcDataSourceName
        {
            get { return _odbcDataSourceName; }
            set
            {
                _odbcDataSourceName = value;
                NotifyChanged("OdbcDataSourceName");
            }
        }

        public bool PostPurchasesToCogs
        {
            get { return _postPurchasesToCogs; }
            set
            {
                _postPurchasesToCogs = value;
                NotifyChanged("PostPurchasesToCogs");
            }
        }

        public bool PostPurchasesToInventory
        {
            get { return _postPurchasesToInventory; }
            set
            {
                _postPurchasesToInventory = value;
                NotifyChanged("PostPurchasesToInventory");
            }
        }

        public string ReferenceNumber
        {
            get { return _referenceNumber; }
            set
            {
                _referenceNumber = value;
                NotifyChanged("ReferenceNumber");
            }
        }

        /// <summary>
        /// Unlike EndDate, StartDate keeps any time of day it is given; only the constructor trims
        /// it to midnight. Nothing here keeps StartDate earlier than EndDate.
        /// </summary>
        public DateTime StartDate
        {
            get { return _startDate; }
            set
            {
                _startDate = value;
                NotifyChanged("StartDate");
            }
        }

        public bool TransferByGlAccountSelected
        {
            get { return _transferByGlAccountSelected; }
            set
            {
                _transferByGlAccountSelected = value;
                NotifyChanged("TransferByGlAccountSelected");
            }
        }

        public bool TransferByItemSelected
        {
            get { return _transferByItemSelected; }
            set
            {
                _transferByItemSelected = value;
                NotifyChanged("TransferByItemSelected");
            }
        }

        public bool TransferIndividualChecks
        {
            get { return _transferIndividualChecks; }
            set
            {
                _transferIndividualChecks = value;
                NotifyChanged("TransferIndividualChecks");
            }
        }

        public string VendorName
        {
            get { return _vendorName; }
            set
            {
                _vendorName = value;
                NotifyChanged("VendorName");
            }
        }

        public GlAccountNumberInformation WriteOffAccountNumberInformation
        {
            get { return _writeOffAccountNumberInformation; }
            set
            {
                _writeOffAccountNumberInformation = value;
                NotifyChanged("WriteOffAccountNumberInformation");
            }
        }

        public Guid YardId
        {
            get { return _yardId; }
            set
            {
                _yardId = value;
                // The field is updated before the alert, so a handler reading YardId already sees
                // the new value, and the alert goes out before the property change notice. It is
                // sent on every assignment, even of the same value.
                SendAlert(AlertType.SelectedYardChanged);
                NotifyChanged("YardId");
            }
        }

        public List<YardListInformation> Yards
        {
            get { return _yards; }
            set
            {
                _yards = value;
                NotifyChanged("Yards");
            }
        }

        /// <summary>
        /// MemberwiseClone copies fields one level deep: the clone gets its own dates, Guids, flags
        /// and string references, but shares the same Yards and DataSourceList lists and the same
        /// GlAccountNumberInformation objects with the original, so changes made inside those
        /// through one are seen by the other.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
