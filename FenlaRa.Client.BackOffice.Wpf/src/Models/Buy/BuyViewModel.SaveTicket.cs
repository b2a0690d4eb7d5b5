/*
 * Saves a purchase ticket through the back-office service and then runs the steps that follow a
 * save. UpdateTicket disables the pay and update controls, normalizes the ticket with
 * PrepareTicket, and sends SaveTicket on a background worker. When the save succeeds, it
 * re-enables the controls and checks approval. It may then offer an advance receivable, lock or
 * unlock the ticket, create a freight ticket, adjust inventory, evaluate after-close rules and
 * print. Several fields carry state between these steps and later saves: _isFirstSave,
 * AdvanceExist, the _freight and header-number fields, and the FormDisclaimer and PadDisclaimer
 * texts filled by the rule runners.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Extendables;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Customer;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Windows.Threading;
using Helper = FenlaRa.Client.BackOffice.Wpf.Classes.Helper;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
    public partial class BuyViewModel : TouchActionViewModel, IViewModelExtended, IHaveKeyboardControl
    {
        /// <summary>
        /// Looks up active certificates for the ticket's pay-to customer in the background. Only a
        /// failed or failure-bearing response is surfaced, as an error status message.
        /// </summary>
        private void GetCertificates()
        {
            // Without a ticket or with an empty pay-to id there is no customer to query, so no
            // service call is made.
            if (TicketInfo == null || TicketInfo.PayToId == Guid.Empty) return;

            AsyncWorker.Execute(
                () => GetCertificatesByCustomer(new GetCertificatesByCustomerRequest { CustomerId = TicketInfo.PayToId, ActiveOnly = true }),
                response =>
                {
                    // A response that reports success but still carries failure text is treated as
                    // an error too.
                    if (!response.Success || !string.IsNullOrEmpty(response.FailureInformation))
                    {
                        StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Error);
                    }
                });
        }

        /// <summary>
        /// Synchronous service call. If the result is null or of another response type, the `as`
        /// cast yields null and the method falls back to the response built by
        /// ServiceHelper.PopulateNullResponse.
        /// </summary>
        private static CheckTicketItemRelatedPackResponse CheckTicketItemRelatedPack(CheckTicketItemRelatedPackRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.CheckTicketItemRelatedPack(request)) as CheckTicketItemRelatedPackResponse ??
                           ServiceHelper.PopulateNullResponse<CheckTicketItemRelatedPackResponse>();
            return response;
        }

        /// <summary>
        /// Blocks on the service call. Returns true only when the call succeeded and reported valid
        /// packs, so a failed call reads the same as "no packs".
        /// </summary>
        private bool ExistingPacks(List<Guid> itemIds)
        {
            var response = CheckTicketItemRelatedPack(new CheckTicketItemRelatedPackRequest { TicketItemIds = itemIds });
            return response.Success && response.ValidPacksExist;
        }

        /// <summary>
        /// Same call-and-fallback pattern as the other service wrappers, here for the customer's
        /// price lists.
        /// </summary>
        private static GetCustomerPriceListsResponse GetCustomerPriceLists(GetCustomerPriceListsRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetCustomerPriceLists(request)) as GetCustomerPriceListsResponse ??
                           ServiceHelper.PopulateNullResponse<GetCustomerPriceListsResponse>();
            return response;
        }

        /// <summary>
        /// Fills in defaults on the ticket and returns the same instance it was given. UpdateTicket
        /// relies on this: afterwards both its ticket and ticketInfo refer to one object.
        /// </summary>
        private TicketInformation PrepareTicket(TicketInformation tkt)
        {
            // Award balance and void reason are only set when the ticket is being voided.
            if(tkt.TicketStatus == TicketHeaderStatus.Void)
            {
                // Sums the points on closed reward line items of the current view's LineItems.
                decimal rewards =
                    LineItems.Where(itm => itm.TicketItemStatus == (int)TicketItemStatus.Closed && itm.Commodity.IsReward).Sum(
                        item => item.PointsAwarded);

                // The two rewards terms cancel, leaving InitialCustomerAwardBalance minus
                // _loadedRewards. For example, initial 100, rewards 20 and loaded 30 gives 100 -
                // 20 - 10 = 70.
                tkt.AwardBalance = TicketInfo.InitialCustomerAwardBalance - rewards - (_loadedRewards - rewards);

                // The void reason is converted from the view's data model to the contract type
                // only when one was chosen.
                if(TicketInfo.VoidReason != null)
                    tkt.VoidReason = TicketInfo.VoidReason.ConvertToType<VoidReasonDataModel, VoidReasonInformation>();
            }

            foreach (var item in tkt.LineItems)
            {
                // Empty or null units fall back to the computer's default unit-of-measure code,
                // for both the item unit and the scale unit.
                item.UnitOfMeasure = string.IsNullOrEmpty(item.UnitOfMeasure) ? ComputerSettings.GetDefaultUnitOfMeasureCode() : item.UnitOfMeasure;
                item.ScaleUnit = string.IsNullOrEmpty(item.ScaleUnit) ? ComputerSettings.GetDefaultUnitOfMeasureCode() : item.ScaleUnit;
            }

            // The currency comes from the currency handler's selection if there is one, otherwise
            // from the yard options.
            tkt.CurrencyId = TicketCurrencyHandler.SelectedCurrency != null
                ? TicketCurrencyHandler.SelectedCurrency.Id
                : YardOptions.CurrencyId;

            // Clears the purchase-order link when no order is selected. The carrier is overwritten
            // only when the order has one, so an existing carrier otherwise stays.
            tkt.RelatedPurchaseOrderId = selectedPurchaseOrder != null ? selectedPurchaseOrder.Id : null;
            // Making sure that the ticket has the carrier of the po
            if (selectedPurchaseOrder != null && selectedPurchaseOrder.CarrierId != null)
                tkt.CarrierId = (Guid)selectedPurchaseOrder.CarrierId;
            // A null purchase-order number is replaced by an empty string before it is sent.
            if(tkt.PurchaseOrderNumber == null)
                tkt.PurchaseOrderNumber = string.Empty;

            return tkt;
        }


        /// <summary>
        /// Sends the save request to IBackOfficeService, falling back to the PopulateNullResponse
        /// result when no SaveTicketResponse comes back.
        /// </summary>
        private static SaveTicketResponse SaveTicket(SaveTicketRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.SaveTicket(request)) as SaveTicketResponse ??
                           ServiceHelper.PopulateNullResponse<SaveTicketResponse>();

            return response;
        }

        /// <summary>
        /// Opens the linked advance ticket in the Buy modal for editing, unless it is already in an
        /// accounts receivable or accounts payable state.
        /// </summary>
        private void EditAdvanceTicket()
        {
            // With no linked advance ticket there is nothing to open.
            if (TicketInfo.AdvanceTicket == null) return;

            if(TicketInfo.AdvanceTicket.TicketStatus == (int)TicketHeaderStatus.AccountsReceivable ||
                TicketInfo.AdvanceTicket.TicketStatus == (int)TicketHeaderStatus.AccountsPayable)
            {
                // The warning text has its "<ticket>" placeholder replaced by the advance ticket's
                // number. The same text option is used for the caption.
                MessageBoxHelper.ShowWarning(Helper.GetTextOptionsText(TextBindingName.Buy_AdvanceTicketAlreadyUsed).Replace("<ticket>", TicketInfo.AdvanceTicket.TicketNumber.ToString()), Helper.GetTextOptionsText(TextBindingName.Buy_AdvanceTicketAlreadyUsed));
                return;
            }

            // GetEditAdvanceClosed runs when the modal closes, so the result of the edit can
            // update AdvanceExist.
            var sinks = new ViewResultEventSinks { ViewClosed = GetEditAdvanceClosed };
            Controller.Action("Buy", "BuyModal", new { ticketId = TicketInfo.AdvanceTicket.TicketHeadId }, sinks);
        }

        /// <summary>
        /// Handles the close of the advance-ticket modal. A missing model or a cancelled view
        /// changes nothing.
        /// </summary>
        private void GetEditAdvanceClosed(object sender, ViewResultEventArgs args)
        {
            var vm = args.ViewResult.Model as BuyViewModel;
            if (vm == null || vm.IsCancel) return;

            // Voiding the advance ticket clears AdvanceExist, so the next Buy save in UpdateTicket
            // can offer to create a new receivable.
            if(vm.TicketInfo.TicketStatus == TicketHeaderStatus.Void)
            {
                AdvanceExist = false;
            }
        }

        /// <summary>
        /// Builds a receivable from the ticket's advance line items by reversing their amounts,
        /// then sets AdvanceExist so UpdateTicket stops offering it.
        /// </summary>
        private void CreateAdvanceTicket(List<LineItemInformation> items, TicketInformation tkt)
        {
            var newItems = new List<LineItemInformation>();
            // Each item is mapped onto a new LineItemInformation. The sign changes below then
            // apply to these new objects, not to the ticket's own items.
            foreach (var item in items)
            {
                var newItem = new LineItemInformation();
                CODE.Framework.Core.Utilities.Mapper.Map(item, newItem);
                newItems.Add(newItem);
            }
            // Each copy gets a fresh Id, so it is not the same item as its source. Amounts and
            // prices are negated: a price of 2.50 with an extended amount of 125 becomes -2.50 and
            // -125, in both the base and the assigned currency.
            newItems.ForEach(itm =>
                                     {
                                         itm.Id = Guid.NewGuid();
                                         itm.ExtendedAmount *= -1;
                                         itm.Price *= -1;
                                         itm.ExtendedAmountInAssignedCurrency *= -1;
                                         itm.PriceInAssignedCurrency *= -1;
                                         itm.PriceList = "MANUAL";
                                     });
            // The receivable is tied to the customer, the currency and the originating ticket's
            // id.
            var data = new AdvanceTicketData
                           {
                               CustomerId = tkt.CustomerId,
                               Items = newItems,
                               CurrencyId = tkt.CurrencyId,
                               OriginatingTicketId = tkt.Id
                           };
            // The constructed AdvanceTicket is not kept; only its constructor runs.
            new AdvanceTicket(data);
            AdvanceExist = true;
        }

        /// <summary>
        /// Passing true turns off both the pay and update controls; the default false turns them
        /// back on.
        /// </summary>
        private void EnableUpdateControls(bool disable = false)
        {
            if(disable)
            {
                PayEnabled = false;
                UpdateButtonsEnabled = false;
            }
            else
            {
                PayEnabled = true;
                UpdateButtonsEnabled = true;
            }
        }

        private void UpdateTicket(TicketInformation ticketInfo, Action<Guid> callBack = null, bool isHoldTicket = false, bool isVoidTicket = false, bool isCurrentTicket = false, bool voidCorrespondingPacks = false)
        {
            // Pay and update controls stay disabled until the save returns. Both the success and
            // failure branches turn them back on.
            EnableUpdateControls(true);
            // Since PrepareTicket returns its argument, ticket and ticketInfo are the same object
            // from here on.
            var ticket = PrepareTicket(ticketInfo);
            AsyncWorker.Execute(() =>
                                    {
                                        var request = new SaveTicketRequest { Ticket = ticket, TicketHeadId = ticket.Id, VoidCorrespondingPacks = voidCorrespondingPacks };
                                        // The session is processed as Edit when this is the ticket
                                        // being worked on, and as Edit_Release otherwise.
                                        request.CurrentSession = SessionHelper.ProcessSession(CurrentSession, ticket.Id, this, isCurrentTicket ? (int)SessionType.Edit : (int)SessionType.Edit_Release );
                                        return SaveTicket(request);
                                    },
                                    response =>
                                        {
                                            if (response.Success)
                                                {
                                                    EnableUpdateControls();
                                                    // Approval checking, validation of the view's
                                                    // TicketInfo and type processing run first on every
                                                    // successful save, before any of the branches below.
                                                    CheckApproval(ticket.CustomerId, ticket.Id);
                                                    ValidateTicket(TicketInfo, true);
                                                    ServiceHelper.ProcessType(ticket, false);
                                                    // The advance receivable question is asked only for
                                                    // Buy tickets that have non-void advance items, when
                                                    // no advance exists yet and the ticket has no
                                                    // advance head id.
                                                    if (ticket.TicketStatus == TicketHeaderStatus.Buy)
                                                        {
                                                            var advanceItems = ticket.LineItems.Where(itm => itm.IsAdvance && itm.TicketItemStatus != (int)TicketItemStatus.Void).ToList();
                                                            if (advanceItems.Any() && !AdvanceExist)
                                                                {
                                                                    // Ask if want to create AR that is linked to this ticket
                                                                    if (!ticket.AdvanceTicketHeadId.HasValue)
                                                                    {
                                                                        MessageBoxHelper.ShowQuestion("Would you like to create a receivable for advance commodities?",
                                                                            "Create Advance Commodity Receivable", MessageBoxButtons.YesNoCancel, m =>
                                                                                                                        {
                                                                                                                            // Only a Yes answer creates the receivable. No and
                                                                                                                            // Cancel leave the ticket as saved.
                                                                                                                            if (m.ModelMessageBox.Result ==
                                                                                                                                MessageBoxResults.Yes)
                                                                                                                                {
                                                                                                                                    CreateAdvanceTicket
                                                                                                                                        (
                                                                                                                                        advanceItems,
                                                                                                                                        ticket)
                                                                                                                                    ;
                                                                                                                                }
                                                                                                                        });
                                                                    }
                                                                }
                                                        }
                                                    // The hold message, unlike the void path, does not
                                                    // leave the ticket screen here.
                                                    if (isHoldTicket)
                                                        {StatusMessageHelper.Show(ticket.Company + " Ticket is on hold");}
                                                    // The void path returns to the home menu here. It
                                                    // also returns early further down, so printing is
                                                    // skipped.
                                                    if (isVoidTicket)
                                                        {
                                                            StatusMessageHelper.Show(ticket.Company + " Ticket has been voided");
                                                            LoadHomeMenu(false);
                                                            ApplyDefaultLayout(false);
                                                        }
                                                        // Saves of a ticket that is not the current one
                                                        // release its lock. The first save of the current
                                                        // ticket loads the touch action buttons and locks
                                                        // it.
                                                        if (!isCurrentTicket)
                                                            UnlockTicket(ticket.Id);
                                                        else if (_isFirstSave)
                                                        {
                                                            LoadTouchActionButtons();
                                                            LockTicket(ticket.Id);
                                                        }

                                                    // Saves of the current ticket end here after
                                                    // clearing _isFirstSave. Freight, inventory,
                                                    // after-close rules, printing and callBack are all
                                                    // skipped for them.
                                                    if (isCurrentTicket)
                                                    {
                                                        _isFirstSave = false;
                                                        return;
                                                    }
                                                    // A freight ticket is created once for a Buy ticket
                                                    // with a carrier, while FreightExist is false.
                                                    if (ticket.CarrierId != Guid.Empty && ticket.TicketStatus == TicketHeaderStatus.Buy && !FreightExist)
                                                    {
                                                        // Truck weights win when a gross weight was
                                                        // recorded. Otherwise the line weights are summed,
                                                        // e.g. lines with gross 1000 and 500 give 1500.
                                                        if (TicketInfo.TruckGrossWeight != 0)
                                                        {
                                                            _freightGross = TicketInfo.TruckGrossWeight;
                                                            _freightTare = TicketInfo.TruckTareWeight;
                                                        }
                                                        else
                                                        {
                                                            _freightGross = LineItems.Sum(itm => itm.GrossWeight);
                                                            _freightTare = LineItems.Sum(itm => itm.TareWeight);
                                                        }
                                                        // Header numbers and the print-prices flag are
                                                        // stored in fields before CreateFreightTicket, which
                                                        // receives callBack in place of the direct call
                                                        // below.
                                                        _puchaseOrderNumber = ticket.PurchaseOrderNumber;
                                                        _jobNumber = ticket.JobNumber;
                                                        _bolNumber = ticket.BolNumber;
                                                        _referenceNumber = ticket.CustomerReferanceNumber;
                                                        _printPrices = ticket.PrintPrices;

                                                        CreateFreightTicket(ticket.Id, false, callBack);
                                                    }
                                                    else
                                                    {
                                                        // Without a freight ticket, callBack is invoked
                                                        // directly with the saved ticket's id.
                                                        if (callBack != null)
                                                            callBack(ticketInfo.Id);
                                                    }

                                                    // Every line item id is collected, including void
                                                    // ones.
                                                    var inventoryItems = ticket.LineItems.Select(items => items.Id).ToList();

                                                    // Inventory is adjusted when the yard option is on
                                                    // and the ticket is neither weight-only nor on hold;
                                                    // a voided ticket passes voidExisting as true. A
                                                    // held ticket always voids existing adjustments,
                                                    // whatever the yard option.
                                                    if (YardOptions.InventoryUpdate && inventoryItems.Any() && ticketInfo.TicketStatus != TicketHeaderStatus.ClosedWgtOnly && !isHoldTicket)
                                                    {
                                                        if (inventoryItems.Any())
                                                            UpdateInventory(inventoryItems, isVoidTicket);
                                                    }
                                                    else if (isHoldTicket && inventoryItems.Any())
                                                    {
                                                        UpdateInventory(inventoryItems, true);
                                                    }
                                                    // An Error level from the after-close rules stops
                                                    // here, before printing and the return to the home
                                                    // menu.
                                                    if (!RunAfterCloseTicketRules(ticket))
                                                        return;

                                                    if(isVoidTicket)
                                                        return;

                                                    // Held tickets go to the yard-ticket print;
                                                    // weight-only tickets print only when that setting
                                                    // is on; every other status goes to the scale-ticket
                                                    // print request.
                                                    if (ticket.TicketStatus == TicketHeaderStatus.Hold)
                                                        CheckAskForHeldTicketPrint(ticket.Id, ticket.TicketNumber);
                                                    else if (ticket.TicketStatus != TicketHeaderStatus.ClosedWgtOnly)
                                                        ScaleTicketPrintRequest(ticket, callBack == ProcessPayTicket);
                                                    else if(ticket.TicketStatus == TicketHeaderStatus.ClosedWgtOnly && ComputerSettings.WeightOnlyTicketIsPrint)
                                                        PrintWeightOnlyTicket(ticket.Id, ticket.TicketNumber);

                                                    // The home menu and default layout are restored only
                                                    // after printing has been requested.
                                                    LoadHomeMenu(false);
                                                    ApplyDefaultLayout(false);

                                                }
    
                                                else
                                                {
                                                    // On failure the controls are re-enabled, and the
                                                    // failure text is shown unless the response asks to
                                                    // suppress it.
                                                    EnableUpdateControls();
                                                    if(!response.SuppressMessage)
                                                    StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Error);
                                                }
                                        });
        }

        /// <summary>
        /// The first call with _askForHeldReprint set and yard-ticket printing on asks before
        /// reprinting and clears the flag. In every other case, including when that setting is off,
        /// the yard ticket prints without asking.
        /// </summary>
        private void CheckAskForHeldTicketPrint(Guid ticketId, long ticketNumber)
        {
            if(_askForHeldReprint && ComputerSettings.YardTicketIsPrint)
            {
                _askForHeldReprint = false;
                MessageBoxHelper.ShowQuestion("Would you like to reprint the Yard Ticket?",
                    "Reprint", MessageBoxButtons.YesNoCancel, m =>
                        {
                            if(m.ModelMessageBox.Result == MessageBoxResults.Yes)
                            {
                                PrintYardTicket(ticketId, ticketNumber);
                            }
                        });
            }
            else
            {
                PrintYardTicket(ticketId, ticketNumber);
            }
        }

        /// <summary>
        /// A ticket with no close date prints straight away. A closed ticket counts as a reprint
        /// and is asked about, unless skipping on the pay path is allowed.
        /// </summary>
        private void ScaleTicketPrintRequest(TicketInformation ticket, bool isPay)
        {
            if (!ticket.DateClosed.HasValue)
            {
                PrintScaleTicket(ticket.Id, ticket.TicketNumber, ticket.CustomerId, ticket.PrintPrices);
            }
            else
            {
                // When this request comes from the pay path and the setting allows skipping,
                // nothing prints.
                if (isPay && ComputerSettings.ScalePurchaseTicketAllowSkipOnPayTicket)
                    return;

                // If scale purchase-ticket printing is off, a closed ticket is neither asked about
                // nor printed.
                if (ComputerSettings.ScalePurchaseTicketIsPrint)
                {
                    MessageBoxHelper.ShowQuestion("Would you like to reprint the Scale Ticket?",
                                                  "Reprint", MessageBoxButtons.YesNoCancel, m =>
                                                                                          {
                                                                                              if (
                                                                                                  m.ModelMessageBox.
                                                                                                      Result ==
                                                                                                  MessageBoxResults.Yes
                                                                                                  )
                                                                                              {
                                                                                                  PrintScaleTicket
                                                                                                      (ticket.Id,
                                                                                                       ticket.
                                                                                                           TicketNumber,
                                                                                                       ticket.CustomerId
                                                                                                       , ticket.
                                                                                                             PrintPrices);
                                                                                              }
                                                                                          });
                }
            }
        }

        /// <summary>
        /// Evaluates the before-close rules. It returns false only at Error level; any other level
        /// returns true.
        /// </summary>
        private bool RunBeforeCloseTicketRules(TicketInformation ticket)
        {
            var response = RulesHelper.EvaluateRules(RuleEventType.BeforeCloseTicket, ticket);
            // On Error the method returns before the disclaimers are reset, so their previous text
            // stays.
            if(response.StatusLevel == RuleEvaluationStatus.Error)
                return false; // <-- refused a Rule and can't continue

            // Both disclaimers are cleared first so that only this evaluation's messages remain.
            var information = string.Empty;
            FormDisclaimer = string.Empty;
            PadDisclaimer = string.Empty;
            // A rule may list several targets, so one message can be added to the status text and
            // both disclaimers, each ending with a CRLF.
            foreach (var rule in response.PrintDocumentRules)
            {
                if (rule.PrintOn.Contains(RuleDisplayOn.None))
                {
                    information += rule.RuleMessage + "\r\n";
                }
                if (rule.PrintOn.Contains(RuleDisplayOn.Form))
                {
                    FormDisclaimer += rule.RuleMessage + "\r\n";
                }
                if (rule.PrintOn.Contains(RuleDisplayOn.SignaturePad))
                {
                    PadDisclaimer += rule.RuleMessage + "\r\n";
                }

            }

            // Messages aimed at no document are shown together as a single warning.
            if(!string.IsNullOrEmpty(information))
            {
                StatusMessageHelper.Show(information, ApplicationStatus.Warning);
            }
            return true;
        }

        /// <summary>
        /// Same as RunBeforeCloseTicketRules, but for the AfterCloseTicket event. The disclaimers
        /// end up holding whichever evaluation ran last without error.
        /// </summary>
        private bool RunAfterCloseTicketRules(TicketInformation ticket)
        {
            var response = RulesHelper.EvaluateRules(RuleEventType.AfterCloseTicket, ticket);
            // UpdateTicket treats a false here as a reason to stop before printing.
            if(response.StatusLevel == RuleEvaluationStatus.Error)
                return false; // <-- refused a Rule and can't continue

            var information = string.Empty;
            FormDisclaimer = string.Empty;
            PadDisclaimer = string.Empty;
            foreach (var rule in response.PrintDocumentRules)
            {
                if (rule.PrintOn.Contains(RuleDisplayOn.None))
                {
                    information += rule.RuleMessage + "\r\n";
                }
                if (rule.PrintOn.Contains(RuleDisplayOn.Form))
                {
                    FormDisclaimer += rule.RuleMessage + "\r\n";
                }
                if (rule.PrintOn.Contains(RuleDisplayOn.SignaturePad))
                {
                    PadDisclaimer += rule.RuleMessage + "\r\n";
                }
            }

            if(!string.IsNullOrEmpty(information))
            {
                StatusMessageHelper.Show(information, ApplicationStatus.Warning);
            }
            return true;
        }

        /// <summary>
        /// Asks the service, in the background, to create inventory adjustments from the given line
        /// items. With voidExisting set, existing adjustments are voided.
        /// </summary>
        private void UpdateInventory(List<Guid> ticketItemIds, bool voidExisting)
        {
            AsyncWorker.Execute(
                () => SaveInventoryAdjustmentFromLineItem(new SaveInventoryAdjustmentFromLineItemRequest { TicketItemIds = ticketItemIds, VoidExisting = voidExisting }),
                response =>
                {
                    // A successful response that still carries failure text is also shown as an
                    // error.
                    if (!response.Success || !string.IsNullOrEmpty(response.FailureInformation))
                    {
                        // Each '#' in the failure text becomes a line break, so "A#B" is shown on
                        // two lines.
                        MessageBoxHelper.ShowError(response.FailureInformation.Replace("#", "\r\n"), Helper.GetTextOptionsText(TextBindingName.Buy_InventoryUpdateFlyOut));
                    }
                });
        }
    }
}
