/*
 * Loads a ticket from the back office service into this view model and voids single line items or
 * whole packs. LoadTicket sets up the currency alert and fetches the ticket through AsyncWorker.
 * Expired or closed tickets are refused, and any other ticket goes to LoadTicketImplementation,
 * which copies the header, truck weights, lines, deductions and taxes, then sets button
 * visibility, rewards and freight state and recalculates. The removal path runs RemoveCommodity,
 * then RemoveCommodityImplementation, then CheckPackItemForVoidItem, then VoidTicketItem, all
 * acting on the shared SelectedLineItem. Each service wrapper here turns a null reply into a
 * populated failure response, so callers can read Success without a null check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Admin;
using FenlaRa.Client.BackOffice.Wpf.Models.Buy;
using FenlaRa.Client.BackOffice.Wpf.Models.VirtualKeyboard;
using FenlaRa.Client.Helpers;
using FenlaRa.Email;
using FenlaRa.Service.Contracts;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information.Session;
using BelmeVexService;
using FenlaRa.MiddleTier;
using Telerik.Reporting;
using Telerik.Reporting.Processing;
using WindowsInput;
using System.Data;
using FenlaRa.Service.Contracts.Security;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
    public partial class BuyViewModel
    {

        #region Load Ticket

        /// <summary>
        /// Calls the service, and the `as` cast yields null when the reply is missing or of another
        /// type. In that case a populated failure response is returned, so the result is never
        /// null.
        /// </summary>
        private static GetTicketResponse GetTicket(GetTicketRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetTicket(request)) as GetTicketResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetTicketResponse>();
            return response;
        }

        private void PreLoadTicket()
        {
        }

        /// <summary>
        /// Loads the ticket.
        /// </summary>
        /// <param name="ticketId">The ticket identifier.</param>
        public void LoadTicket(Guid ticketId, System.Action callBack = null, CurrentSessionInformation session = null)
        {
            PreLoadTicket();
            // Re-subscribes the currency alert before any lines are loaded, so alerts raised while
            // the ticket is built reach this view model.
            SetTicketCurrencyHandlerAlert();

            // A passed session replaces CurrentSession before the request is built, so
            // SessionHelper.ProcessSession works on that session.
            if (session != null)
                CurrentSession = FenlaRaMapper.Map<CurrentSession>(session);

            // The first lambda runs the service call off the UI thread, and the second handles the
            // reply on this view model. GetVoidedLineItems is true so that voided lines come back
            // and can be greyed out during loading.
            AsyncWorker.Execute(() =>
            {
                var request = new GetTicketRequest { Id = ticketId, Workstation = System.Environment.MachineName, GetVoidedLineItems = true, CurrentSession = SessionHelper.ProcessSession(CurrentSession, ticketId, this)};
                return GetTicket(request);
            },
                               response =>
                               {
                                   if (response.Success)
                                   {
                                       // Expired and closed tickets are not opened here. The user
                                       // is sent back to the home menu with the default layout,
                                       // and nothing from the reply is copied into the view model.
                                       if (response.Ticket.TicketStatus == TicketHeaderStatus.Expired || response.Ticket.TicketStatus == TicketHeaderStatus.Closed)
                                       {
                                           var status = response.Ticket.TicketStatus.ToString();
                                           MessageBoxHelper.Show("Ticket: " + response.Ticket.TicketNumber + " has been " + status + "  and can't be opened here.", "", MessageBoxButtons.OK, MessageBoxImages.Error);
                                           LoadHomeMenu(false);
                                           ApplyDefaultLayout(false);
                                           return;
                                       }

                                       LoadTicketImplementation(response, callBack);
                                   }
                                   else if (!response.SuppressMessage)
                                       StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Error);
                               }, this);
        }

        /// <summary>
        /// Removing the handler before adding it keeps repeated loads from stacking several
        /// subscriptions. Removing a handler that is not attached does nothing.
        /// </summary>
        private void SetTicketCurrencyHandlerAlert()
        {
            TicketCurrencyHandler.Alert -= OnTicketCurrencyHandlerAlert;
            TicketCurrencyHandler.Alert += OnTicketCurrencyHandlerAlert;
        }

        /// <summary>
        /// Reads a ticket without session validation and without locking it. On failure the message
        /// is shown and null is returned.
        /// </summary>
        private TicketInformation LoadFreightTicket(Guid id)
        {
            var request = new GetTicketRequest {Id = id, SkipSessionValidation = true, LockTicket = false};
            var ticketResponse = GetTicket(request);
            if (ticketResponse.Success)
                return ticketResponse.Ticket;
            StatusMessageHelper.Show(ticketResponse.FailureInformation, ApplicationStatus.Error);
            return null;
        }

        /// <summary>
        /// Handles the result of the admin override view, where parameter must be the
        /// GetTicketResponse being opened. Any other parameter or model type returns silently. With
        /// permission the ticket is locked and then loaded; without it the ticket view is abandoned
        /// for the home menu.
        /// </summary>
        private void AdminOverrideClose(object parameter, ViewResultEventArgs args)
        {
            var response = parameter as GetTicketResponse;
            if (response == null)
                return;

            var model = args.ViewResult.Model as OverrideViewModel;
            if (model == null)
                return;

            if (model.Permission)
            {
                LockTicket(response.Ticket.Id);
                LoadTicketImplementation(response);
            }
            else
            {
                StatusMessageHelper.Show("Ticket could not be unlocked.", ApplicationStatus.Warning);

                //close ticket and clean ticket layout
                LoadHomeMenu(false);
                ApplyDefaultLayout(false);
            }
        }

        private void LoadTicketImplementation(GetTicketResponse response, Action callBack = null)
        {
            LoadHasFreightCommodity();

            // Keeps the raw service ticket. Mapper.Map then copies its fields into the existing
            // TicketInfo instance instead of replacing it.
            _loadedTicketInfo = response.Ticket;
            //initialize
            Mapper.Map(response.Ticket, TicketInfo);

            // The price-list restriction comes from the customer list data, not from the ticket
            // reply.
            var ci = Helper.GetCustomerListInfo(TicketInfo.CustomerId);
            TicketInfo.RestrictItemsToPriceList = ci.RestrictItemsToPriceList;

            TicketCurrencyHandler.TicketHeadId = TicketInfo.Id;

            if (TicketInfo.CurrencyId != null && TicketInfo.CurrencyId != Guid.Empty)
                TicketCurrencyHandler.SetCurrencyById(TicketInfo.CurrencyId.Value, true);//has to be placed before all line items are added

            // ValidateCarrier runs asynchronously, so carrier fields may be cleared after this
            // method has already returned.
            ValidateCarrier(TicketInfo);
            // Awarded points are taken from the reply only for a ticket that has a closing date.
            if (response.Ticket.DateClosed != null)
                _loadedRewards = response.Ticket.AwardedPoints;
            TicketInfo.InitialCustomerAwardBalance = response.Ticket.AwardBalance;
            TicketNumber = response.Ticket.TicketNumber;
            TruckWeightData.GrossWeight = response.Ticket.TruckGrossWeight;
            TruckWeightData.Tareweight = response.Ticket.TruckTareWeight;
            TruckWeightData.UsePercent = response.Ticket.IsTruckPercent;

            // Net weight is shown only when gross or tare is non-zero. For example, gross 12000
            // and tare 4000 give a net of 8000.
            if (response.Ticket.TruckGrossWeight != 0 || response.Ticket.TruckTareWeight != 0)
            {
                TruckLoadNetWeight = response.Ticket.TruckGrossWeight - response.Ticket.TruckTareWeight;
                TruckLoadNetWeightVisibility = Visibility.Visible;
            }

            AccountPyblExist = response.AccountPyblExist;

            // Both collections are cleared first so that reloading a ticket does not duplicate
            // lines or deductions.
            LineItems.Clear();
            LineItemsDeduction.Clear();//Restart Deduction for all items 

            //Set Scale information by default
            LastScaleSelected = new ScaleOptionDataViewModel
            {
                Id = response.Ticket.TruckScaleUsedId ?? Guid.Empty,
                Name = response.Ticket.TruckScaleUsed
            };

            SetPurchaseOrder(TicketInfo.CustomerId);
            SetQuote(TicketInfo.CustomerId);
            foreach (var line in (response.Ticket.LineItems))
            {
                // The commodity is converted separately, giving the line view model its own
                // commodity view model.
                var item = line.ConvertToType<LineItemInformation, LineItemDataViewModel>();
                item.Commodity = line.Commodity.ConvertToType<CommodityListInformation, CommodityListDataViewModel>();
                item.PrintDescription = line.PrintDescription;

                //Add Deductions for Items
                foreach (var lineDeduction in line.LineItemDeduction)
                {
                    var deduction = new LineItemDeductionDataViewModel
                    {
                        Id = lineDeduction.Id,
                        TicketItemId = lineDeduction.TicketItemId,
                        DeductionType = lineDeduction.DeductionType,
                        TicketItemDeductionStatus = lineDeduction.TicketItemDeductionStatus,
                        DeductWeight = lineDeduction.DeductWeight,
                        DeductWeightDescription = lineDeduction.DeductWeightDescription,
                        DeductDollarAmount = lineDeduction.DeductDollarAmount,
                        DeductDollarAmountInAssignedCurrency = lineDeduction.DeductDollarAmountInAssignedCurrency,
                        DeductDollarAmountDescription = lineDeduction.DeductDollarAmountDescription,
                        PercentageAmount = lineDeduction.PercentageAmount,
                        CurrencyId = lineDeduction.CurrencyId
                    };

                    // Each deduction goes both into its line and into the ticket-wide
                    // LineItemsDeduction list. VoidTicketItem later finds a line's deductions in
                    // that list by TicketItemId.
                    item.ItemDeductions.Add(deduction);
                    LineItemsDeduction.Add(deduction);
                }
                //Add Tax for Item 
                foreach (var lineTax in line.LineItemTax)
                {
                    var tax = lineTax.ConvertToType<TicketItemTaxInformation, TicketItemTaxViewModel>();
                    item.TicketItemTaxList.Add(tax);
                }
                //Get Deduction Description 
                int weightQ = 0, quantityQ = 0;
                // Only closed deductions count here. One with a dollar description counts as a
                // quantity deduction. Any other adds its weight to item.DeductWeight. With exactly
                // one counted deduction, its weight description is used, falling back to the
                // dollar description; with two or more the text is "Many Items". For example,
                // closed weight deductions of 10 and 5 add 15 to DeductWeight and set "Many
                // Items".
                foreach (var deduction in line.LineItemDeduction)
                {
                    if (deduction.TicketItemDeductionStatus == (int)TicketItemDeductionStatus.Closed)
                    {
                        if (deduction.DeductDollarAmountDescription != string.Empty)
                            quantityQ++;
                        else
                        {
                            item.DeductWeight = item.DeductWeight + deduction.DeductWeight;
                            weightQ++;
                        }

                        string deductionDescription = "";
                        if (weightQ + quantityQ == 1)
                        {
                            deductionDescription = string.IsNullOrEmpty(deduction.DeductWeightDescription) ? deduction.DeductDollarAmountDescription : deduction.DeductWeightDescription;
                        }
                        item.DeductionDescription = ((weightQ + quantityQ) == 1 ? deductionDescription : "Many Items");
                    }
                }

                // Keeps NextLineNumber one past the highest loaded sequence. Sequences 1, 2 and 5
                // leave it at 6, unless it was already higher.
                if (item.Sequence >= NextLineNumber)
                    NextLineNumber = item.Sequence + 1;

                // Each line is validated and wired to the alert handler before it joins LineItems.
                ValidateLineItem(item);
                item.Alert += OnLineItemAlert;
                LineItems.Add(item);
            }

            //Color Ticket Item 
            foreach (var lineItem in LineItems.Where(item => item.TicketItemStatus == (int)TicketItemStatus.Void))
            {
                lineItem.Color = GetBrushFromResource("Item-Background-1");
                ClearItemDeductions(lineItem);
            }
            //Set Commodity Next Button after all Items are Loaded
            if (ComputerSettings.CreateWeightOnlyTickets)
                CloseWeightOnlyButtonVisibility = Visibility.Visible;

            // All three button groups start visible, and the checks below may hide some of them.
            BuyButtonsVisibility = Visibility.Visible;
            BuyButtons2Visibility = Visibility.Visible;
            HoldButtonsVisibility = Visibility.Visible;

            // Hold buttons are hidden for a ticket closed before today unless it is on hold.
            if (TicketInfo.DateClosed != null && (TicketInfo.DateClosed < DateTime.Today && TicketInfo.TicketStatus != TicketHeaderStatus.Hold))
            {
                HoldButtonsVisibility = Visibility.Collapsed;
            }

            if (LineItems.Any())
            {
                SetCommodityRelatedButtonVisibility();
                // The last loaded line becomes the selection.
                SelectedLineItem = LineItems[LineItems.Count - 1];
            }
            //Load Commodity list
            NotifyChanged("CommodityList");

            //Load Line Rewards information
            LoadRewardDataForItem();
            //Calculate Initial Rewards
            InitialRewardCalculator();

            if (TicketInfo.IsTruckPercent)
            {
                // Tickets weighed by truck percent hide the weight buttons.
                BuyButtonsWeightVisibility = Visibility.Collapsed;
            }
            LoadTouchActionButtons();

            //callback
            if (callBack != null)
                callBack();

            //Only if the response has the ticket amount different from null we have a ticket for Freight 
            if (response.Ticket.FreightTicket != null)
            {   //Freight Exists 
                // A freight ticket in the reply marks freight as existing, and its total extended
                // amount becomes the ticket's freight cost.
                FreightExist = true;
                TicketInfo.FreightTicketCost = response.Ticket.FreightTicket.TotalExtendedAmount;
            }
            else
            {
                FreightExist = false;
            }

            TicketInfo.FreightRateId = response.Ticket.FreightRateId;
            TicketInfo.FreightDeductionCommodityId = response.Ticket.FreightDeductionCommodityId;
            // Takes the commodity of the first loaded line that matches the freight deduction
            // commodity id. It is null when no line matches.
            FreightDeductionCommodity = LineItems.Where(x => x.Commodity.Id == TicketInfo.FreightDeductionCommodityId)
                .Select(x => x.Commodity)
                .FirstOrDefault();

            AdvanceExist = response.Ticket.AdvanceTicket != null;

            // Assigning the same instance runs the TicketInfo setter again now that every field
            // has been filled in.
            TicketInfo = TicketInfo;

            //Check HOTP Approval to see if user can edit ticket
            CheckApproval(TicketInfo.CustomerId, TicketInfo.Id);

            // The currency change handling runs before ReCalculateTicket, so totals are computed
            // with the ticket's currency already applied.
            OnTicketCurrencyChange(true);

            ReCalculateTicket();

            LoadIsGovernmentReportValidationUsed();
        }


        /// <summary>
        /// Same null-safe wrapper pattern as GetTicket, for the customer type lookup.
        /// </summary>
        private static GetTypeCustomerResponse GetTypeCustomer(GetTypeCustomerRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetTypeCustomer(request)) as GetTypeCustomerResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetTypeCustomerResponse>();
            return response;
        }

        private void ValidateCarrier(TicketDataViewModel ticketInfo)
        {
            // Fetches the freight carriers. If the ticket's carrier is not among them, every
            // carrier field on the ticket is cleared. A failed lookup leaves the fields unchanged.
            AsyncWorker.Execute(() => GetTypeCustomer(new GetTypeCustomerRequest { FreightCarrier = true }),
                              response =>
                              {

                                  if (response.Success)
                                  {
                                      if (!response.Customers.Any(c => c.Id == ticketInfo.CarrierId))
                                      {
                                          ticketInfo.CarrierId = null;
                                          ticketInfo.CarrierCompany = string.Empty;
                                          ticketInfo.CarrierFirstName = string.Empty;
                                          ticketInfo.CarrierLastName = string.Empty;
                                          ticketInfo.CarrierNotes = string.Empty;
                                          ticketInfo.CarrierNumber = string.Empty;
                                      }
                                  }
                              });
        }

        /// <summary>
        /// Loads the reward data for item.
        /// </summary>
        private bool LoadRewardDataForItem()
        {
            // Sends one request with the ids of all loaded lines and runs synchronously on the
            // calling thread.
            var lineIdsList = LineItems.Select(item => item.Id).ToList();
            var response = GetTicketItemRewardData(new GetTicketItemRewardDataRequest { CustomerId = TicketInfo.CustomerId, ItemIds = lineIdsList });

            if (response.Success)
            {
                foreach (var reward in response.RewardInfo)
                {
                    // Rewards whose id matches no loaded line are ignored.
                    // LoadTicketImplementation does not use the returned flag.
                    var modelItem = LineItems.FirstOrDefault(item => item.Id == reward.Id);
                    if (modelItem != null)
                    {
                        modelItem.RewardUnitOfMeasure = reward.RewardsUnitOfMeasure;
                    }
                }
                return true;
            }

            StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Error);
            return false;
        }

        /// <summary>
        /// Same null-safe wrapper pattern, for the reward data lookup.
        /// </summary>
        private static GetTicketItemRewardDataResponse GetTicketItemRewardData(GetTicketItemRewardDataRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetTicketItemRewardData(request)) as GetTicketItemRewardDataResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetTicketItemRewardDataResponse>();
            return response;
        }

        #endregion

        #region remove item
        /// <summary>
        /// Removes the commodity.
        /// </summary>
        public void RemoveCommodity()
        {
            // The removal runs only when the user answers Yes. Any other answer leaves the ticket
            // untouched.
            MessageBoxHelper.ShowQuestion("Are you sure you want to Remove the Selected Item?", "Remove Item", MessageBoxButtons.YesNo,
                                          r =>
                                          {
                                              if (r.ModelMessageBox.Result == MessageBoxResults.Yes)
                                                  RemoveCommodityImplementation();
                                          });
        }

        /// <summary>
        /// Removes the commodity implementation.
        /// </summary>
        private void RemoveCommodityImplementation(LineItemDataViewModel selectedLineItem = null, bool synced = false)
        {
            // A passed item replaces the current selection before anything else happens. With no
            // selection at all, nothing is done.
            if (selectedLineItem != null) SelectedLineItem = selectedLineItem;
            if (SelectedLineItem != null)
            {
                // Removing a reward line gives the points back: RewardPerUnit times Quantity, with
                // a quantity of zero treated as one. For example, 50 per unit at quantity 3
                // returns 150, and at quantity 0 returns 50.
                if (SelectedLineItem != null && SelectedLineItem.Commodity.IsReward)
                    TicketInfo.AwardBalance += (SelectedLineItem.RewardPerUnit * (SelectedLineItem.Quantity.Equals(decimal.Zero) ? Decimal.One : SelectedLineItem.Quantity));
                CheckPackItemForVoidItem(synced: synced);
            }
        }

        /// <summary>
        /// Add Pack items in case the selected items are attached to a pack
        /// </summary>
        private void CheckPackItemForVoidItem(LineItemDataViewModel item = null, bool synced = false)
        {
            // When an item is passed, it becomes SelectedLineItem, which VoidTicketItem then works
            // on.
            if (item != null)
                SelectedLineItem = item;

            if (SelectedLineItem == null)
                return;

            // For an item that belongs to a pack, the user chooses. Yes voids the whole pack and
            // then the item. No voids only the item, keeping the synced choice. The pack path
            // calls VoidTicketItem without synced, so it uses the non-synced save.
            if (ExistingPacks(new List<Guid> { SelectedLineItem.Id }))
            {
                MessageBoxHelper.ShowWarning(Helper.GetTextOptionsText(TextBindingName.VoidPackConfirmMessage), Helper.GetTextOptionsText(TextBindingName.VoidItem), MessageBoxButtons.YesNo,
                                          r =>
                                          {
                                              if (r.ModelMessageBox.Result == MessageBoxResults.Yes)
                                                  VoidAssociatedPack(SelectedLineItem.PackId.Value);
                                              else
                                                  VoidTicketItem(synced);
                                          }, 15);
            }
            else
            {
                VoidTicketItem(synced);
            }
        }

        /// <summary>
        /// The pack is voided on the server first, and the item is voided only after that succeeds.
        /// On failure the item stays as it was and the message is shown.
        /// </summary>
        private void VoidAssociatedPack(Guid packId)
        {
            AsyncWorker.Execute(() => VoidPack(new VoidPackRequest { PackId = packId }),
                                response =>
                                {
                                    if (response.Success)
                                    {
                                        VoidTicketItem();
                                    }
                                    else
                                    {
                                        StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Error);
                                    }
                                }, this);
        }

        /// <summary>
        /// Same null-safe wrapper pattern, for voiding a pack.
        /// </summary>
        private static VoidPackResponse VoidPack(VoidPackRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.VoidPack(request)) as VoidPackResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<VoidPackResponse>();
            return response;
        }

        /// <summary>
        /// Void Ticket Item
        /// </summary>
        public void VoidTicketItem(bool synced = false)
        {
            // Requires SelectedLineItem to be non-null. An item that is already void returns at
            // once, so no second save is sent.
            if (SelectedLineItem.TicketItemStatus == (int)TicketItemStatus.Void)
            {
                return;
            }
            // The status is set before mapping so that the outgoing LineItemInformation carries
            // Void.
            SelectedLineItem.TicketItemStatus = (int)TicketItemStatus.Void;
            var lineItem = new LineItemInformation();
            Mapper.Map(SelectedLineItem, lineItem);

            // The line is sent in the handler's currently selected currency, not the line's own
            // currency.
            lineItem.CurrencyId = TicketCurrencyHandler.SelectedCurrency.Id;
            Mapper.Map(SelectedLineItem.Commodity, lineItem.Commodity);
            
            //Set Void the Deductions
            foreach (var lineDeduction in LineItemsDeduction.Where(d => d.TicketItemId == SelectedLineItem.Id))
            {
                // Each deduction of this line in the ticket-wide list is marked void locally and
                // also attached to the outgoing line, so the server receives the voided deductions
                // too.
                lineDeduction.TicketItemDeductionStatus = (int)TicketItemDeductionStatus.Void;
                var deductionLine = new LineItemDeductionInformation();
                Mapper.Map(lineDeduction, deductionLine);
                lineItem.LineItemDeduction.Add(deductionLine);
            }
            //end Set Void the Deductions
            TicketCurrencyHandler.EnsureCurrencyIsAssigned(lineItem);

            //Check HOTP
            var request = new SaveTicketItemRequest
            {
                TicketHeadId = TicketInfo.Id,
                TicketItem = lineItem,
                CurrentSession = SessionHelper.ProcessSession(CurrentSession, TicketInfo.Id, this),
                TicketItemLogStatus = TicketItemLogStatus.Void
            };

            // The synced flag chooses between the two save helpers. The same request, logged as a
            // Void, is sent either way.
            if (synced)
                VoidUnvoidSaveTicketSync(request);
            else
                VoidUnvoidSaveTicket(request);
        }
        #endregion
    }
}
