/*
 * Picks the carrier, freight rate and freight commodity for a ticket. Choosing a carrier loads its
 * freight rates, and when exactly one rate comes back it is selected automatically. Selecting a
 * rate fetches the rate's commodity, stamps it with the rate's unit and copies the rate into
 * FreightPrice, which in turn writes ScalePrice on that commodity. The gross and net totals are
 * computed on every read, from the ticket lines that are neither voided nor of the freight
 * commodity, converted to pounds. The carrier and rate pickers open separate views and apply the
 * result from their ViewClosed handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Customer;
using FenlaRa.Client.BackOffice.Wpf.Models.Shipping;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
    /// <summary>
    /// Picks the carrier, freight rate and freight commodity of a ticket and totals the weight
    /// of its lines in pounds. A price typed in place of the rate marks the price as overridden.
    /// </summary>
    public class CreateFreightItemViewModel : ViewModel
    {
        private readonly List<LineItemDataViewModel> _lineItems;
        private CustomerListDataViewModel _selectedCarrier;
        private FreightRateDataModel _selectedFreightRate;
        private CommodityListDataViewModel _selectedFreightCommodity;
        private decimal _freightPrice;
        private bool _isByNet;

        public CreateFreightItemViewModel(List<LineItemDataViewModel> lineItems, bool freightExist, Guid carrierId, Guid freightRateId, CommodityListDataViewModel freightDeductionCommodity)
        {
            // A null list becomes an empty one, so FreightLines and the weight totals still work
            // and return 0.
            _lineItems = lineItems ?? new List<LineItemDataViewModel>();
            // Rates must exist before SetCarrier runs and before SelectRateCommand's can-execute
            // check reads Rates.Count.
            Rates = new List<FreightRateDataModel>();
            // The existing freight commodity is preset only when freight already exists and the
            // commodity has an id. A rate selected further down replaces it.
            if (freightExist && freightDeductionCommodity != null && freightDeductionCommodity.Id != Guid.Empty)
                SelectedFreightCommodity = freightDeductionCommodity;
            if (carrierId != Guid.Empty)
            {
                // SetCarrier may already select a lone rate. The lookup that follows then picks
                // the stored rate by id, and leaves the current selection unchanged when no rate
                // matches.
                SetCarrier(Helper.GetCustomerListInfo(carrierId).ConvertToType<CustomerListInformation, CustomerListDataViewModel>());
                var rate = Rates.FirstOrDefault(r => r.Id == freightRateId);
                if (rate != null)
                    SelectedFreightRate = rate;
            }

            // Ok stays disabled until a freight commodity is chosen.
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Ok), false, (a, o) => Controller.CloseViewForModel(this),
                (a, o) => SelectedFreightCommodity != null));
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Cancel), false, (a, o) =>
            {
                // IsCancel is set before the view closes, so a caller reading the model when the
                // view closes sees the cancel.
                IsCancel = true;
                Controller.CloseViewForModel(this);
            }));
            SelectCarrierCommand = new ViewAction(string.Empty, false, (a, o) => SelectCarrier());
            // The rate picker is offered only when there are two or more rates; with a single
            // rate, SetCarrier has already chosen it.
            SelectRateCommand = new ViewAction(string.Empty, false, (a, o) => SelectRate(), (a, o) => Rates.Count > 1);
        }

        public bool IsCancel { get; set; }
        public ViewAction SelectCarrierCommand { get; set; }
        public ViewAction SelectRateCommand { get; set; }
        public List<FreightRateDataModel> Rates { get; private set; }

        public CustomerListDataViewModel SelectedCarrier
        {
            get { return _selectedCarrier; }
            set
            {
                _selectedCarrier = value;
                NotifyChanged("SelectedCarrier");
            }
        }

        /// <summary>
        /// Choosing a rate takes its commodity as the freight commodity, priced at the rate.
        /// </summary>
        public FreightRateDataModel SelectedFreightRate
        {
            get { return _selectedFreightRate; }
            set
            {
                _selectedFreightRate = value;
                NotifyChanged("SelectedFreightRate");
                // Clearing the rate keeps the current commodity and price as they are.
                if (value == null)
                    return;
                var commodity = Helper.GetCommodityInfo(value.CommodityId).ConvertToType<CommodityInformation, CommodityListDataViewModel>();
                commodity.UnitOfMeasure = value.UnitOfMeasure;
                // The commodity is assigned before FreightPrice, so the FreightPrice setter writes
                // ScalePrice onto this new commodity rather than onto the old one.
                SelectedFreightCommodity = commodity;
                FreightPrice = value.Rate;
            }
        }

        public CommodityListDataViewModel SelectedFreightCommodity
        {
            get { return _selectedFreightCommodity; }
            set
            {
                _selectedFreightCommodity = value;
                NotifyChanged("SelectedFreightCommodity");
            }
        }

        public decimal FreightPrice
        {
            get { return _freightPrice; }
            set
            {
                _freightPrice = value;
                if (SelectedFreightCommodity != null)
                    SelectedFreightCommodity.ScalePrice = value;
                NotifyChanged("FreightPrice");
                // PriceWasOverridden is computed from FreightPrice, so it is re-announced here.
                NotifyChanged("PriceWasOverridden");
            }
        }

        public bool PriceWasOverridden
        {
            // For example, a rate of 0.05 with a typed price of 0.06 gives true. With no rate
            // selected the result is always false.
            get { return SelectedFreightRate != null && FreightPrice != SelectedFreightRate.Rate; }
        }

        /// <summary>
        /// Freight is charged on the net weight when set, otherwise on the gross weight.
        /// </summary>
        public bool IsByNet
        {
            get { return _isByNet; }
            set
            {
                _isByNet = value;
                NotifyChanged("IsByNet");
            }
        }

        /// <summary>
        /// Gross weight of the lines that are not voided and not freight, in pounds.
        /// </summary>
        public decimal ConvertedGrossWeight
        {
            get { return FreightLines().Sum(l => ToPounds(l.GrossWeight, l.ScaleUnit)); }
        }

        public decimal ConvertedNetWeight
        {
            // Uses the same lines as the gross total. Net weight is gross minus tare minus the
            // line's deducted weight, converted to pounds.
            get { return FreightLines().Sum(l => ToPounds(l.NetWeight, l.ScaleUnit)); }
        }

        private IEnumerable<LineItemDataViewModel> FreightLines()
        {
            // When no freight commodity is chosen, only voided lines are left out. Each line needs
            // a non-null Commodity, which a LineItemDataViewModel gets in its constructor.
            return _lineItems.Where(l => !l.IsTicketItemVoided && (SelectedFreightCommodity == null || l.Commodity.Id != SelectedFreightCommodity.Id));
        }

        private static decimal ToPounds(decimal weight, string unit)
        {
            // The line's unit text is mapped to a conversion enum, and the weight is converted
            // from that unit into pounds.
            return UnitConverter.ConvertToUnit(weight, UnitOfMeasureHelper.GetConversionWeightEnum(unit), ConversionWeight.LB);
        }

        private void SetCarrier(CustomerListDataViewModel carrier)
        {
            // The carrier must not be null, because its Id is read for the rate request. The rates
            // requested are those for this carrier and the current yard.
            SelectedCarrier = carrier;
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetFreightRates(new GetFreightRatesRequest { CarrierId = carrier.Id, BaseYardId = YardOptions.YardId })) as GetFreightRatesResponse
                           ?? ServiceHelper.PopulateNullResponse<GetFreightRatesResponse>();
            if (!response.Success)
                StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Error);
            // On a failed call the error is shown on the status bar and the rate list is emptied.
            Rates = response.Success ? response.Rates.ConvertListType<FreightRateInformation, FreightRateDataModel>() : new List<FreightRateDataModel>();
            NotifyChanged("Rates");
            // With two or more rates, or none, the selection is cleared and the previous commodity
            // and price are kept.
            SelectedFreightRate = Rates.Count == 1 ? Rates[0] : null;
        }

        private void SelectCarrier()
        {
            var sinks = new ViewResultEventSinks();
            sinks.ViewClosed += (s, args) =>
            {
                var lookup = args.ViewResult.Model as CustomerLookupViewModel;
                // A closed lookup with a different model, a cancel or no selection leaves the
                // carrier unchanged.
                if (lookup == null || lookup.IsCancel || lookup.SelectedCustomer == null)
                    return;
                SetCarrier(lookup.SelectedCustomer);
            };
            Controller.Action("Customer", "CustomerLookupActiveOnly", new { contactLookupType = ContactLookupType.Carrier }, sinks);
        }

        private void SelectRate()
        {
            var sinks = new ViewResultEventSinks();
            sinks.ViewClosed += (s, args) =>
            {
                var picker = args.ViewResult.Model as SelectFreightRateViewModel;
                if (picker == null || picker.IsCancel || picker.SelectedRate == null)
                    return;
                // The match is looked up by id in Rates, so this model's own rate object is
                // selected. If the id is not found, the rate is cleared.
                SelectedFreightRate = Rates.FirstOrDefault(r => r.Id == picker.SelectedRate.Id);
            };
            // The rates are converted back to FreightRateInformation for the picker. Route values
            // are matched to the action's parameters by name.
            Controller.Action("Shipping", "SelectRate", new { rates = Rates.ConvertListType<FreightRateDataModel, FreightRateInformation>() }, sinks);
        }
    }
}
