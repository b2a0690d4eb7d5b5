/*
 * Handles the ticket lifecycle on the buy screen: it builds approval data, fetches customer
 * messages, sets up the default, quick-ticket and customer-ticket layouts, voids tickets, opens
 * the held or closed ticket lists, and runs the ticket info dialog. Several paths go through
 * InitializeTicketInfo, which replaces TicketInfo and both validation queues and re-wires their
 * events. Service calls run through AsyncWorker on a background call, and their callbacks update
 * view state. Enqueuing onto either validation queue starts a short delayed dequeue on the UI
 * thread, and that dequeue runs the government report validation visitor.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Services.Client;
using CODE.Framework.Wpf.Layout;
using CODE.Framework.Wpf.Mvvm;
using DocumentFormat.OpenXml.ExtendedProperties;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Classes.Mapping;
using FenlaRa.Client.BackOffice.Wpf.Classes.Printing;
using FenlaRa.Client.BackOffice.Wpf.Models.Admin;
using FenlaRa.Client.BackOffice.Wpf.Models.Customer;
using FenlaRa.Client.BackOffice.Wpf.Models.GovernmentReporting;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.BackOffice.Wpf.Models.TicketApproval;
using FenlaRa.Client.BackOffice.Wpf.Repositories;
using FenlaRa.Client.BackOffice.Wpf.Repositories.Interfaces;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.Security;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.GovernmentReport;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
    public partial class BuyViewModel : TouchActionViewModel, IViewModelExtended, IHaveKeyboardControl
    {
        /// <summary>
        /// Returns null for an empty list rather than an empty model. Otherwise every list's Info
        /// is added, and each user with permission for the ticket's yard is paired with one of that
        /// list's related tickets. Users without that permission are left out of AllUsers entirely.
        /// </summary>
        private ApprovalListTicketDataModel GetApprovals(List<ApprovalListInformation> approvals)
        {
            if (!approvals.Any()) return null;

            var ret = new ApprovalListTicketDataModel { TicketHeadId = TicketInfo.Id };

            foreach (var list in approvals)
            {
                ret.ApprovalLists.Add(list.Info);

                foreach (var user in list.Users)
                {
                    // check if the user has yard permission for the current yard
                    var yardPermissions = Classes.Helper.GetYardsPermission(user.UserId);
                    // A null permission list counts as no permission, so the user is skipped.
                    if (yardPermissions == null || !yardPermissions.Select(y => y.Id).Contains(TicketInfo.YardId))
                        continue;

                    // find the first approval ticket by status
                    var approval = list.RelatedTickets.OrderBy(T => T.Status).FirstOrDefault(t => t.ApproverId == user.UserId);
                    ret.AllUsers.Add(new ApprovalListUserAndTicketInformation { User = user, TicketApproval = approval });
                }
            }

            return ret;
        }

        #region GetMessages
        /// <summary>
        /// Blocking service call meant for AsyncWorker's background side. If the result is null or
        /// not this response type, the cast yields null and PopulateNullResponse supplies a
        /// response, so callers can read Success without a null check.
        /// </summary>
        private static GetMessagesByCustomerResponse GetMessagesByCustomer(GetMessagesByCustomerRequest request)
        {
            var serviceHelper = new ServiceHelper();
            var response = serviceHelper.Call<IBackOfficeService>(service => service.GetMessagesByCustomer(request)) as GetMessagesByCustomerResponse;
            return response ?? ServiceHelper.PopulateNullResponse<GetMessagesByCustomerResponse>();
        }

        /// <summary>
        /// Asks for the current ticket customer's messages as of the ticket's creation date, with
        /// OnScale set. Each returned message is mapped and shown through its own controller
        /// action, so three messages open three message views, one after another. An empty result
        /// shows nothing, and a failure shows the failure information.
        /// </summary>
        private void GetMessage()
        {
            AsyncWorker.Execute(() => GetMessagesByCustomer(new GetMessagesByCustomerRequest
            {
                CustomerId = TicketInfo.CustomerId,
                TicketDate = TicketInfo.DateCreated,
                OnScale = true
            }),
            response =>
            {
                if (response.Success)
                {
                    if (response.Messages.Any())
                    {
                        foreach (var message in response.Messages)
                        {
                            var customerMessage = new CustomerMessageDataModel();
                            Mapper.Map(message, customerMessage);
                            DisplayCustomerMessage(customerMessage);
                        }
                    }
                }
                else
                {
                    StatusMessageHelper.Show(response.FailureInformation);
                }
            });
        }

        private void DisplayCustomerMessage(CustomerMessageDataModel message)
        {
            // Hands the message to the Customer controller's CustomerMessage action as the msg
            // parameter.
            Controller.Action("Customer", "CustomerMessage", new { msg = message });
        }
        #endregion

        #region Initialize View
        /// <summary>
        /// When the model is shown modally, any call other than the first load closes the view
        /// instead of resetting it. Otherwise the default buttons are shown and every
        /// ticket-specific button group is collapsed. The quick ticket area is only ever made
        /// visible here, never hidden.
        /// </summary>
        private void ApplyDefaultLayout(bool firstLoad = false)
        {
            if (_isModal && !firstLoad)
            {
                Controller.CloseViewForModel(this);
                return;
            }

            if (ComputerSettings.EnableQuickTicket)
                QuickTicketVisibility = Visibility.Visible;

            AreDefaultButtonsVisible = true;
            DefaultButtonsVisibility = Visibility.Visible;
            BuyButtonsVisibility = Visibility.Collapsed;
            BuyButtons2Visibility = Visibility.Collapsed;
            CloseWeightOnlyButtonVisibility = Visibility.Collapsed;
            HoldButtonsVisibility = Visibility.Collapsed;
            BuyButtonsWeightVisibility = Visibility.Collapsed;
            PriceButtonVisibility = Visibility.Collapsed;
            EditDetailsButtonVisibility = Visibility.Collapsed;
            RemoveCommodityButtonVisibility = Visibility.Collapsed;
            UnvoidCommodityButtonVisibility = Visibility.Collapsed;
            HomeButtonVisibility = Visibility.Collapsed;
            TruckLoadNetWeightVisibility = Visibility.Collapsed;
          
            // Reset property changes
            ResetViewModel();
        }

        /// <summary>
        /// The flag is cleared first, so a previous customer's value does not linger while the
        /// request is pending or when the ticket has no customer.
        /// </summary>
        private void LoadIsGovernmentReportValidationUsed()
        {
            IsGovernmentReportValidationUsed = false;
            if (TicketInfo == null || TicketInfo.CustomerId == Guid.Empty)
            {
                return;
            }

            AsyncWorker.Execute(() => GetIsGovernmentReportValidationUsed(new GetIsGovernmentReportValidationUsedRequest()),
            response =>
            {
                if (!response.Success)
                {
                    StatusMessageHelper.Show(response.FailureInformation);
                }

                // Assigned even when Success is false, after the failure has been shown.
                IsGovernmentReportValidationUsed = response.IsGovernmentReportValidationUsed;
            });
        }

        private static GetIsGovernmentReportValidationUsedResponse GetIsGovernmentReportValidationUsed(GetIsGovernmentReportValidationUsedRequest request)
        {
            var serviceHelper = new ServiceHelper();
            var response = serviceHelper.Call<IBackOfficeService>(service => service.GetIsGovernmentReportValidationUsed(request)) as GetIsGovernmentReportValidationUsedResponse;
            return response ?? ServiceHelper.PopulateNullResponse<GetIsGovernmentReportValidationUsedResponse>();
        }

        /// <summary>
        /// Used when no ticket exists yet. It hides the default buttons, creates an empty ticket,
        /// loads the default customer and links the currency handler to the new ticket id.
        /// </summary>
        private void ApplyQuickTicketBuyLayout()
        {
            if (ComputerSettings.BuyMenuId == null)
            {
                StatusMessageHelper.Show("Please set a Buy Menu Id for this Profile.", ApplicationStatus.Error);
                Controller.CloseViewForModel(this);
                Controller.Action("LocalComputerSettings", "Edit", new { id = ComputerSettings.Id });
            }

            if (ComputerSettings.CreateWeightOnlyTickets)
            {
                CloseWeightOnlyButtonVisibility = Visibility.Visible;
            }

            DefaultButtonsVisibility = Visibility.Collapsed;
            AreDefaultButtonsVisible = false;
            QuickTicketVisibility = Visibility.Collapsed;

            // Must come before TicketHeadId is set below, because it replaces TicketInfo and with
            // it the Id that is read there.
            InitializeTicketInfo();

            GetDefaultCustomer();

            SetTicketCurrencyHandlerAlert();
            TicketCurrencyHandler.TicketHeadId = TicketInfo.Id;
        }

        /// <summary>
        /// Starts a new session with a fresh ModelId and replaces both validation queues and
        /// TicketInfo. Handlers are detached from the old instances first, so an old object can no
        /// longer call back into this model and no handler is attached twice.
        /// </summary>
        private void InitializeTicketInfo(TicketDataViewModel tkt = null)
        {
            CurrentSession = new CurrentSession { ModelId = Guid.NewGuid() };

            if (TicketValidationQueue != null)
            {
                TicketValidationQueue.OnEnqueue -= TicketValidationQueueOnEnqueue;
                TicketValidationQueue.OnDequeue -= TicketValidationQueueOnDequeue;
            }

            TicketValidationQueue = new AlertingConcurrentQueue<TicketDataViewModel>();

            TicketValidationQueue.OnEnqueue += TicketValidationQueueOnEnqueue;
            TicketValidationQueue.OnDequeue += TicketValidationQueueOnDequeue;

            if (LineItemValidationQueue != null)
            {
                LineItemValidationQueue.OnEnqueue -= LineItemValidationQueueOnEnqueue;
                LineItemValidationQueue.OnDequeue -= LineItemValidationQueueOnDequeue;
            }

            LineItemValidationQueue = new AlertingConcurrentQueue<LineItemDataViewModel>();

            LineItemValidationQueue.OnEnqueue += LineItemValidationQueueOnEnqueue;
            LineItemValidationQueue.OnDequeue += LineItemValidationQueueOnDequeue;

            if (TicketInfo != null)
            {
                TicketInfo.PropertyChanged -= TicketInfoPropertyChanged;
                TicketInfo.Alert -= OnTicketHeadAlert;
            }

            TicketInfo = new TicketDataViewModel();

            // Attached before the optional mapping, so any PropertyChanged raised while copying
            // from tkt is handled. Alert is hooked only after the mapping.
            TicketInfo.PropertyChanged += TicketInfoPropertyChanged;
            if (tkt != null)
                Mapper.Map(tkt, TicketInfo);

            TicketInfo.Alert += OnTicketHeadAlert;

            // Freight deduction state belongs to the ticket, so it is reset along with it.
            FreightDeductionCommodity = new CommodityListDataViewModel();
            FreightRatePriceOverridden = false;
        }

        /// <summary>
        /// Each enqueue schedules one dequeue: a background task waits 100 ms and then dequeues on
        /// the UI thread, where the dequeue handler runs validation.
        /// </summary>
        private void LineItemValidationQueueOnEnqueue(object sender, EventArgs e)
        {
            Task.Factory.StartNew(() =>
            {
                Thread.Sleep(100);
                InvokeOnUI(() => LineItemValidationQueue.Dequeue());
            });
        }

        private void LineItemValidationQueueOnDequeue(object sender, ItemDequeuedArgs<LineItemDataViewModel> e)
        {
            // A new visitor and repository are built for each item, and a null item is ignored.
            var visitor = new GovernmentReportValidationVisitor(new GovernmentReportValidationRepository());
            if (e.Item != null) e.Item.Accept(visitor);
        }

        private void TicketValidationQueueOnDequeue(object sender, ItemDequeuedArgs<TicketDataViewModel> e)
        {
            var visitor = new GovernmentReportValidationVisitor(new GovernmentReportValidationRepository());

            // Validates whatever TicketInfo holds at dequeue time, not e.Item. If
            // InitializeTicketInfo replaces the ticket during the 100 ms delay, the new ticket is
            // the one validated.
            TicketInfo.Accept(visitor);
        }

        private void TicketValidationQueueOnEnqueue(object sender, EventArgs eventArgs)
        {
            Task.Factory.StartNew(() =>
            {
                Thread.Sleep(100);
                InvokeOnUI(() => TicketValidationQueue.Dequeue());
            });
        }
        
        private void ApplyCustomerTicketLayout()
        {
            CreateNewTicket();
        }

        private void CreateNewTicket()
        {
            if (ComputerSettings.CreateWeightOnlyTickets)
            {
                CloseWeightOnlyButtonVisibility = Visibility.Visible;
            }

            Date = DateTime.Now;
            DefaultButtonsVisibility = Visibility.Collapsed;
            AreDefaultButtonsVisible = false;
            QuickTicketVisibility = Visibility.Collapsed;

            // When UseSelectedCustomer is set, the existing TicketInfo and its customer are kept.
            // Otherwise a fresh open ticket with a new Id and the current time replaces it.
            if (!UseSelectedCustomer)
            {
                var tkt = new TicketDataViewModel
                {
                    Id = Guid.NewGuid(),
                    DateCreated = DateTime.Now,
                    TicketStatus = TicketHeaderStatus.Open
                };
                InitializeTicketInfo(tkt);
            }

            // Cleared so the selected customer is reused for one new ticket only.
            UseSelectedCustomer = false;

            GetNextNumber();

            SetTicketCurrencyHandlerAlert();
            TicketCurrencyHandler.TicketHeadId = TicketInfo.Id;
        }
        #endregion

        #region Void
        public void VoidTicket()
        {
            // Sends the ticket's id, its number as text, the TicketHead type and the Void_Tickets
            // role to the void helper, together with VoidTicketHandler as the callback and the
            // ticket itself.
            VoidRequestHelperViewModel.VoidRequest(new VoidReferenceDataModel
            {
                Id = TicketInfo.Id,
                ReferenceNumber = TicketInfo.TicketNumber.ToString(),
                ReferenceType = VoidType.TicketHead,
                RoleIdentifier = RoleType.Void_Tickets
            }, VoidTicketHandler, TicketInfo);
        }

        private void VoidTicketHandler()
        {
            VoidTicketImplementation();
        }

        /// <summary>
        /// An open ticket is stamped closed first, and the same timestamp goes into the currency
        /// conversion log request. A ticket that is already closed keeps its date and writes no log
        /// entry. A failed log call is only reported; the void still goes ahead.
        /// </summary>
        private void VoidTicketImplementation()
        {
            if (!TicketInfo.DateClosed.HasValue)
            {
                var dateClosed = DateTime.Now;
                TicketInfo.DateClosed = dateClosed;

                AsyncWorker.Execute(() => AddTicketHeadCurrencyConversionLogEntry(new AddTicketHeadCurrencyConversionLogEntryRequest
                {
                    TicketHeadid = TicketInfo.Id,
                    DateClosed = dateClosed
                }),
                response =>
                {
                    if (!response.Success)
                    {
                        StatusMessageHelper.Show(response.FailureInformation);
                    }
                });
            }

            TicketInfo.TicketStatus = TicketHeaderStatus.Void;
            TicketInfo.VoidedDate = DateTime.Now;

            // The ticket information is captured after the status and voided date are set, so the
            // freight check sees the voided state.
            var ticketInformation = GetTicketInformation();
            CheckForFreightTickets(ticketInformation);
        }

        /// <summary>
        /// View-closed handler for the admin override dialog; results that are not an
        /// OverrideViewModel are ignored. With permission granted, it re-enters the full void
        /// request flow.
        /// </summary>
        private void AdminOverrideCloseVoid(object sender, ViewResultEventArgs args)
        {
            var overrideModel = args.ViewResult.Model as OverrideViewModel;
            if (overrideModel == null)
                return;

            if (overrideModel.Permission)
            {
                VoidTicket();
            }
            else
            {
                // First throws if no text entry has the YouCannotVoid binding.
                Controller.Notification(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.YouCannotVoid).Text);
            }
        }
        #endregion

        #region ViewTicketList
        /// <summary>
        /// Only a Failed rule evaluation stops the list from opening; any other status level goes
        /// ahead. When the list closes, ViewTicketClosed is called.
        /// </summary>
        private void ViewHeldTicket()
        {
            var ticketInformation = GetTicketInformation();
            var eval = RulesHelper.EvaluateRules(RuleEventType.ProcessTicketList, ticketInformation);

            if (eval.StatusLevel == RuleEvaluationStatus.Failed)
                return;

            var sinks = new ViewResultEventSinks();
            sinks.ViewClosed += ViewTicketClosed;
            Controller.Action("Buy", "TicketList", new { ticketStatus = TicketHeaderStatus.Hold }, sinks);
        }

        /// <summary>
        /// Same as ViewHeldTicket, but the list is filtered to closed tickets.
        /// </summary>
        private void ViewClosedTicket()
        {
            var ticketInformation = GetTicketInformation();
            var eval = RulesHelper.EvaluateRules(RuleEventType.ProcessTicketList, ticketInformation);

            if (eval.StatusLevel == RuleEvaluationStatus.Failed)
                return;

            var sinks = new ViewResultEventSinks();
            sinks.ViewClosed += ViewTicketClosed;
            Controller.Action("Buy", "TicketList", new { ticketStatus = TicketHeaderStatus.Closed }, sinks);
        }
        #endregion

        #region Ticket Info
        /// <summary>
        /// Before the dialog opens, every approval user without a ticket approval gets a
        /// placeholder built from the user and its list, changing TicketInfo.Approvals in place.
        /// ListName stays null when no list matches the user's ListId.
        /// </summary>
        public void ViewTicketInfo()
        {
            var sinks = new ViewResultEventSinks();
            sinks.ViewClosed += ViewTicketInfoClosed;

            if (TicketInfo.Approvals != null)
            {
                foreach (var approval in TicketInfo.Approvals.AllUsers)
                {
                    var approvalList = TicketInfo.Approvals.ApprovalLists.FirstOrDefault(i => i.Id == approval.User.ListId);

                    approval.TicketApproval = approval.TicketApproval ?? new ApprovalListTicketInformation
                    {
                        ListId = approval.User.ListId,
                        ApproverId = approval.User.UserId,
                        TicketHeadId = TicketInfo.Id,
                        ApproverName = approval.User.NameDisplay,
                        ListName = approvalList?.Name
                    };
                }
            }

            Controller.Action("Buy", "TicketInfo", new { ticket = TicketInfo }, sinks);
        }

        private void ViewTicketInfoClosed(object sender, ViewResultEventArgs args)
        {
            // Runs before the model check, so the keyboard closes even when the dialog returns no
            // TicketInfoViewModel.
            KeyboardHelper.GetInstance().CloseKeyBoard();
            var model = args.ViewResult.Model as TicketInfoViewModel;
            if (model == null)
            {
                return;
            }

            if (TicketInfo.Approvals != null)
                CheckApprovalByTicket(TicketInfo.Id);

            // Both comparisons, this one and updateSources, are taken before Mapper.Map overwrites
            // TicketInfo; after the mapping the compared values would match. This flag compares
            // the dialog's customer with the ticket's current pay-to.
            var updatePackCustomer = model.CustomerId != TicketInfo.PayToId;

            if (model.PayToId != TicketInfo.PayToId)
            {
                TicketInfo.PayToId = model.PayToId;

                // OverridePrice works on SelectedLineItem, so each line item is selected in turn
                // and then the original selection is restored. With three items, the price is
                // recalculated three times and the selection ends where it started.
                var currentItem = SelectedLineItem;
                foreach (var lineItem in LineItems)
                {
                    SelectedLineItem = lineItem;
                    OverridePrice();
                }

                SelectedLineItem = currentItem;
            }

            var updateSources = model.CustomerId != TicketInfo.CustomerId;

            Mapper.Map(model, TicketInfo, _noIdMap);

            if (updateSources)
            {
                foreach (var lineItem in LineItems)
                {
                    // A customer change reprices each line item directly through the lineitem
                    // argument, after the dialog values have been mapped.
                    OverridePrice(lineitem: lineItem);
                }
            }

            if (TicketInfo.CarrierId != Guid.Empty)
            {
                // Runs only when the ticket has a carrier.
                base.InvalidateAllActions();
            }

            var ticketInformation = GetTicketInformation();
            UpdateTicket(ticketInformation);

            if (updatePackCustomer)
            {
                UpdatePackCustomer();
            }

            NotifyChanged("ExitNoChangeEnabled");

            // Runs after the ticket is saved and the pack customer is updated, and checks the
            // newly chosen customer.
            if (updateSources)
            {
                DoNotBuySearch(model.Customer);
            }
        }
        #endregion
    }
}
