/*
 * Models one row of a currency conversion list owned by a parent edit view model, and keeps a base
 * currency that one row has picked out of the other rows' choice lists. Each row copies the
 * parent's base currencies into its own collection and shows them through a filtered view. That
 * view hides any currency used by another row in the parent's Conversions. Setting a row's base
 * currency refreshes every other row's view, and the row's remove command deletes it from the
 * parent's Conversions.
 */
using System;
using System.Collections.Generic;
using System.Windows.Data;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using CODE.Framework.Wpf.Mvvm;
using System.Collections.ObjectModel;
using System.Linq;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Currency
{
    public class CurrencyConversionDataModel : ViewModel
    {
        private readonly CurrencyEditViewModel _parent;

        private Guid _baseCurrencyId;

        public CurrencyConversionDataModel(CurrencyEditViewModel parent)
        {
            _parent = parent;

            foreach (var baseCurrency in _parent.BaseCurrencies)
            {
                BaseCurrencies.Add(baseCurrency);
            }
            
            // Id must be set before BaseCurrencyId below, because the setter and the filter tell
            // this row apart from the others by Id.
            Id = Guid.NewGuid();
            
            ConvertedCurrencyId = Guid.Empty;
            ConversionFactor = Decimal.Zero;

            BaseCurrencyView = new CollectionViewSource { Source = BaseCurrencies };

            BaseCurrencyView.Filter += BaseCurrencyFilter;
            var item = BaseCurrencies.FirstOrDefault();
            // Defaults to the first copied currency, or Guid.Empty when the parent has none; the
            // empty case skips refreshing the other rows.
            BaseCurrencyId = item != null ? item.Id : Guid.Empty;
            
            // The label is the first text entry bound to RemoveConversion; First throws if no such
            // entry exists.
            RemoveConversionRowCommand = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.RemoveConversion).Text, false, (a, o) => RemoveRow(), null);
        }

        public CollectionViewSource BaseCurrencyView { get; set; }
        public ObservableCollection<UserDefinedListValueInformation> BaseCurrencies { get { return _baseCurrencies; } set { _baseCurrencies = value; } }

        public Guid Id { get; set; }

        private ObservableCollection<UserDefinedListValueInformation> _baseCurrencies = new ObservableCollection<UserDefinedListValueInformation>();

        public Guid BaseCurrencyId
        {
            get { return _baseCurrencyId; }
            set
            {
                _baseCurrencyId = value;
                
                // Guid.Empty means no selection, so the other rows are not refreshed. Example:
                // when row A picks a currency, row B's view re-runs BaseCurrencyFilter and that
                // currency drops out of B's list.
                if (value != Guid.Empty)
                {
                    foreach (var currencyConversion in _parent.Conversions.Where(conv => conv.Id != Id))
                    {
                        currencyConversion.BaseCurrencyView.View.Refresh();
                    }
                }
                
                NotifyChanged("BaseCurrencyId");

            }
        }

        public Guid ConvertedCurrencyId { get; set; }
        
        public decimal ConversionFactor { get; set; }

        public ViewAction RemoveConversionRowCommand { get; set; }

        private void RemoveRow()
        {
            
            _parent.Conversions.Remove(this);

        }

        public void BaseCurrencyFilter(object sender, FilterEventArgs e)
        {
            // A null item returns without touching Accepted, so it stays in the view.
            if (e.Item == null)
                return;

            var filterItem = (UserDefinedListValueInformation) e.Item;

            // The item is accepted when it is this row's own base currency, or when no other
            // row uses it as its base currency.
            e.Accepted = filterItem.Id == BaseCurrencyId || !_parent.Conversions.Any(itm => itm.Id != Id && itm.BaseCurrencyId == filterItem.Id);

            NotifyChanged("BaseCurrencyView");

        }

    }
}
