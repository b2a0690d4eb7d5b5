using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Yard.Models
{
    /// <summary>
    /// Accounting tab of the yard editor: the accounting system, the yard's general-ledger accounts
    /// and its vendors. CurrencyAccounts and CurrencyVendor hold those of the selected currency.
    /// </summary>
    public class AccountingInformationModel : ViewModelLite
    {
        private AccountingSystemType _selectedAccountingSystem;
        private List<UserDefinedListValueQuickDescInformation> _udlvQuickDescInformation;
        private ObservableCollection<GeneralLedgerAccountModel> _currencyAccounts;
        private GeneralLedgerVendorModel _currencyVendor;

        public AccountingInformationModel(Guid yardId)
        {
            YardId = yardId;
            GeneralLedgerAccountModels = new List<GeneralLedgerAccountModel>();
            GeneralLedgerVendors = new List<GeneralLedgerVendorModel>();
            UdlvQuickDescInformation = new List<UserDefinedListValueQuickDescInformation>();
            CurrencyAccounts = new ObservableCollection<GeneralLedgerAccountModel>();
        }

        public Guid YardId { get; private set; }

        public AccountingSystemType SelectedAccountingSystem
        {
            get { return _selectedAccountingSystem; }
            set
            {
                _selectedAccountingSystem = value;
                NotifyChanged("SelectedAccountingSystem");
            }
        }

        /// <summary>The account numbers the accounts are picked from.</summary>
        public List<UserDefinedListValueQuickDescInformation> UdlvQuickDescInformation
        {
            get { return _udlvQuickDescInformation; }
            set
            {
                _udlvQuickDescInformation = value;
                NotifyChanged("UdlvQuickDescInformation");
            }
        }

        /// <summary>All of the yard's accounts, in every currency; this is what is saved.</summary>
        public List<GeneralLedgerAccountModel> GeneralLedgerAccountModels { get; set; }

        /// <summary>All of the yard's vendors, one per currency; this is what is saved.</summary>
        public List<GeneralLedgerVendorModel> GeneralLedgerVendors { get; set; }

        public Guid SelectedCurrency { get; set; }

        public ObservableCollection<GeneralLedgerAccountModel> CurrencyAccounts
        {
            get { return _currencyAccounts; }
            set
            {
                _currencyAccounts = value;
                NotifyChanged("CurrencyAccounts");
            }
        }

        public GeneralLedgerVendorModel CurrencyVendor
        {
            get { return _currencyVendor; }
            set
            {
                _currencyVendor = value;
                NotifyChanged("CurrencyVendor");
            }
        }

        /// <summary>
        /// Shows one account per account type for the currency; a type the currency has no account
        /// for yet gets a new, unassigned one.
        /// </summary>
        public void SetAccountsBasedOnCurrency(Guid currencyId)
        {
            foreach (var accountType in Enum.GetValues(typeof(GlAccountType)).Cast<GlAccountType>().Distinct())
            {
                if (GeneralLedgerAccountModels.Any(a => a.CurrencyId == currencyId && a.AccountType == accountType)) continue;
                GeneralLedgerAccountModels.Add(new GeneralLedgerAccountModel { Id = Guid.NewGuid(), YardId = YardId, AccountType = accountType, CurrencyId = currencyId, GlAccountUdlvId = null });
            }
            CurrencyAccounts = new ObservableCollection<GeneralLedgerAccountModel>(GeneralLedgerAccountModels.Where(a => a.CurrencyId == currencyId).OrderBy(a => a.AccountType));
        }

        public void SetVendorBasedOnCurrency(Guid currencyId)
        {
            CurrencyVendor = GeneralLedgerVendors.FirstOrDefault(v => v.CurrencyId == currencyId);
        }
    }
}
