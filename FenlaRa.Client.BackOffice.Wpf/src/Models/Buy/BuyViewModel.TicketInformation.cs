/*
 * Holds the ticket side of the buy screen: it loads default line items, fetches the default
 * customer, clears state between transactions, turns the on-screen ticket into service contract
 * objects, and runs the hold and completion flows. The static wrappers call IBackOfficeService
 * through ServiceHelper and replace a missing or wrongly typed reply with PopulateNullResponse.
 * Completion is a chain of Yes/No prompts: freight tickets, then advance tickets, then pack items,
 * and only then UpdateTicket. Holding either opens the virtual keyboard, with HoldTicketClosed
 * carrying on, or saves at once. TicketInfo, LineItems, SelectedLineItem and private flags such as
 * _isFirstSave are shared by all of these steps.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Customer;
using FenlaRa.Client.BackOffice.Wpf.Models.User;
using FenlaRa.Client.BackOffice.Wpf.Models.VirtualKeyboard;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

// ReSharper disable ExplicitCallerInfoArgument
namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
    /// <summary>
    /// This is the view model for the display of the Buy Screen
    /// </summary>
    public partial class BuyViewModel : TouchActionViewModel, IViewModelExtended, IHaveKeyboardControl
    {
        #region Private Methods

        /// <summary>
        /// Fetches the yard's default items through AsyncWorker with ModelStatus.Loading. The reply
        /// is handled in the callback, and nothing is added when the reply is not successful.
        /// </summary>
        private void SetDefaultItems()
        {
            AsyncWorker.Execute(() => GetDefaultTicketItems(new GetDefaultTicketItemsRequest { YardId = YardOptions.YardId }), response =>
            {
                if (response.Success)
                {
                    // Items are added in ascending Sequence order, so line order on screen follows
                    // Sequence and not the order the service returned them in.
                    foreach (var item in response.ItemList.OrderBy(o => o.Sequence))
                    {
                        var lineItem = new LineItemDataViewModel();
                        // The item and its commodity are mapped in two separate calls.
                        // UnitOfMeasure is then copied from the item onto the commodity, so the
                        // commodity carries the item's unit.
                        Mapper.Map(item, lineItem);
                        Mapper.Map(item.Commodity, lineItem.Commodity);
                        lineItem.Commodity.UnitOfMeasure = item.UnitOfMeasure;

                        // Totals are recalculated before validation, so ValidateLineItem sees the
                        // computed values.
                        TicketCurrencyHandler.RecalculateTicketItem(lineItem, false, false);
                        ValidateLineItem(lineItem);
                        // The alert handler is attached before the item enters LineItems, so
                        // alerts from the listed item reach OnLineItemAlert.
                        lineItem.Alert += OnLineItemAlert;
                        LineItems.Add(lineItem);
                        // Each item becomes the selection in turn. After the loop the last one
                        // added, with the highest Sequence, stays selected, and OverridePrice runs
                        // while that item is selected.
                        SelectedLineItem = lineItem;
                        OverridePrice(false, lineItem, false, false);
                    }

                    // The price and edit-details buttons are only ever shown here, when at least
                    // one default item came back. An empty list leaves their visibility as it was.
                    if (response.ItemList.Any())
                    {
                        PriceButtonVisibility = Visibility.Visible;
                        EditDetailsButtonVisibility = Visibility.Visible;
                    }

                    // Counts every row in LineItems, including any added earlier. For example,
                    // three default items added to an empty list give NextLineNumber 4.
                    NextLineNumber = LineItems.Count + 1;
                }
            }, this, ModelStatus.Loading);

            NotifyChanged("LineItems");
        }

        /// <summary>
        ///     Gets the default customer for walk & deliver transactions.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>GetDefaultCustomerResponse.</returns>
        private static GetDefaultCustomerResponse GetDefaultCustomer(GetDefaultCustomerRequest request)
        {
            // The "as" cast yields null when the call returns nothing or another response type.
            // The fallback below means callers read Success without a null check of their own.
            var serviceResponse =
                new ServiceHelper().Call<IBackOfficeService>(service => service.GetDefaultCustomer(request)) as
                    GetDefaultCustomerResponse;
            if (serviceResponse == null)
            {
                serviceResponse = ServiceHelper.PopulateNullResponse<GetDefaultCustomerResponse>();
            }

            return serviceResponse;
        }

        /// <summary>
        ///     Gets the default customer from the service.
        /// </summary>
        private void GetDefaultCustomer()
        {
            // A synchronous call for the customer whose id is set in
            // YardOptions.DefaultCustomerId.
            var response = GetDefaultCustomer(new GetDefaultCustomerRequest { Id = YardOptions.DefaultCustomerId });
            if (response.Success)
            {
                // The customer fields are mapped straight onto TicketInfo. The status is then set
                // to Open and a number is requested. On failure TicketInfo is left untouched and
                // no message is shown.
                Mapper.Map(response.Customer, TicketInfo);

                TicketInfo.TicketStatus = TicketHeaderStatus.Open;
                GetNextNumber();
            }
        }

        /// <summary>
        ///     Sets the selected line item to the last item in the line item list if it is null.
        /// </summary>
        /// <returns>System.Boolean.</returns>
        private bool EnsureALineItemIsSelected()
        {
            // Returns true when a selection already exists or could be made. It returns false only
            // when nothing is selected and TicketCount is not above zero.
            if (SelectedLineItem == null)
            {
                if (TicketCount > 0)
                {
                    // Picks the last row. For example, with four line items index 3 is selected,
                    // and the change notice is raised by hand.
                    SelectedLineItem = LineItems[LineItems.Count - 1];
                    NotifyChanged("SelectedLineItem");
                }
                else
                {
                    // return because we don't have anything defined yet
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        ///     Adds the buttons to empty spaces.
        /// </summary>
        private void AddButtonsToEmptySpaces()
        {
            // Fills every grid cell that no touch action claims with a blank button. For example,
            // 3 rows by 4 columns with actions on 10 distinct cells adds 2 buttons.
            int rows = Rows;
            int columns = Columns;

            for (int rowCount = 0; rowCount < rows; rowCount++)
            {
                for (int columnCount = 0; columnCount < columns; columnCount++)
                {
                    // The check matches on both row and column, so an action in the same row but
                    // another column does not block the cell.
                    bool spotTaken = TouchActions.Any(item => item.Column == columnCount
                        && item.Row == rowCount);

                    // Filler buttons have an empty caption but still route clicks to
                    // TouchActionButtonClicked. They use the theme resource's string form as their
                    // background.
                    if (!spotTaken)
                        TouchActions.Add(new TouchViewAction("", TouchActionButtonClicked)
                        {
                            Row = rowCount,
                            Column = columnCount,
                            BackgroundColor =
                                Application.Current.Resources["CODE.Framework-Application-BackgroundColor4"].ToString()
                        });
                }
            }

            // A single change notice covers all the added buttons.
            NotifyChanged("TouchActions");
        }

        /// <summary>
        ///     Loads the home menu.  If the fromhome button flag is true it loads the touch actions
        /// </summary>
        /// <param name="fromHomeButton">if set to <c>true</c> [from home button].</param>
        public void LoadHomeMenu(bool fromHomeButton = false)
        {
            // Does nothing when no home menu is set. MenuId is switched on every other call, but
            // the buttons are only reloaded when the call comes from the home button.
            if (HomeMenuId != Guid.Empty)
            {
                MenuId = HomeMenuId;
                if (fromHomeButton) LoadTouchActionButtons();
            }
        }

        /// <summary>
        ///     This method resets the view model models to make sure there is nothing left behind from the last transaction
        /// </summary>
        private void ResetViewModel()
        {
            // Detaches the currency alert handler before anything else, so alerts raised while
            // currencies reload and the ticket is rebuilt do not reach
            // OnTicketCurrencyHandlerAlert. This method does not attach it again.
            TicketCurrencyHandler.Alert -= OnTicketCurrencyHandlerAlert;

            // Local state and the lists are cleared before recalculating, so ReCalculateTicket
            // works on an empty line list. InitializeTicketInfo(null) then builds the new header.
            ResetLocalTicketRelatedProperties();
            ReCalculateTicket();
            ShowVinEdit = false;
            InitializeTicketInfo(null);
            InvalidateAllActions();
        }


        /// <summary>
        ///     Handles the PropertyChanged event of the TicketInfo control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs" /> instance containing the event data.</param>
        private void TicketInfoPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only CurrencyId changes are acted on; every other property change is ignored.
            if (e.PropertyName == "CurrencyId")
            {
                // If the currency has changed from yard to non yard, reprice and block use of any quotes or purchase order prices.
                if (TicketInfo != null && TicketInfo.CurrencyId != null && TicketInfo.CurrencyId != YardOptions.CurrencyId)
                {
                    // Both flags are cleared before repricing, so UpdateQuotePricing and
                    // UpdatePurchaseOrderPricing run with quotes and purchase orders switched off.
                    // Switching back to the yard currency does not set the flags again.
                    _useAnyValidQuotes = false;
                    _useAnyValidPurchaseOrders = false;
                    UpdateQuotePricing();
                    UpdatePurchaseOrderPricing();
                }
                // Runs for every currency change, including a null currency or the yard currency,
                // which skip the repricing.
                InvalidateAllActions();
            }
        }

        /// <summary>
        /// Resets the local ticket related properties.
        /// </summary>
        private void ResetLocalTicketRelatedProperties()
        {
            // Restores every per-ticket flag, counter and callback to its starting value, so
            // nothing from the previous transaction carries over.
            _useAnyValidQuotes = false;
            _useAnyValidPurchaseOrders = false;
            _onMenu = false;
            _canAddToInventory = false;
            _loadedRewards = 0;
            _closeCallBack = null;
            _isFirstSave = false;
            _isReloadTicket = false;
            _missingCertsShown = false;
            _askForHeldReprint = false;
            _isPayTicket = false;
            FreightExist = false;
            AdvanceExist = false;
            LineItems.Clear();
            TouchActions.Clear();

            // The purchase order is only cleared when one is selected.
            if (selectedPurchaseOrder != null)
            {
                ClearPurchaseOrder();
            }

            // Matches the Count + 1 rule in SetDefaultItems: an empty list gives line number 1.
            NextLineNumber = 1;
            NotifyChanged("IsCurrencyVisible");
            // Currencies are reloaded last, after the IsCurrencyVisible notice has been raised.
            TicketCurrencyHandler.ReloadCurrencies();
        }


        /// <summary>
        ///     Gets the hold ticket description.
        /// </summary>
        public void GetHoldTicketDescription()
        {
            // When the description screen is enabled and this is not the first save, the keyboard
            // opens with the current description and this method stops. HoldTicketClosed takes
            // over from there.
            if (ComputerSettings.DisplayHoldDescriptionScreen && !_isFirstSave)
            {
                    var sink = new ViewResultEventSinks();
                    sink.ViewClosed += HoldTicketClosed;
                    Controller.Action("VirtualKeyboard", "Keyboard", new { description = TicketInfo.Description }, sink);
                    return;
            }
            // The status is set to Hold before the rules run, so it stays Hold on TicketInfo even
            // when the rules stop the save.
            TicketInfo.TicketStatus = TicketHeaderStatus.Hold;

            var ticketheader = GetTicketInformation();
            // BeforeHoldTicket rules see a snapshot of the ticket. An ActionFailed result ends the
            // hold without saving.
            EvaluateRulesResponse ruleEvaluation = RulesHelper.EvaluateRules(RuleEventType.BeforeHoldTicket, ticketheader,
                                                                             null, false);
                
            if (ruleEvaluation.StatusLevel == RuleEvaluationStatus.ActionFailed)
            {
                return;
            }
            // A fresh snapshot is built for the save instead of reusing the one passed to the
            // rules.
            var ticketInfoToSave = GetTicketInformation();
            // Every save here passes null as the second argument. A first save passes false as the
            // third flag and true as the fifth; any later save sets only the third flag.
            if (!_isFirstSave)
            {
                UpdateTicket(ticketInfoToSave, null, true, false, false, false);
            }
            else
            {
                UpdateTicket(ticketInfoToSave, null, false, false, true, false);
            }
            
            // Another snapshot is taken after UpdateTicket for the CustomerReceiptAfterHoldTicket
            // rules, and their status level is discarded.
            var ticketheaderr = GetTicketInformation();
            _ =
                RulesHelper.EvaluateRules(RuleEventType.CustomerReceiptAfterHoldTicket, ticketheaderr, null, false)
                    .StatusLevel;
        }

        /// <summary>
        /// Keyboard close handler for the hold flow. It does nothing when the result is not a
        /// VirtualKeyboardViewModel or when the keyboard was closed without confirming.
        /// </summary>
        private void HoldTicketClosed(object sender, ViewResultEventArgs args)
        {
            var model = args.ViewResult.Model as VirtualKeyboardViewModel;
            if (model == null) return;
            if (model.IsClosed)
            {
                return;
            }
            // When a description is required and none was typed, a warning is shown. Its callback
            // reopens the keyboard with this same handler attached, so this repeats until a
            // description is entered or the keyboard is closed.
            if (ComputerSettings.IsHoldDescriptionRequired && string.IsNullOrEmpty(model.DescriptionString))
            {
                MessageBoxHelper.ShowWarning(Helper.GetTextOptionsText(TextBindingName.InformationMissingCaption),
                                            Helper.GetTextOptionsText(TextBindingName.MustEnterDescription),
                                            callback: m =>
                                            {
                                                var sink = new ViewResultEventSinks();
                                                sink.ViewClosed += HoldTicketClosed;
                                                Controller.Action("VirtualKeyboard", "Keyboard",
                                                                    new { description = TicketInfo.Description },
                                                                    sink);
                                            }, timeout: 15,
                                            priority: DispatcherPriority.ApplicationIdle);
            }
            else
            {
                // An empty entry keeps the existing description; this is only reached when a
                // description is not required or one was typed.
                TicketInfo.Description = string.IsNullOrEmpty(model.DescriptionString)
                                            ? TicketInfo.Description
                                            : model.DescriptionString;
                TicketInfo.TicketStatus = TicketHeaderStatus.Hold;

                var ticketheader = GetTicketInformation();
                EvaluateRulesResponse ruleEvaluation = RulesHelper.EvaluateRules(RuleEventType.BeforeHoldTicket, ticketheader,
                                                                             null, false);
                if (ruleEvaluation.StatusLevel == RuleEvaluationStatus.ActionFailed)
                {
                    return;
                }

                var ticketInfoToSave = GetTicketInformation();
                // The third flag is always set here, like the not-first-save branch above, since
                // the keyboard is only opened when _isFirstSave is false.
                UpdateTicket(ticketInfoToSave, null, true, false, false, false);

                // The receipt rules get the same snapshot that was saved, not a new one built
                // after UpdateTicket.
                _ =
                    RulesHelper.EvaluateRules(RuleEventType.CustomerReceiptAfterHoldTicket, ticketInfoToSave, null, false)
                                .StatusLevel;
            }
        }
        /// <summary>
        /// Gets the ticket information.
        /// </summary>
        /// <returns>TicketInformation.</returns>
        public TicketInformation GetTicketInformation()
        {
            // Converts the on-screen ticket into the service contract. The home menu comes from
            // ComputerSettings.BuyMenuId, and CustomerNote is always sent empty.
            var ticketInfoToSave = TicketInfo.ConvertToType<TicketDataViewModel, TicketInformation>();
            ticketInfoToSave.HomeMenuId = ComputerSettings.BuyMenuId;
            ticketInfoToSave.CustomerNote = string.Empty;

            // The currency selected in the currency handler wins over the one converted from
            // TicketInfo; when none is selected, the converted value is kept.
            if (TicketCurrencyHandler.SelectedCurrency != null)
            {
                ticketInfoToSave.CurrencyId = TicketCurrencyHandler.SelectedCurrency.Id;
            }

            if (TicketInfo != null)
            {
                ticketInfoToSave.AwardBalance = TicketInfo.AwardBalance;
            }

            // Each line item is converted with its commodity, deductions and taxes, and appended
            // in list order.
            foreach (var item in LineItems)
            {
                var lineItemInfo = GetLineItemInformation(item);
                ticketInfoToSave.LineItems.Add(lineItemInfo);
            }

            // The approval list is rebuilt on each call. Each user either reuses the approval they
            // already have or gets a new entry keyed by list, user and ticket id.
            if (TicketInfo.Approvals != null)
            {
                ticketInfoToSave.Approvals = new List<ApprovalListTicketInformation>();
                foreach (var approval in TicketInfo.Approvals.AllUsers)
                {
                    var approvalTicketInfo =
                        approval.TicketApproval ?? new ApprovalListTicketInformation
                        {
                            ListId = approval.User.ListId,
                            ApproverId = approval.User.UserId,
                            TicketHeadId = ticketInfoToSave.Id
                        };

                    // The current user's approval is stamped with the present time on every call,
                    // so each new snapshot refreshes that date.
                    if (approvalTicketInfo.ApproverId == FenlaRaPrincipal.CurrentUserId)
                    {
                        approvalTicketInfo.DateApproved = DateHelper.Now();
                    }

                    ticketInfoToSave.Approvals.Add(approvalTicketInfo);
                }
            }

            return ticketInfoToSave;
        }

        /// <summary>
        /// Gets the line item information.
        /// </summary>
        /// <param name="lineItemData">The line item data.</param>
        /// <returns>LineItemInformation.</returns>
        private LineItemInformation GetLineItemInformation(LineItemDataViewModel lineItemData)
        {
            // The line item and its commodity are converted separately. Then each deduction and
            // each tax row is converted and appended in order.
            var returnValue = lineItemData.ConvertToType<LineItemDataViewModel, LineItemInformation>();
            returnValue.Commodity = lineItemData.Commodity.ConvertToType<CommodityListDataViewModel, CommodityListInformation>();
            foreach (var itemDeduction in lineItemData.ItemDeductions)
            {
                var convertedItemDeduction = itemDeduction.ConvertToType<LineItemDeductionDataViewModel, LineItemDeductionInformation>();
                returnValue.LineItemDeduction.Add(convertedItemDeduction);
            }
            foreach (var itemTax in lineItemData.TicketItemTaxList)
            {
                var convertedItemTax = itemTax.ConvertToType<TicketItemTaxViewModel, TicketItemTaxInformation>();
                // A null tax code is replaced with an empty string before the row is sent.
                convertedItemTax.TaxCode = convertedItemTax.TaxCode ?? String.Empty;
                returnValue.LineItemTax.Add(convertedItemTax);
            }
            return returnValue;
        }

        /// <summary>
        /// Checks for freight tickets before we complete the transaction
        /// </summary>
        /// <param name="ticketInfoToSave">The ticket information.</param>
        private void CheckForFreightTickets(TicketInformation ticketInfoToSave)
        {
            // First step of completion. Whether the user answers Yes or No, it moves on to the
            // advance ticket check; Yes first voids the freight tickets.
            List<Guid> freighttickets = ExistingFreightTickets();

            if (freighttickets.Any())
            {
                MessageBoxHelper.ShowWarning(Helper.GetTextOptionsText(TextBindingName.VoidFreightMessage),
                                            Helper.GetTextOptionsText(TextBindingName.Warning),
                                            CODE.Framework.Wpf.Mvvm.MessageBoxButtons.YesNo, r =>
                                                {
                                                    if (r.ModelMessageBox.Result ==
                                                        MessageBoxResults.Yes)
                                                    {
                                                        // The void runs through AsyncWorker, so the advance
                                                        // check starts without waiting for the void's
                                                        // result.
                                                        VoidRelatedTickets(freighttickets);
                                                        CheckForAdvanceTickets(ticketInfoToSave);
                                                    }
                                                    else
                                                    {
                                                        CheckForAdvanceTickets(ticketInfoToSave);
                                                    }
                                                }, 15, priority: DispatcherPriority.ApplicationIdle);
                                                
            }
            else
            {
                // With no related freight tickets the chain goes straight to the advance check,
                // with no prompt.
                CheckForAdvanceTickets(ticketInfoToSave);                          
            }
        }

        /// <summary>
        /// Checks for Advance tickets before we complete the transaction
        /// </summary>
        /// <param name="ticketInfoToSave">The ticket information.</param>
        private void CheckForAdvanceTickets(TicketInformation ticketInfoToSave)
        {
            // Second step, built like the freight step. Yes voids the advance tickets in the
            // background, and every path goes on to the pack item check.
            List<Guid> advtickets = ExistingAdvanceTickets();

            if (advtickets.Any())
            {
                MessageBoxHelper.ShowWarning(Helper.GetTextOptionsText(TextBindingName.VoidAdvMessage),
                                                                            Helper.GetTextOptionsText(TextBindingName.Warning),
                                                                            CODE.Framework.Wpf.Mvvm.MessageBoxButtons.YesNo, r =>
                                                                            {
                                                                                if (r.ModelMessageBox.Result ==
                                                                                    MessageBoxResults.Yes)
                                                                                {
                                                                                    VoidRelatedTickets(advtickets);
                                                                                    CheckPackItemsForVoidTicket(ticketInfoToSave);
                                                                                }
                                                                                else
                                                                                {
                                                                                    CheckPackItemsForVoidTicket(ticketInfoToSave);
                                                                                }
                                                                            }, 15, priority: DispatcherPriority.ApplicationIdle);
            }
            else
            {
                CheckPackItemsForVoidTicket(ticketInfoToSave);                          
            }
        }

        /// <summary>
        ///     Voids the related tickets.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>VoidRelatedTicketsResponse.</returns>
        private static VoidRelatedTicketsResponse VoidRelatedTickets(VoidRelatedTicketsRequest request)
        {
            // Service wrapper for voiding; a null or mistyped reply becomes a populated null
            // response.
            var serviceResponse =
                new ServiceHelper().Call<IBackOfficeService>(service => service.VoidRelatedTickets(request)) as
                    VoidRelatedTicketsResponse;
            if (serviceResponse == null)
            {
                serviceResponse = ServiceHelper.PopulateNullResponse<VoidRelatedTicketsResponse>();
            }

            return serviceResponse;
        }

        /// <summary>
        /// Voids the related tickets.
        /// </summary>
        /// <param name="ticketIds">The ticket ids.</param>
        private void VoidRelatedTickets(List<Guid> ticketIds)
        {
            // Failures are only shown as a status message. A successful void is silent, and no
            // model status is passed to the worker.
            AsyncWorker.Execute(() => VoidRelatedTickets(new VoidRelatedTicketsRequest { TicketIds = ticketIds }), response =>
            {
                if (!response.Success)
                {
                    StatusMessageHelper.Show(response.FailureInformation, priority: DispatcherPriority.ApplicationIdle);
                }
            });
        }

        /// <summary>
        /// Checks the pack items for void ticket.
        /// </summary>
        /// <param name="ticketInfoToSave">The ticket information.</param>
        private void CheckPackItemsForVoidTicket(TicketInformation ticketInfoToSave)
        {
            // Last step. It asks whether the ticket's line item ids have packs. Yes saves with the
            // sixth flag set; No, or having no packs, saves with only the first four arguments.
            if (ExistingPacks(ticketInfoToSave.LineItems.Select(itm => itm.Id).ToList()))
            {
                MessageBoxHelper.ShowWarning(Helper.GetTextOptionsText(TextBindingName.VoidPackItemsMessage),
                                                    Helper.GetTextOptionsText(TextBindingName.Warning),
                                                    CODE.Framework.Wpf.Mvvm.MessageBoxButtons.YesNo, r =>
                                                    {
                                                        if (r.ModelMessageBox.Result ==
                                                            MessageBoxResults.Yes)
                                                        {
                                                            UpdateTicket(ticketInfoToSave, null, false, true, false, true);
                                                        }
                                                        else
                                                        {
                                                            UpdateTicket(ticketInfoToSave, null, false, true);
                                                        }
                                                    }, 15, priority: DispatcherPriority.ApplicationIdle);
            }
            else
            {
                UpdateTicket(ticketInfoToSave, null, false, true);
            }
        }

        /// <summary>
        /// Existings the freight tickets.
        /// </summary>
        /// <returns>List&lt;Guid&gt;.</returns>
        private List<Guid> ExistingFreightTickets()
        {
            // Returns an empty list when the service call fails, so a failed lookup skips the void
            // prompt.
            var ticketIds = new List<Guid>();
            var response = GetRelatedTickets(new GetRelatedTicketsRequest { TicketId = TicketInfo.Id });
            if (response.Success)
            {
                ticketIds = response.RelatedTickets;
            }
            return ticketIds;
        }

        /// <summary>
        /// Existings the Advance tickets.
        /// </summary>
        /// <returns>List&lt;Guid&gt;.</returns>
        private List<Guid> ExistingAdvanceTickets()
        {
            // Same pattern as the freight lookup, but through GetAdvanceTickets with the same
            // request type.
            var ticketIds = new List<Guid>();
            var response = GetAdvanceTickets(new GetRelatedTicketsRequest { TicketId = TicketInfo.Id });
            if (response.Success)
            {
                ticketIds = response.RelatedTickets;
            }
            return ticketIds;
        }

        /// <summary>
        ///     Gets the related tickets.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>GetRelatedTicketsResponse.</returns>
        private static GetRelatedTicketsResponse GetRelatedTickets(GetRelatedTicketsRequest request)
        {
            // Synchronous wrapper; the null fallback lets ExistingFreightTickets test Success
            // directly.
            var serviceResponse =
                new ServiceHelper().Call<IBackOfficeService>(service => service.GetRelatedTickets(request)) as
                    GetRelatedTicketsResponse;
            if (serviceResponse == null)
            {
                serviceResponse = ServiceHelper.PopulateNullResponse<GetRelatedTicketsResponse>();
            }

            return serviceResponse;
        }

        /// <summary>
        ///  Gets the Advance tickets.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>GetRelatedTicketsResponse.</returns>
        private static GetRelatedTicketsResponse GetAdvanceTickets(GetRelatedTicketsRequest request)
        {
            // Uses the GetRelatedTickets request and response types, but calls the service's
            // GetAdvanceTickets operation.
            var serviceResponse =
                new ServiceHelper().Call<IBackOfficeService>(service => service.GetAdvanceTickets(request)) as
                    GetRelatedTicketsResponse;
            if (serviceResponse == null)
            {
                serviceResponse = ServiceHelper.PopulateNullResponse<GetRelatedTicketsResponse>();
            }

            return serviceResponse;
        }

        /// <summary>
        ///     Gets the associated members for a customer
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>GetCertificatesByCustomerResponse.</returns>
        private static GetCertificatesByCustomerResponse GetCertificatesByCustomer(
            GetCertificatesByCustomerRequest request)
        {
            // Same wrapper pattern: the reply is cast to GetCertificatesByCustomerResponse, with a
            // populated null response when the cast fails.
            var serviceResponse =
                new ServiceHelper().Call<IBackOfficeService>(service => service.GetCertificatesByCustomer(request)) as
                    GetCertificatesByCustomerResponse;
            if (serviceResponse == null)
            {
                serviceResponse = ServiceHelper.PopulateNullResponse<GetCertificatesByCustomerResponse>();
            }
            return serviceResponse;
        }

        #endregion
    }
}
