/*
 * This part of the buy screen view model reprices ticket line items, either from a special pricing
 * response or from the price override dialog. It also opens the ticket picture viewer and upload
 * screen, lets the user pick a customer vehicle or trailer, loads role permissions and licenses,
 * and links line items to inventory packs. Dialogs are opened through Controller.Action, and their
 * ViewClosed callbacks apply the result to SelectedLineItem and TicketInfo. Service calls run in
 * AsyncWorker.Execute, with a background function and a completion callback. The repricing paths
 * set the price, recalculate the item through TicketCurrencyHandler, recalculate the ticket and
 * then save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Args;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Quote;
using FenlaRa.Client.BackOffice.Wpf.Models.VirtualKeyboard;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Customer;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle;
using FenlaRa.Service.Contracts.Security;
using LicenseModuleInformation = FenlaRa.Service.Contracts.BackOffice.LicenseModuleInformation;
using System.Windows.Threading;
using System.Windows;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Windows.Interop;
namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
    /// <summary>
    /// ViewModel for Buy
    /// In this model, the entire transaction is worked on.
    /// </summary>
    public partial class BuyViewModel : TouchActionViewModel, IViewModelExtended, IHaveKeyboardControl
    {
        #region Pricing
        /// <summary>
        /// Handle special pricing
        /// </summary>
        /// <param name="response">Response from special pricing</param>
        /// <param name="lineitem">Line item price is being changed on</param>
        /// <param name="skipItemSave">Flag that lets system know to NOT save the line item. This is used in a situation where the item was saved just prior to a price change.</param>
        private void SetPriceOverride(GetTicketSpecialPricingResponse response, LineItemDataViewModel lineitem, bool skipItemSave = false, bool isCurrencyChange = false, bool isTicketLoad = false)
        {
            // Every line item that GetLineItemsForRepricing returns for this commodity is updated,
            // not only the line item passed in.
            foreach(var item in GetLineItemsForRepricing(lineitem.Commodity.Id))
            {
                // && binds tighter than ||, so the existing price is kept in any of these cases: a
                // Normal price on a list other than "tier" (compared case-insensitively), a
                // manually priced item, a ticket load, or a Special price whose list name matches
                // the item's. In every case IsRepriceRequired must be false. For example, a Normal
                // response on an item whose list is "Tier", not manually priced and not loading,
                // gives false, so the response price is applied.
                bool useManualPrice = ((response.PriceType == (int)PriceType.Normal && item.PriceList.ToLower() != "tier" || item.WasPricedManually) || isTicketLoad || (response.PriceType == (int)PriceType.Special && response.ListName == item.PriceList)) && !item.IsRepriceRequired;

                // A Quote response always applies the response price, whatever the conditions
                // above decided.
                if (response.PriceType == (int)PriceType.Quote)
                {
                    useManualPrice = false;
                }
                // The item's own price or the response price is passed, following useManualPrice.
                // The third argument is true only when the response price is used, and the last is
                // false only while the ticket is loading.
                TicketCurrencyHandler.SetLineItemPrice(item, useManualPrice ? item.Price : response.Price, !useManualPrice, true, !isTicketLoad);
                item.Commodity.UnitOfMeasure = useManualPrice ? item.UnitOfMeasure : response.UnitOfMeasureCode;
                // A special price that brings a description replaces the print description and
                // marks the item manual. That also sends it into the Manual price list branch
                // below.
                if (response.PriceType==(int)PriceType.Special && !useManualPrice && !string.IsNullOrEmpty(response.Description))
                {
                    item.PrintDescription = response.Description;
                    item.WasPricedManually = true; //we don't wan't it to go back to price list description once it changes if they have selected a special item.
                }
                // The flag is cleared so later repricing calls decide useManualPrice from the
                // other conditions again.
                item.IsRepriceRequired = false;
                
                // The purchase order and quote links are overwritten from the response even when
                // the item keeps its own price. Their unit of measure is recorded only when the
                // matching id is non-null.
                item.PurchaseOrderItemId = response.PurchaseOrderItemId;
                item.PurchaseOrderUnitOfMeasure = response.PurchaseOrderItemId == null ? null : response.UnitOfMeasureCode;
                item.AvailablePurchaseOrderWeight = response.AvailablePurchaseOrderWeight;

                item.QuoteCommodityId = response.QuoteCommodityId;
                item.QuoteUnitOfMeasure = response.QuoteCommodityId == null ? null : response.UnitOfMeasureCode;
                item.AvailableQuoteWeight = response.AvailableQuoteWeight;


                // WasPricedManually may have been set just above, in the special description case.
                if (!item.WasPricedManually)
                {
                    //Since we have overridden the price in this method, we want to change the price list text as well.
                    item.PriceList = response.OverridePrice ? response.ListName : TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.PriceList_Special).Text;
                    if(response.UnitOfMeasureId !=Guid.Empty && !useManualPrice)
                        item.Commodity.UnitOfMeasure = response.UnitOfMeasureCode;
                }
                else
                {
                    //since the user has manually changed (or validated) the price we want to change the price list text to Manual
                    item.PriceList = TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.PriceList_Manual).Text;
                }



                // All current tax ids are collected. Each one matched by the response is removed,
                // and whatever is left is zeroed after the loop.
                List<Guid> lineitemlist = item.TicketItemTaxList.Select(s => s.Id).ToList();
                foreach (var ctr in response.LineItemTaxList)
                {
                    var ctr1 = ctr;
                    // Taxes are matched on SalesTaxId, and only the first match is updated. Its
                    // amounts are recomputed as percent divided by 100 times the extended amount,
                    // in both the base and the assigned currency.
                    var tax = item.TicketItemTaxList.FirstOrDefault(x => x.SalesTaxId == ctr1.SalesTaxId);
                    if (tax != null)
                    {
                        tax.TaxPercent = ctr.TaxPercent;
                        tax.DateApplied = ctr.DateApplied;
                        tax.TaxAmount = ctr.TaxPercent / 100 * item.ExtendedAmount;
                        tax.TaxAmountInAssignedCurrency = ctr.TaxPercent / 100 * item.ExtendedAmountInAssignedCurrency;
                        tax.CustomerRateOverride = ctr.CustomerRateOverride;
                        tax.TaxCode = ctr.TaxCode;
                        lineitemlist.Remove(tax.Id);
                    }
                    else
                    {
                        // A tax in the response that the item does not have yet is added as a new
                        // row, with amounts worked out the same way.
                        var t = new TicketItemTaxViewModel
                        {
                            TicketItemId = item.Id,
                            SalesTaxId = ctr.SalesTaxId,
                            TaxName = ctr.TaxName,
                            TaxPercent = ctr.TaxPercent,
                            DateApplied = ctr.DateApplied,
                            TaxAmount = ctr.TaxPercent / 100 * item.ExtendedAmount,
                            TaxAmountInAssignedCurrency = ctr.TaxPercent / 100 * item.ExtendedAmountInAssignedCurrency,
                            CustomerRateOverride = ctr.CustomerRateOverride,
                            TaxCode = ctr.TaxCode
                        };
                        item.TicketItemTaxList.Add(t);
                        
                    }
                }
                // Taxes the response no longer lists stay in TicketItemTaxList but get a zero
                // percent and a zero amount.
                foreach (Guid id in lineitemlist)
                {
                    Guid guid = id;
                    var tax = item.TicketItemTaxList.FirstOrDefault(r => r.Id == guid);
                    if (tax != null)
                    {
                        tax.TaxAmount = 0;
                        tax.TaxPercent = 0;
                    }
                }

                // The item is recalculated only after its price and taxes are set, so the totals
                // reflect both.
                TicketCurrencyHandler.RecalculateTicketItem(item, isCurrencyChange,isTicketLoad);
            }

            // After the loop the ticket is recalculated once, and only the line item that was
            // passed in is saved here, unless skipItemSave is set.
            PostOverridePriceSet(lineitem, skipItemSave);
            // This raises the change notification so the bound ExitNoChangeEnabled value is read
            // again after a price change.
            NotifyChanged("ExitNoChangeEnabled");
        }
        /// <summary>
        /// Saves the line item unless the save is skipped
        /// </summary>
        /// <param name="item">line item to update</param>
        /// <param name="skipItemSave">If the item doesn't need re-saved (too long of a process to re-save)</param>
        private void PreOverridePriceItemSave(LineItemDataViewModel item, bool skipItemSave)
        {
            // When the item was saved just before, the save is skipped.
            if (skipItemSave)
                return;

            SaveLineItem(item);
        }
        /// <summary>
        /// Update Ticket Head Information
        /// </summary>
        /// <param name="item">Item to save</param>
        /// <param name="skipItemSave">Skip item-save</param>
        private void PostOverridePriceSet(LineItemDataViewModel item, bool skipItemSave = false)
        {
            // The ticket is recalculated before the item is saved.
            ReCalculateTicket();
            if (!skipItemSave)
            {
                SaveLineItem(item);
            }

        }
        #endregion
        #region PixCapture/Display

        /// <summary>
        /// Sets up the pix display model and opens view
        /// </summary>
        public void DisplayPix()
        {
            // Any exception from the picture viewer is caught and shown as a notification, not
            // rethrown.
            try
            {
                // The ticket's yard is used, with a fallback to the configured yard when the
                // ticket's YardId is Guid.Empty.
                FenlaRa.Client.BackOffice.Wpf.Classes.Jpegger.ViewPictureByTicketNumber(TicketInfo.TicketNumber, TicketInfo.YardId != Guid.Empty ? TicketInfo.YardId : YardOptions.YardId);
            }
            catch (Exception)
            {
                Controller.Notification("View Pix unavailable.");
            }

        }
        /// <summary>
        /// Uploads a pix to the pix feature for this ticket number.
        /// </summary>
        private void UploadPix()
        {
            // Uploading needs a loaded ticket that already has a non-zero ticket number.
            if (TicketInfo == null)
                return;
            if (TicketInfo.TicketNumber == 0)
                return;
            // The MobileImaging screen is opened with capture data for the Images table, keyed by
            // the ticket id, with event code UPLOAD and the yard's configured picture server
            // address.
            Controller.Action("Buy", "MobileImaging", new { capturedata = new JpeggerCameraCaptureInformation
            {
                SpecifyJpeggerTable = "Images",
                ReferenceId = TicketInfo.Id,
                CameraName = ComputerSettings.MobilePicturesCamera,
                IpAddress = YardOptions.JpeggerIpAddress,
                IpPort = YardOptions.JpeggerIpPort,
                TicketNumber = TicketInfo.TicketNumber.ToString(),
                Location = YardOptions.JpeggerLocationCode,
                EventCode = "UPLOAD",
                CustomerName = TicketInfo.Company
            } });
        }
        #endregion
        #region Display
        /// <summary>
        /// Opens the price override view for the selected line item.
        /// </summary>
        private void GetPriceOverride()
        {
            // Without a selected line item nothing opens.
            if (!EnsureALineItemIsSelected())
                return;
            // GetPriceOverrideClosed applies the dialog's result when the view closes.
            ViewResultEventSinks viewResultEventSinks = new ViewResultEventSinks();
            viewResultEventSinks.ViewClosed = GetPriceOverrideClosed;
            // The dialog is seeded with the selected item's price in the assigned currency and its
            // unit of measure, along with the ticket's currency handler.
            var pola = new PriceLookupDataViewModel
            {
                CustomerId = TicketInfo.CustomerId,
                CustomerName = TicketInfo.Company,
                CommodityId = SelectedLineItem.Commodity.Id,
                CommodityName = SelectedLineItem.Commodity.PrintDescription,
                CurrentPrice = SelectedLineItem.PriceInAssignedCurrency,
                UnitOfMeasure = SelectedLineItem.UnitOfMeasure,
                TicketCurrencyHandler = TicketCurrencyHandler,
                TicketHeadId = TicketInfo.Id
            };
            Controller.Action("VirtualKeyboard", "PriceOverride", new { priceLookupDataViewModel = pola }, viewResultEventSinks);
        }
        /// <summary>
        /// Model Closed after special price viewing.
        /// </summary>
        private void GetPriceOverrideClosed(object sender, ViewResultEventArgs args)
        {
            // The keyboard is closed whatever the dialog result, including cancel.
            KeyboardHelper.GetInstance().CloseKeyBoard();
            // A null model, a model of another type or a cancelled dialog leaves the ticket
            // unchanged.
            var model = args.ViewResult.Model as PriceOverrideViewModel;
            if (model != null && !model.IsCancel)
            {
                // Same price, same unit and this item only means nothing is applied or saved. For
                // example, 0.50 per LB confirmed as 0.50 per LB returns here, even if the quote
                // selection changed.
                if(model.Price == SelectedLineItem.PriceInAssignedCurrency && model.SelectedCommodityUnit.CodeValue ==SelectedLineItem.UnitOfMeasure && model.ThisItemOnly)
                {
                    return; //we did nothing here so break out
                }
                // The price list text defaults to Manual.
                string priceListText = Helper.GetTextOptionsText(TextBindingName.PriceList_Manual);
                string description = string.Empty;

                // The list name and description are taken only when the entered price equals the
                // selected price list entry's price and that entry is of type PriceList. A list
                // price of 0.50 with 0.55 typed in keeps Manual and no description.
                if (model.SelectedPriceListItem != null && model.Price == model.SelectedPriceListItem.Price && model.SelectedPriceListItem.PriceType == (int)PriceType.PriceList)
                {
                    if (!string.IsNullOrEmpty(model.SelectedPriceListItem.ListName))
                    {
                        priceListText = model.SelectedPriceListItem.ListName;
                    }
                    if (!string.IsNullOrEmpty(model.SelectedPriceListItem.Description))
                    {
                        description = model.SelectedPriceListItem.Description;
                    }
                }

                QuoteCommodityDataModel quoteCommodity = model.SelectedQuoteCommodity;

                // Either only the selected line item is changed, or every line item of the same
                // commodity.
                if (model.ThisItemOnly)
                {
                    if(quoteCommodity!=null)
                    {
                        // The warning does not stop the quote from being applied. The remaining
                        // weight can go negative: with 1000 remaining and a net weight of 1200,
                        // AvailableQuoteWeight becomes -200.
                        if(SelectedLineItem.NetWeight>=quoteCommodity.WeightRemaining && quoteCommodity.Weight !=0)
                        {
                            MessageBoxHelper.ShowWarning("Selected line item net weight exceeds amount available to apply quote selected!", Helper.GetTextOptionsText(TextBindingName.Quotes));
                        }
                        _useAnyValidQuotes = true;
                        SelectedLineItem.QuoteCommodityId = quoteCommodity.Id;
                        SelectedLineItem.AvailableQuoteWeight = quoteCommodity.WeightRemaining - SelectedLineItem.NetWeight;
                    }
                    else
                    {
                        // With no quote selected, the item's quote pricing is removed.
                        RemoveQuotePricing(SelectedLineItem);
                    }

                    // The existing print description is kept when no price list description was
                    // picked.
                    SelectedLineItem.PrintDescription = string.IsNullOrEmpty(description) ? SelectedLineItem.PrintDescription : description;
                    // The price, unit, manual flag and list text are set before the recalculation
                    // and save that follow.
                    TicketCurrencyHandler.SetLineItemPrice(SelectedLineItem, model.Price, true, false, true);
                    SelectedLineItem.Commodity.UnitOfMeasure = model.SelectedCommodityUnit.CodeValue;
                    SelectedLineItem.WasPricedManually = true;
                    SelectedLineItem.PriceList = priceListText;
                    TicketCurrencyHandler.RecalculateTicketItem(SelectedLineItem, false, false);
                    SaveLineItem(null);
                    SelectedLineItem.RefreshDisplay();
                }
                else
                {
                    // On this path the description falls back to the commodity's description, and
                    // the quote id is set or cleared directly, with no weight check. Each item is
                    // recalculated and saved on its own.
                    foreach (var item in GetLineItemsForRepricing(SelectedLineItem.Commodity.Id))
                    {
                        item.PrintDescription = string.IsNullOrEmpty(description) ? item.Commodity.PrintDescription : description;
                        item.WasPricedManually = true;
                        TicketCurrencyHandler.SetLineItemPrice(item, model.Price, true, false, true);
                        item.QuoteCommodityId = quoteCommodity == null ? null : quoteCommodity.Id;
                        item.Commodity.UnitOfMeasure = model.SelectedCommodityUnit.CodeValue;
                        item.PriceList = priceListText;
                        TicketCurrencyHandler.RecalculateTicketItem(item, false, false);
                        SaveLineItem(item);
                        item.RefreshDisplay();
                    }
                }


                // After either path the ticket is recalculated once.
                ReCalculateTicket();
                SelectedLineItem = SelectedLineItem; //forces the binding to update since the descripions and quote flag would have updated
                NotifyChanged("ExitNoChangeEnabled");
            }


        }
        #endregion
        #region VehicleList
        
        /// <summary>
        /// Calls the service to perform operation to get and set a list of vehicles for a customer
        /// </summary>
        /// <param name="request">request for call</param>
        /// <returns>response with success and failure details</returns>
        private static GetQuickCustomerVechicleListResponse GetQuickCustomerVechicleList(GetQuickCustomerVechicleListRequest request)
        {
            // If the service result is null or of another type, PopulateNullResponse supplies a
            // response, so callers never receive null.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetQuickCustomerVechicleList(request), false) as GetQuickCustomerVechicleListResponse ?? ServiceHelper.PopulateNullResponse<GetQuickCustomerVechicleListResponse>();
            return response;
        }
        /// <summary>
        /// Gets the vehicle make for a customer
        /// </summary>
        private void GetVehicleMake()
        {

            // The service call runs in the first delegate and the second handles its response. On
            // success VehicleList is rebuilt by mapping each returned vehicle, and the list view
            // is opened. On failure the failure information is shown.
            AsyncWorker.Execute(() => GetQuickCustomerVechicleList(new GetQuickCustomerVechicleListRequest { Id = TicketInfo.CustomerId }),
                (response) =>
                {
                    if (response.Success)
                    {
                        VehicleList = new List<QuickCustomerVehicleDataViewModel>();
                        foreach (QuickCustomerVehicleInformation vehicleInformation in response.Vehicle)
                        {
                            var newVehicle = new QuickCustomerVehicleDataViewModel();
                            Mapper.Map(vehicleInformation, newVehicle);
                            VehicleList.Add(newVehicle);
                        }
                        ViewCustomerVehicleList();
                    }
                    else
                    {
                        StatusMessageHelper.Show(response.FailureInformation);
                    }
                });
        }

        /// <summary>
        /// Opens the customer vehicle list view
        /// </summary>
        private void ViewCustomerVehicleList()
        {
            // With an empty list no view opens and nothing further happens.
            if (VehicleList.Any())
            {
                ViewResultEventSinks viewResultEventSinks = new ViewResultEventSinks();
                viewResultEventSinks.ViewClosed = CustomerVehicleListClosed;
                Controller.Action("Buy", "CustomerVehicleList", new { vehicleList = VehicleList }, viewResultEventSinks);
            }
        }

        /// <summary>
        /// Handles closing of customer vechicle list view (<see cref="ViewResultEventSinks.ViewClosed"/>).
        /// </summary>
        private void CustomerVehicleListClosed(object sender, ViewResultEventArgs args)
        {
            // The ticket is updated only when a vehicle was selected before the view closed.
            KeyboardHelper.GetInstance().CloseKeyBoard();
            var model = args.ViewResult.Model as CustomerVehicleListViewModel;
            if (model != null && model.SelectedVehicle!=null)
            {
                QuickCustomerVehicleDataViewModel selectedVehicle = model.SelectedVehicle;
                // The IsTrailer flag decides whether the vehicle or the trailer fields on the
                // ticket are filled. The trailer branch copies no color and no year.
                if (!selectedVehicle.IsTrailer)
                {
                    TicketInfo.VehicleId = selectedVehicle.VehicleId;
                    TicketInfo.VehicleMakeId = selectedVehicle.MakeId;
                    TicketInfo.VehicleModelId = selectedVehicle.ModelId;
                    TicketInfo.VehicleBodyId = selectedVehicle.BodyId;
                    TicketInfo.VehicleColorId = selectedVehicle.ColorId;
                    TicketInfo.VehicleBody = selectedVehicle.Body;
                    TicketInfo.VehicleColor = selectedVehicle.Color;
                    TicketInfo.VehicleMake = selectedVehicle.Make;
                    TicketInfo.VehicleModel = selectedVehicle.Model;
                    TicketInfo.VehiclePlate = selectedVehicle.Plate;
                    TicketInfo.VehicleState = selectedVehicle.State;
                    TicketInfo.VehicleYear = selectedVehicle.Year;
                }
                else
                {
                    TicketInfo.TrailerId = selectedVehicle.VehicleId;
                    TicketInfo.TrailerMakeId = selectedVehicle.MakeId;
                    TicketInfo.TrailerModelId = selectedVehicle.ModelId;
                    TicketInfo.TrailerBodyId = selectedVehicle.BodyId;
                    TicketInfo.TrailerBody = selectedVehicle.Body;
                    TicketInfo.TrailerMake = selectedVehicle.Make;
                    TicketInfo.TrailerModel = selectedVehicle.Model;
                    TicketInfo.TrailerPlate = selectedVehicle.Plate;
                    TicketInfo.TrailerState = selectedVehicle.State;
                }
            }
        }
        #endregion
        #region RolePermissions
        /// <summary>
        /// load role permissions for this user
        /// </summary>
        public void LoadRolePermissions()
        {
            // Only these eight roles are requested, and each returned permission is stored in its
            // matching field or property below.
            var roleIdentifierList = new List<int>
            {
                (int) RoleType.Unlock_Ticket,
                (int) RoleType.Create_New_Tickets,
                (int) RoleType.View_Paid_Tickets,
                (int) RoleType.Can_Change_Prices,
                (int) RoleType.Pay_Tickets,
                (int) RoleType.Shipping_Menu,
                (int) RoleType.Yard_to_Yard_Transfer,
                (int) RoleType.ModifyWOFlag
            };
            var roles = Classes.Helper.LoadRolesPermissions(roleIdentifierList);
            foreach (RolePermissionInformation role in roles)
            {
                // Roles the service does not return leave their field at its previous value.
                // Identifiers outside these cases are ignored.
                switch ((RoleType)role.RoleIdentifier)
                {
                    case RoleType.Unlock_Ticket:
                        _canUnlockTicket = role.RolePermission;
                        break;
                    case RoleType.Create_New_Tickets:
                        _canCreateNewTicket = role.RolePermission;
                        break;
                    case RoleType.View_Paid_Tickets:
                        _canViewPaidTicket = role.RolePermission;
                        break;
                    case RoleType.Can_Change_Prices:
                        _canChangePrices = role.RolePermission;
                        break;
                    case RoleType.Pay_Tickets:
                        _canPayTicket = role.RolePermission;
                        break;
                    case RoleType.Shipping_Menu:
                        IsShippingMenuAvailable = role.RolePermission;
                        break;
                    case RoleType.Yard_to_Yard_Transfer:
                        IsYardToYardTransferAvailable = role.RolePermission;
                        break;
                    case RoleType.ModifyWOFlag:
                        _modifyWO = role.RolePermission;
                        break;
                }
            }
            // IsSellSideAvailable is only ever set to true here, when a Sell license exists and is
            // held. It is never reset to false.
            var license = YardOptions.LicenseList.FirstOrDefault(t => t.SoftwareType == SoftwareModule.Sell);
            if (license != null && license.HasLicense)
            {
                IsSellSideAvailable = true;
            }
            IsShippingMenuOnInLocalComputerSettings = ComputerSettings.EnableShippingFeature;
            // Command availability is re-evaluated so the new permissions take effect on the
            // screen.
            InvalidateAllActions();
        }
        /// <summary>
        /// The setter raises a change notification so bindings update after LoadRolePermissions.
        /// </summary>
        public bool IsYardToYardTransferAvailable { get { return _isYardToYardTransferAvailable; }
            set
            {
                _isYardToYardTransferAvailable = value;
                NotifyChanged("IsYardToYardTransferAvailable");
            }
        }
        /// <summary>
        /// The setter raises a change notification so the shipping menu binding updates.
        /// </summary>
        public bool IsShippingMenuAvailable
        {
            get { return _isShippingMenuAvailable; }
            set
            {
                _isShippingMenuAvailable = value;
                NotifyChanged("IsShippingMenuAvailable");
            }
        }

        #endregion
        #region FrontOfficeView
        /// <summary>
        /// Adding to inventory works only once. The flag is cleared before the selection is
        /// checked, so it stays off even when no line item was selected.
        /// </summary>
        private void AutoAddToInventory()
        {
            if (!_canAddToInventory)
                return;
            _canAddToInventory = false;
            InvalidateAllActions();
            if (SelectedLineItem == null)
                return;
            var addInventoryPackHelper = new AddInventoryPackHelper();
            // OnPackClosed is subscribed after AddToInventory returns. It records the resulting
            // pack on the matching line item.
            addInventoryPackHelper.AddToInventory(SelectedLineItem, TicketInfo.CustomerId, TicketInfo.Company);
            addInventoryPackHelper.PackClosedEventHandler += OnPackClosed;
        }

        private static UpdatePackBoughtFromCustomerResponse UpdatePackBoughtFromCustomer(UpdatePackBoughtFromCustomerRequest request)
        {
            // A null response or one of another type is replaced by PopulateNullResponse, as in
            // the vehicle list call.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.UpdatePackBoughtFromCustomer(request), false) as UpdatePackBoughtFromCustomerResponse ?? ServiceHelper.PopulateNullResponse<UpdatePackBoughtFromCustomerResponse>();
            return response;
        }

        private void UpdatePackCustomer()
        {
            // The pack ids of every line item that has a pack are collected in the background.
            // With none, a successful response is returned without calling the service.
            AsyncWorker.Execute(() =>
            {
                var request = new UpdatePackBoughtFromCustomerRequest();
                //if we change the customer(supplier) we need to update the Pack for changes.
                foreach (LineItemDataViewModel item in LineItems.Where(x => x.PackId != null))
                {
                    if (item.PackId != null) request.PackIdList.Add((Guid)item.PackId);
                }
                if (!request.PackIdList.Any()) return new UpdatePackBoughtFromCustomerResponse { Success = true };
                // Every collected pack is updated to the ticket's current customer.
                request.CustomerId = TicketInfo.CustomerId;
                return UpdatePackBoughtFromCustomer(request);
            },
            (response) =>
            {
                // Only a failure is reported. A success shows nothing.
                if (!response.Success)
                {
                    StatusMessageHelper.Show(response.FailureInformation);
                }
            });
        }


        /// <summary>
        /// This needs a selected line item that is already linked to a pack.
        /// </summary>
        private void UpdateInventoryPack()
        {
            if (SelectedLineItem == null || SelectedLineItem.PackId == null)
                return;
            var addInventoryPackHelper = new AddInventoryPackHelper();
            addInventoryPackHelper.UpdatePack(this.SelectedLineItem, TicketInfo.CustomerId, TicketInfo.Company);
            addInventoryPackHelper.PackClosedEventHandler += OnPackClosed;
        }
        private void OnPackClosed(object sender, BuyScreenPackClosedArgs eventArgs)
        {
            // The line item is found by the id carried in the event args. An unknown id is
            // ignored.
            var lineItem = LineItems.FirstOrDefault(x => x.Id == eventArgs.LineItemId);
            if (lineItem != null)
            {
                // The pack id and number are stored so the line item shows its pack link.
                lineItem.PackId = eventArgs.PackId;
                lineItem.PackNumber = eventArgs.PackNumber;
                // Adding to inventory stays turned off only when the updated line is still the
                // selected one. Nothing changes when no line is selected.
                if (SelectedLineItem != null && SelectedLineItem.Id == lineItem.Id)
                {
                    _canAddToInventory = false;
                    InvalidateAllActions();
                }
            }
        }
        #endregion
    }
}
