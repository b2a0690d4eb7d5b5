/*
 * Builds, saves and voids the line items of a buy ticket, and fetches ticket numbers from the
 * back-office service. A commodity picked in the lookup view reaches GetCommodityClosed, then
 * LoadCommodityIntoLineItem, which asks the service for pricing in the background. It may then
 * show an image for verification, and finally LoadCommodityIntoLineItemImplementation builds the
 * new line, appends it to LineItems and selects it. Saving, voiding and un-voiding all send a
 * SaveTicketItemRequest for one line, and their callbacks refresh the ticket totals. The methods
 * share SelectedLineItem, LineItems, NextLineNumber and TicketInfo, so most of them act on
 * whichever line is currently selected.
 */
using System;
using System.Linq;
using System.Windows;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Models.Customer;
using System.Windows.Threading;
using FenlaRa.Service.Contracts.Security;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using CODE.Framework.Wpf.Controls;
using CODE.Framework.Core.Utilities;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Commodity;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.BackOffice.Wpf.Models.VirtualKeyboard;
using FenlaRa.Service.Contracts.BackOffice;
using Telerik.Reporting;
using FenlaRa.Devices;
using System.Windows.Media;
using System.Windows.Controls;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
    /// <summary>
    /// Buy Scrap check-in screen model
    /// </summary>
    public partial class BuyViewModel : TouchActionViewModel, IViewModelExtended, IHaveKeyboardControl
    {
        /// <summary>
        /// Each service wrapper in this file works the same way: the `as` cast turns a null result,
        /// or one of another type, into null, and PopulateNullResponse then fills in a response
        /// object, so callers can read Success without checking for null first.
        /// </summary>
        private static SaveTicketItemResponse SaveTicketItem(SaveTicketItemRequest request)
        {
            ServiceHelper wh = new ServiceHelper();
            return wh.Call<FenlaRa.Service.Contracts.BackOffice.IBackOfficeService>(service => service.SaveTicketItem(request)) as SaveTicketItemResponse ?? ServiceHelper.PopulateNullResponse<SaveTicketItemResponse>();
        }

        /// <summary>
        /// Negates gross weight, tare weight and price in place, so gross 120, tare 20 and price
        /// 0.5 become -120, -20 and -0.5. A null line is ignored, and DeductWeight is left as it
        /// is.
        /// </summary>
        public void InverseItemValues(LineItemDataViewModel lineitem)
        {
            if (lineitem == null)
                return;
            lineitem.GrossWeight = -1 * lineitem.GrossWeight;
            lineitem.TareWeight = -1 * lineitem.TareWeight;
            lineitem.Price = -1 * lineitem.Price;
        }

        /// <summary>
        /// Resets the deduction weight to zero and empties the deduction list. There is no null
        /// check, so the caller must pass a real line.
        /// </summary>
        public void ClearItemDeductions(LineItemDataViewModel lineitem)
        {
            lineitem.DeductWeight = 0;
            lineitem.ItemDeductions.Clear();
        }

        /// <summary>
        /// Closed lines are left unchanged. Otherwise the selected line's status is set to 0 and
        /// the line is copied, with its commodity and taxes, into a service request.
        /// </summary>
        public void UnVoidTicketItem()
        {
            if (SelectedLineItem.TicketItemStatus == (int)TicketItemStatus.Closed)
                return;
            SelectedLineItem.TicketItemStatus = 0;
            LineItemInformation lineItemInformation = new LineItemInformation();
            Mapper.Map(SelectedLineItem, lineItemInformation);
            Mapper.Map(SelectedLineItem.Commodity, lineItemInformation.Commodity);
            TicketItemTaxInformation savedTax;
            foreach (TicketItemTaxViewModel tax in SelectedLineItem.TicketItemTaxList)
            {
                savedTax = new TicketItemTaxInformation();
                // A tax is added to the request only when Mapper.Map reports that the copy
                // succeeded.
                if (Mapper.Map(tax, savedTax))
                    lineItemInformation.LineItemTax.Add(savedTax);
            }
            TicketCurrencyHandler.EnsureCurrencyIsAssigned(lineItemInformation);

            SaveTicketItemRequest saveTicketItemRequest = new SaveTicketItemRequest
            {
                TicketHeadId = this.TicketInfo.Id,
                TicketItem = lineItemInformation,
                TicketItemLogStatus = TicketItemLogStatus.UnVoid,
                CurrentSession = SessionHelper.ProcessSession(CurrentSession, this.TicketInfo.Id, this)
            };
            // Sends the save in the background; PostVoidUnvoidActions later handles the outcome.
            VoidUnvoidSaveTicket(saveTicketItemRequest);
        }

        /// <summary>
        /// Does the same as VoidUnvoidSaveTicket but blocks the caller until the service answers.
        /// The void flag is read from the status stored in the request.
        /// </summary>
        private void VoidUnvoidSaveTicketSync(SaveTicketItemRequest request)
        {
            var response = SaveTicketItem(request);
            PostVoidUnvoidActions(response, request.TicketItem.TicketItemStatus == (int)TicketItemStatus.Void);
        }

        /// <summary>
        /// The first delegate makes the service call and the second receives its response. The void
        /// flag comes from the request's item status, not from the selected line.
        /// </summary>
        private void VoidUnvoidSaveTicket(SaveTicketItemRequest request)
        {
            AsyncWorker.Execute(
               () => SaveTicketItem(request),
               response => PostVoidUnvoidActions(response, request.TicketItem.TicketItemStatus == (int)TicketItemStatus.Void));
        }

        /// <summary>
        /// Works on SelectedLineItem, so the selection must still be the line that was sent when
        /// the response comes back.
        /// </summary>
        private void PostVoidUnvoidActions(SaveTicketItemResponse response, bool isVoid)
        {
            if (response.Success)
            {
                // Void lines get the "Item-Background-1" brush and all others get the
                // application's second background brush.
                SelectedLineItem.Color = isVoid ? GetBrushFromResource("Item-Background-1") : GetBrushFromResource("CODE.Framework-Application-BackgroundBrush2");
                SelectedLineItem.RefreshDisplay();
                ReCalculateTicket();
                SelectedLineItem = SelectedLineItem; //Exploit for reactivating the line in HighlightLine
                if (!isVoid)
                    NotifyChanged("ExitNoChangeEnabled");

                // A purchase-order link is checked before a quote link, so a line with both gets
                // only one OverridePrice call, and the return skips the quote check.
                if (_useAnyValidPurchaseOrders)
                {
                    //check for linking to PO
                    if (SelectedLineItem.PurchaseOrderItemId.HasValue)
                    {
                        OverridePrice(true, SelectedLineItem, false, false);
                        return;
                    }
                }
                if (_useAnyValidQuotes)
                {
                    //check for linking to Quote
                    if (SelectedLineItem.QuoteCommodityId.HasValue)
                    {
                        OverridePrice(true, SelectedLineItem, false, false);
                        return;
                    }
                }
            }
            else
            {
                // On failure, restores the status the line had before the request: 0 if a void
                // failed, 1 if an un-void failed.
                SelectedLineItem.TicketItemStatus = isVoid ? 0 : 1;
                if (!response.SuppressMessage)
                    StatusMessageHelper.Show(response.FailureInformation);
            }

        }

        private static GetCommodityPricingResponse GetCommodityPricing(GetCommodityPricingRequest request)
        {
            ServiceHelper wh = new ServiceHelper();
            return wh.Call<FenlaRa.Service.Contracts.BackOffice.IBackOfficeService>(service => service.GetCommodityPricing(request)) as GetCommodityPricingResponse ?? ServiceHelper.PopulateNullResponse<GetCommodityPricingResponse>();
        }

        /// <summary>
        /// Opens the commodity lookup without limiting it to the current yard; the yard id is still
        /// passed along. The result arrives in GetCommodityClosed.
        /// </summary>
        private void LookupCommodity()
        {
            ViewResultEventSinks sinks = new ViewResultEventSinks();
            sinks.ViewClosed += GetCommodityClosed;
            Controller.Action("Commodity", "CommodityLookupLimitYard", new { limitToCurrentYard = false, yardId = YardOptions.YardId }, resultEventSinks: sinks);
        }

        private void GetCommodityClosed(object sender, ViewResultEventArgs args)
        {
            CommodityLookupViewModel model = args.ViewResult.Model as CommodityLookupViewModel;
            // Nothing is added when the lookup was cancelled or closed without a selection.
            if (model == null || model.SelectedCommodity == null || model.IsCancel)
                return;
            SetCommodityRelatedButtonVisibility();
            LoadCommodityIntoLineItem(model.SelectedCommodity.Id);
        }

        #region PurchaseOrderEllipses

        /// <summary>
        /// Unlike LoadCommodityIntoLineItem, this path prices for the customer passed in rather
        /// than the ticket's customer. It also skips image verification and forwards the weight,
        /// unit and price to the builder.
        /// </summary>
        private void LoadFreightCommodityIntoLineItem(Guid commodityId, Guid customerId, decimal weight, string unitOfMeasure, decimal overriddenPrice = 0M)
        {
            if (commodityId == Guid.Empty)
                return;
            AsyncWorker.Execute(
                () => GetCommodityPricing(new GetCommodityPricingRequest { Id = commodityId, CustomerId = customerId }),
                response =>
                {
                    // A failed pricing call shows the service's failure text and adds no line.
                    if (!response.Success)
                    {
                        StatusMessageHelper.Show(response.FailureInformation);
                        return;
                    }

                    LoadCommodityIntoLineItemImplementation(response, weight, unitOfMeasure, overriddenPrice);
                });
        }

        /// <summary>
        /// Loads pricing for the ticket's customer. When the service asks for image verification,
        /// the line is added only after that view closes without being cancelled.
        /// </summary>
        private void LoadCommodityIntoLineItem(Guid id)
        {
            if (id == Guid.Empty)
                return;
            AsyncWorker.Execute(
                () => GetCommodityPricing(new GetCommodityPricingRequest { Id = id, CustomerId = TicketInfo.CustomerId }),
                response =>
                {
                    if (!response.Success)
                    {
                        StatusMessageHelper.Show(response.FailureInformation);
                        return;
                    }

                    if (response.NeedsImageVerification)
                    {
                        if (response.CommodityTicketPricing.Image != null)
                        {
                            ViewResultEventSinks sinks = new ViewResultEventSinks();
                            sinks.ViewClosed += (object a, ViewResultEventArgs o) => GetViewImageClosed(response, o);
                            // The lambda captures this pricing response so GetViewImageClosed can
                            // build the line from it once the image view closes.
                            Controller.Action("Shared", "ViewImage", new { imageValue = response.CommodityTicketPricing.Image, printDescription = response.CommodityTicketPricing.PrintDescription, imageNotes = response.CommodityTicketPricing.ImageNotes }, resultEventSinks: sinks);
                        }
                        else
                        {
                            // Image verification is required but no image is on file, so no line
                            // is added.
                            MessageBoxHelper.ShowError("Image verification is required and no image found on file!", Helper.GetTextOptionsText(TextBindingName.ApplicationTitle));
                        }
                    }
                    else
                    {
                        LoadCommodityIntoLineItemImplementation(response);
                    }

                }, this);
            // This reset runs right after the work is passed to AsyncWorker, not inside the
            // callback, so it does not wait for the pricing response.
            LastScaleSelected = new ScaleOptionDataViewModel();  //reset so can prices from scale again (override is for quantities)
        }

        private void GetViewImageClosed(GetCommodityPricingResponse parameter, ViewResultEventArgs args)
        {
            // The result model is read as an ImageCropViewModel; if it is missing or the view was
            // cancelled, the commodity is not added.
            ImageCropViewModel model = args.ViewResult.Model as ImageCropViewModel;
            if (model == null || model.IsCancel)
                return;
            LoadCommodityIntoLineItemImplementation(parameter);
        }

        /// <summary>
        /// Returns the new line's commodity id, or Guid.Empty when a reward cannot be claimed. The
        /// weight, unit and price parameters are used only on the freight path.
        /// </summary>
        private Guid LoadCommodityIntoLineItemImplementation(GetCommodityPricingResponse response, decimal weight = 0M, string unitOfMeasure = "LB", decimal overriddenPrice = 0M)
        {
            if (response.CommodityTicketPricing != null)
            {
                var rewardPointsPerUnit = response.CommodityTicketPricing.CustomerRewardPerUnit;
                // The balance is checked against one unit of reward. With AwardBalance 50 and 60
                // points per unit, 50 - 60 = -10, so the warning is shown and no line is created.
                if (response.CommodityTicketPricing.IsReward && TicketInfo.AwardBalance - rewardPointsPerUnit < 0)
                {
                    MessageBoxHelper.ShowWarning("", "Customer does not have enough points to claim reward");
                    return Guid.Empty;
                }
            }

            // Sequence takes the current NextLineNumber, which is advanced only after the line has
            // been built.
            LineItemDataViewModel lineItem = new LineItemDataViewModel
            {
                Sequence = NextLineNumber,
                DateCreated = DateTime.Now,
                NeedsVehicleIdentificationNumber = response.NeedsVehicleIdentificationNumber,
                Commodity = new CommodityListDataViewModel(),
                GrossWeight = weight,
                ScaleUnit = unitOfMeasure
            };
            Mapper.Map(response.CommodityTicketPricing, lineItem.Commodity); //includes Taxable flag

            if (response.CommodityTicketPricing != null)
                lineItem.IsAdvance = response.CommodityTicketPricing.IsAdvance;

            if (response.CommodityTicketPricing != null)
            {
                lineItem.Commodity.UnitOfMeasure = response.CommodityTicketPricing.ScaleUnit;
                lineItem.RewardPerUnit = response.CommodityTicketPricing.CustomerRewardPerUnit;
                lineItem.RewardUnitOfMeasure = response.CommodityTicketPricing.CommodityRewardUom;
                // Reward lines carry negative points: 25 points per unit with a Quantity of 0
                // counts as one unit, giving 25 * 1 * -1 = -25.
                if (response.CommodityTicketPricing.IsReward)
                    lineItem.PointsAwarded = response.CommodityTicketPricing.CustomerRewardPerUnit * (lineItem.Quantity.Equals(0M) ? 1 : lineItem.Quantity) * -1;
                lineItem.Price = response.CommodityTicketPricing.ScalePrice;
                // On a freight-rate override, the weight is converted from the line's unit to the
                // requested unit, the given price replaces the scale price, and the extended
                // amount is converted the same way. The line is then marked as manually priced.
                if (FreightRatePriceOverridden)
                {
                    lineItem.GrossWeight = UnitConverter.ConvertToUnit(lineItem.NetWeight, lineItem.UnitOfMeasure, unitOfMeasure);
                    lineItem.Price = overriddenPrice;
                    lineItem.ExtendedAmount = UnitConverter.ConvertToUnit(lineItem.Price * lineItem.NetWeight, lineItem.UnitOfMeasure, unitOfMeasure);
                    lineItem.Commodity.UnitOfMeasure = unitOfMeasure;
                    lineItem.WasPricedManually = true;
                }
                // A non-zero default value becomes the quantity for "EA" lines and the gross
                // weight for all other units. It overwrites any weight set earlier in this method.
                if (response.CommodityTicketPricing.DefaultItemValue != 0M)
                {
                    if (lineItem.UnitOfMeasure == "EA")
                        lineItem.Quantity = response.CommodityTicketPricing.DefaultItemValue;
                    else
                        lineItem.GrossWeight = response.CommodityTicketPricing.DefaultItemValue;
                }
            }
            // Advancing the counter here keeps each new line's Sequence one higher than the line
            // added before it.
            NextLineNumber++;
            if (lineItem.UnitOfMeasure == "EA")
                ShowEachUnitButton();
            // Totals are recalculated and the line is validated before it joins LineItems, so the
            // list never holds a line without computed amounts.
            TicketCurrencyHandler.RecalculateTicketItem(lineItem);
            ValidateLineItem(lineItem);
            // Alerts from the line are routed to OnLineItemAlert for as long as the line exists.
            lineItem.Alert += OnLineItemAlert;
            if (_useAnyValidPurchaseOrders)
            {
                //check for a description against the selected PO
                if (selectedPurchaseOrder != null)
                {
                    // When the chosen purchase order has an item for this commodity with a
                    // non-empty print description, that text replaces the line's own.
                    var item = selectedPurchaseOrder.Items.FirstOrDefault(it => it.CommodityId == lineItem.Commodity.Id);
                    if (item != null && !String.IsNullOrEmpty(item.PrintDescription))
                        lineItem.PrintDescription = item.PrintDescription;
                }
            }
            LineItems.Add(lineItem);

            // The line just added is always the last one, so this selects it.
            SelectedLineItem = LineItems[LineItems.Count - 1];

            NotifyChanged("SelectedLineItem");


            // Runs after the new line is selected, with no line passed in.
            OverridePrice(false, null, false, false);
            return lineItem.Commodity.Id;
        }

        /// <summary>
        /// Called when a line item payment needs to be saved to the database
        /// </summary>
        public bool SaveLineItem(LineItemDataViewModel lineData=null)
        {
            // When no line is given, the selected line is saved. The call is synchronous and the
            // method returns the service's Success flag.
            LineItemInformation lineItemInformation = GetLineItemInformation(lineData ?? SelectedLineItem);
            TicketCurrencyHandler.EnsureCurrencyIsAssigned(lineItemInformation);

            SaveTicketItemRequest saveTicketItemRequest = new SaveTicketItemRequest
            {
                TicketHeadId = this.TicketInfo.Id,
                TicketItem = lineItemInformation,
                TicketItemLogStatus = TicketItemLogStatus.Save,
                CurrentSession = SessionHelper.ProcessSession(CurrentSession, this.TicketInfo.Id, this)
            };
            var response = SaveTicketItem(saveTicketItemRequest);

            if (response.Success)
            {
                // Work that touches the UI goes through InvokeOnUI, which blocks until the
                // dispatcher runs it at ApplicationIdle priority.
                InvokeOnUI(() =>
                {
                ReCalculateTicket();
                // If a SelectedLineItem exists, reset the IsEdited flags of items and deductions.
                // With object property changes, IsWeightEdited gets regenerated but not the IsEdited.
                // Tried the object notify changes, however it drags to a deep loop chain.
                if (SelectedLineItem != null)
                {
                    // The IsEdited flags are cleared on SelectedLineItem, not on lineData, even
                    // when a different line was passed in.
                    SelectedLineItem.ItemDeductions.ForEach(item => item.IsEdited = false);
                        // Also clears IsEdited on the ticket-level deductions that belong to the
                        // selected line, matched by TicketItemId.
                        foreach (
                            LineItemDeductionDataViewModel deduction in
                                LineItemsDeduction.Where(item => item.TicketItemId == SelectedLineItem.Id))
                            deduction.IsEdited = false;
                        ValidateLineItem(SelectedLineItem);
                    }
                });
            }
            else if (!response.SuppressMessage)
            {
                // Failure text is shown unless the service asked for it to be suppressed, and
                // false is still returned either way.
                InvokeOnUI(() =>StatusMessageHelper.Show(response.FailureInformation));
            }

            return response.Success;
        }

        private void InvokeOnUI(Action action)
        {
            // Dispatcher.Invoke is synchronous, so the caller waits until the action has run on
            // the UI thread.
            Application.Current.Dispatcher.Invoke(action, DispatcherPriority.ApplicationIdle);
        }

        private void ShowEachUnitButton()
        {
            SetQuantityColorsActive();
        }
        #endregion

        /// <summary>
        /// Empties the VIN list and then re-evaluates every action, since their enabled state may
        /// depend on the VINs.
        /// </summary>
        private void ClearVins()
        {
            VinViewModelList.Clear();
            InvalidateAllActions();
        }

        /// <summary>
        /// Opens the VIN editor for the selected line, so a line must be selected before this is
        /// called.
        /// </summary>
        private void VinEdit()
        {
            ViewResultEventSinks sinks = new ViewResultEventSinks();
            sinks.ViewClosed += VinEditClose;
            Controller.Action("Buy", "VinEditPaid", new { lineItemId = SelectedLineItem.Id }, resultEventSinks: sinks);
        }

        /// <summary>
        /// Runs however the editor was closed: it refreshes ExitNoChangeEnabled and revalidates the
        /// whole ticket.
        /// </summary>
        private void VinEditClose(object sender, ViewResultEventArgs args)
        {
            NotifyChanged("ExitNoChangeEnabled");
            ValidateTicket(TicketInfo, true);
        }

        /// <summary>
        /// Asks in the background for the next ticket number for this yard. On success it stores
        /// the number, marks the next save as the first one, switches the button sets and loads the
        /// hold description and default items.
        /// </summary>
        private void GetNextNumber()
        {
            AsyncWorker.Execute(
                   () => GetNextNumber(new GetNextNumberRequest { NumberType = NextNumberType.Ticket, YardId = YardOptions.YardId }),
                   response =>
                   {
                       if (response.Success)
                       {
                           TicketInfo.TicketNumber = response.NextNumber;

                           _isFirstSave = true;
                           BuyButtonsVisibility = Visibility.Visible;
                           BuyButtons2Visibility = Visibility.Collapsed;
                           HoldButtonsVisibility = Visibility.Visible;
                           GetHoldTicketDescription();
                           SetDefaultItems();
                           InvalidateAllActions();
                       }
                       else
                       {
                           StatusMessageHelper.Show(response.FailureInformation);
                       }
                   });
        }

        /// <summary>
        /// Blocking version of the number request. After showing the failure message it returns 0,
        /// so callers must treat 0 as "no number".
        /// </summary>
        private long GetNextTicketNumber()
        {
            var response = GetNextNumber(new GetNextNumberRequest { NumberType = NextNumberType.Ticket, YardId = YardOptions.YardId });
            if (response.Success)
            {
                return response.NextNumber;
            }
            StatusMessageHelper.Show(response.FailureInformation);
            return 0;
        }

        private static GetNextNumberResponse GetNextNumber(GetNextNumberRequest request)
        {
            ServiceHelper wh = new ServiceHelper();
            return wh.Call<FenlaRa.Service.Contracts.BackOffice.IBackOfficeService>(service => service.GetNextNumber(request)) as GetNextNumberResponse ?? ServiceHelper.PopulateNullResponse<GetNextNumberResponse>();
        }

        private static GetDefaultTicketItemsResponse GetDefaultTicketItems(GetDefaultTicketItemsRequest request)
        {
            ServiceHelper wh = new ServiceHelper();
            return wh.Call<FenlaRa.Service.Contracts.BackOffice.IBackOfficeService>(service => service.GetDefaultTicketItems(request)) as GetDefaultTicketItemsResponse ?? ServiceHelper.PopulateNullResponse<GetDefaultTicketItemsResponse>();
        }
    }
}
