using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Commodity.Models
{
    /// <summary>
    /// Contains Commodity Inventory Based Information.
    /// This is based on the Commodity_Inventory_BU database table.
    /// </summary>
    public class InventoryCommodityDataModel : ViewModelLite
    {
        #region Constructor

        /// <summary>
        /// One row of the commodity-to-inventory split. The parent edit view model owns the list
        /// this row sits in, so the remove and update commands act on that list rather than on this
        /// row alone.
        /// </summary>
        public InventoryCommodityDataModel(CommodityEditViewModel parent)
        {
            _parent = parent;

            RemoveInventoryCommand = new ViewActionLite(o => RemoveInventoryRow(),
                                                        null,
                                                        Helper.GetTextOptionsText(TextBindingName.Remove_Inventory));

            Id = Guid.NewGuid();
            CommodityId = Guid.Empty;
            InventoryId = Guid.Empty;
            CommodityPercentage = decimal.Zero;
            CostPercentage = decimal.Zero;

            UpdateCommodityPercentageCommand = new ViewActionLite(o => UpdateCommodityPercentage(),
                                                                  null,
                                                                  Helper.GetTextOptionsText(TextBindingName.Percentage));

            UpdateCostPercentageCommand = new ViewActionLite(o => UpdateCostPercentage(),
                                                             null,
                                                             Helper.GetTextOptionsText(TextBindingName.Percentage));
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// This is the Id of the Commodity.  This uniquely identifies the new Commodity
        /// after the Commodity row is added to the store.
        /// </summary>
        public Guid CommodityId { get; set; }

        /// <summary>
        /// The inventory commodity percentage.  This is a numeric representation
        /// of the commodity percentage.  For example, a 50% represented by it's
        /// commodity percentage amount is .50.
        /// </summary>
        public decimal CommodityPercentage { get; set; }

        private decimal _commodityPercentageDisplay;
        /// <summary>
        /// The inventory commodity percentage.  This is the value
        /// that is then multiplied in the store by 100.
        /// </summary>
        public decimal CommodityPercentageDisplay
        {
            get
            {
                return _commodityPercentageDisplay;
            }

            set
            {
                _commodityPercentageDisplay = value;
                // The display value is a whole percent and the stored value is a fraction, so a
                // display of 50 stores 0.50 and 100 stores 1. Setting CommodityPercentage directly
                // does not update the display value.
                CommodityPercentage = (value == decimal.Zero ? decimal.Zero : value/100);
                NotifyChanged("CommodityPercentageDisplay");
            }
        }

        /// <summary>
        /// The inventory cost percentage.  This is a numeric representation
        /// of the cost percentage.  For example, 50% represented by it's
        /// cost percentage amount is .50.
        /// </summary>
        public decimal CostPercentage { get; set; }

        private decimal _costPercentageDisplay;
        /// <summary>
        /// The inventory cost percentage.  This is the value
        /// that is then multiplied in the store by 100.
        /// </summary>
        public decimal CostPercentageDisplay
        {
            get
            {
                return _costPercentageDisplay;
            }

            set
            {
                _costPercentageDisplay = value;
                // Same conversion as the commodity share: a display of 25 stores 0.25. Only this
                // setter keeps the two values in step.
                CostPercentage = (value == decimal.Zero ? decimal.Zero : value/100);
                NotifyChanged("CostPercentageDisplay");
            }
        }

        /// <summary>
        /// The Row Id of this specific instance so that we can identify it as changed.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// ViewAction that requests this Commodity Inventory
        /// to be removed from the list.
        /// </summary>
        public ViewActionLite RemoveInventoryCommand { get; set; }

        /// <summary>
        /// ViewAction that requests the commodity percentage 
        /// be calculated so that both inventory items equal 100.
        /// </summary>
        public ViewActionLite UpdateCommodityPercentageCommand { get; set; }

        /// <summary>
        /// ViewAction that requests the cost percentage 
        /// be calculated so that both inventory items equal 100.
        /// </summary>
        public ViewActionLite UpdateCostPercentageCommand { get; set; }

        /// <summary>
        /// The Inventory Id of this specific instance.
        /// </summary>
        public Guid InventoryId { get; set; }
        #endregion

        #region Private Methods

        /// <summary>
        /// This method is called to remove this instance
        /// from the list and notify the screen to refresh.
        /// </summary>
        private void RemoveInventoryRow()
        {
            // The row must be removed before the count check, or the survivor rule below could
            // never see a count of one.
            _parent.Model.CommodityInventoryList.Remove(this);

            // After we remove this, if there's only one left, set it to 100% of everything.
            if (_parent.Model.CommodityInventoryList.Count == 1)
            {
                // A single remaining inventory item carries the whole commodity and the whole
                // cost, so both displays are forced to 100, which stores 1 for each.
                _parent.Model.CommodityInventoryList.First().CommodityPercentageDisplay = 100;
                _parent.Model.CommodityInventoryList.First().CostPercentageDisplay = 100;
            }
        }

        /// <summary>
        /// The complement rule only works for exactly two rows. With one row or with three or more
        /// rows the command does nothing, so the shares are left for the user to balance.
        /// </summary>
        private void UpdateCommodityPercentage()
        {
            if (_parent.Model.CommodityInventoryList.Count != 2)
            {
                return;
            }

            // I know this will never be null.
            // If the count is 2, then I know there
            // are two instances in the list.  One 
            // is the current instance.  The other
            // is the other one that will need it's
            // percentage updated.
            var info = _parent.Model.CommodityInventoryList.FirstOrDefault(info1 => info1.Id != Id);

            if (info != null)
                info.CommodityPercentageDisplay = 100 - (CommodityPercentageDisplay);
        }

        /// <summary>
        /// Mirrors UpdateCommodityPercentage for the cost share, with the same two-row rule.
        /// </summary>
        private void UpdateCostPercentage()
        {
            if (_parent.Model.CommodityInventoryList.Count != 2)
            {
                return;
            }

            // I know this will never be null.
            // If the count is 2, then I know there
            // are two instances in the list.  One 
            // is the current instance.  The other
            // is the other one that will need it's
            // percentage updated.
            var info = _parent.Model.CommodityInventoryList.FirstOrDefault(info1 => info1.Id != Id);

            if (info != null)
                info.CostPercentageDisplay = 100 - (CostPercentageDisplay);
        }
        #endregion

        #region Private Variables
        private readonly CommodityEditViewModel _parent;
        #endregion
    }

    /// <summary>
    /// Contains Commodity Pricing Based Information.  This is based on the PRICE_TIER_BK
    /// database table.  This table along with the scale price attribute work
    /// to calculate the individual pricing points for a particular commodity.
    /// </summary>
    public class PricingModel : ViewModelLite
    {
        #region Constructor
        /// <summary>
        /// The scale price is copied once when the tier is created. A later change to the parent's
        /// scale price does not reach tiers that already exist unless ScalePrice is set again.
        /// </summary>
        public PricingModel(CommodityEditViewModel parent)
        {
            Id = Guid.NewGuid();
            ThresholdQuantity = 0;
            AddPrice = decimal.Zero;
            ScalePrice = parent.Model.ScalePrice;

            _parent = parent;

            RemoveTierRowCommand = new ViewActionLite(o => RemoveTierRow(),
                                                      null,
                                                      Helper.GetTextOptionsText(TextBindingName.Remove_Inventory));
        }
        #endregion

        #region Public Properties

        private decimal _addPrice;
        /// <summary>
        /// The amount to add to the Scale Price (depending on how far out
        /// this tier is) to get the Tier Price.
        /// </summary>
        public decimal AddPrice
        {
            get
            {
                return _addPrice;
            }

            set
            {
                _addPrice = value;

                // TierPrice is derived from AddPrice, so bindings to the tier price are told to
                // refresh here instead of AddPrice itself.
                NotifyChanged("TierPrice");
            }
        }

        /// <summary>
        /// The Row Id of this specific instance.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// ViewAction that requests this Commodity Inventory
        /// to be removed from the list.
        /// </summary>
        public ViewActionLite RemoveTierRowCommand { get; set; }

        private decimal _scalePrice;
        /// <summary>
        /// The Scale Price.  This is the base price for the Prices in the Price Tier.
        /// </summary>
        public decimal ScalePrice
        {
            get
            {
                return _scalePrice;
            }
            set
            {
                _scalePrice = value;

                // Changing the base price moves every derived tier price, for example a scale
                // price of 1.20 plus an add price of 0.05 gives 1.25.
                NotifyChanged("TierPrice");
            }
        }

        /// <summary>
        /// Represents the threshold quantity. This is the lower bound
        /// for this tier.
        /// </summary>
        public int ThresholdQuantity { get; set; }

        private decimal _tierPrice;
        /// <summary>
        /// Corresponds to Scale Price + Add Price.
        /// </summary>
        public decimal TierPrice
        {
            get
            {
                // If there's an add price, use a calculation to get the 
                // TierPrice.  Otherwise, return the TierPrice.
                if (_addPrice > 0)
                {
                    return _addPrice + _scalePrice;
                }

                return _tierPrice;
            }

            set
            {
                _tierPrice = value;

                // In this case, the add price takes precedence.
                // The add price is auto filled in depending on whether
                // or not the user changes the price.  By setting the added price,
                // it auto-calulates the TierPrice automatically.
                // However there are other cases where we don't want this to happen, 
                // such as when the user is loading a commodity off of the server -
                // add price is 0 by default, and it crashes the program because
                // setting TierPrice will cause it to set add price to _tierPrice 
                // which does not exist yet.
                if (_parent.IsLoading == false)
                {
                    _addPrice = 0;
                }

                // Only AddPrice is raised here, not TierPrice, so a view bound to TierPrice
                // refreshes only through the AddPrice or ScalePrice setters.
                NotifyChanged("AddPrice");
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// This method is called to remove this instance
        /// from the list and notify the screen to refresh.
        /// </summary>
        private void RemoveTierRow()
        {
            _parent.Model.PricingCollection.Remove(this);
        }
        #endregion

        #region Private Variables
        private readonly CommodityEditViewModel _parent;

        #endregion
    }

    /// <summary>
    /// Contains Commodity Reward Based Information.  This is based on the
    /// Commodity_Reward_Level_BU database table.  This contains a collection
    /// of rewards that contain different thresholds when it comes to
    /// the reward points.
    /// </summary>
    public class RewardModel : ViewModelLite
    {
        #region Constructor
        /// <summary>
        /// New reward rows start with their remove button hidden, so the code that adds rows is
        /// expected to set the visibility on the last row itself.
        /// </summary>
        public RewardModel(CommodityEditViewModel parent)
        {
            Id = Guid.NewGuid();
            Points = 0;
            UomId = Guid.Empty;
            RewardLevel = 0;

            _parent = parent;

            RemoveRewardRowCommand = new ViewActionLite(o => RemoveRewardRow(),
                                                        null,
                                                        Helper.GetTextOptionsText(TextBindingName.Remove_Inventory));
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// The Row Id of this specific instance.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Represents the amount of Points associated with 
        /// a particular reward level.
        /// </summary>
        public int Points { get; set; }

        /// <summary>
        /// ViewAction that requests this Commodity Inventory
        /// to be removed from the list.
        /// </summary>
        public ViewActionLite RemoveRewardRowCommand { get; set; }

        /// <summary>
        /// Represents the reward level threshold.
        /// </summary>
        public int RewardLevel { get; set; }

        /// <summary>
        /// Hidden keeps the button's layout space, so rows stay aligned whether or not the button
        /// is shown.
        /// </summary>
        private Visibility _rmvBtnVisibility = Visibility.Hidden;
        /// <summary>
        /// Represents the visibility of the Remove Button.
        /// The last row in the collection will have a visible remove button.
        /// </summary>
        public Visibility RmvBtnVisibility
        {
            get
            {
                return _rmvBtnVisibility;
            }

            set
            {
                _rmvBtnVisibility = value;

                NotifyChanged("RmvBtnVisibility");
            }
        }

        /// <summary>
        /// Represents the UOM Id of the reward so that
        /// we can identify what the customer is
        /// actually reaching or being rewarded.
        /// </summary>
        public Guid UomId { get; set; }
        #endregion

        #region Private Methods

        /// <summary>
        /// This method is called to remove this instance
        /// from the list and notify the screen to refresh.
        /// </summary>
        private void RemoveRewardRow()
        {
            _parent.Model.RewardsCollection.Remove(this);

            // If there's any left, then make sure the last one left is visible
            if (_parent.Model.RewardsCollection.Any())
            {
                var rm = _parent.Model.RewardsCollection.Last();

                rm.RmvBtnVisibility = Visibility.Visible;
            }
        }
        #endregion

        #region Private Variables
        private readonly CommodityEditViewModel _parent;
        #endregion
    }
}
