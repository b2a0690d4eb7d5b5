/*
 * Holds one commodity line of a customer quote for binding: its identifiers, its weight limit and
 * usage, its price and unit, and the Text1–Text5 and Number1 strings built from them. The
 * constructor stores the customer, and LoadDefaults then resets the fields and creates
 * GetPriceCommand. Running that command checks that a commodity is chosen and opens the
 * price-override view with the customer and commodity details. When that view closes,
 * GetPriceOverrideClosed copies the returned price and unit into Price, UnitOfMeasure and
 * UnitOfMeasureId, whose setters raise change notices for PriceDisplay.
 */
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Models.VirtualKeyboard;
using FenlaRa.Client.Helpers;
using System;
using System.Linq;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Quote
{
    public class QuoteCommodityDataModel : StandardViewModel
    {
        private decimal _price;
        private string _unitOfMeasure;
        private string _commodity;
        private Guid _unitOfMeasureId;
        private string _priceDisplay;
        #region Private Properties
        /// <summary>
        /// Customer identity captured at construction; this class only reads it afterwards, when it
        /// builds the price lookup data.
        /// </summary>
        public Guid _custId;
        private string _cust;
        #endregion

        #region Constructor
        /// <summary>
        /// LoadDefaults gives each instance a fresh Id and empty or zero values, so a new line
        /// shows an empty commodity and a price of zero.
        /// </summary>
        public QuoteCommodityDataModel(Guid custId, string cust)
        {
            _custId = custId;
            _cust = cust;
            LoadDefaults();
        }

        #endregion

        #region ViewAction

        public ViewAction GetPriceCommand { get; set; }

        #endregion

        #region Properties
        public Guid Id { get; set; }
        public Guid CommodityId { get; set; }
        public Guid QuoteId { get; set; }
        public long QuoteNumber { get; set; }
        /// <summary>
        /// Also raises Text1, because Text1 returns Commodity and would otherwise show a stale
        /// name.
        /// </summary>
        public string Commodity
        {
            get
            {
                return _commodity;
            }
            set
            {
                _commodity = value;
                NotifyChanged("Commodity");
                NotifyChanged("Text1");
            }
        }
        public string Notes { get; set; }
        /// <summary>
        /// Notifies PriceDisplay, because the display string ends with the unit.
        /// </summary>
        public string UnitOfMeasure
        {
            get { return _unitOfMeasure; }
            set
            {
                _unitOfMeasure = value;
                NotifyChanged("PriceDisplay");
            }
        }
        public Guid UnitOfMeasureId
        {
            get { return _unitOfMeasureId; }
            set
            {
                _unitOfMeasureId = value;
                NotifyChanged("UnitOfMeasureId");
            }
        }
        public decimal Weight { get; set; }
        public decimal WeightUsed { get; set; }
        /// <summary>
        /// Computed on each read, for example Weight 1000 with WeightUsed 250 gives 750, and the
        /// result goes negative if usage exceeds the limit.
        /// </summary>
        public decimal WeightRemaining
        {
            get { return this.Weight - this.WeightUsed; }
        }
        public decimal Price
        {
            get { return _price; }
            set
            {
                _price = value;
                NotifyChanged("PriceDisplay");
            }
        }
        /// <summary>
        /// The getter rebuilds the string from Price and UnitOfMeasure in currency format with four
        /// decimals, so Price 1.5 and unit LB give $1.5000/LB under a US culture; the getter
        /// ignores values assigned through the setter.
        /// </summary>
        public string PriceDisplay
        {
            get
            {
                return this.Price.ToString("C4") + "/" + this.UnitOfMeasure;
            }
            set
            {
                _priceDisplay = value;
            }
        }
        public override string Text1
        {
            get { return this.Commodity; }
        }
        public override string Text2
        {
            get { return this.PriceDisplay; }
        }
        public override string Text3
        {
            get { return "Weight Limit: " + Weight + " " + UnitOfMeasure; }
        }
        public override string Text4
        {
            get { return "Weight Avail: " + WeightRemaining + " " + UnitOfMeasure; }
        }
        public override string Text5
        {
            get { return Notes; }
        }
        public override string Number1
        {
            get { return QuoteNumber.ToString(); }
        }

        #endregion

        #region Private Methods
        private void LoadDefaults()
        {
            this.Id = Guid.NewGuid();
            this.CommodityId = Guid.Empty;
            this.QuoteId = Guid.Empty;
            this.Notes = string.Empty;
            this.Commodity = string.Empty;
            this.Weight = 0m;
            this.Price = 0m;
            this.UnitOfMeasure = string.Empty;
            this.UnitOfMeasureId = Guid.Empty;
            // The handler ignores both lambda arguments and calls GetPriceOverride each time the
            // command runs.
            this.GetPriceCommand = new ViewAction("Lookup Price", false, (a, o) => this.GetPriceOverride());
        }

        private void GetPriceOverride()
        {


            // Guid.Empty is the value set by LoadDefaults, so the lookup is refused until a
            // commodity has been chosen.
            if (this.CommodityId == Guid.Empty)
            {
                Controller.Notification("Please select a commodity first.");

                return;
            }

            var results = new ViewResultEventSinks();
            // GetPriceOverrideClosed receives the view's result once the price-override view
            // closes.
            results.ViewClosed += this.GetPriceOverrideClosed;

            var bindingData = new PriceLookupDataViewModel
            {
                CustomerId = this._custId,
                CustomerName = _cust,
                CommodityId = this.CommodityId,
                CommodityName = this.Commodity
            };

            Controller.Action("VirtualKeyboard", "PriceOverride", new BindingData<PriceLookupDataViewModel>(bindingData), results);


        }
        private void GetPriceOverrideClosed(object sender, ViewResultEventArgs args)
        {

            // The cast yields null if the view returns another model type, and the check below
            // treats that the same as a cancel.
            var priceOverrideModel = args.ViewResult.Model as PriceOverrideViewModel;

            if (priceOverrideModel == null || priceOverrideModel.IsCancel)
            {
                return;
            }

            // A price of zero or below is discarded and the current price and unit are kept.
            if(priceOverrideModel.Price <= 0)
            {
                return;
            }

            // Price and unit both come from the override, and both setters raise the PriceDisplay
            // notice.
            this.Price = priceOverrideModel.Price;
            this.UnitOfMeasure = priceOverrideModel.SelectedCommodityUnit.CodeValue;
            this.UnitOfMeasureId = priceOverrideModel.SelectedCommodityUnit.Id;
        }
        #endregion


    }

}
