/*
 * Validates the current ticket's items against the rules and prompts for any missing certificates
 * before requesting a special price for a line item. OverridePrice evaluates the
 * TicketItemValidate rules. Failures become information boxes. Required certificates are attached
 * to the line item and, at most once while _missingCertsShown is false, offered through a message
 * box whose buttons open add, scan or edit screens. Unless cancelOut is set by then, the method
 * optionally pre-saves the item and fetches pricing in the background. Each certificate helper
 * opens a view through Controller.Action and, when that view closes with a usable result, runs the
 * callback it was given, which removes the certificate type from TicketInfo.CertificatesNeeded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Certificate;
using FenlaRa.Client.BackOffice.Wpf.Models.Commodity;
using FenlaRa.Client.BackOffice.Wpf.Models.Customer;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
    /// <summary>View model implementation for the BuyView</summary>
    public partial class BuyViewModel : TouchActionViewModel, IViewModelExtended, IHaveKeyboardControl
    {
        /// <summary>
        /// Entry point for a price override. With no lineitem argument it works on
        /// SelectedLineItem, and it returns at once if both are null.
        /// </summary>
        public void OverridePrice(bool skipItemSave = false, LineItemDataViewModel lineitem = null, bool isCurrencyChange = false, bool isTicketLoad = false)
        {

            if (SelectedLineItem == null && lineitem == null)
                return;
            if (lineitem == null)
                lineitem = SelectedLineItem;

            bool cancelOut = false;
            // Rules are evaluated against the whole ticket, not just this line item, so
            // certificate prompts can concern any commodity on the ticket.
            TicketInformation ticketInformation = GetTicketInformation();
            EvaluateRulesResponse evaluateRulesResponse = RulesHelper.EvaluateRules(RuleEventType.TicketItemValidate, ticketInformation);
            if (evaluateRulesResponse.StatusLevel == RuleEvaluationStatus.Failed)
            {
                foreach (RulePurchaseItemInformation rulePurchaseItemInformation in evaluateRulesResponse.PurchaseItemRules)
                {
                    MessageBoxHelper.ShowInformation(rulePurchaseItemInformation.RuleMessage,
                        Helper.GetTextOptionsText(TextBindingName.Validation), MessageBoxButtons.OK, null, 15,
                        null, null, DispatcherPriority.ApplicationIdle);
                }
            }
            else if (evaluateRulesResponse.StatusLevel == RuleEvaluationStatus.CertificateRequired)
            {
                // The ticket-level list is created lazily here because the button callbacks below
                // remove entries from it and the Contains check reads it.
                if (TicketInfo.CertificatesNeeded == null)
                    TicketInfo.CertificatesNeeded = new List<CertificateNeededInformation>();
                // Collects the certificate types already handled in this evaluation, so a later
                // rule needing only those same types is skipped.
                List<CertificateNeededInformation> ccc = new List<CertificateNeededInformation>();
                foreach (RulePurchaseItemInformation rulePurchaseItemInformation in evaluateRulesResponse.PurchaseItemRules)
                {
                    // Except compares with the equality of CertificateNeededInformation. A rule
                    // enters the block only when it needs at least one type not yet collected.
                    // This also guarantees NeededCertificateTypes is non-empty, so the First()
                    // below has a group to return.
                    if (rulePurchaseItemInformation.NeededCertificateTypes.Except(ccc).Any())
                    {
                        rulePurchaseItemInformation.NeededCertificateTypes.ForEach(itm => ccc.Add(itm));
                        // Dialogs appear only for rules that themselves failed and only when no
                        // ticket reload is in progress. Otherwise the certificates are just
                        // recorded on the line item.
                        if (rulePurchaseItemInformation.RuleStatus == RuleEvaluationStatus.Failed &&
                            !_isReloadTicket)
                        {
                            if (!_missingCertsShown)
                            {
                                // Only entries sharing the first Id are prompted. Example: types
                                // A(id1), B(id2), C(id1) group into id1:[A, C] and id2:[B], so A
                                // and C are iterated and B gets no box here.
                                foreach (var ccci in rulePurchaseItemInformation.NeededCertificateTypes
                                        .GroupBy(itm => itm.Id).First())
                                {
                                    // A type whose Id is already on the ticket's needed list is
                                    // not prompted again.
                                    if (
                                        !TicketInfo.CertificatesNeeded.Select(c => c.Id)
                                            .Contains(ccci.Id))
                                    {
                                        // Copied into a local so each button lambda captures this
                                        // specific entry for its removal callback.
                                        CertificateNeededInformation certType = ccci;
                                        List<IViewAction> ccc2 = new List<IViewAction>(
                                            new List<IViewAction>()
                                            {
                                                new MessageBoxViewAction(
                                                    Helper.GetTextOptionsText(TextBindingName.AddCertificate),
                                                    false, (action, host) =>
                                                    {
                                                        // Opens the add-certificate screen for the pay-to
                                                        // customer. On a non-cancelled close the type is
                                                        // dropped from the ticket's needed list.
                                                        ScanCertificate(certType.Id,
                                                            () => TicketInfo.CertificatesNeeded.Remove(certType));
                                                    }),
                                                new MessageBoxViewAction("Scan Using DL", false,
                                                    (action, host) =>
                                                    {
                                                        // Scans via the DL scanner screen. The removal
                                                        // callback is handed to that screen rather than run
                                                        // here.
                                                        ScanCertificateDlScanner(certType.Id,
                                                            () => TicketInfo.CertificatesNeeded.Remove(certType));
                                                    }),
                                                new MessageBoxViewAction(
                                                    Helper.GetTextOptionsText(TextBindingName.EditCertificate),
                                                    false, (action, host) =>
                                                    {
                                                        // Starts a new pending certificate application.
                                                        // Removal happens only if the edit screen closes
                                                        // without cancel.
                                                        EditCertificate(certType.Id,
                                                            () => TicketInfo.CertificatesNeeded.Remove(certType));
                                                    })
                                            });

                                        // Pending types get an extra button that opens the
                                        // certificate viewer for just this one entry.
                                        if (ccci.IsPending)
                                            ccc2.Insert(ccc2.Count,
                                                new MessageBoxViewAction(Helper.GetTextOptionsText(TextBindingName.ViewCustomer), false,
                                                    (action, host) =>
                                                    { ViewCommodityCertificates(new List<CertificateNeededInformation>() { certType }); }));
                                        // Both branches add a button that sets cancelOut; only its
                                        // caption differs, depending on whether the certificate
                                        // restricts all commodities.
                                        if (!ccci.RestrictsAllCommodities)
                                            ccc2.Insert(ccc2.Count,
                                                new MessageBoxViewAction(Helper.GetTextOptionsText(TextBindingName.Cancel), false,
                                                    (action, host) => { cancelOut = true; }));
                                        else
                                            ccc2.Insert(ccc2.Count,
                                                new MessageBoxViewAction(Helper.GetTextOptionsText(TextBindingName.NoValue), false,
                                                    (action, host) => { cancelOut = true; }));
                                        // Buttons are appended in order: add, DL scan, edit,
                                        // optional view, then cancel or no-value. Dispatch is at
                                        // ApplicationIdle priority.
                                        MessageBoxHelper.ShowExclamation(
                                            Helper.GetTextOptionsText(TextBindingName.Certificate) + ": " +
                                            ccci.CodeValue + " " +
                                            Helper.GetTextOptionsText(TextBindingName.Required) + " " +
                                            ccci.CommodityDescription,
                                            Helper.GetTextOptionsText(TextBindingName.MissingCertificate),
                                            MessageBoxButtons.OK, null, 15, ccc2, null,
                                            DispatcherPriority.ApplicationIdle);
                                    }
                                }
                                // Set after the loop, so while the flag stays true, later calls
                                // skip every missing-certificate box but still record the
                                // certificates on the line item.
                                _missingCertsShown = true;
                            }

                            lineitem.CertificatesNeeded = rulePurchaseItemInformation.NeededCertificateTypes;
                            // Subscribes the prompt handler to the item's ViewCertificates event;
                            // each pass through here adds another subscription.
                            lineitem.ViewCertificates += ViewCommodityCertificatesPrompt;
                        }
                        else
                        {
                            lineitem.CertificatesNeeded = rulePurchaseItemInformation.NeededCertificateTypes;
                            lineitem.ViewCertificates += ViewCommodityCertificatesPrompt;
                        }
                    }
                }
            }
            // cancelOut is only set by the message box button callbacks above.
            if (cancelOut)
                return;
            // Items tied to a purchase order or a quote get PreOverridePriceItemSave before
            // pricing; other items go straight to the pricing request.
            if (lineitem.PurchaseOrderItemId.HasValue || lineitem.QuoteCommodityId.HasValue)
            {
                PreOverridePriceItemSave(lineitem, skipItemSave);
            }
            OverridePriceImplementation(skipItemSave, lineitem, isCurrencyChange, isTicketLoad);
        }

        /// <summary>
        /// Requests special pricing for one line item on a background worker and applies or reports
        /// the result on completion.
        /// </summary>
        private void OverridePriceImplementation(bool skipItemSave = false, LineItemDataViewModel lineitem = null, bool isCurrencyChange = false, bool isTicketLoad = false)
        {
            if (lineitem == null)
                lineitem = SelectedLineItem;

            // Net is summed over every line with the same commodity. Two lines of the same
            // commodity at 100 and 250 send Net = 350, not just this line's weight.
            decimal totalNet = LineItems.Where(i => i.Commodity.Id == lineitem.Commodity.Id).Sum(x => x.NetWeight);
            // The first delegate runs off the UI thread and returns the response; the second
            // receives it afterwards.
            CODE.Framework.Wpf.Mvvm.AsyncWorker.Execute(() =>
            {
                GetTicketSpecialPricingRequest req;
                return GetTicketSpecialPricing(req = new GetTicketSpecialPricingRequest()
                {
                    CustomerId = TicketInfo.PayToId,
                    CommodityId = lineitem.Commodity.Id,
                    Net = totalNet,
                    QuotesApplied = _useAnyValidQuotes,
                    PurchaseOrderId = selectedPurchaseOrder?.Id
                });
            }, (response) =>
            {
                if (response.Success)
                {
                    SetPriceOverride(response, lineitem, skipItemSave, isCurrencyChange, isTicketLoad);
                }
                else
                {
                    // On failure the message is shown, but PostOverridePriceSet still runs so the
                    // item's post-override handling completes, and ExitNoChangeEnabled is
                    // re-notified.
                    StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Ready,
                        DispatcherPriority.ApplicationIdle);
                    PostOverridePriceSet(lineitem, skipItemSave);
                    NotifyChanged("ExitNoChangeEnabled");
                }
            }, this, ModelStatus.Ready);
        }

        /// <summary>
        /// Opens a pending certificate either in the certificate editor or, when custProvided is
        /// true, in the customer certificate editor. The matching closed handler decides whether to
        /// run action.
        /// </summary>
        private void ViewPending(CertificateInformation pendingCertificate, Action action, bool custProvided)
        {
            if (pendingCertificate == null)
            {
                // A null certificate only produces a status message; no view opens and action
                // never runs.
                StatusMessageHelper.Show("Certificate Not Found!", ApplicationStatus.Ready,
                    DispatcherPriority.ApplicationIdle);
                return;
            }
            var evt = new ViewResultEventSinks();
            if (!custProvided)
            {
                evt.ViewClosed += (a, o) => ViewPendingCertificateClosed(action, o);
                // The editor is addressed by the certificate's CustomerId passed as certId
                // together with its certificate number.
                CODE.Framework.Wpf.Mvvm.Controller.Action("Certificate", "CertificateEdit",
                    new { certId = pendingCertificate.CustomerId, cn = pendingCertificate.CertificateNumber }, evt);
            }
            else
            {
                evt.ViewClosed += (a, o) => ViewPendingCustomerCertificateClosed(action, o);
                CODE.Framework.Wpf.Mvvm.Controller.Action("Certificate", "EditCustomerCertificate",
                    new { pendingCertificate }, evt);
            }
        }

        private void ViewPendingCertificateClosed(Action action, ViewResultEventArgs args)
        {
            var viewModel = args.ViewResult.Model as EditCertificateViewModel;
            if (viewModel == null || viewModel.IsCancel)
                return;
            // The callback runs only if the edited certificate has a LastPrinted value. An
            // unprinted certificate instead triggers a status message and
            // RemoveCommodityImplementation(null, false).
            if (viewModel.Certificate != null && viewModel.Certificate.LastPrinted != null)
                action();
            else
            {
                StatusMessageHelper.Show("Certificate not printed!", ApplicationStatus.Ready,
                    DispatcherPriority.ApplicationIdle);
                RemoveCommodityImplementation(null,false);
            }
        }

        private void ViewPendingCustomerCertificateClosed(Action action, ViewResultEventArgs args)
        {
            // Any non-cancelled close of the customer certificate editor runs the callback.
            var viewModel = args.ViewResult.Model as EditCustomerCertificateViewModel;
            if (viewModel == null || viewModel.IsCancel)
                return;
            action();
        }

        private void ScanCertificateDlScanner(Guid certTypeId, Action okAction)
        {
            // Builds an active certificate with a fresh Id and LastPrinted set to now, for
            // TicketInfo.CustomerId rather than PayToId.
            var certificate = new CertificateDataViewModel(TicketInfo.CustomerId)
            {
                Id = Guid.NewGuid(),
                CertificateTypeId = certTypeId,
                Status = CertificateStatus.Active,
                LastPrinted = DateTime.Now
            };
            // No event sinks are passed, so this class gets no close notification; okAction
            // travels inside the view parameters.
            CODE.Framework.Wpf.Mvvm.Controller.Action("Certificate", "ScanCertificate", new { certificate, okAction }, null);
        }

        private void ScanCertificateDlScannerClosed(Action action, ViewResultEventArgs args)
        {
            // Runs the callback whenever the closed view's model is a ScanCertificateViewModel;
            // there is no cancel check here.
            var viewModel = args.ViewResult.Model as ScanCertificateViewModel;
            if (viewModel == null)
                return;
            action();
        }

        private void ScanCertificate(Guid certTypeId, Action okAction)
        {
            var evt = new ViewResultEventSinks();
            evt.ViewClosed += (a, o) => ScanCertificateClosed(okAction, o);
            // Adds a certificate for the pay-to customer, pre-set to the required type.
            CODE.Framework.Wpf.Mvvm.Controller.Action("Certificate", "AddCustomerCertificate", new { customerId = TicketInfo.PayToId, certTypeId = certTypeId }, evt);
        }

        private void ScanCertificateClosed(Action action, ViewResultEventArgs args)
        {
            var viewModel = args.ViewResult.Model as EditCustomerCertificateViewModel;
            // Cancel or an unexpected model type leaves the ticket's needed list untouched.
            if (viewModel == null || viewModel.IsCancel)
                return;
            action();
        }

        private void EditCertificate(Guid certTypeId, Action okAction)
        {
            // A new pending application certificate for the pay-to customer, marked as an
            // application and not a renewal.
            var certificate = new CertificateDataViewModel(TicketInfo.PayToId)
            {
                CertificateTypeId = certTypeId,
                Status = CertificateStatus.Pending,
                IsRenewal = false,
                IsApplication = true,
            };
            var evt = new ViewResultEventSinks();
            evt.ViewClosed += (a, o) => EditCertificateClosed(okAction, o);
            CODE.Framework.Wpf.Mvvm.Controller.Action("Certificate", "CertificateEdit", new { certificate }, evt);
        }

        private void EditCertificateClosed(Action action, ViewResultEventArgs args)
        {
            var viewModel = args.ViewResult.Model as EditCertificateViewModel;
            // The callback runs only on a non-cancelled close of the certificate editor.
            if (viewModel == null || viewModel.IsCancel)
                return;
            action();
        }

        /// <summary>
        /// Handler for a line item's ViewCertificates event. It merges the item's needed
        /// certificates into the ticket list, offers to view them, then marks the item's
        /// certificates as shown.
        /// </summary>
        private void ViewCommodityCertificatesPrompt(LineItemDataViewModel lineitem,
            List<CertificateNeededInformation> certsNeeded)
        {
            foreach (var cn in certsNeeded)
            {
                // Contains uses the type's equality, so duplicates are skipped by that comparison.
                if (!TicketInfo.CertificatesNeeded.Contains(cn))
                    TicketInfo.CertificatesNeeded.Add(cn);

                // One question box is queued per needed certificate. Each Yes opens the viewer
                // with the full certsNeeded list, not just the current entry.
                MessageBoxHelper.ShowQuestion("View Certificates Related to Commodity?", "View Certificates"
                    , MessageBoxButtons.YesNoCancel, r =>
                    {
                        if (r.ModelMessageBox.Result == MessageBoxResults.Yes)
                            ViewCommodityCertificates(certsNeeded);
                    }, 15, null, null, DispatcherPriority.ApplicationIdle);
            }
            lineitem.CertificatesShown = true;
        }

        /// <summary>
        /// Opens the certificate viewer for the ticket customer, with either the given list or the
        /// ticket's needed list.
        /// </summary>
        private void ViewCommodityCertificates(
            List<CertificateNeededInformation> certsNeeded = null)
        {
            // Nothing opens when no list is passed and the ticket list is empty.
            if (TicketInfo.CertificatesNeeded.Any() || certsNeeded != null)
            {
                var evt = new ViewResultEventSinks();
                evt.ViewClosed += ViewCommodityCertificatesClosed;
                CODE.Framework.Wpf.Mvvm.Controller.Action("Certificate", "ViewCertificates",
                    new
                    {
                        customerId = TicketInfo.CustomerId,
                        certsNeeded = (certsNeeded ?? TicketInfo.CertificatesNeeded.ToList())
                    }, evt);
            }
        }

        private void ViewCommodityCertificatesClosed(object sender, ViewResultEventArgs args)
        {

            // Both checks only return. The handler leaves state unchanged whichever way the viewer
            // closes.
            var viewModel = args.ViewResult.Model as EditCertificateViewModel;
            if (viewModel == null)
                return;
            if (viewModel.IsCancel)
                return;
        }
    }
}
