/*
 * Runs the freight, truck-weight, paid-ticket, ticket-view and edit-details flows of the buy
 * screen, and recalculates the ticket totals. Each flow opens a view through Controller.Action
 * with a ViewResultEventSinks, and the ViewClosed handler then reads the closed view's model and
 * writes back into TicketInfo, LineItems or the visibility properties. Freight creation goes from
 * CreateFreightTicket through LoadFreightRates and, when several rates exist, GetFreightRate and
 * GetFreightRateResults, and ends in FreightTicket. Those steps pass the chosen rate through the
 * _selectedFreightRate field, so it must be set before FreightTicket runs, which returns at once
 * if it is null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Admin;
using FenlaRa.Client.BackOffice.Wpf.Models.Shipping;
using FenlaRa.Client.BackOffice.Wpf.Models.VirtualKeyboard;
using FenlaRa.Devices;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.Information.Session;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.Security;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
    public partial class BuyViewModel : TouchActionViewModel, IViewModelExtended, IHaveKeyboardControl
    {
        private void EditFreightTicket()
        {
            // With no freight ticket on the current ticket there is nothing to edit, so no view
            // opens.
            if (TicketInfo.FreightTicket == null) return;
            // A freight ticket that is paid or partially paid cannot be edited; the user is told
            // to void it and create a new one.
            if (TicketInfo.FreightTicket.TicketStatus == (int)TicketHeaderStatus.Partial_Paid || TicketInfo.FreightTicket.TicketStatus == (int)TicketHeaderStatus.Paid)
            {
                MessageBoxHelper.ShowWarning($"Freight ticket has been paid or partially paid already. Please void freight ticket: #{TicketInfo.FreightTicket.TicketNumber} and create another one.", Helper.GetTextOptionsText(TextBindingName.FreightTicket), MessageBoxButtons.OK);
                return;
            }
            // The freight ticket opens in its own BuyModal view, keyed by its ticket head id, and
            // the result is handled in GetEditFreightClosed.
            var events = new ViewResultEventSinks();
            events.ViewClosed += GetEditFreightClosed;
            Controller.Action("Buy", "BuyModal", new { ticketId = TicketInfo.FreightTicket.TicketHeadId }, events);
        }

        private void GetEditFreightClosed(object sender, ViewResultEventArgs args)
        {
            var model = args.ViewResult.Model as BuyViewModel;
            // A missing or cancelled modal leaves FreightExist as it was.
            if (model == null || model.IsCancel)
            {
                return;
            }

            // Only a freight ticket that was voided in the modal clears FreightExist; any other
            // saved status keeps the flag.
            if (model.TicketInfo.TicketStatus == TicketHeaderStatus.Void)
            {
                FreightExist = false;
            }
        }

        /// <summary>
        /// Decides how a freight ticket is created for the ticket relatedticketId. callBack
        /// receives relatedticketId on every path that does not go on to build a freight ticket:
        /// creation disabled, the customer paying, or no rates found.
        /// </summary>
        private void CreateFreightTicket(Guid relatedticketId, bool fromAction=false, Action<Guid> callBack=null)
        {
            // When freight tickets cannot be created, the caller's continuation runs at once and
            // nothing else happens.
            if(!_canCreateFreightTicket) { callBack?.Invoke(relatedticketId); return;}
            var rates = new List<FreightRateDataModel>();
            // A rate the user already chose is used by itself; otherwise every rate for the
            // carrier is loaded from the service.
            if (SelectedFreightRate == null)
            {
                rates = LoadFreightRates();
            }
            else
            {
                rates.Add(SelectedFreightRate);
            }

            if (rates.Any())
            {
                // Without fromAction the user is first asked who pays freight, and the rate
                // handling runs only inside the "Yard" button handler. The return below stops the
                // method until a button is pressed.
                if(!fromAction)
                {
                    var actions = new List<IViewAction>
                    {
                        new MessageBoxViewAction("Yard", false, (a, args) =>
                        {
                            var action = a as MessageBoxViewAction;
                            if (action != null)
                            {
                                // One rate is used directly. Several rates, for example three,
                                // open the SelectRate view so the user picks one.
                                if (rates.Count == 1)
                                {
                                    _selectedFreightRate = rates.First();
                                    FreightTicket(relatedticketId, callBack, fromAction);
                                }
                                else
                                {
                                    GetFreightRate(rates, relatedticketId,callBack);
                                }
                                if (action.ActionViewModel != null)
                                {
                                    action.Model.Result = MessageBoxResults.Yes;
                                    Controller.CloseViewForModel(action.Model);
                                }
                            }
                        }),
                        new MessageBoxViewAction("Customer", false, (a, args) =>
                        {
                            var action = a as MessageBoxViewAction;
                            if (action != null)
                            {
                                if (action.Model != null)
                                {
                                    action.Model.Result = MessageBoxResults.No;
                                    Controller.CloseViewForModel(action.Model);
                                }
                                callBack?.Invoke(relatedticketId); 
                            }
                        })
                    };
                    MessageBoxHelper.ShowQuestion("How will freight be paid?", "Freight", MessageBoxButtons.OK, actions: actions);
                    return;
                }
                // With fromAction the question is skipped and the same single or multiple rate
                // rule applies at once.
                if (rates.Count == 1)
                {
                    _selectedFreightRate = rates.First();
                    FreightTicket(relatedticketId, callBack, fromAction);
                }
                else
                {
                    GetFreightRate(rates, relatedticketId,callBack);
                }
            }
            else
            {
                // Only the fromAction path reports the empty rate list; both paths still invoke
                // the continuation.
                if (fromAction)
                {
                    StatusMessageHelper.Show("No freight rates exist for this carrier.", ApplicationStatus.Warning);
                    callBack?.Invoke(relatedticketId);
                }
                else
                {
                    callBack?.Invoke(relatedticketId);
                }

            }
        }
        
        /// <summary>
        /// Shows the rates in the SelectRate view. The lambda captures the related ticket id, the
        /// rates and the callback in a FreightTicketInfo, and passes it as the sender so that
        /// GetFreightRateResults can read them.
        /// </summary>
        private void GetFreightRate(IEnumerable<FreightRateDataModel> freightrates, Guid relatedTicketId, Action<Guid> callBack=null)
        {
            // Reuses the sequence when it is already an array, so it is enumerated only once and
            // the same instances are searched later.
            var freight = freightrates as FreightRateDataModel[] ?? freightrates.ToArray();
            // The view works with FreightRateInformation, so the data models are converted for
            // display; the originals are kept for the lookup after the view closes.
            var popup = freight.ConvertListType<FreightRateDataModel, FreightRateInformation>();
            var events = new ViewResultEventSinks();
            events.ViewClosed += (obj, arg) =>
            {
                GetFreightRateResults(new FreightTicketInfo(relatedTicketId,freight,callBack), arg);
            };

            Controller.Action("Shipping", "SelectRate", new { rates = popup }, events);

        }

        /// <summary>
        /// sender is the FreightTicketInfo built in GetFreightRate, not the closed view.
        /// </summary>
        private void GetFreightRateResults(object sender, ViewResultEventArgs args)
        {
            var rateLookupViewModel = args.ViewResult.Model as SelectFreightRateViewModel;
            var info = sender as FreightTicketInfo;
            // Closing without a selection ends the flow here, and the callback is not invoked.
            if (rateLookupViewModel == null || rateLookupViewModel.SelectedRate == null || info == null) return;

            // The selection is matched back by Id to the original data model, because the view
            // returns its own converted copy.
            _selectedFreightRate = info.Rates.FirstOrDefault(rate => rate.Id == rateLookupViewModel.SelectedRate.Id);
            // fromAction stays at its default of false here, so when no callback is given,
            // FreightExist is not set by this path.
            FreightTicket(info.RelatedTicketId, info.CallBack);
        }

        /// <summary>
        /// Builds the freight ticket from _selectedFreightRate and the freight fields kept in the
        /// view model, such as the weights, purchase order, job, BOL and reference numbers, and the
        /// print-prices flag.
        /// </summary>
        private void FreightTicket(Guid relatedTicketId,Action<Guid> callBack = null, bool fromAction = false)
        {
            if (_selectedFreightRate == null) return;

            // FreightCharge is left null, and the rate is passed both as FreightRate and through
            // its CarrierId.
            new FreightTicketFromOriginatorTicket(new FreightTicketData
            {
                CarrierId = _selectedFreightRate.CarrierId,
                RelatedId = relatedTicketId,
                FreightRate = _selectedFreightRate,
                FreightCharge = null,
                GrossWeight = _freightGross,
                TareWeight = _freightTare,
                PurchaseOrderNumber = _puchaseOrderNumber,
                JobNumber = _jobNumber,
                BolNumber = _bolNumber,
                PrintPrices = _printPrices,
                CustomerReferenceNumber = _referenceNumber
            });

            // A caller-supplied continuation takes priority. FreightExist is set only when there
            // is no callback and the call came from an action.
            if (callBack != null)
            {
                callBack.Invoke(relatedTicketId);
            }
            else
            {
                if(fromAction)
                {
                    FreightExist = true;
                }
            }
        }

        /// <summary>
        /// Returns an empty list, without calling the service, when the ticket's carrier is
        /// Guid.Empty.
        /// </summary>
        private List<FreightRateDataModel> LoadFreightRates()
        {
            var freightRates = new List<FreightRateDataModel>();
            if (TicketInfo.CarrierId == Guid.Empty)
            {
                return freightRates;
            }
            // Rates are requested for the ticket's carrier, the current base yard and the ticket's
            // customer only.
            var request = new GetFreightRatesRequest
            {
                CarrierId = TicketInfo.CarrierId ?? Guid.Empty,
                BaseYardId = YardOptions.YardId,
                CustomerIdList = new List<Guid> { TicketInfo.CustomerId }
            };


            var response = GetFreightRates(request);

            // When the call fails, its failure text is shown as an error status and the empty list
            // is returned, so callers handle it the same way as having no rates.
            if (response.Success)
            {
                freightRates = response.Rates.ConvertListType<FreightRateInformation, FreightRateDataModel>();
            }
            else
            {
                StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Error);
            }
            return freightRates;
        }

        private static GetFreightRatesResponse GetFreightRates(GetFreightRatesRequest request)
        {
            // A null response, or one that is not a GetFreightRatesResponse, is replaced with
            // PopulateNullResponse's result, so LoadFreightRates can read Success without a null
            // check.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetFreightRates(request)) as GetFreightRatesResponse
                           ?? ServiceHelper.PopulateNullResponse<GetFreightRatesResponse>();

            return response;
        }

        /// <summary>
        /// Prepares and opens the truck scale view for the whole load. The current truck weights
        /// and percent mode are copied into TruckWeightData first, so the view starts from the
        /// ticket's values.
        /// </summary>
        private void ViewTruckWeight(ScaleStyle scaleStyle)
        {
            var events = new ViewResultEventSinks();
            events.ViewClosed += ViewTruckWeightClosed;

            var scaleParameters = LastScaleSelected;
            TruckWeightData.GrossWeight = TicketInfo.TruckGrossWeight;
            TruckWeightData.Tareweight = TicketInfo.TruckTareWeight;
            TruckWeightData.UsePercent = TicketInfo.IsTruckPercent;
            var truckWeightInfo = TruckWeightData;

            // Capture data for the load. Weight is the net as text, for example gross 30000 and
            // tare 12000 give "18000". With no pay-to company, the first and last names are joined
            // with no space between them.
            TicketData = new JpeggerCaptureDataModel
            {
                TicketNumber = TicketInfo.TicketNumber,
                CommodityName = "Truckload",
                CompanyName = string.IsNullOrEmpty(TicketInfo.PayToCompany) ? TicketInfo.FirstName + TicketInfo.LastName : TicketInfo.PayToCompany,
                Weight = (TruckWeightData.GrossWeight - TruckWeightData.Tareweight).ToString(),
                Table = "Images"
            };

            var scaleInfo = new ScaleParameters
            {
                ScaleStyle = scaleStyle,
                LastScaleSelected = scaleParameters,
                TicketData = TicketData,
                TruckWeightData = truckWeightInfo,
                ReferenceData = new WeightReferenceDataModel
                {
                    ReferenceType = WeightLogReferenceType.TicketHead,
                    ReferenceId = TicketInfo.Id
                }
            };
            Controller.Action("VirtualKeyboard", "TruckWeight", new { scaleParameters = scaleInfo }, events);
        }


        private void ViewTruckWeightClosed(object sender, ViewResultEventArgs args)
        {
            var model = args.ViewResult.Model as ScaleViewModel;
            // A cancelled view, or one closed with no scale selected, changes nothing on the
            // ticket.
            if (model == null || model.IsCancel)
            {
                return;
            }

            if (model.SelectedOption == null)
            {
                return;
            }

            decimal grossWeight;
            // Gross and tare are written only when their text parses. The parsed locals are used
            // again below for the percentage split.
            if (decimal.TryParse(model.GrossWeight, out grossWeight))
            {
                TicketInfo.TruckGrossWeight = grossWeight;
            }

            TicketInfo.TruckScaleGrossWeight = model.TruckScaleGross;
            TicketInfo.TruckScaleTareWeight = model.TruckScaleTare;

            decimal tareWeight;
            if (decimal.TryParse(model.TareWeight, out tareWeight))
            {
                TicketInfo.TruckTareWeight = tareWeight;
            }

            // Remembers the chosen scale so the next truck weighing starts from it.
            Mapper.Map(model.SelectedOption, LastScaleSelected);
            TicketInfo.TruckScaleUsed = model.SelectedOption.Name;
            TicketInfo.TruckScaleUsedId = model.SelectedOption.Id;
            TicketInfo.IsTruckPercent = model.IsPercent;

            // In percent mode the per-item weigh buttons are hidden, and each line item takes its
            // share of the truck's gross and tare.
            if (TicketInfo.IsTruckPercent)
            {
                BuyButtonsWeightVisibility = Visibility.Collapsed;
                foreach (var item in LineItems)
                {
                    ApplyPercentageToLineItem(grossWeight, tareWeight, item);
                }
            }
            else
            {
                BuyButtonsWeightVisibility = Visibility.Visible;
            }

            TruckLoadNetWeight = model.TruckLoadNetWeight;
            // A zero net weight from the scale view hides the net-weight display.
            if (TruckLoadNetWeight == 0)
            {
                TruckLoadNetWeightVisibility = Visibility.Collapsed;
            }
            else
            {
                TruckLoadNetWeightVisibility = Visibility.Visible;
            }
            // The truck changes affect whether exiting without changes is allowed, so the binding
            // is refreshed.
            NotifyChanged("ExitNoChangeEnabled");
        }


        /// <summary>
        /// TruckPercentage is a percent out of 100. For example, gross 40000, tare 15000 and 25
        /// percent give 10000 gross and 3750 tare. Both are rounded to four decimals with midpoints
        /// away from zero.
        /// </summary>
        public void ApplyPercentageToLineItem(decimal truckGross, decimal truckTare, LineItemDataViewModel lineItem)
        {
            var newGross = truckGross * (lineItem.TruckPercentage / 100);
            var newTare = truckTare * (lineItem.TruckPercentage / 100);

            lineItem.GrossWeight = Math.Round(newGross, 4, MidpointRounding.AwayFromZero);
            lineItem.TareWeight = Math.Round(newTare, 4, MidpointRounding.AwayFromZero);

            // The item's amounts are recalculated from the new weights before its price is
            // overridden again.
            TicketCurrencyHandler.RecalculateTicketItem(lineItem);
            OverridePrice(false, lineItem, false, false);
        }

        private void ViewPaidTicket()
        {
            var ticketInfo = GetTicketInformation();
            var ruleResult = RulesHelper.EvaluateRules(RuleEventType.OnReceiptExisting, ticketInfo);
            // Only a failed rule result stops the lookup. Warnings do not stop it.
            if (ruleResult.StatusLevel == RuleEvaluationStatus.Failed)
            {
                return;
            }
            // Lists paid tickets only. The selected ticket is handled in ViewPaidTicketClosed.
            var events = new ViewResultEventSinks();
            events.ViewClosed += ViewPaidTicketClosed;
            Controller.Action("Buy", "TicketList", new { ticketStatus = TicketHeaderStatus.Paid }, events);
        }

        private void ViewPaidTicketClosed(object sender, ViewResultEventArgs args)
        {
            Classes.KeyboardHelper.GetInstance().CloseKeyBoard();
            var model = args.ViewResult.Model as TicketListViewModel;
            // Cancelling, or closing with no ticket selected, leaves the screen as it is.
            if (model != null && !model.IsCancel)
            {
                var ticket = model.SelectedTicket;
                if (ticket != null)
                {
                    // The home menu and default layout are restored before the EditPaid view opens
                    // for the chosen ticket.
                    LoadHomeMenu(false);
                    ApplyDefaultLayout(false);
                    var events = new ViewResultEventSinks();
                    events.ViewClosed += EditPaidTicketClosed;
                    Controller.Action("Buy", "EditPaid", new { id = ticket.Id }, events);
                }
            }
        }

        /// <summary>
        /// Runs whenever an EditPaidViewModel comes back, with no cancel check. The ticket is
        /// unlocked and TicketInfo is reset to just the returned id and status.
        /// </summary>
        private void EditPaidTicketClosed(object sender, ViewResultEventArgs args)
        {
            KeyboardHelper.GetInstance().CloseKeyBoard();
            var model = args.ViewResult.Model as EditPaidViewModel;
            if (model != null)
            {
                UnlockTicket(model.TicketId, false); 
                var ticketInfo = new TicketDataViewModel
                {
                    Id = model.Id,
                    TicketStatus = model.TicketStatus
                };
                InitializeTicketInfo(ticketInfo);
                // A ticket marked for payment first needs the cash drawer for its currency. The
                // outcome arrives in HandleTicketLoadCashDrawerResponse.
                if (model.IsPayticket)
                {
                    DrawerHelper.LoadCashDrawer(HandleTicketLoadCashDrawerResponse, model.CurrencyId);
                }
            }
        }

        /// <summary>
        /// If the drawer opened, payment goes ahead for TicketInfo's id; if not, the screen goes
        /// back to the home menu and default layout.
        /// </summary>
        private void HandleTicketLoadCashDrawerResponse(bool success)
        {
            if (success)
            {
                ProcessPayTicket(TicketInfo.Id);
            }
            else
            {
                LoadHomeMenu(false);
                ApplyDefaultLayout(false);
            }
        }

        private void ViewTicketClosed(object sender, ViewResultEventArgs args)
        {
            Classes.KeyboardHelper.GetInstance().CloseKeyBoard();
            var model = args.ViewResult.Model as TicketListViewModel;
           
            if (model != null && !model.IsCancel)
            {

                // Only a non-cancelled list result with a selected ticket replaces the current
                // ticket.
                var ticket = model.SelectedTicket;
                if (ticket != null)
                {
                    // The view model is cleared and the default and quick-ticket buttons hidden
                    // before the selected ticket loads. The reload and held-reprint flags are set
                    // before LoadTicket runs.
                    ResetViewModel();
                    _isReloadTicket = true;
                    _askForHeldReprint = true;
                    DefaultButtonsVisibility = Visibility.Collapsed;
                    AreDefaultButtonsVisible = false;
                    QuickTicketVisibility = Visibility.Collapsed;
                    InitializeTicketInfo();
                    LoadTicket(ticket.Id);
                    var ticketInfo = GetTicketInformation();
                    // Rules are evaluated after the ticket loads. Here the result is not checked,
                    // unlike in ViewPaidTicket.
                    RulesHelper.EvaluateRules(RuleEventType.OnReceiptExisting, ticketInfo);
                }
            }
        }
        
        /// <summary>
        /// Loads the ticket ticketId straight away with the same reset steps as ViewTicketClosed,
        /// but without the reload and reprint flags. session is passed through to LoadTicket.
        /// </summary>
        private void ViewTicket(Guid ticketId,CurrentSessionInformation session=null )
        {
            KeyboardHelper.GetInstance().CloseKeyBoard();
            ResetViewModel();
            DefaultButtonsVisibility = Visibility.Collapsed;
            AreDefaultButtonsVisible = false;
            QuickTicketVisibility = Visibility.Collapsed;
            InitializeTicketInfo();
            LoadTicket(ticketId,session:session);
            var ticketInfo = GetTicketInformation();
            RulesHelper.EvaluateRules(RuleEventType.OnReceiptExisting, ticketInfo);
        }

        private void ViewEditDetails()
        {
            var events = new ViewResultEventSinks();
            events.ViewClosed += ViewEditDetailsClosed;

            // The LineItems collection itself is handed to the details view, and the truck weight
            // and net balance are passed for percent mode. SelectedItemId is Guid.Empty when no
            // line is selected.
            var itemInfo = new EditDetailsDataViewModel
            {
                CustomerId = TicketInfo.CustomerId,
                Company = TicketInfo.Company,
                TicketNumber = TicketInfo.TicketNumber,
                LineItems = LineItems,
                IsPercent = TicketInfo.IsTruckPercent,
                BalanceToApply = TruckLoadNetWeight,
                TruckWeight = new WeightInformation {Gross = TicketInfo.TruckGrossWeight, Tare=TicketInfo.TruckTareWeight},
                TicketRewardTotal = TicketInfo.TicketRewardTotal,
                RewardLevel = TicketInfo.AwardLevel,
                TicketId = TicketInfo.Id,
                SelectedItemId = SelectedLineItem != null ? SelectedLineItem.Id : Guid.Empty
            };

            Controller.Action("Buy", "EditDetails", new { editDetails = itemInfo }, events);
        }

        private void ViewEditDetailsClosed(object sender, ViewResultEventArgs args)
        {
            Classes.KeyboardHelper.GetInstance().CloseKeyBoard();
            var model = args.ViewResult.Model as EditDetailsViewModel;
            if (model != null && !model.IsCancel)
            {
                // Returned items are matched to the ticket's items by Id, and returned items with
                // no match are ignored.
                foreach (var lineItem in model.LineItems)
                {
                    var itemToUpdate = LineItems.FirstOrDefault(i => i.Id == lineItem.Id);

                    if (itemToUpdate != null)
                    {
                        // The commodity ids are compared before the Mapper copy below. Moving the
                        // copy first would hide the change, so inventory would not be updated and
                        // the item would not be flagged for repricing.
                        if (lineItem.Commodity.Id != itemToUpdate.Commodity.Id)
                        {
                            UpdateInventory(new List<Guid> { lineItem.Id }, true);
                            itemToUpdate.IsRepriceRequired = true;
                        }
                        Mapper.Map(lineItem.Commodity, itemToUpdate.Commodity);
                        itemToUpdate.GrossWeight = lineItem.GrossWeight;
                        itemToUpdate.TareWeight = lineItem.TareWeight;
                        itemToUpdate.TruckPercentage = lineItem.TruckPercentage;
                        itemToUpdate.PrintDescription = lineItem.PrintDescription;
                        itemToUpdate.PackId = lineItem.PackId;
                        itemToUpdate.PackNumber = lineItem.PackNumber;
                        itemToUpdate.SerialNumber = lineItem.SerialNumber;
                        itemToUpdate.Notes = lineItem.Notes;
                        itemToUpdate.TruckPercentage = lineItem.TruckPercentage;
                        // Each updated item's amounts are recalculated and its price overridden
                        // after all of its fields are copied.
                        TicketCurrencyHandler.RecalculateTicketItem(itemToUpdate);
                        OverridePrice(false, itemToUpdate, false, false);
                    }
                }

                // Reselects by Id so SelectedLineItem refers to the instance in LineItems. With
                // nothing selected before, the last item is chosen, or null if the list is empty.
                if (SelectedLineItem != null)
                {
                    SelectedLineItem = LineItems.FirstOrDefault(i => i.Id == SelectedLineItem.Id);
                }
                else
                {
                    SelectedLineItem = LineItems.LastOrDefault();
                }

                NotifyChanged("ExitNoChangeEnabled");
            }
        }

        /// <summary>
        /// Rebuilds TotalGrossWeight and TotalExtendedAmount from zero, counting only Closed line
        /// items, so calling it again gives the same totals.
        /// </summary>
        private void ReCalculateTicket()
        {
            TotalGrossWeight = 0;
            TotalExtendedAmount = 0;
            foreach (var item in LineItems.Where(item => item.TicketItemStatus == (int)TicketItemStatus.Closed))
            {
                // Each tax is rounded to cents before summing. For example, 0.504 and 0.333 give
                // 0.50 + 0.33 = 0.83, rather than rounding the raw sum of 0.837 to 0.84.
                var taxTotal = item.TicketItemTaxList.Sum(
                    tax => Math.Round(tax.TaxAmountInAssignedCurrency, 2, MidpointRounding.AwayFromZero)
                    );

                TotalGrossWeight += item.GrossWeight;
              
                // The extended amount and the tax total are each rounded to two decimals, away
                // from zero, before they are added. For example, 10.005 plus 0.83 adds 10.84.
                TotalExtendedAmount = TotalExtendedAmount + Math.Round(item.ExtendedAmountInAssignedCurrency, 2, MidpointRounding.AwayFromZero) + Math.Round(taxTotal, 2, MidpointRounding.AwayFromZero);

                item.RefreshDisplay();
            }

            // Loyalty rewards are recalculated only when the yard option enables them.
            if (YardOptions.ComputeLoyaltyRewards)
            {
                RewardCalculator();

            }

            NotifyChanged("TicketCount");
        }

    }


}
