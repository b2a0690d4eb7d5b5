namespace FenlaRa.Client.BackOffice.Wpf.Models.Shared
{
    using System;
    using CODE.Framework.Wpf.Mvvm;
    using Service.Contracts.BackOffice;
    using Classes;
    using Classes.Helpers;    

    /// <summary>
    /// Model for the Scale Inventory Quick List
    /// </summary>
    public class InventoryQuickListDataModel : ViewModel
    {
        #region Private Properties

        private DateTime _dateOfAdjustment;
        private string _inventoryName;
        private decimal _cumulativeLoose;
        private string _priceUnitOfMeasure;
        private decimal _price;
        private decimal _totalOnHand;
        private decimal _averageCost;
        private decimal _totalCost;        

        #endregion
        
        /// <summary>
        /// Instantiates a new instance of the <see cref="InventoryQuickListDataModel" /> class.
        /// </summary>
        public InventoryQuickListDataModel()
        {
            // Guid.Empty marks an item not yet saved; the DateOfAdjustment setter relies on it to
            // skip the service call.
            Id = Guid.Empty;
            YardId = Guid.Empty;
            // Strings start empty rather than null so PriceDisplay and the bound text fields never
            // format a null.
            InventoryName = string.Empty;
            Code = string.Empty;
            PriceUnitOfMeasure = string.Empty;
            PrintDescription = string.Empty;
            SalesShrinkage = decimal.Zero;
        }

        /// <summary>
        /// Gets or sets the sales shrinkage amount
        /// </summary>
        /// <value>The sales shrinkage amount all UoM</value>
        public decimal SalesShrinkage { get; set; }

        /// <summary>
        /// Gets or sets the inventory identifier.
        /// </summary>
        /// <value>The inventory identifier.</value>
        public Guid Id { get; set; }

        /// <summary>
        /// Yard Id this inventory is associated to
        /// </summary>
        public Guid YardId { get; set; }

        /// <summary>
        /// Gets or sets the name of the inventory.
        /// </summary>
        /// <value>The name of the inventory.</value>
        public string InventoryName
        {
            get { return _inventoryName; }
            set
            {
                _inventoryName = value;
                NotifyChanged("InventoryName");
            }
        }

        /// <summary>
        /// Gets or sets the code.
        /// </summary>
        /// <value>The code.</value>
        public string Code { get; set; }

        /// <summary>
        /// Balance attached to a loose UoM (MIXED) on Scale Ticket
        /// </summary>
        /// <value>The cumulative loose.</value>
        public decimal CumulativeLoose
        {
            get { return _cumulativeLoose; }
            set
            {
                _cumulativeLoose = value;
                NotifyChanged("CumulativeLoose");
            }
        }

        /// <summary>
        /// Display binding item
        /// </summary>
        public string Display
        {
            // Read-only alias of InventoryName for bindings; InventoryName's setter raises only
            // "InventoryName", so a binding to Display is not refreshed by that change.
            get { return InventoryName; }
        }

        /// <summary>
        /// Gets or sets the price uom identifier.
        /// </summary>
        /// <value>The price uom identifier.</value>
        public Guid? PriceUomId { get; set; }

        /// <summary>
        /// Unit of Measurement for pricing this inventory item.
        /// </summary>
        /// <value>The price unit of measure.</value>
        public string PriceUnitOfMeasure
        {
            get { return _priceUnitOfMeasure; }
            set
            {
                _priceUnitOfMeasure = value;
                NotifyChanged("PriceUnitOfMeasure");
                // PriceDisplay is computed from this value, so its binding must be told to refresh
                // as well.
                NotifyChanged("PriceDisplay");
            }
        }

        /// <summary>
        /// The pricing for this item (if applicable)
        /// </summary>
        /// <value>The price.</value>
        public decimal Price
        {
            get { return _price; }
            set
            {
                _price = value;
                NotifyChanged("Price");
                // PriceDisplay has no setter or field of its own, so it only refreshes when Price
                // or PriceUnitOfMeasure raise it.
                NotifyChanged("PriceDisplay");
            }
        }

        /// <summary>
        /// Gets the price display.
        /// </summary>
        /// <value>The price display.</value>
        public string PriceDisplay
        {
            // Always four decimals, e.g. Price 12.5 with unit "LB" shows "12.5000 / LB".
            get { return string.Format("{0:0.0000} / {1}", Price, PriceUnitOfMeasure); }
        }

        /// <summary>
        /// Gets or sets the total on hand.
        /// </summary>
        /// <value>The total on hand.</value>
        public decimal TotalOnHand
        {
            get { return _totalOnHand; }
            set
            {
                _totalOnHand = value;
                NotifyChanged("TotalOnHand");
            }
        }

        /// <summary>
        /// Gets or sets the total available.
        /// </summary>
        /// <value>The total available.</value>
        public decimal TotalAvailable { get; set; }

        /// <summary>
        /// Gets or sets the total packed.
        /// </summary>
        /// <value>The total packed.</value>
        public decimal TotalPacked { get; set; }        

        /// <summary>
        /// Gets or sets the default uom identifier.
        /// </summary>
        /// <value>The default uom identifier.</value>
        public Guid DefaultUomId { get; set; }

        /// <summary>
        /// Gets or sets the default unit of measure.
        /// </summary>
        /// <value>The default unit of measure.</value>
        public string DefaultUnitOfMeasure { get; set; }

        /// <summary>
        /// Print/Include Description
        /// </summary>
        /// <value>The print description.</value>
        public string PrintDescription { get; set; }
        
        /// <summary>
        /// Gets or sets the average cost (per unit).
        /// </summary>
        /// <value>The average cost.</value>
        public decimal AverageCost
        {
            get { return _averageCost; }
            set
            {
                _averageCost = value;
                NotifyChanged("AverageCost");
                // AverageCostDisplay depends on this value and has no notification of its own.
                NotifyChanged("AverageCostDisplay");
            }
        }

        /// <summary>
        /// Gets the average cost.
        /// </summary>
        /// <value>The average cost.</value>
        public string AverageCostDisplay
        {
            // Cost is per price unit; rounding to 4 places before formatting gives e.g. 0.123456
            // -> "0.1235 / LB". A change to PriceUnitOfMeasure raises PriceDisplay but not this
            // property.
            get { return string.Format("{0:0.0000} / {1}", Math.Round(AverageCost, 4), PriceUnitOfMeasure); }
        }

        /// <summary>
        /// Gets or sets the total cost.
        /// </summary>
        /// <value>The total cost.</value>
        public decimal TotalCost
        {
            get { return _totalCost; }
            set
            {
                _totalCost = value;
                NotifyChanged("TotalCost");
                NotifyChanged("TotalCostDisplay");
            }
        }

        /// <summary>
        /// Total cost Display.
        /// </summary>
        /// <value>The total cost display.</value>
        public string TotalCostDisplay
        {
            // No unit suffix; rounded to cents, e.g. 1234.567 -> "1234.57".
            get { return string.Format("{0:0.00}", Math.Round(TotalCost, 2)); }
        }

        /// <summary>
        /// Gets or sets the date of adjustment.
        /// </summary>
        /// <value>The date of adjustment.</value>
        public DateTime DateOfAdjustment
        {
            get { return _dateOfAdjustment; }
            set
            {
                // The date is stored before the Id check, so a new item keeps the chosen date even
                // though nothing is loaded.
                _dateOfAdjustment = value;

                //empty guid.. new inventory item, it has no cost or amounts yet.
                if (Id == Guid.Empty)
                    return;

                //get average cost, and cumulative net for date of adjustment.
                var response =
                    GetInventoryItemAdjustedDateInfo(new GetInventoryItemAdjustedDateInfoRequest { InventoryId = Id, DateOfAdjustment = value });

                //check for success
                if (response.Success)
                {
                    // Each setter raises its own change (and the cost displays); the parameterless
                    // NotifyChanged afterwards refreshes everything else bound to the model.
                    AverageCost = response.AverageCost;
                    TotalOnHand = response.CumulativeNet;
                    TotalCost = response.TotalCost;
                    CumulativeLoose = response.CumulativeLoose;
                    NotifyChanged();
                }
                else
                {
                    // On failure the previous cost and on-hand figures stay as they were; only an
                    // error box is shown.
                    MessageBoxHelper.ShowError(response.FailureInformation);
                }
            }
        }

        /// <summary>
        /// Gets the inventory item adjusted date information.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>GetInventoryItemAdjustedDateInfoResponse.</returns>
        private static GetInventoryItemAdjustedDateInfoResponse GetInventoryItemAdjustedDateInfo(GetInventoryItemAdjustedDateInfoRequest request)
        {
            // A null or wrongly typed result is replaced by PopulateNullResponse, so callers can
            // read Success without a null check.
            var response = new ServiceHelper().Call(service => service.GetInventoryItemAdjustedDateInfo(request))
                               as GetInventoryItemAdjustedDateInfoResponse ??
                           ServiceHelper.PopulateNullResponse<GetInventoryItemAdjustedDateInfoResponse>();

            return response;
        }
    }
}
