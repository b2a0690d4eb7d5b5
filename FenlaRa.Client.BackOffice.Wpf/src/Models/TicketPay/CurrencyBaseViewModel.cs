/*
 * Supplies view models with a currency list fetched from the back-office service and a selected
 * currency whose changes reach a subclass hook. The constructor creates an empty collection and
 * then starts an asynchronous fetch. When the fetch succeeds, the collection is replaced, the
 * multi-currency flag is computed and a selection is made: either a synthetic "All" item inserted
 * at index 0, or the currency whose Id matches YardOptions.CurrencyId. Setting SelectedCurrency to
 * a non-null value runs HandleCurrencyChange before any change notification is raised.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Currency;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.TicketPay
{
    public abstract class CurrencyBaseViewModel : IdentifiableViewModel
    {
        private ObservableCollection<CurrencyModel> _currencyCollection;
        
        private bool _isMultiCurrency;
        private CurrencyModel _selectedCurrency;

        public bool HasSelectAllOption { get; set; }

        public ObservableCollection<CurrencyModel> CurrencyCollection
        {
            get { return _currencyCollection; }
            set
            {
                _currencyCollection = value;
                NotifyChanged(() => CurrencyCollection);
            }
        }

        public bool IsMultiCurrency
        {
            get { return _isMultiCurrency; }
            set
            {
                _isMultiCurrency = value;
                NotifyChanged(() => IsMultiCurrency);
            }
        }

        public bool IsDefaultCurrencySelected
        {
            // True only when a currency is selected and its Id equals the configured yard
            // currency; a null selection gives false.
            get { return SelectedCurrency != null && SelectedCurrency.Id == YardOptions.CurrencyId; }
        }

        public CurrencyModel SelectedCurrency
        {
            get { return _selectedCurrency; }
            set
            {
                _selectedCurrency = value;
                // A null selection skips the subclass hook but still raises both notifications, so
                // bindings still clear.
                if (value != null)
                {
                    HandleCurrencyChange(value);
                }

                // IsDefaultCurrencySelected is computed from SelectedCurrency and has no setter,
                // so it must be notified here.
                NotifyChanged(()=>IsDefaultCurrencySelected);
                NotifyChanged(() => SelectedCurrency);
            }
        }

        protected CurrencyBaseViewModel()
        {
            Initialize();
            LoadCurrencyCollection();
        }

        protected CurrencyBaseViewModel(bool includeSelectAllOption):this()
        {
            // The load started by this() reads HasSelectAllOption only in its completion callback,
            // so this flag affects the selection only if that callback runs after this line.
            HasSelectAllOption = includeSelectAllOption;
        }

        public abstract void HandleCurrencyChange(CurrencyModel currency);

        private static GetCurrencyListResponse GetCurrencyList(GetCurrencyListRequest request)
        {
            // The "as" cast turns an unexpected result type into null; null is replaced by
            // PopulateNullResponse, so callers test Success instead of null.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetCurrencyList(request)) as GetCurrencyListResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetCurrencyListResponse>();
            }
            return response;
        }

        protected void Initialize()
        {
            CurrencyCollection = new ObservableCollection<CurrencyModel>();
        }

        private void LoadCurrencyCollection()
        {
            AsyncWorker.Execute(() => GetCurrencyList(new GetCurrencyListRequest()),
            (response) =>
            {
                if (response.Success)
                {
                    SetCurrencyCollection(response.CurrencyList);
                }
                else
                {
                    StatusMessageHelper.Show(response.FailureInformation, type: ApplicationStatus.Error);
                }
            });
        }
        
        private void SetCurrencyCollection(IEnumerable<CurrencyInformation> currencyList)
        {
            // A null list keeps the current collection, which is the empty one from Initialize, so
            // the count is 0 and IsMultiCurrency is false.
            if (currencyList != null) CurrencyCollection = currencyList.ConvertToObservableType<CurrencyInformation, CurrencyModel>();
            // Computed before the "All" item is inserted, so the synthetic entry is not counted:
            // one real currency plus "All" still gives false.
            IsMultiCurrency = CurrencyCollection.Count > 1;
            if (HasSelectAllOption)
            {
                var allCurrencyItem = new CurrencyModel {Id = Guid.Empty, Code = "All", Description = "All Currencies"};
                CurrencyCollection.Insert(0, allCurrencyItem);
                SelectedCurrency = allCurrencyItem; 
            }
            else
            {
                // FirstOrDefault yields null when the yard currency is not in the list, which
                // leaves nothing selected and skips HandleCurrencyChange.
                SelectedCurrency = CurrencyCollection.FirstOrDefault(c => c.Id == YardOptions.CurrencyId);
            }        
        }
    }
}
