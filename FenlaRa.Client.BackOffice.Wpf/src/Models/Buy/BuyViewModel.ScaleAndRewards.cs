/*
 * Works out a ticket's loyalty points, takes gross, tare or unit readings from a scale dialog, and
 * merges deduction entries from a keyboard dialog into the selected line item. RewardCalculator
 * first has CalculateRewardCommodity rebuild NegativeReward from closed reward-commodity lines
 * plus _loadedRewards, then sums points earned on the other closed lines and sets AwardBalance. A
 * scale reading starts in GetScaleInput, which may ask before overwriting a weight, then
 * GetScaleInputImplementation opens a ScaleViewModel. When that view closes, ScaleCallback applies
 * the reading through SetScaleInput and ClearScaleInfo detaches the view. SelectedLineItem,
 * TicketInfo and LineItemsDeduction are the shared state that all these paths read and change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.VirtualKeyboard;
using FenlaRa.Client.Helpers;
using FenlaRa.GeneralLedger.Objects;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.Security;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy {
    public partial class BuyViewModel : TouchActionViewModel, IViewModelExtended, IHaveKeyboardControl {

        #region Rewards Calculator
        /// <summary>
        /// Rewards the calculator.
        /// </summary>
        public void RewardCalculator() {
            // With no ticket loaded the method returns before any total is reset, so the previous
            // values stay.
            if (TicketInfo == null)
                return;

            // The default customer or an empty customer id earns nothing, and TicketRewardTotal
            // and AwardBalance keep whatever values they already had.
            if (TicketInfo.CustomerId == YardOptions.DefaultCustomerId || TicketInfo.CustomerId == Guid.Empty) {
                return;
            }

            // This must run before the balance is set, because it resets and rebuilds
            // NegativeReward and writes the negative PointsAwarded of the reward lines.
            CalculateRewardCommodity();
            // The total is reset here so that repeated calls recompute the sum and do not add to
            // the last result.
            TicketInfo.TicketRewardTotal = 0;
            // Only closed lines earn points. Reward commodities are skipped here
            // because CalculateRewardCommodity counts them as negative rewards.
            foreach (LineItemDataViewModel item in LineItems.Where(itm => itm.TicketItemStatus == (int)TicketItemStatus.Closed)) {
                // A line that has no line unit or no reward unit is skipped, and its PointsAwarded
                // is left as it was.
                if (!string.IsNullOrEmpty(item.UnitOfMeasure) && !string.IsNullOrEmpty(item.RewardUnitOfMeasure)&& !item.Commodity.IsReward) {
                    decimal rewards = item.RewardPerUnit;
                    rewards = rewards > 0 ? rewards : item.RewardPerUnit;

                    var result = default(decimal);
                    // The "$" test comes first, so a reward unit holding "$" is priced on the
                    // amount even if it also holds "EA" or "LD". For example, ExtendedAmount
                    // 125.50 at a rate of 0.02 gives 2.51.
                    bool dollarAmountRewards = item.RewardUnitOfMeasure.Contains("$");
                    // Each and load units multiply Quantity by the rate. For example, Quantity 3
                    // at a rate of 1.5 gives 4.50.
                    bool eachRewards = item.RewardUnitOfMeasure.Contains("EA") || item.RewardUnitOfMeasure.Contains("LD");
                    if (dollarAmountRewards) {
                        result = Math.Round(item.ExtendedAmount*rewards, 2, MidpointRounding.AwayFromZero);
                    } else if (eachRewards) {
                        result = Math.Round(item.Quantity*rewards, 2, MidpointRounding.AwayFromZero);
                    } else if (item.UnitOfMeasure != "$") {
                        // Both unit strings must be ConversionWeight names, or Enum.Parse throws.
                        // The rate is passed through UnitConverter with the reward unit and the
                        // line unit, and the converted rate is then multiplied by NetWeight.
                        var convertTo = (ConversionWeight) Enum.Parse(typeof (ConversionWeight), item.RewardUnitOfMeasure);
                        var fromConversionEnum = (ConversionWeight) Enum.Parse(typeof (ConversionWeight), item.UnitOfMeasure);
                        rewards = UnitConverter.ConvertToUnit(rewards, convertTo, fromConversionEnum, false);
                        result = Math.Round(item.NetWeight*rewards, 2, MidpointRounding.AwayFromZero);
                    }
                    // Whole-point rounding is applied after the two-decimal rounding. For example,
                    // 4.50 becomes 5 and 2.49 becomes 2.
                    if (YardOptions.RoundLoyaltyRewards) {
                        result = Math.Round(result, 0, MidpointRounding.AwayFromZero);
                    }
                    // PointsAwarded is written for every line that qualifies, even when the result
                    // is zero.
                    item.PointsAwarded = result;

                    TicketInfo.TicketRewardTotal += result;
                }
            }

           
            // The balance is points earned, minus negative rewards, plus the customer's starting
            // balance. For example, 12 − 5 + 100 gives 107.
            TicketInfo.AwardBalance = TicketInfo.TicketRewardTotal - TicketInfo.NegativeReward + TicketInfo.InitialCustomerAwardBalance;
        }

        /// <summary>
        /// Calculates the rewards for commodities.
        /// </summary>
        private void CalculateRewardCommodity()
        {
            // NegativeReward is reset at the start so each call rebuilds it from the current
            // lines.
            TicketInfo.NegativeReward = 0.0M;
            // Only closed lines whose commodity is a reward commodity are counted here;
            // RewardCalculator skips these same lines.
            foreach (var item in LineItems.Where(itm => itm.TicketItemStatus == (int)TicketItemStatus.Closed && itm.Commodity.IsReward) )
            {
               
                var eachRewards = item.RewardUnitOfMeasure.Contains("EA") || item.RewardUnitOfMeasure.Contains("LD"); 
                decimal rewards = item.RewardPerUnit;
                // For each or load units with a nonzero quantity, the cost is rate × quantity.
                // Otherwise the rate is counted once, so a quantity of 0 still costs one
                // RewardPerUnit.
                if (eachRewards)
                {
                    if (!item.Quantity.Equals(0))
                    {
                        rewards = item.RewardPerUnit*item.Quantity;
                    }
                }
                // For example, a rate of 10 and a quantity of 3 add 30 to NegativeReward and set
                // the line's PointsAwarded to −30.
                TicketInfo.NegativeReward += rewards;
                item.PointsAwarded = (-1*rewards);
            }
            ////If there is a negative reward history on the ticket.
            TicketInfo.NegativeReward += _loadedRewards;
        }

        /// <summary>
        /// Calculator to get the amounts to be displayed on Ticket. 
        /// </summary>
        private void InitialRewardCalculator()
        {
            // Only a closed ticket gets this value. NegativeReward is set from the loaded reward
            // history alone, with no line items counted.
            if (TicketInfo.DateClosed == null)
            {
                return;
            }

            ////If there is a negative reward history on the ticket.
            TicketInfo.NegativeReward = _loadedRewards;
        }
        #endregion Rewards Calculator

        #region Methods

        /// <summary>
        /// Nothing happens when no line is selected, or when no scale is set up for this computer.
        /// In the second case the notification's "&lt;br&gt;" tags are shown as line breaks.
        /// </summary>
        private void GetScaleInput(ScaleStyle scaleStyle) {
            if (SelectedLineItem == null) return;

            if (!ComputerSettings.ScaleDataList.Any()) {
                Controller.Notification(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ScalesMayNotBeSetupForThisComputer).Text.Replace("<br>", Environment.NewLine));
                return;
            }

            // TicketData carries the capture details to the scale view. CompanyName falls back to
            // the first and last names joined with no space, and Weight is the net weight before
            // the new reading.
            TicketData = new JpeggerCaptureDataModel {
                TicketNumber = TicketInfo.TicketNumber,
                CommodityName = _selectedLineItem.PrintDescription,
                CompanyName = string.IsNullOrEmpty(TicketInfo.PayToCompany) ? TicketInfo.FirstName + TicketInfo.LastName : TicketInfo.PayToCompany,
                Weight = (_selectedLineItem.GrossWeight - _selectedLineItem.TareWeight).ToString(),
                Table = "Images"
            };

            // A tare sequence number is set only for gross, tare and gross-tare readings. It falls
            // back to 0 when there is no sequence.
            if (scaleStyle == ScaleStyle.Gross_Weight || scaleStyle == ScaleStyle.Tare_Weight ||  scaleStyle == ScaleStyle.GrossTare)
            {
                TicketData.TareSequenceNumber = SelectedLineItem?.Sequence?? 0;
            }
            // && binds tighter than ||, so this asks for confirmation when a gross, tare or
            // GrossFinancialInterest reading would overwrite a weight above zero and
            // WarnWeightChanged is on.
            if (scaleStyle == ScaleStyle.Gross_Weight && SelectedLineItem.GrossWeight > 0 &&  ComputerSettings.WarnWeightChanged || scaleStyle == ScaleStyle.Tare_Weight && SelectedLineItem.TareWeight > 0 && ComputerSettings.WarnWeightChanged || scaleStyle == ScaleStyle.GrossFinancialInterest && SelectedLineItem.GrossWeight > 0 && ComputerSettings.WarnWeightChanged) {
                // Only Yes goes on to open the scale; No and Cancel leave the line as it is.
                MessageBoxHelper.ShowQuestion("Warning, Change Existing Weight?","Existing Weight",MessageBoxButtons.YesNoCancel, result => {
                    if (result.ModelMessageBox.Result == MessageBoxResults.Yes) {
                        GetScaleInputImplementation(scaleStyle);
                    }
                });
                // The return keeps the scale from also opening at once while the question is still
                // unanswered.
                return;
            }
            GetScaleInputImplementation(scaleStyle);
        }

        /// <summary>
        /// Returns the line's current value for the chosen style so the scale view can start from
        /// it. Any other style, or no selected line, gives 0.
        /// </summary>
        private decimal GetScaleStyleValue(ScaleStyle scaleStyle)
        {
            var itemGivenWeight = default(decimal);

            if (SelectedLineItem == null) return itemGivenWeight;

            switch (scaleStyle)
            {
                case ScaleStyle.Gross_Weight:

                    itemGivenWeight = SelectedLineItem.GrossWeight;
                    break;
                case ScaleStyle.Tare_Weight:

                    itemGivenWeight = SelectedLineItem.TareWeight;
                    break;
                case ScaleStyle.Unit:

                    itemGivenWeight = SelectedLineItem.Quantity;
                    break;
            }
            return itemGivenWeight;
        }

        public ScaleViewModel ScaleViewModel
        {
            get { return _scaleViewModel; }
            set
            {
                _scaleViewModel = value;
                NotifyChanged("ScaleViewModel");
            }
        }

        /// <summary>
        /// Setting this property re-checks every action, so what can be run follows whether the
        /// scale view is open.
        /// </summary>
        public bool IsScaleBeingUsed
        {
            get { return _isScaleBeingUsed;}
            set
            {
                _isScaleBeingUsed = value;
                NotifyChanged("IsScaleBeingUsed");
                InvalidateAllActions();
            }
        }

        public string ScaleView
        {
            get { return _scaleView; }
            set
            {
                _scaleView = value;
                NotifyChanged("ScaleView");
            }
        }

        private void GetScaleInputImplementation(ScaleStyle scaleStyle)
        {
            // If no line item can be selected, the method returns and no scale view is opened.
            if (!EnsureALineItemIsSelected()) return;

            var lastScaleSelected = LastScaleSelected;

            // ReferenceData links the weight log to the selected ticket item by its Id.
            var scaleParameters = new ScaleParameters
            {
                ScaleStyle = scaleStyle,
                LastScaleSelected = lastScaleSelected,
                TicketData = TicketData,
                GrossOrQuantityValue = GetScaleStyleValue(scaleStyle),
                ReferenceData = new WeightReferenceDataModel
                {
                    ReferenceType = WeightLogReferenceType.TicketItem,
                    ReferenceId = SelectedLineItem.Id
                }
            };

            // ScaleView is set before the view model is created and attached, and IsScaleBeingUsed
            // is set last.
            ScaleView = "Scale";
            ScaleViewModel = new ScaleViewModel(scaleParameters);
            // This subscription is removed in ClearScaleInfo, so each opened view raises the
            // handler only once.
            ScaleViewModel.ViewClosed += ScaleViewModelOnClosed;

            IsScaleBeingUsed = true;
        }

        private void ScaleViewModelOnClosed(object sender, EventArgs eventArgs)
        {
            // The callback must run before ClearScaleInfo, because ClearScaleInfo sets
            // ScaleViewModel to null.
            ScaleCallback(ScaleViewModel);
            ClearScaleInfo();
        }

        private void ClearScaleInfo()
        {
            // The handler is detached before the reference is dropped, so the closed view no
            // longer calls back into this model.
            ScaleViewModel.ViewClosed -= ScaleViewModelOnClosed;
            IsScaleBeingUsed = false;
            ScaleViewModel = null;
        }

        private void ScaleCallback(IViewModelExtended viewModel)
        {
            var scaleViewModel = viewModel as ScaleViewModel;
            // A cancelled or missing scale view leaves the line item unchanged.
            if (scaleViewModel == null || scaleViewModel.IsCancel)
                return;

            SetScaleInput(scaleViewModel);
        }


        //Checks if  Quote  is > or not to item weight
        private bool CheckWeightForQuotePricing(decimal itemweight)
        {
            // The weight passes when the line has no quote or the quote has no weights. The test
            // is strictly less-than, so a weight of 1000 against a converted quote weight of 1000
            // fails.
            if (SelectedLineItem?.QuoteCommodityId 
                    == null)
                return true;
           if (SelectedLineItem.AvailableQuoteWeight == null
               || SelectedLineItem.ConvertedQuoteWeight == null)
                return true;
           return itemweight < SelectedLineItem.ConvertedQuoteWeight;
        }
        private  string WeightNotQuoteEligible( List<string> ineligibleCommodities = null) {
            // With no list a generic question is returned. Otherwise each commodity name is listed
            // once, in the order first seen, each set off by blank lines.
            if (ineligibleCommodities == null) {
                return "This weight exceeds the weight established for the quote. Continue with Close Ticket?";
            }
            ineligibleCommodities = ineligibleCommodities.GroupBy(itm => itm).Select(itm => itm.First()).ToList();
            return "The following commodities are over the weight allowed by assigned quote: " + Environment.NewLine + ineligibleCommodities.Aggregate("", (current, next) => current + (Environment.NewLine + next + Environment.NewLine)) + "Continue with Close Ticket?";
            
        }

        //Checks if PO  is > or not to item weight
        private bool CheckWeightForPurchaseOrderPricing(decimal itemweight)
        {
            // The weight passes when the line has no purchase order item or the order has no
            // weights. As with quotes, a weight equal to the converted limit fails.
            if (SelectedLineItem?.PurchaseOrderItemId
                    == null)
                return true;
            if (SelectedLineItem.AvailablePurchaseOrderWeight == null
                || SelectedLineItem.ConvertedPurchaseOrderWeight == null)
                return true;
            return itemweight < SelectedLineItem.ConvertedPurchaseOrderWeight;
        }
        private string WeightNotPurchaseOrderEligible(List<string> ineligibleCommodities = null) {
            if (ineligibleCommodities == null) {
                return "This weight exceeds the weight established for the purchase order. Continue with Close Ticket?";
            }
            // Grouping and taking the first of each group removes duplicate names and keeps the
            // order in which they first appear.
            ineligibleCommodities = ineligibleCommodities.GroupBy(itm => itm).Select(itm => itm.First()).ToList();
            return "The following commodities are over the weight allowed by assigned purchase order: " + Environment.NewLine + ineligibleCommodities.Aggregate("", (current, next) => current + (Environment.NewLine + next + Environment.NewLine)) + "Continue with Close Ticket?";
        }

        private void SetScaleInput(ScaleViewModel scaleViewModel) {
            KeyboardHelper.GetInstance().CloseKeyBoard();
            
            // The old net weight and the deduction flag are taken before any weight changes, so
            // that the comparisons below can tell whether the reading changed the net weight.
            decimal oldNetWeight = SelectedLineItem.GrossWeight - SelectedLineItem.TareWeight;
            bool isDeductionChanged = SelectedLineItem.ItemDeductions.Any(deduct => deduct.DeductionType == (int)DeductionType.Percent && deduct.TicketItemDeductionStatus == (int)TicketItemDeductionStatus.Closed);

            // A gross reading stores the total and the raw scale weight separately. It also
            // remembers the chosen scale for the next reading and records its name and unit on the
            // line.
            if (scaleViewModel.ScaleStyle == ScaleStyle.Gross_Weight) {
                SelectedLineItem.GrossWeight = scaleViewModel.TotalWeight;
                LastScaleSelected = scaleViewModel.SelectedOption;
                SelectedLineItem.ScaleUsed = LastScaleSelected.Name;
                SelectedLineItem.ScaleUnit = scaleViewModel.UnitsOfMeasure;
                SelectedLineItem.ScaleGrossWeight = scaleViewModel.ScaleWeight;
            }
            if (scaleViewModel.ScaleStyle == ScaleStyle.Tare_Weight) {
                SelectedLineItem.TareWeight = scaleViewModel.TotalWeight;
                LastScaleSelected = scaleViewModel.SelectedOption;
                SelectedLineItem.ScaleUsed = LastScaleSelected.Name;
                SelectedLineItem.ScaleUnit = scaleViewModel.UnitsOfMeasure;
                SelectedLineItem.ScaleTareWeight = scaleViewModel.ScaleWeight;
                // Only a tare reading marks the tare as entered.
                SelectedLineItem.HasTareWeightBeenEntered = true;
                
            }

            // Percent deductions are recomputed only if the net weight changed and a closed
            // percent deduction exists. Then every percent deduction, whatever its status, is
            // recomputed; for example, 5% of a PreDeductionNetWeight of 800 gives 40.
            if (oldNetWeight != (SelectedLineItem.GrossWeight - SelectedLineItem.TareWeight)
                && isDeductionChanged) {
                foreach (var deduct in SelectedLineItem.ItemDeductions.Where(ded => ded.DeductionType == (int)DeductionType.Percent)) {
                    deduct.DeductWeight = deduct.PercentageAmount*0.01m*SelectedLineItem.PreDeductionNetWeight;
                    deduct.IsEdited = true;
                }
                    
                // The total covers weight and percentage deductions that are not
                // void, as on deduction entry.
                SelectedLineItem.DeductWeight = SelectedLineItem.ItemDeductions.Where(d => d.TicketItemDeductionStatus != (int)TicketItemDeductionStatus.Void && (d.DeductionType == (int)DeductionType.Percent || d.DeductionType == (int)DeductionType.Weight)).Sum(w => w.DeductWeight);
            }

            // For a unit reading, TotalWeight becomes the Quantity, and the pack is updated only
            // when the quantity actually changed.
            if (scaleViewModel.ScaleStyle == ScaleStyle.Unit) {
                bool isQuantityChanged = SelectedLineItem.Quantity != scaleViewModel.TotalWeight;
                SelectedLineItem.Quantity = scaleViewModel.TotalWeight;
                if (isQuantityChanged) {
                    UpdateInventoryPack();
                }
            }
            // Unit readings leave gross and tare alone, and gross or tare readings leave the
            // quantity alone. So each reading updates the pack at most once.
            if (oldNetWeight != (SelectedLineItem.GrossWeight - SelectedLineItem.TareWeight)) {
                UpdateInventoryPack();
            }
            // The price is refreshed after every applied reading, whatever its style.
            OverridePrice(false);
        }

        /// <summary>
        /// Gets the deduction input.
        /// </summary>
        private void GetDeductionInput()
        {
            if (SelectedLineItem == null)
                return;
            if (!EnsureALineItemIsSelected()) return;
            // A deduction needs something to act on, so a line with both zero gross weight and
            // zero amount is refused with a status message.
            if (SelectedLineItem.GrossWeight == 0 && SelectedLineItem.ExtendedAmount == 0) {
                StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.YouMustEnterTheWeight));
                return;
            }
            var viewResultEventSinks = new ViewResultEventSinks {
                ViewClosed = GetDeductionInputClosed
            };
            // The deduction dialog gets the line and its deduction list, and its result comes back
            // through GetDeductionInputClosed.
            CODE.Framework.Wpf.Mvvm.Controller.Action("VirtualKeyboard", "TicketItemDeduction", new { lineItem = SelectedLineItem, deductions = SelectedLineItem.ItemDeductions }, viewResultEventSinks);
        }

        /// <summary>
        /// Gets the deduction input closed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="CODE.Framework.Wpf.Mvvm.ViewResultEventArgs" /> instance containing the event data.</param>
        private void GetDeductionInputClosed(object sender, ViewResultEventArgs args)
        {
            KeyboardHelper.GetInstance().CloseKeyBoard();
            var viewModel = args.ViewResult.Model as TicketItemDeductionScaleViewModel;
            // A cancelled dialog, or one with no deductions, changes nothing and skips the
            // recalculation and save.
            if (viewModel == null || viewModel.IsCancel || !viewModel.DeductionCollection.Any())
                return;
                     
               
            // When deductions already exist, only the entries that LineItemDeductionComparer finds
            // new or changed are handled. Each one updates the entry with the same Id through Map,
            // or is added, and this is done separately for the ticket list and for the line's own
            // list.
            if (LineItemsDeduction.Any()) {
                var deductionsCollection =  viewModel.DeductionCollection.Except(
                    LineItemsDeduction, new LineItemDeductionComparer()).ToList();
                foreach (var deduction in deductionsCollection) {
                    deduction.IsEdited = true;
                    // The currency handler runs before Map, so the values copied onto the existing
                    // entries include its result.
                    TicketCurrencyHandler.SetLineItemDeduction(deduction, deduction.DeductDollarAmount);

                    var updateLine = LineItemsDeduction.FirstOrDefault(item => item.Id == deduction.Id);
                    var updateLine2 = SelectedLineItem.ItemDeductions.FirstOrDefault(item => item.Id == deduction.Id);
                    if (updateLine != null) {
                        deduction.Map(updateLine);
                        updateLine.IsEdited = true;

                    } else
                        LineItemsDeduction.Add(deduction);
                    if (updateLine2 != null) {
                        deduction.Map(updateLine2);
                        updateLine2.IsEdited = true;
                    } else
                        SelectedLineItem.ItemDeductions.Add(deduction);
                }
            }
            else {
                // On the first deduction entry, void deductions are not added.
                viewModel.DeductionCollection.Where(deduct => deduct.TicketItemDeductionStatus != (int)TicketItemDeductionStatus.Void)
                    .ToList()
                    .ForEach(item => {
                        TicketCurrencyHandler.SetLineItemDeduction(item, item.DeductDollarAmount);
                        item.IsEdited = true;
                        LineItemsDeduction.Add(item);
                        SelectedLineItem.ItemDeductions.Add(item);
                    });
            }
            // More than one closed deduction shows "*Many Items*". Exactly one shows its weight
            // description, or else its dollar description. With none, the old description is kept.
            if (SelectedLineItem.ItemDeductions.Count(itm => itm.TicketItemDeductionStatus == (int)TicketItemDeductionStatus.Closed) > 1) {
                SelectedLineItem.DeductionDescription = "*Many Items*";
            } else if (SelectedLineItem.ItemDeductions.Count(itm => itm.TicketItemDeductionStatus == (int)TicketItemDeductionStatus.Closed) == 1) {
                var deductions = SelectedLineItem.ItemDeductions.First(itm => itm.TicketItemDeductionStatus == (int)TicketItemDeductionStatus.Closed);
                SelectedLineItem.DeductionDescription = !string.IsNullOrEmpty(deductions.DeductWeightDescription) ? deductions.DeductWeightDescription : deductions.DeductDollarAmountDescription;
            }

            // Deduct weight sums weight and percentage deductions that are not
            // void. This happens before the pack, ticket totals, save and price refresh, which
            // all use it.
            SelectedLineItem.DeductWeight = SelectedLineItem.ItemDeductions.Where(weights => weights.TicketItemDeductionStatus != (int)TicketItemDeductionStatus.Void && (weights.DeductionType == (int)DeductionType.Percent || weights.DeductionType == (int)DeductionType.Weight)).Sum(w => w.DeductWeight);
            // The pack, ticket totals, save and price refresh run in this order, after
            // DeductWeight has been recomputed.
            UpdateInventoryPack();
            ReCalculateTicket();
            SaveLineItem();
            OverridePrice(false);
            // A change is announced for ExitNoChangeEnabled so the view reads that property again
            // after the deductions change.
            NotifyChanged("ExitNoChangeEnabled");
        }

        #endregion Methods

        /// <summary>
        /// A null response, or one of another type, is swapped for a populated empty response, so
        /// callers always get an object back.
        /// </summary>
        private static GetTicketSpecialPricingResponse GetTicketSpecialPricing(GetTicketSpecialPricingRequest request)
        {
           var result = new ServiceHelper().Call<IBackOfficeService>(service => service.GetTicketSpecialPricing(request)) as GetTicketSpecialPricingResponse
                            ?? ServiceHelper.PopulateNullResponse<GetTicketSpecialPricingResponse>();
            return result;
        }
    }
}
