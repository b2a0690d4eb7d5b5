using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Buy.Models;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
    /// <summary>
    /// Currency of one ticket. Prices are kept in the yard currency (Price) and in the ticket's
    /// assigned currency (PriceInAssignedCurrency); the factor turns one yard unit into the
    /// assigned currency. Sends CurrencyChanged when the currency is changed and TicketIdSet when
    /// a ticket id is set.
    /// </summary>
    public class TicketCurrencyHandlerViewModel : ViewModelLite, IDisposable
    {
        private ObservableCollection<CurrencyModel> _currencyList;
        private CurrencyModel _selectedCurrency;
        private Guid _ticketHeadId;
        private decimal _conversionFactor;
        private bool _suppressCurrencyAlert;
        private Guid? _pendingCurrencyId;

        public TicketCurrencyHandlerViewModel()
        {
            _conversionFactor = decimal.One;
            ReloadCurrencies();
        }

        public ObservableCollection<CurrencyModel> CurrencyList
        {
            get { return _currencyList; }
            set
            {
                _currencyList = value;
                NotifyChanged("CurrencyList");
            }
        }

        /// <summary>
        /// Choosing another currency takes its factor from the list and sends CurrencyChanged.
        /// </summary>
        public CurrencyModel SelectedCurrency
        {
            get { return _selectedCurrency; }
            set
            {
                var changed = value != null && (_selectedCurrency == null || _selectedCurrency.Id != value.Id);
                _selectedCurrency = value;
                ConversionFactor = GetListConversionFactor(value);
                NotifyChanged("SelectedCurrency");
                if (changed && !_suppressCurrencyAlert)
                    SendAlert(AlertType.CurrencyChanged);
            }
        }

        /// <summary>
        /// Yard currency to assigned currency; 1 when the ticket is in the yard currency.
        /// </summary>
        public decimal ConversionFactor
        {
            get { return _conversionFactor; }
            set
            {
                _conversionFactor = value;
                NotifyChanged("ConversionFactor");
            }
        }

        public Guid TicketHeadId
        {
            get { return _ticketHeadId; }
            set
            {
                var changed = _ticketHeadId != value;
                _ticketHeadId = value;
                if (changed && value != Guid.Empty)
                    SendAlert(AlertType.TicketIdSet, value);
            }
        }

        /// <summary>
        /// Loads the currencies and selects the yard currency without sending CurrencyChanged.
        /// </summary>
        public void ReloadCurrencies()
        {
            _pendingCurrencyId = YardOptions.CurrencyId;
            AsyncWorker.Execute(() => GetCurrencyList(new GetCurrencyListRequest()), response =>
            {
                if (!response.Success)
                {
                    StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Error);
                    return;
                }
                CurrencyList = (response.CurrencyList ?? new List<CurrencyInformation>()).ConvertToObservableType<CurrencyInformation, CurrencyModel>();
                if (_pendingCurrencyId.HasValue)
                    SetCurrencyById(_pendingCurrencyId, true);
            });
        }

        /// <summary>
        /// Selects the currency with that id; with suppressAlert no CurrencyChanged is sent. Before
        /// the list has loaded, the id is kept and selected once it arrives.
        /// </summary>
        public void SetCurrencyById(Guid? currencyId, bool suppressAlert = false)
        {
            var id = currencyId ?? YardOptions.CurrencyId;
            var currency = CurrencyList == null ? null : CurrencyList.FirstOrDefault(c => c.Id == id);
            if (currency == null)
            {
                _pendingCurrencyId = id;
                return;
            }
            _pendingCurrencyId = null;
            _suppressCurrencyAlert = suppressAlert;
            try
            {
                SelectedCurrency = currency;
            }
            finally
            {
                _suppressCurrencyAlert = false;
            }
        }

        /// <summary>
        /// Takes the factor the service gives now between the yard currency and the ticket currency
        /// and keeps it for this ticket, in place of the factor in the currency list.
        /// </summary>
        public void LoadTicketHeadCurrencyConversionFactorAtClose()
        {
            if (SelectedCurrency == null || SelectedCurrency.Id == YardOptions.CurrencyId)
                return;
            var request = new GetCurrencyConversionFactorRequest
            {
                FromCurrencyId = YardOptions.CurrencyId,
                ToCurrencyId = SelectedCurrency.Id,
                YardId = YardOptions.YardId
            };
            AsyncWorker.Execute(() => GetCurrencyConversionFactor(request), response =>
            {
                if (response.Success && response.ConversionFactor != 0)
                    ConversionFactor = response.ConversionFactor;
                else if (!response.Success)
                    StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Error);
            });
        }

        /// <summary>
        /// Yard currency amount to the ticket currency.
        /// </summary>
        public decimal ConvertValueTo(decimal value)
        {
            return value * ConversionFactor;
        }

        /// <summary>
        /// Amount in the given currency (the ticket currency when null) to the yard currency.
        /// </summary>
        public decimal ConvertValueFrom(decimal value, Guid? currencyId = null)
        {
            var factor = currencyId == null || (SelectedCurrency != null && currencyId == SelectedCurrency.Id)
                ? ConversionFactor
                : GetListConversionFactor(CurrencyList == null ? null : CurrencyList.FirstOrDefault(c => c.Id == currencyId));
            return factor == 0 ? value : value / factor;
        }

        /// <summary>
        /// Sets a line price. With convert false the price is taken as the yard price and the
        /// assigned price is left as it is; otherwise the other currency is worked out from the
        /// given one, which is the yard price when isBaseCurrency is set.
        /// </summary>
        public void SetLineItemPrice(LineItemDataViewModel lineItem, decimal price, bool convert, bool isBaseCurrency, bool notify)
        {
            if (!convert)
            {
                lineItem.Price = price;
            }
            else if (isBaseCurrency)
            {
                lineItem.Price = price;
                lineItem.PriceInAssignedCurrency = ConvertValueTo(price);
            }
            else
            {
                lineItem.PriceInAssignedCurrency = price;
                lineItem.Price = ConvertValueFrom(price);
            }
            if (!notify)
                return;
            lineItem.NotifyChanged("Price");
            lineItem.NotifyChanged("PriceInAssignedCurrency");
        }

        /// <summary>
        /// Sets a money deduction entered in the ticket currency.
        /// </summary>
        public void SetLineItemDeduction(LineItemDeductionDataViewModel deduction, decimal amount)
        {
            deduction.DeductDollarAmountInAssignedCurrency = amount;
            deduction.DeductDollarAmount = Math.Round(ConvertValueFrom(amount), 2, MidpointRounding.AwayFromZero);
            if (SelectedCurrency != null)
                deduction.CurrencyId = SelectedCurrency.Id;
        }

        /// <summary>
        /// Works out the extended amounts and taxes of a line in both currencies: price per unit of
        /// measure times the quantity (each and load units) or the net weight converted from the
        /// scale unit, less the money deductions. On a currency change the assigned price follows
        /// the new factor, except while a ticket loads.
        /// </summary>
        public void RecalculateTicketItem(LineItemDataViewModel lineItem, bool isCurrencyChange = false, bool isTicketLoad = false)
        {
            if (isCurrencyChange && !isTicketLoad)
            {
                lineItem.PriceInAssignedCurrency = ConvertValueTo(lineItem.Price);
                foreach (var deduction in lineItem.ItemDeductions.Where(d => d.TicketItemDeductionStatus == (int)TicketItemDeductionStatus.Closed))
                {
                    deduction.DeductDollarAmountInAssignedCurrency = Math.Round(ConvertValueTo(deduction.DeductDollarAmount), 2, MidpointRounding.AwayFromZero);
                    if (SelectedCurrency != null)
                        deduction.CurrencyId = SelectedCurrency.Id;
                }
            }

            var units = lineItem.UnitOfMeasure.IsQuantity()
                ? lineItem.Quantity
                : UnitConverter.ConvertToUnit(lineItem.NetWeight, UnitOfMeasureHelper.GetConversionWeightEnum(lineItem.ScaleUnit), UnitOfMeasureHelper.GetConversionWeightEnum(lineItem.UnitOfMeasure));
            var activeDeductions = lineItem.ItemDeductions.Where(d => d.TicketItemDeductionStatus == (int)TicketItemDeductionStatus.Closed).ToList();

            lineItem.ExtendedAmount = Math.Round(lineItem.Price * units - activeDeductions.Sum(d => d.DeductDollarAmount), 2, MidpointRounding.AwayFromZero);
            lineItem.ExtendedAmountInAssignedCurrency = Math.Round(lineItem.PriceInAssignedCurrency * units - activeDeductions.Sum(d => d.DeductDollarAmountInAssignedCurrency), 2, MidpointRounding.AwayFromZero);

            foreach (var tax in lineItem.TicketItemTaxList)
            {
                tax.TaxAmount = tax.TaxPercent / 100 * lineItem.ExtendedAmount;
                tax.TaxAmountInAssignedCurrency = tax.TaxPercent / 100 * lineItem.ExtendedAmountInAssignedCurrency;
                if (SelectedCurrency != null)
                    tax.CurrencyId = SelectedCurrency.Id;
            }
        }

        /// <summary>
        /// Gives a line going to the service, and its deductions and taxes, the ticket currency
        /// where they have none.
        /// </summary>
        public void EnsureCurrencyIsAssigned(LineItemInformation lineItem)
        {
            var currencyId = SelectedCurrency != null ? SelectedCurrency.Id : YardOptions.CurrencyId;
            if (lineItem.CurrencyId == null || lineItem.CurrencyId == Guid.Empty)
                lineItem.CurrencyId = currencyId;
            foreach (var deduction in lineItem.LineItemDeduction.Where(d => d.CurrencyId == null || d.CurrencyId == Guid.Empty))
                deduction.CurrencyId = currencyId;
            foreach (var tax in lineItem.LineItemTax.Where(t => t.CurrencyId == null || t.CurrencyId == Guid.Empty))
                tax.CurrencyId = currencyId;
        }

        public void Dispose()
        {
            Alert = null;
            _pendingCurrencyId = null;
            CurrencyList = null;
        }

        private decimal GetListConversionFactor(CurrencyModel currency)
        {
            if (currency == null || currency.Id == YardOptions.CurrencyId || CurrencyList == null)
                return decimal.One;
            var conversion = CurrencyList.SelectMany(c => c.Conversions)
                .FirstOrDefault(c => c.BaseCurrencyId == YardOptions.CurrencyId && c.ConvertedCurrencyId == currency.Id);
            return conversion == null || conversion.ConversionFactor == 0 ? decimal.One : conversion.ConversionFactor;
        }

        private static GetCurrencyListResponse GetCurrencyList(GetCurrencyListRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetCurrencyList(request)) as GetCurrencyListResponse;
            return response ?? ServiceHelper.PopulateNullResponse<GetCurrencyListResponse>();
        }

        private static GetCurrencyConversionFactorResponse GetCurrencyConversionFactor(GetCurrencyConversionFactorRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetCurrencyConversionFactor(request)) as GetCurrencyConversionFactorResponse;
            return response ?? ServiceHelper.PopulateNullResponse<GetCurrencyConversionFactorResponse>();
        }
    }
}
