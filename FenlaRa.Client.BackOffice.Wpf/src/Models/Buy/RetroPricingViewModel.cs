/*
 * Drives retroactive repricing of closed tickets. The user picks account types, yards and a date
 * range, and LoadTickets fetches matching closed tickets into RetroPricingModel. Each unapproved
 * line item is then repriced through PriceOverrideHelper, and its amounts and taxes are rebuilt.
 * SetTicketHeadAdjustmentPrice then re-totals the ticket and marks whether it changed. Approve
 * saves the selected changed tickets line by line and then posts inventory adjustments for the
 * saved lines. Alerts from the model and from each ticket head all come through Alert, and service
 * calls go through small static wrappers that replace a null response.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Args;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.BackOffice.Wpf.Models.Yard;
using FenlaRa.Client.Helpers.Extensions;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information.Yard;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.Security;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
    /// <summary>
    ///     View model for the retro pricing view
    /// </summary>
    public class RetroPricingViewModel : IdentifiableViewModel
    {
        #region Fields

        /// <summary>
        /// Backing field for IsPopupVisible. SetTickets sets it to true whenever a load succeeds,
        /// and ClearTicketsCommand sets it to false.
        /// </summary>
        private bool _isPopupVisible;

        #endregion Fields

        /// <summary>
        /// Initialize has to run first: the two Load calls start requests whose callbacks write
        /// into RetroPricingModel, and the actions built by LoadActions read it too.
        /// </summary>
        public RetroPricingViewModel()
        {
            Initialize();
            LoadYardList();
            LoadAccountTypeList();
            LoadActions();
        }

        #region Properties

        /// <summary>
        ///     Approves the current batch of tickets for reprice.
        /// </summary>
        /// <value>The approve.</value>
        public ViewAction ApproveCommand { get; set; }

        /// <summary>
        ///     Clears the tickets.
        /// </summary>
        /// <value>The clear tickets.</value>
        public ViewAction ClearTicketsCommand { get; set; }

        /// <summary>
        ///     Reprices all tickets.
        /// </summary>
        /// <value>The reprice all tickets.</value>
        public ViewAction RepriceAllTicketsCommand { get; set; }

        ///<summary>
        ///    Gets the account type.
        ///</summary>
        ///<value>The get account type.</value>
        public ViewAction GetAccountTypeCommand { get; set; }

        /// <summary>
        ///     Gets the Price Overrides for this ticket.
        /// </summary>
        /// <value>The get price override.</value>
        public ViewAction GetPriceOverrideCommand { get; set; }

        /// <summary>
        ///     Gets the repriced tickets.
        /// </summary>
        /// <value>The get repriced tickets.</value>
        public ViewAction GetRepricedTicketsCommand { get; set; }

        /// <summary>
        ///     Gets the tickets.
        /// </summary>
        /// <value>The get tickets.</value>
        public ViewAction GetTicketsCommand { get; set; }

        /// <summary>
        ///     Gets the yards.
        /// </summary>
        /// <value>The get yards.</value>
        public ViewAction GetYardsCommand { get; set; }

        ///<summary>
        /// Defines whether or not the popup is visible. 
        ///</summary>
        public bool IsPopupVisible
        {
            get { return _isPopupVisible; }
            set
            {
                _isPopupVisible = value;
                // The notification uses the property name as a literal string, so renaming the
                // property means updating this text as well.
                NotifyChanged("IsPopupVisible");
            }
        }


        /// <summary>
        ///     Gets or sets the retro pricing labels.
        /// </summary>
        /// <value>The retro pricing labels.</value>
        public RetroPricingLabels RetroPricingLabels { get; set; }

        /// <summary>
        ///     Gets or sets the retro pricing model.
        /// </summary>
        /// <value>The retro pricing model.</value>
        public RetroPricingModel RetroPricingModel { get; set; }

        #endregion Properties

        #region Methods

        #region Service Calls

        /// <summary>
        ///     Service call to get the closed tickets by account type.
        /// </summary>
        /// <param name="request"> The request. </param>
        /// <returns>GetClosedTicketsByAccountTypeResponse.</returns>
        private static GetClosedTicketsByAccountTypeResponse GetClosedTicketsByAccountType(GetClosedTicketsByAccountTypeRequest request)
        {
            // The result is cast with "as", so a null or differently typed reply becomes the
            // PopulateNullResponse object instead. Callers then read Success from it directly,
            // without a null check of their own.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetClosedTicketsByAccountType(request)) as GetClosedTicketsByAccountTypeResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetClosedTicketsByAccountTypeResponse>();
            }

            return response;
        }


        /// <summary>
        ///     Service call to get a unit conversion
        /// </summary>
        /// <param name="request"> The request. </param>
        /// <returns>GetUnitConversionResponse.</returns>
        private static GetUnitConversionResponse GetUnitConversion(GetUnitConversionRequest request)
        {
            // Same null-fallback pattern. ConvertAmounts calls this synchronously from inside the
            // worker delegate of HandlePriceOverrideResponse, so each conversion adds one service
            // round trip per repriced line.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetUnitConversion(request)) as GetUnitConversionResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetUnitConversionResponse>();
            }

            return response;
        }


        /// <summary>
        ///     Service call to get the list for account types.
        /// </summary>
        /// <param name="request"> The request. </param>
        /// <returns>GetUserDefinedListValuesQuickInformationResponse.</returns>
        private static GetUserDefinedListValuesQuickInformationResponse GetUserDefinedListValuesQuickInformation(GetUserDefinedListValuesQuickInformationRequest request)
        {
            // Used by LoadAccountTypeList to fetch the account type values that become
            // AccountTiles.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetUserDefinedListValuesQuickInformation(request)) as GetUserDefinedListValuesQuickInformationResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetUserDefinedListValuesQuickInformationResponse>();
            }

            return response;
        }

        /// <summary>
        /// Unlike the other wrappers, this one goes to ISecurityService. LoadYardList uses the
        /// returned yards to choose the default yard.
        /// </summary>
        private static GetYardsPermissionResponse GetYardsPermission(GetYardsPermissionRequest request)
        {
            var response = new ServiceHelper().Call<ISecurityService>(service => service.GetYardsPermission(request)) as GetYardsPermissionResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetYardsPermissionResponse>();
            }

            return response;
        }

        #endregion Service Calls

        /// <summary>
        ///     Alerts the specified sender.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="alertEventArgs">The <see cref="AlertEventArgs" /> instance containing the event data.</param>
        private void Alert(object sender, AlertEventArgs alertEventArgs)
        {
            // Alert receives events from RetroPricingModel, subscribed in Initialize, and from
            // every loaded ticket head, subscribed in SetTickets. AlertType picks the handler, and
            // any other type is ignored.
            switch (alertEventArgs.AlertType)
            {
                case AlertType.DateChanged:
                    // A hand edit of the dates keeps the quick date selection only if it still
                    // matches the new range.
                    ValidateQuickDate(RetroPricingModel.SelectedQuickDate);
                    break;

                case AlertType.QuickDateChanged:
                    // SetDates copies the quick date's range into StartDate and EndDate with
                    // BypassAlert set around the writes.
                    SetDates(RetroPricingModel.SelectedQuickDate);
                    break;

                case AlertType.Toggle:
                    ToggleTickets();
                    break;

                case AlertType.RepriceTicket:
                    // RefId carries the ticket head's Id. An id that is not in the list is
                    // ignored, and no reprice happens.
                    var ticketModel = RetroPricingModel.TicketHeadModelList.FirstOrDefault(th => th.Id == alertEventArgs.RefId);
                    if (ticketModel != null)
                    {
                        RepriceTicket(ticketModel);
                    }

                    break;
            }
        }

        /// <summary>
        ///     Approves this instance.
        /// </summary>
        private void Approve()
        {
            // Only tickets that changed, are selected and are not yet approved qualify. The Where
            // query is deferred, so it is evaluated when the foreach inside the worker delegate
            // runs, using the flags as they are at that moment.
            var ticketsToReprice = RetroPricingModel.TicketHeadModelList.Where(t => t.HasAdjustmentOccurred && t.IsSelected && !t.Approved);
            AsyncWorker.Execute(() =>
            {
                // One response gathers results across all tickets. TicketItemIds and InventoryIds
                // collect every line that saved, and Success reflects the whole batch.
                var response = new RepriceTicketsResponse();
                var anyTicketFailed = false;

                foreach (var ticket in ticketsToReprice)
                {
                    //runs variable.  When a TicketItem or Ticket is successfully saved it will set to True.  If any do not save will set to False.
                    //It will then be employed to prevent a ticket from being saved with out every ticket item saving.
                    var ticketItemsSavedSuccessfully = true;

                    foreach (var lineItem in ticket.TicketItemModels)
                    {
                        var overrideHelper = new PriceOverrideHelper(ticket);
                        // Each line is saved under a session processed for this ticket's Id, with
                        // a fresh helper bound to the ticket.
                        var ticketItemAdjResponse = overrideHelper.SaveLineItem(lineItem, SessionHelper.ProcessSession(CurrentSession, ticket.Id, this));
                        if (!ticketItemAdjResponse.Success)
                        {
                            StatusHandler(this, new StatusArgs { ApplicationStatus = ApplicationStatus.Failure, Status = ticketItemAdjResponse.FailureInformation });
                            ticketItemsSavedSuccessfully = false;
                            // A failed line stops the remaining lines of this ticket only. The
                            // ticket is neither marked approved nor saved, and the outer loop
                            // continues with the next ticket.
                            break;
                        }

                        // Ids are recorded only after a line saves. If the third line of a ticket
                        // fails, the first two are still listed and still get inventory
                        // adjustments in the completion step.
                        response.InventoryIds.AddRange(lineItem.InventoryIds);
                        response.TicketItemIds.Add(lineItem.Id);
                    }

                    if (ticketItemsSavedSuccessfully)
                    {
                        ticket.Approved = true;
                        // The outcome stays true only while every ticket so far has saved. A
                        // ticket skipped for a failed line also sets it to false.
                        ticketItemsSavedSuccessfully = SaveTicket(ticket);
                    }

                    // The flag only ever moves to true, so Success stays false once any ticket
                    // fails. With tickets A ok, B failed and C ok, Success goes true, then false,
                    // and stays false after C.
                    anyTicketFailed |= !ticketItemsSavedSuccessfully;
                    response.Success = !anyTicketFailed;
                }

                return response;
            },
            response =>
            {
                // A full success reports the success text and closes this view. Any failure
                // reports the failure text and leaves the view open.
                if (response.Success)
                {
                    StatusHandler(this, new StatusArgs { ApplicationStatus = ApplicationStatus.Success, Status = Helper.GetTextOptionsText(TextBindingName.RepriceTicketsSuccess) });
                    Controller.CloseViewForModel(this);
                }
                else
                {
                    StatusHandler(this, new StatusArgs { ApplicationStatus = ApplicationStatus.Failure, Status = Helper.GetTextOptionsText(TextBindingName.RepriceTicketsFailure) });
                }

                // This runs in both branches and posts inventory adjustments for every line that
                // did save, without voiding existing transactions.
                UpdateInventory(response.TicketItemIds, false);
            }, this);
        }


        /// <summary>
        ///     Updates the inventory.
        /// </summary>
        /// <param name="ticketItemIds"> The ticket item ids. </param>
        /// <param name="voidExisting"> Indicates whether existing transactions should be voided. </param>
        private void UpdateInventory(List<Guid> ticketItemIds, bool voidExisting)
        {
            // Sends the saved line item ids for inventory adjustment. Unlike most other calls
            // here, no owner model is passed to AsyncWorker.Execute.
            AsyncWorker.Execute(() => SaveInventoryAdjustmentFromLineItem(new SaveInventoryAdjustmentFromLineItemRequest { TicketItemIds = ticketItemIds, VoidExisting = voidExisting }),
            response =>
            {
                // A message appears on failure, and also on a success that carries failure text.
                // Each '#' in that text becomes a line break, so "A#B" shows as two lines.
                if (!response.Success || !string.IsNullOrEmpty(response.FailureInformation))
                {
                    MessageBoxHelper.Show(response.FailureInformation.Replace("#", Environment.NewLine), icon: MessageBoxImages.Informational);
                }
            });
        }


        /// <summary>
        ///     Call to update an adjustment from a line item.
        /// </summary>
        /// <param name="request"> The request. </param>
        private static SaveInventoryAdjustmentFromLineItemResponse SaveInventoryAdjustmentFromLineItem(SaveInventoryAdjustmentFromLineItemRequest request)
        {
            // Same null-fallback pattern, for the inventory adjustment call used by the
            // voidExisting overload of UpdateInventory.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.SaveInventoryAdjustmentFromLineItem(request)) as SaveInventoryAdjustmentFromLineItemResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<SaveInventoryAdjustmentFromLineItemResponse>();
            }

            return response;
        }


        /// <summary>
        ///     Updates the inventory.
        /// </summary>
        /// <param name="inventoryIds">The inventory ids.</param>
        private void UpdateInventory(IEnumerable<Guid> inventoryIds)
        {
            // Duplicate ids are dropped, and the list is built before the worker starts. For
            // example, {x, y, x} is sent as {x, y}.
            var distinctIds = inventoryIds.Distinct().ToList();

            AsyncWorker.Execute(() => RecalculateStaticInventory(new RecalculateStaticInventoryRequest { InventoryIds = distinctIds }),
            response =>
            {
                if (!response.Success)
                {
                    StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Failure);
                }
            }, this);
        }


        /// <summary>
        ///     Service call to recalculate inventory totals.
        /// </summary>
        /// <param name="request"> The request. </param>
        private static RecalculateStaticInventoryResponse RecalculateStaticInventory(RecalculateStaticInventoryRequest request)
        {
            // Same null-fallback pattern, for the recalculation call made by the single-argument
            // UpdateInventory.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.RecalculateStaticInventory(request)) as RecalculateStaticInventoryResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<RecalculateStaticInventoryResponse>();
            }

            return response;
        }


        /// <summary>
        ///     Converts the amounts.
        /// </summary>
        /// <param name="price"> The price. </param>
        /// <param name="unitOfMeasure"> The unit of measure. </param>
        /// <param name="ticketItemModel"> The ticket item model. </param>
        private void ConvertAmounts(decimal price, string unitOfMeasure, TicketItemModel ticketItemModel)
        {
            // Weight takes precedence over quantity. When the price's unit matches ScaleUnit, the
            // amount is price × NetWeight: 2.00 × 500 = 1000. Both amounts get the same value.
            if (ticketItemModel.NetWeight != 0)
            {
                if (unitOfMeasure != ticketItemModel.ScaleUnit)
                {
                    //Convert from selected unit of measure to the item unit of measure
                    var conversion = GetUnitConversion(new GetUnitConversionRequest { FromUnit = unitOfMeasure, ToUnit = ticketItemModel.ScaleUnit });
                    // If the conversion call fails, both amounts keep their previous values.
                    // Otherwise the factor scales the weight: price 0.05, factor 2000 and
                    // NetWeight 3 give 0.05 × (3 × 2000) = 300.
                    if (conversion.Success)
                    {
                        ticketItemModel.ExtendedAmount = (price * (ticketItemModel.NetWeight * conversion.Conversion));
                        ticketItemModel.ExtendedAmountInAssignedCurrency = (price * (ticketItemModel.NetWeight * conversion.Conversion));
                    }
                }
                else
                {
                    ticketItemModel.ExtendedAmount = price * ticketItemModel.NetWeight;
                    ticketItemModel.ExtendedAmountInAssignedCurrency = price * ticketItemModel.NetWeight;
                }
            }

            //If the item is a itemized type the weight will be 0 so we use quantity.
            else if (ticketItemModel.Quantity != 0)
            {
                // For itemized lines, quantity replaces weight: 4.50 × 10 = 45. When both weight
                // and quantity are zero, nothing is changed.
                ticketItemModel.ExtendedAmount = price * ticketItemModel.Quantity;
                ticketItemModel.ExtendedAmountInAssignedCurrency = price * ticketItemModel.Quantity;
            }
        }
        /// <summary>
        ///     Opens up the account type lookup view to get a account type tile
        /// </summary>
        private void GetAccountType()
        {
            // The ids of the current AccountTiles are passed to the lookup as its NotInList
            // parameter.
            var notInList = RetroPricingModel.AccountTiles.Select(a => a.Id).ToList();
            var connectSinks = new ViewResultEventSinks();
            connectSinks.ViewClosed += (sender, args) =>
            {
                // Only a lookup that was not cancelled updates the tiles. Its SelectedAccountType
                // replaces AccountTiles through SetAccountTypes.
                var accountTypeModel = args.ViewResult.Model as AccountTypeLookupViewModel;
                if (accountTypeModel != null && !accountTypeModel.IsCancel)
                {
                    SetAccountTypes(accountTypeModel.SelectedAccountType);
                }
            };

            Controller.Action("Shared", "AccountTypeLookup", new { NotInList = notInList }, connectSinks);
        }

        /// <summary>
        ///     Reprice all the tickets.
        /// </summary>
        private void RepriceAllTickets()
        {
            // Approved tickets are skipped here, and RepriceTicket checks the same flag again, so
            // single-ticket alerts are guarded too.
            foreach (var ticket in RetroPricingModel.TicketHeadModelList.Where(t => t.Approved == false))
            {
                RepriceTicket(ticket);
            }
        }

        /// <summary>
        ///     Reprice the specified ticket.
        /// </summary>
        /// <param name="ticketHead"> The ticket head. </param>
        private void RepriceTicket(TicketHeadForPriceOverrideModel ticketHead)
        {
            // An approved ticket is left untouched, so its saved prices are never recalculated.
            if (ticketHead.Approved)
            {
                return;
            }

            foreach (var ticketItem in ticketHead.TicketItemModels)
            {
                //Get the Net Weight of all Line Items that have the same commodity as the current one being iterated
                var commodityId = ticketItem.Commodity.Id;
                var netWeight = ticketHead.TicketItemModels.Where(ti => ti.Commodity.Id == commodityId).Sum(ti => ti.NetWeight);

                var overrideHelper = new PriceOverrideHelper(ticketHead);
                // The pricing call is asynchronous and reports each line to
                // HandlePriceOverrideResponse on its own. A ticket is therefore re-totaled once
                // per line as the results arrive.
                overrideHelper.GetTicketSpecialPricingAsync(ticketItem, netWeight, HandlePriceOverrideResponse);
            }
        }

        /// <summary>
        ///     Gets the yards.
        /// </summary>
        private void GetYards()
        {
            // The multi-select yard lookup opens seeded with the current yards. When it closes
            // with its model, its SelectedYards are converted back and applied through SetYards.
            var connectSinks = new ViewResultEventSinks();
            connectSinks.ViewClosed += (sender, args) =>
            {
                var closeResult = args.ViewResult;
                if (closeResult != null)
                {
                    var lookupModel = closeResult.Model as YardLookupMultiSelectViewModel;
                    if (lookupModel != null)
                    {
                        var basicYards = lookupModel.SelectedYards.ConvertListType<YardListDataViewModel, BasicYardInformation>();
                        SetYards(basicYards);
                    }
                }
            };

            // The stored BasicYardInformation list is converted into the row type the lookup works
            // with.
            var currentYards = RetroPricingModel.BasicYardInformationList.ConvertToObservableType<BasicYardInformation, YardListDataViewModel>();

            Controller.Action("Yard", "YardLookupMultiSelect", new { basicYardCollection = currentYards }, connectSinks);
        }

        /// <summary>
        ///     Handles the price override response.
        /// </summary>
        /// <param name="response"> The response. </param>
        /// <param name="ticketItemModel"> The ticket item model. </param>
        private void HandlePriceOverrideResponse(GetTicketSpecialPricingResponse response, TicketItemModel ticketItemModel)
        {
            // An unsuccessful response is dropped without a message, and the line keeps its
            // earlier price and taxes.
            if (response.Success)
            {
                AsyncWorker.Execute(
                    () =>
                    {
                        // The price and the assigned-currency price both take the response price,
                        // and the unit of measure comes from the response.
                        ticketItemModel.Price = response.Price;
                        ticketItemModel.PriceInAssignedCurrency = response.Price;
                        ticketItemModel.PriceList = response.ListName;
                        ticketItemModel.UnitOfMeasure = response.UnitOfMeasureCode;
                        ticketItemModel.AdjustedUnitOfMeasure = response.UnitOfMeasureCode;

                        // This recomputes ExtendedAmount from the new price. It may call the
                        // conversion service synchronously inside this delegate.
                        ConvertAmounts(response.Price, response.UnitOfMeasureCode, ticketItemModel);

                        #region Taxes

                        //Set the line items existing taxes to zero if they don't come in the response
                        foreach (var currentTaxItem in ticketItemModel.TicketItemTaxList)
                        {
                            // Taxes missing from the response are set to zero rather than removed.
                            // They still appear on the line, but add nothing to the totals.
                            if (response.LineItemTaxList.FirstOrDefault(x => currentTaxItem.SalesTaxId == x.SalesTaxId) == null)
                            {
                                currentTaxItem.TaxPercent = 0;
                                currentTaxItem.TaxAmount = 0;
                                currentTaxItem.TaxAmountInAssignedCurrency = 0;
                            }
                            }


                        // Taxes from the response are merged by SalesTaxId: a matching entry is
                        // updated, and a new one is added otherwise.
                        foreach (var taxItem in response.LineItemTaxList)
                        {
                            //Find the item with the matching tax code
                            var item1 = taxItem;
                            var currentTax = ticketItemModel.TicketItemTaxList.FirstOrDefault(x => x.SalesTaxId == item1.SalesTaxId);
                            // The price is converted from the response's unit to ScaleUnit so that
                            // it matches NetWeight. Tax is then percent / 100 × that price ×
                            // NetWeight: 5% on 0.10 over 1000 gives 0.05 × 0.10 × 1000 = 5.
                            var convertedPrice = UnitConverter.ConvertToUnit(ticketItemModel.Price, response.UnitOfMeasureCode, ticketItemModel.ScaleUnit, true);
                            if (currentTax != null)
                            {
                                //Set the values
                                currentTax.TaxPercent = taxItem.TaxPercent;
                                currentTax.DateApplied = taxItem.DateApplied;
                                currentTax.TaxAmount = ((taxItem.TaxPercent / 100) * convertedPrice) * ticketItemModel.NetWeight;
                                currentTax.TaxAmountInAssignedCurrency = ((taxItem.TaxPercent / 100) * convertedPrice) * ticketItemModel.NetWeight;
                                currentTax.CustomerRateOverride = taxItem.CustomerRateOverride;
                                currentTax.TaxCode = taxItem.TaxCode;
                                currentTax.CurrencyId = YardOptions.CurrencyId;
                            }
                            else
                            {
                                // The new tax row is tied to the line through TicketItemId and
                                // carries the yard's currency.
                                var taxItemModel = new TicketItemTaxModel
                                {
                                    TicketItemId = ticketItemModel.Id,
                                    SalesTaxId = taxItem.SalesTaxId,
                                    TaxName = taxItem.TaxName,
                                    TaxPercent = taxItem.TaxPercent,
                                    DateApplied = taxItem.DateApplied,
                                    TaxAmount = ((taxItem.TaxPercent / 100) * convertedPrice) * ticketItemModel.NetWeight,
                                    TaxAmountInAssignedCurrency = ((taxItem.TaxPercent / 100) * convertedPrice) * ticketItemModel.NetWeight,
                                    CustomerRateOverride = taxItem.CustomerRateOverride,
                                    TaxCode = taxItem.TaxCode,
                                    CurrencyId = YardOptions.CurrencyId
                                };

                                ticketItemModel.TicketItemTaxList.Add(taxItemModel);
                            }
                            }
                        #endregion

                        // The updated line is handed to SetTicketHeadAdjustmentPrice, which
                        // re-totals its ticket head.
                        return ticketItemModel;
                    },
                    SetTicketHeadAdjustmentPrice, this);
            }
        }

        /// <summary>
        ///     Initializes this instance.
        /// </summary>
        private void Initialize()
        {
            // Builds fresh labels and a model holding the default quick dates as tiles and an
            // empty SelectedAccountTiles. The model's Alert is then routed to Alert.
            RetroPricingLabels = new RetroPricingLabels();

            RetroPricingModel = new RetroPricingModel
            {
                //Quick Dates
                QuickDateList = new QuickDate().GetDefaultList(this).ConvertToObservableType<QuickDate, QuickDateTile>(),

                //Account Tile
                SelectedAccountTiles = new ObservableCollection<AccountTile>()
            };

            RetroPricingModel.Alert += Alert;
        }

        /// <summary>
        ///     Loads the account type list.
        /// </summary>
        private void LoadAccountTypeList()
        {
            // Requests the account type values. On success they become AccountTiles; on failure an
            // error box shows the failure text.
            AsyncWorker.Execute(() => GetUserDefinedListValuesQuickInformation(new GetUserDefinedListValuesQuickInformationRequest { UserDefined = UserDefinedType.AccountType }),
            response =>
            {
                if (response.Success)
                {
                    SetAccountTypeList(response.UserDefinedListValues);
                }
                else
                {
                    MessageBoxHelper.ShowError(response.FailureInformation);
                }
            });
        }

        /// <summary>
        ///     Loads the actions.
        /// </summary>
        private void LoadActions()
        {
            // The Update action is what triggers LoadTickets. The Close action closes this view.
            Actions.Add(new ViewAction(caption: Helper.GetTextOptionsText(TextBindingName.Update),
                action: delegate { LoadTickets(); },
                iconUri: "CODE.Framework-Icon-View"));

            Actions.Add(new ViewAction(caption: Helper.GetTextOptionsText(TextBindingName.Close),
                action: delegate { Controller.CloseViewForModel(this); },
                iconUri: "CODE.Framework-Icon-ClosePane"));

            GetAccountTypeCommand = new ViewAction(action: delegate { GetAccountType(); });

            ApproveCommand = new ViewAction(caption: Helper.GetTextOptionsText(TextBindingName.Process),
                action: delegate { Approve(); });

            RepriceAllTicketsCommand = new ViewAction(action: delegate { RepriceAllTickets(); });

            GetYardsCommand = new ViewAction(action: delegate { GetYards(); });

            // This only hides the popup; TicketHeadModelList keeps its contents.
            ClearTicketsCommand = new ViewAction(action: delegate { IsPopupVisible = false; });

            // When the view closes, a SaveTicketRequest is built just to carry the session,
            // processed with its ItemIds. It is then passed to PostServiceClearSession with the
            // model and session ids.
            Closed += delegate
            {
                var request = new SaveTicketRequest
                {
                    CurrentSession = SessionHelper.ProcessSession(CurrentSession, CurrentSession.ItemIds, this)
                };

                SessionHelper.PostServiceClearSession(request, CurrentSession.ModelId, CurrentSession.SessionId);
            };
        }

        /// <summary>
        ///     Loads the tickets.
        /// </summary>
        private void LoadTickets()
        {
            // No request is sent while AccountTiles is empty; a prompt to select an account type
            // is shown instead.
            if (!RetroPricingModel.AccountTiles.Any())
            {
                StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.SelectAccountType), ApplicationStatus.Busy);
                return;
            }

            AsyncWorker.Execute(
                () =>
                {
                    // The request is built inside the worker delegate, so it uses the dates,
                    // account selection and yards as they are when the delegate runs. The session
                    // is processed with no item ids.
                    var request = new GetClosedTicketsByAccountTypeRequest
                    {
                        AccountIdList = RetroPricingModel.SelectedAccountTiles.Select(c => c.Id).ToList(),
                        StartDate = RetroPricingModel.StartDate,
                        EndDate = RetroPricingModel.EndDate,
                        YardIdList = RetroPricingModel.BasicYardInformationList.Select(y => y.Id).ToList(),
                        CurrencyId = YardOptions.CurrencyId,
                        CurrentSession = SessionHelper.ProcessSession(CurrentSession, null, this)
                    };

                    return GetClosedTicketsByAccountType(request);
                },

                response =>
                {
                    if (response != null)
                    {
                        if (response.Success)
                        {
                            // Tickets locked in another session are listed by count, then as
                            // "Company - #TicketNumber" entries. For example, two locked tickets
                            // produce "The following 2 related ticket(s)...". The remaining
                            // tickets are still loaded.
                            if (response.NotAcceptedList.Any())
                            {
                                MessageBoxHelper.ShowExclamation(String.Format("The following {0} related ticket(s) are locked in a session:{1}{2}",
                                  response.NotAcceptedList.Count(),
                                  Environment.NewLine,
                                  response.NotAcceptedList.Aggregate(String.Empty, (x, y) => x + Environment.NewLine + String.Format("{0} - #{1}", y.Company, y.TicketNumber) + Environment.NewLine)),
                                  "Tickets in Session");
                            }
                            SetTickets(response);
                        }
                        else if (!response.SuppressMessage)
                        {
                            StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Failure);
                        }
                    }
                }, this);
        }

        /// <summary>
        ///     Loads the yard list.
        /// </summary>
        private void LoadYardList()
        {
            AsyncWorker.Execute(
                () => GetYardsPermission(new GetYardsPermissionRequest()),
                response =>
                {
                    // The default yard is set only when the current YardOptions yard is among the
                    // permitted yards. Otherwise SetYards is not called here.
                    if (response.Success)
                    {
                        // set default to current yard if the user is a member
                        var yard = response.Yards.FirstOrDefault(y => y.Id == YardOptions.YardId);
                        if (yard != null)
                        {
                            SetYards(new List<BasicYardInformation> { new BasicYardInformation { Id = yard.Id, Name = yard.Name } });
                        }
                    }
                    else
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                }, this);
        }


        /// <summary>
        ///     Saves the ticket.
        /// </summary>
        /// <param name="ticketHead"> The ticket head. </param>
        /// <returns> True if the ticket saved properly, otherwise false. </returns>
        private bool SaveTicket(TicketHeadForPriceOverrideModel ticketHead)
        {
            var overrideHelper = new PriceOverrideHelper(ticketHead);
            // This runs inside Approve's worker delegate, so a failure is reported through
            // StatusHandler, which hands the message to the dispatcher.
            var saveResponse = overrideHelper.SaveTicket(SessionHelper.ProcessSession(CurrentSession, ticketHead.Id, this), true);
            if (!saveResponse.Success)
            {
                StatusHandler(this, new StatusArgs { ApplicationStatus = ApplicationStatus.Failure, Status = saveResponse.FailureInformation });
                return false;
            }

            return true;
        }

        /// <summary>
        ///     Sets the account type list.
        /// </summary>
        /// <param name="accountCollection"> The account collection. </param>
        private void SetAccountTypeList(IEnumerable<UserDefinedListValueQuickInformation> accountCollection)
        {
            // The existing tiles are cleared, and then a newly converted collection replaces
            // AccountTiles.
            RetroPricingModel.AccountTiles.SafeClear();
            RetroPricingModel.AccountTiles = accountCollection.ConvertToObservableType<UserDefinedListValueQuickInformation, AccountTile>();
        }

        /// <summary>
        ///     Sets the account types.
        /// </summary>
        /// <param name="accountTypes"> The account types. </param>
        private void SetAccountTypes(IEnumerable<UserDefinedValuesDataModel> accountTypes)
        {
            // A null selection leaves AccountTiles unchanged, while an empty sequence replaces it
            // with an empty collection.
            if (accountTypes == null)
            {
                return;
            }

            RetroPricingModel.AccountTiles = accountTypes.ConvertToObservableType<UserDefinedValuesDataModel, AccountTile>();
        }

        /// <summary>
        ///     Sets the dates.
        /// </summary>
        /// <param name="quickDate"> The quick date. </param>
        private void SetDates(QuickDate quickDate)
        {
            if (quickDate == null)
            {
                return;
            }

            // BypassAlert is set around both date writes and cleared afterwards.
            RetroPricingModel.BypassAlert = true;

            RetroPricingModel.StartDate = quickDate.StartDate;
            RetroPricingModel.EndDate = quickDate.EndDate;

            RetroPricingModel.BypassAlert = false;
        }

        /// <summary>
        ///     Sets the ticket head adjustment price.
        /// </summary>
        /// <param name="ticketItem"> The ticket item. </param>
        private void SetTicketHeadAdjustmentPrice(TicketItemModel ticketItem)
        {
            // This is the completion step of each line's reprice. It finds the owning ticket head
            // through the line's TicketHeadId and does nothing if that ticket is no longer listed.
            var ticketHead = RetroPricingModel.TicketHeadModelList.Where(th => th.Id == ticketItem.TicketHeadId).FirstOrDefault();
            if (ticketHead != null)
            {
                foreach (var tic in ticketHead.TicketItemModels)
                {
                    // Change notifications are raised for every line in the ticket, not just the
                    // repriced one, so the grid redraws all its values.
                    tic.NotifyChanged("UnadjustedPriceInAssignedCurrency");
                    tic.NotifyChanged("PriceInAssignedCurrency");
                    tic.NotifyChanged("Quantity");
                    tic.NotifyChanged("NetWeight");
                    tic.NotifyChanged("TotalDeduction");
                    tic.NotifyChanged("TotalTax");
                    tic.NotifyChanged("Total");
                }

                // calculate the adjusted price
                var extendedAmount = ticketHead.TicketItemModels.Sum(ti => ti.ExtendedAmount);
                var extendedAmountInAssignedCurrency = ticketHead.TicketItemModels.Sum(ti => ti.ExtendedAmountInAssignedCurrency);
                var taxAmount = ticketHead.TicketItemModels.Sum(ti => ti.TicketItemTaxList.Sum(tax => tax.TaxAmount));
                var taxAmountInAssignedCurrency = ticketHead.TicketItemModels.Sum(ti => ti.TicketItemTaxList.Sum(tax => tax.TaxAmountInAssignedCurrency));
                ticketHead.AdjustedPrice = extendedAmount + taxAmount;
                ticketHead.AdjustedPriceInAssignedCurrency = extendedAmountInAssignedCurrency + taxAmountInAssignedCurrency;

                // A ticket counts as adjusted when any line's price differs from its unadjusted
                // price, or when the ticket total differs from UnadjustedPriceInAssignedCurrency.
                ticketHead.HasAdjustmentOccurred = (ticketHead.TicketItemModels.Any(t => t.PriceInAssignedCurrency != t.UnadjustedPriceInAssignedCurrency) ||
                    ticketHead.AdjustedPriceInAssignedCurrency != ticketHead.UnadjustedPriceInAssignedCurrency);

                // Selection follows the adjusted flag. This overwrites any manual selection each
                // time a line of the ticket finishes repricing.
                ticketHead.IsSelected = ticketHead.HasAdjustmentOccurred;

                // Refreshes the availability of the view's actions now that the adjusted and
                // selected flags have changed.
                InvalidateAllActions();
            }
        }

        /// <summary>
        ///     Sets the tickets.
        /// </summary>
        /// <param name="response"> The response. </param>
        private void SetTickets(GetClosedTicketsByAccountTypeResponse response)
        {
            // The popup opens before the null check, so it shows even when the response holds no
            // ticket list.
            IsPopupVisible = true;

            if (response.TicketInformationList == null)
            {
                return;
            }

            //set session
            SessionHelper.UpdateSessionOnServiceValidation(CurrentSession, response.CurrentSession);

            // The previous tickets are discarded, and the list is rebuilt from this response in
            // ticket-number order.
            RetroPricingModel.TicketHeadModelList.Clear();

            InvalidateAllActions();

            foreach (var ticket in response.TicketInformationList.OrderBy(t => t.TicketNumber))
            {
                var ticketHead = ticket.ConvertToType<TicketInformation, TicketHeadForPriceOverrideModel>();
                ticketHead.CustomerName = Helper.GetCustomerName(new BasicCustomerInformation
                {
                    FirstName = ticket.FirstName,
                    LastName = ticket.LastName,
                    Company = ticket.Company
                });

                // Only closed line items are kept; other items of the ticket are not shown or
                // repriced.
                foreach (var lineItem in ticket.LineItems.Where(li => li.TicketItemStatus == (int)TicketItemStatus.Closed))
                {
                    var item = lineItem.ConvertToType<LineItemInformation, TicketItemModel>();
                    // The incoming price and unit are recorded as the unadjusted baseline, which
                    // SetTicketHeadAdjustmentPrice compares against.
                    item.UnadjustedPriceInAssignedCurrency = lineItem.PriceInAssignedCurrency;
                    item.UnadjustedUnitOfMeasure = lineItem.UnitOfMeasure;
                    item.AdjustedUnitOfMeasure = lineItem.UnitOfMeasure;
                    item.ItemDeductions = lineItem.LineItemDeduction.ConvertListType<LineItemDeductionInformation, LineItemDeductionDataViewModel>();
                    item.TicketItemTaxList = lineItem.LineItemTax.ConvertListType<TicketItemTaxInformation, TicketItemTaxModel>();
                    item.TicketHeadId = lineItem.ItemTicketHeadId;
                    item.Commodity = lineItem.Commodity.ConvertToType<CommodityListInformation, CommodityListDataViewModel>();
                    ticketHead.TicketItemModels.Add(item);
                }

                //Unadjusted price should contain the pricing + taxes                                                                                                
                var extendedAmount = ticketHead.TicketItemModels.Sum(ti => ti.ExtendedAmount);
                var extendedAmountInAssignedCurrency = ticketHead.TicketItemModels.Sum(ti => ti.ExtendedAmountInAssignedCurrency);
                var taxAmount = ticketHead.TicketItemModels.Sum(ti => ti.TicketItemTaxList.Sum(tax => tax.TaxAmount));
                var taxAmountInAssignedCurrency = ticketHead.TicketItemModels.Sum(ti => ti.TicketItemTaxList.Sum(tax => tax.TaxAmountInAssignedCurrency));
                // The unadjusted total uses the same formula as AdjustedPrice: amounts plus taxes.
                // A reprice that changes nothing therefore gives equal totals.
                ticketHead.UnadjustedPrice = extendedAmount + taxAmount;
                ticketHead.UnadjustedPriceInAssignedCurrency = extendedAmountInAssignedCurrency + taxAmountInAssignedCurrency;


                // Each head's Alert is routed to Alert, which is how a single-ticket reprice
                // request arrives with its RefId.
                ticketHead.Alert += Alert;
                RetroPricingModel.TicketHeadModelList.Add(ticketHead);
            }
        }

        /// <summary>
        ///     Sets the yards.
        /// </summary>
        /// <param name="yards"> The yards. </param>
        private void SetYards(List<BasicYardInformation> yards)
        {
            // More than one yard shows the MultipleYards text, one yard shows its name, and none
            // shows an empty string.
            if (yards.Count > 1)
            {
                RetroPricingModel.YardDisplay = Helper.GetTextOptionsText(TextBindingName.MultipleYards);
            }
            else if (yards.Count == 1)
            {
                RetroPricingModel.YardDisplay = yards[0].Name;
            }
            else
            {
                RetroPricingModel.YardDisplay = string.Empty;
            }

            // The list is stored as given, and LoadTickets sends its ids as YardIdList.
            RetroPricingModel.BasicYardInformationList = yards;
        }

        /// <summary>
        ///     Statuses the message handler.
        /// </summary>
        /// <param name="sender"> The sender. </param>
        /// <param name="statusArgs"> The <see cref="StatusArgs" /> instance containing the event data. </param>
        private void StatusHandler(object sender, StatusArgs statusArgs)
        {
            // Nothing is shown when there is no current Application or Dispatcher. Any exception
            // from showing the message is swallowed.
            if (System.Windows.Application.Current != null && System.Windows.Application.Current.Dispatcher != null)
            {
                try
                {
                    Action action =
                      () => StatusMessageHelper.Show(statusArgs.Status, statusArgs.ApplicationStatus);

                    // Dispatcher.Invoke waits until the action runs at ApplicationIdle priority,
                    // so a worker that reports a failure pauses until the message is shown.
                    System.Windows.Application.Current.Dispatcher.Invoke(action, System.Windows.Threading.DispatcherPriority.ApplicationIdle);
                }
                catch { }
            }
        }

        /// <summary>
        ///     Toggles the tickets.
        /// </summary>
        private void ToggleTickets()
        {
            foreach (var ticket in RetroPricingModel.TicketHeadModelList)
            {
                // Every listed ticket, approved ones included, takes the ToggleAllTickets value.
                ticket.IsSelected = RetroPricingModel.ToggleAllTickets;
            }
        }

        /// <summary>
        ///     Validates the quick date.
        /// </summary>
        /// <param name="quickDate"> The quick date. </param>
        private void ValidateQuickDate(QuickDate quickDate)
        {
            if (quickDate == null)
            {
                return;
            }

            // Only the date parts are compared, so time of day is ignored. If a range running from
            // the 1st to the 31st has its start changed to the 2nd, the quick date selection is
            // cleared.
            if (quickDate.StartDate.Date != RetroPricingModel.StartDate.Date || quickDate.EndDate.Date != RetroPricingModel.EndDate.Date)
            {
                RetroPricingModel.SelectedQuickDate = null;
            }
        }

        #endregion Methods
    }
}
