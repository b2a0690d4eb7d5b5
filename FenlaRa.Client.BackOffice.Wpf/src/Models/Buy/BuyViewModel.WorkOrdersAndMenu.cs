/*
 * Part of the buy screen's view model: it flags quote commodities whose remaining weight has gone
 * negative, turns a work order picked in a lookup view into a ticket, and builds the touch-button
 * menu. A dispatch order flows from CreateWorkOrderType through GetAvailableWorkOrdersClosed,
 * which builds a ticket head from each commodity that GetCommodityQuick can fetch, to
 * CreateDispatchOrderTicket, which saves it and then either offers a hauling sheet or opens the
 * ticket. LoadTouchActionButtons fetches the menu in the background, rebuilds TouchActions and
 * sets _onMenu, which blocks CreateWorkOrderType. TouchActionButtonClicked either reloads the menu
 * under a new MenuId or loads a commodity.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Customer;
using FenlaRa.Client.BackOffice.Wpf.Models.Dispatch;
using FenlaRa.Client.BackOffice.Wpf.Models.Quote;
using FenlaRa.Client.BackOffice.Wpf.Models.Shipping;
using FenlaRa.Client.BackOffice.Wpf.Repositories;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information.Session;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
    public partial class BuyViewModel : TouchActionViewModel, IViewModelExtended, IHaveKeyboardControl
    {
        #region Private Methods

        /// <summary>
        /// Returns null, not an empty list, when Quotes is null or nothing is over, so callers test
        /// for null.
        /// </summary>
        private List<string> CheckQuoteWeightsBeforeClose()
        {
            List<string> result = null;
            if (Quotes == null)
            {
                return result;
            }

            // Quote commodities with a unit are matched to line items with a scale unit on quote
            // commodity Id, and both units are parsed by name into ConversionWeight, so a unit
            // string that is no member name makes Enum.Parse throw. The remaining weight is
            // converted into the line item's unit and void items are dropped. Since weightUsed is
            // on both sides, isValid fails only when the converted remaining weight is negative:
            // remaining -50, used 200 gives 200 <= 150, false, so flagged. A quote commodity
            // matched by several line items is listed once per match.
            var commoditiesThatAreOver = Quotes.SelectMany(cm => cm.Commodities).ToList()
                .Where(itm => !string.IsNullOrEmpty(itm.UnitOfMeasure))
                .Join(LineItems.Where(itm => !string.IsNullOrEmpty(itm.ScaleUnit)), qts => qts.Id, comms => comms.QuoteCommodityId, (qts, comms) => new {qts, comms})
            .Select(a => new
            {
                a.qts,
                a.comms,
                convertQtUom = (ConversionWeight)Enum.Parse(typeof(ConversionWeight), a.qts.UnitOfMeasure),
                convertLtUom = (ConversionWeight)Enum.Parse(typeof(ConversionWeight), a.comms.ScaleUnit)
            })
            .Select(a => new
            {
                a.qts,
                a.comms,
                a.convertLtUom,
                a.convertQtUom,
                weightUsed = GetQuoteCommodityWeightUsed(a.qts.Id, a.qts.UnitOfMeasure.IsQuantity())
            }).Select(a => new
            {
                a.qts,
                a.comms,
                a.convertLtUom,
                a.convertQtUom,
                a.weightUsed,
                convertQtWt = UnitConverter.ConvertToUnit(a.qts.WeightRemaining, a.convertQtUom, a.convertLtUom)
            }).Where(a => a.comms.TicketItemStatus != (int)TicketItemStatus.Void).Select( a => new {a.qts, a.comms, a.convertLtUom, a.convertQtUom, a.weightUsed, a.convertQtWt, isValid = (a.weightUsed <= (a.convertQtWt + a.weightUsed)), a.comms.PrintDescription}).ToList().Where(q => !q.isValid);

            foreach (var commodity in commoditiesThatAreOver)
            {
                if (result == null)
                {
                    result = new List<string>();
                }

                result.Add(commodity.PrintDescription);

            }

            return result;
        }

        /// <summary>
        /// On failure the service's message goes to the status bar and null is returned; callers
        /// skip that commodity.
        /// </summary>
        private CommodityListInformation GetCommodityQuick(Guid commId)
        {
            GetCommodityQuickInformationResponse response = GetCommodityQuickInformation(new GetCommodityQuickInformationRequest() {CommodityId = commId});
            if (response.Success)
            {
                return response.Commodity;
            }

            StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Error, DispatcherPriority.ApplicationIdle);
            return null;
        }

        /// <summary>
        /// A missing or wrongly typed reply is swapped for a response built by
        /// PopulateNullResponse, so callers read Success without a null check.
        /// </summary>
        private static GetCommodityQuickInformationResponse GetCommodityQuickInformation(GetCommodityQuickInformationRequest request)
        {
            var helper = new ServiceHelper();
            var response = helper.Call<IBackOfficeService>(service => service.GetCommodityQuickInformation(request)) as GetCommodityQuickInformationResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetCommodityQuickInformationResponse>();
            }
            return response;
        }

        private void CreateWorkOrderType()
        {
            // No lookup is opened while the scale is in use, while the menu is showing, or when
            // new tickets are not allowed.
            if (IsScaleBeingUsed || _onMenu || !_canCreateNewTicket)
            {
                return;
            }

            // The close handler is attached before the action runs, so the picked work order
            // reaches GetAvailableWorkOrdersClosed.
            var resultsSink = new ViewResultEventSinks();
            resultsSink.ViewClosed += GetAvailableWorkOrdersClosed;
            CODE.Framework.Wpf.Mvvm.Controller.Action("Dispatch", "WorkOrderBuyLookup", null, resultsSink);
        }

        private void GetAvailableWorkOrdersClosed(object sender, ViewResultEventArgs args)
        {
            var workorder = args.ViewResult.Model as LookupWorkOrderForBuyViewModel;
            // Cancelling, closing with another model, or picking nothing leaves the screen
            // unchanged.
            if (workorder == null || workorder.IsCancel || workorder.SelectedWorkOrder == null)
            {
                return;
            }

            WorkOrderListDataViewModel wo = workorder.SelectedWorkOrder;
            
            // Dispatch orders become a buy ticket here; hauling orders go to the shipping view;
            // any other type does nothing.
            if (workorder.SelectedWorkOrder.WorkOrderType == (int)WorkOrderType.DispatchOrder)
            {
                var tktItms = new ObservableCollection<TicketItemModel>();
                if (wo.CommodityIds.Any())
                {
                    foreach (var commId in wo.CommodityIds)
                    {
                        // Copy of the loop id, used as the commodity Id on the new line item.
                        var temp = commId;
                        var comm = GetCommodityQuick(commId);
                        if (comm == null)
                        {
                            // A commodity whose lookup fails is left out, so the ticket may have
                            // fewer items than the work order, or none.
                            continue;
                        }

                        // A commodity with no unit gets the yard's default scale weight name and
                        // DefaultUomId; otherwise its own unit and id are kept.
                        var tktItm = new TicketItemModel
                            {
                                Id = Guid.NewGuid(),
                                UnitOfMeasure = string.IsNullOrEmpty(comm.UnitOfMeasure) ? YardOptions.DefaultScaleWeight.ToString() : comm.UnitOfMeasure,
                                Commodity = new CommodityListDataViewModel()
                                    {
                                        Id = temp,
                                        PrintDescription = comm.PrintDescription,
                                        Code = comm.Code,
                                        ScalePrice = comm.ScalePrice,
                                        UnitOfMeasure = string.IsNullOrEmpty(comm.UnitOfMeasure) ? YardOptions.DefaultScaleWeight.ToString() : comm.UnitOfMeasure,
                                        UnitOfMeasureId = string.IsNullOrEmpty(comm.UnitOfMeasure) ? YardOptions.DefaultUomId : comm.UnitOfMeasureId,
                                    },
                            };
                        
                        
                        tktItms.Add(tktItm);
                    }
                }

                // The work order's customer is both customer and pay-to, and RelatedWorkOrderId
                // ties the ticket back to the work order.
                var th = new TicketHeadModel
                    {
                        Id = Guid.NewGuid(),
                        DateCreated = DateTime.Now,
                        CustomerId = wo.CustomerId,
                        PayToId = wo.CustomerId,
                        YardId = YardOptions.YardId,
                        TicketNumber = GetNextTicketNumber(),
                        TicketStatus = (int)TicketHeaderStatus.Open,
                        TicketItemModels = tktItms,
                        RelatedWorkOrderId = wo.Id
                };

                CreateDispatchOrderTicket(th, wo);
            }
            else if (workorder.SelectedWorkOrder.WorkOrderType == (int)WorkOrderType.HaulingOrder)
            {
                CODE.Framework.Wpf.Mvvm.Controller.Action("Shipping", "AddShipmentFromDispatchWorkOrder", new { customerId = workorder.SelectedWorkOrder.CustomerId, dispatchWorkOrderId = workorder.SelectedWorkOrder.Id });
            }
        }

        private void CreateWorkOrderHaulingTicket(WorkOrderListDataViewModel wo, Guid relatedWoTktId)
        {
            // Work orders without a hauling freight rate get no freight ticket.
            if (!wo.HaulingFreightRateId.HasValue)
            {
                return;
            }
            // The freight charge comes from the work order's hauling fee, and the rate and carrier
            // from the stored freight rate; RelatedId links it to the buy ticket.
            FreightRateDataModel fr = Helper.GetFreightRate(wo.HaulingFreightRateId.Value);
            new FreightTicketFromOriginatorTicket(new FreightTicketData() {CarrierId = fr.CarrierId, RelatedId = relatedWoTktId, FreightRate = fr, FreightCharge = wo.HaulingFee});
            // Marks that this ticket now has freight.
            FreightExist = true;
        }

        private void CreateDispatchOrderTicket(TicketHeadModel ticketHead, WorkOrderListDataViewModel wo)
        {
            // An edit session on the new ticket id is opened before saving; SaveTicket and
            // ViewTicket both get this session.
            CurrentSessionInformation currentSession = SessionHelper.ProcessSession(new CurrentSession() { ModelId = Guid.NewGuid() }, ticketHead.Id, this, (int)SessionType.Edit);

            // Currency is set from the yard before the save.
            ticketHead.CurrencyId = YardOptions.CurrencyId;

            var priHelper = new PriceOverrideHelper(ticketHead);
            var response = priHelper.SaveTicket(currentSession);

            if (response.Success)
            {
                // With a hauling rate the user is asked about a hauling sheet instead of being
                // taken to the ticket; only Yes creates the freight ticket, while No and Cancel
                // leave it saved but unopened.
                if (wo.HaulingFreightRateId.HasValue)
                {
                    StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.TicketSavedSuccessfully), ApplicationStatus.Success, DispatcherPriority.ApplicationIdle);
                    MessageBoxHelper.ShowQuestion(Helper.GetTextOptionsText(TextBindingName.CreateHaulingSheetTitle), Helper.GetTextOptionsText(TextBindingName.CreateHaulingSheetMessage), MessageBoxButtons.YesNoCancel, r =>
                        {
                            if (r.ModelMessageBox.Result == MessageBoxResults.Yes)
                            {
                                CreateWorkOrderHaulingTicket(wo, ticketHead.Id);
                            }
                        });
                }
                else
                {
                    ViewTicket(ticketHead.Id, currentSession);
                }
            }
            else
            {
                StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Error, DispatcherPriority.ApplicationIdle);
            }
        }

        private void UpdateWorkOrder(WorkOrderListDataViewModel wo, Guid ticketHeadId, CurrentSessionInformation newSession)
        {
            // Sends the work order's current status unchanged; the ticket is opened only if that
            // update succeeds.
            var response = DispatchHelper.UpdateWorkOrderStatus(wo.Id, (WorkOrderStatus)wo.WorkOrderStatus);

            if (response.Success)
            {
                ViewTicket(ticketHeadId, newSession);
            }
            else
            {
                MessageBoxHelper.ShowError(response.FailureInformation);
            }
        }

        private void LockScreen()
        {
            // Records the buy view as the state to lock on.
            FenlaRa.Client.BackOffice.Wpf.Classes.LockScreenDetails.Lock(new UserStateDataViewModel()
            {
                ViewName = "Buy",
                ViewModelName = "Buy"
            });
        }

        private void FilterMenu()
        {
            // Filtering is a full reload of the current menu.
            LoadTouchActionButtons();
        }

        #endregion

        #region Load Methods

        public void LoadTouchActionButtons()
        {
            // The menu is read through the cache repository by MenuId and yard; the callback runs
            // with the model marked Working.
            AsyncWorker.Execute(() => CacheMenuRepository.Instance.Get(new GetButtonMenuByYardRequest() {MenuId = MenuId, YardId = YardOptions.YardId}), (MenuInformation menu) =>
            {
                if (menu != null)
                {
                    // Buttons are cleared only once a menu has arrived, so a null menu keeps
                    // whatever was shown.
                    TouchActions.Clear();
                    Mapper.Map(menu, this, _noIdMap);
                    foreach (var btn in menu.Buttons)
                    {
                        // Reward buttons are left out when the yard does not compute loyalty
                        // rewards.
                        if (btn.IsReward && !YardOptions.ComputeLoyaltyRewards)
                        {
                            continue;
                        }
                        var tmp = new TouchViewAction(btn.Caption, (TouchViewAction action) => TouchActionButtonClicked(action));
                        Mapper.Map(btn, tmp);
                        TouchActions.Add(tmp);
                    }

                    // A selected purchase order wins over a price-list restriction; only one of
                    // the two updates runs.
                    if (selectedPurchaseOrder != null)
                    {
                        UpdateMenuButtons(BuyMenuUpdateType.PurchaseOrder);
                    }
                    else if (TicketInfo.RestrictItemsToPriceList)
                    {
                        UpdateMenuButtons(BuyMenuUpdateType.PriceList);
                    }

                    AddButtonsToEmptySpaces();

                    NotifyChanged("IsCurrencyVisible");

                    // Setting _onMenu and then invalidating actions makes commands that check it,
                    // such as work order creation, re-evaluate.
                    _onMenu = true;
                    InvalidateAllActions();
                }
                else
                {
                    StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.SlowMenuRetrieval), ApplicationStatus.Error, DispatcherPriority.ApplicationIdle);
                }
            }, this, ModelStatus.Working);
        }

        public void TouchActionButtonClicked(TouchViewAction action)
        {
            this.SelectedTouchActionButton = action;
            switch (SelectedTouchActionButton.BehaviorType)
            {
                case TouchViewActionBehavior.LoadMenu:
                    // With no target menu id, the current MenuId is reloaded.
                    if (SelectedTouchActionButton.GoToMenuId != null)
                    {
                        MenuId = SelectedTouchActionButton.GoToMenuId.Value;
                    }
                    HomeButtonVisibility = Visibility.Visible;
                    // Clearing here empties the buttons while the background fetch runs.
                    TouchActions.Clear();
                    LoadTouchActionButtons();
                    break;
                case TouchViewActionBehavior.LoadCommodity:
                    // Other behavior types only change SelectedTouchActionButton.
                    if (SelectedTouchActionButton.CommodityId != null)
                    {
                        LoadCommodityIntoLineItem(SelectedTouchActionButton.CommodityId.Value);
                    }
                    SetCommodityRelatedButtonVisibility();
                    break;
            }
        }

        private void SetCommodityRelatedButtonVisibility()
        {
            // Weight buttons are shown only for non truck-percent tickets, but are not hidden
            // otherwise.
            if (!TicketInfo.IsTruckPercent)
            {
                BuyButtonsWeightVisibility = Visibility.Visible;
            }
            PriceButtonVisibility = Visibility.Visible;
            EditDetailsButtonVisibility = Visibility.Visible;
            HomeButtonVisibility = Visibility.Visible;
            RemoveCommodityButtonVisibility = Visibility.Visible;
            UnvoidCommodityButtonVisibility = Visibility.Collapsed;
        }

        private void LoadMenuData()
        {
            // Home and current menu both start at the profile's buy menu, so the home button
            // returns here.
            if (ComputerSettings.BuyMenuId != null)
            {
                HomeMenuId = ComputerSettings.BuyMenuId.Value;
                MenuId = ComputerSettings.BuyMenuId.Value;
            }
            else
            {
                // Without a buy menu the view closes and this computer's settings editor opens so
                // one can be chosen.
                StatusMessageHelper.Show("Please set a Buy Menu for this Profile.", ApplicationStatus.Error, DispatcherPriority.ApplicationIdle);
                CODE.Framework.Wpf.Mvvm.Controller.CloseViewForModel(this);
                CODE.Framework.Wpf.Mvvm.Controller.Action("LocalComputerSettings", "Edit", new { id = ComputerSettings.Id });
            }
        }

        #endregion
    }
}
