/*
 * Holds the state behind a currency list: the currencies shown, the selected one, the accounting
 * system type and whether syncing is allowed. Each setter stores its value and raises a change
 * notification by property name. The sync and selection setters also send an
 * InvalidateActionsRequired alert, so available actions can be re-checked.
 */
using System.Collections.ObjectModel;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Currency
{
    public class CurrencyListModel : ViewModelLite
    {
        private AccountingSystemType _accountingSystemType;
        private bool _canSyncCurrency;
        private ObservableCollection<CurrencyModel> _currencyModelList;
        private CurrencyModel _selectedCurrencyModel;

        public CurrencyListModel()
        {
            // Assigning through the setters means the constructor itself raises notifications and
            // sends two alerts.
            CanSyncCurrency = false;
            // Starts with no selection.
            SelectedCurrencyModel = null;
            // Starts empty rather than null, so bindings can enumerate it before anything is
            // loaded.
            CurrencyModelList = new ObservableCollection<CurrencyModel>();
        }


        public AccountingSystemType AccountingSystemType
        {
            get { return _accountingSystemType; }
            set
            {
                _accountingSystemType = value;
                // There is no equality check, so assigning the same value still notifies.
                NotifyChanged("AccountingSystemType");
            }
        }

        public bool CanSyncCurrency
        {
            get { return _canSyncCurrency; }
            set
            {
                _canSyncCurrency = value;
                NotifyChanged("CanSyncCurrency");
                SendAlert(AlertType.InvalidateActionsRequired);
            }
        }


        public ObservableCollection<CurrencyModel> CurrencyModelList
        {
            get { return _currencyModelList; }
            set
            {
                _currencyModelList = value;
                // Only fires when the collection is replaced; adding or removing items is reported
                // by the collection itself.
                NotifyChanged("CurrencyModelList");
            }
        }

        public CurrencyModel SelectedCurrencyModel
        {
            get { return _selectedCurrencyModel; }
            set
            {
                _selectedCurrencyModel = value;
                NotifyChanged("SelectedCurrencyModel");
                SendAlert(AlertType.InvalidateActionsRequired);
            }
        }
    }
}
