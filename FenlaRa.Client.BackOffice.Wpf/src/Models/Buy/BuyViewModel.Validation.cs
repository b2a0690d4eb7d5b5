/*
 * Part of the buy view model that handles government-report validation and the inventory check.
 * Validation runs as visitors over the ticket and its line items. Ticket and line-item alerts
 * queue each item for validation at most once. The same alerts keep only one validation panel
 * visible, either the ticket's or a line item's, and move the line-item selection to match. The
 * handlers share TicketInfo, LineItems, SelectedLineItem, the two validation queues and
 * _canAddToInventory.
 */
using System;
using System.Linq;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Customer;
using FenlaRa.Client.BackOffice.Wpf.Models.GovernmentReporting;
using FenlaRa.Client.BackOffice.Wpf.Models.Procedure;
using FenlaRa.Client.BackOffice.Wpf.Models.Quote;
using FenlaRa.Client.BackOffice.Wpf.Models.Shipping;
using FenlaRa.Client.BackOffice.Wpf.Models.Yard;
using FenlaRa.Client.BackOffice.Wpf.Repositories;
using FenlaRa.GeneralLedger;
using FenlaRa.GeneralLedger.Objects;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.Information.Customer;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.Security;
using FenlaRa.SqLite;
using Telerik.Reporting;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
    public partial class BuyViewModel : TouchActionViewModel, IViewModelExtended, IHaveKeyboardControl 
    {
        /// <summary>
        /// Checks both role permissions and the inventory license on a background worker. The
        /// result is true only when all three pass and the selected line item has no pack yet.
        /// </summary>
        private void CanInventory()
        {
            AsyncWorker.Execute(() =>
                                {
                                    var addPermission = Helper.LoadRolePermission((int)RoleType.Create_New_Pack);
                                    var deletePermission = Helper.LoadRolePermission((int)RoleType.Inventory_Master);
                                    var license = YardOptions.LicenseList.FirstOrDefault(t => t.SoftwareType == SoftwareModule.Inventory);
                                    var hasLicense = license != null && license.HasLicense;

                                    // The non-short-circuit '&' evaluates all three values before
                                    // combining them; any false operand yields false.
                                    if (addPermission & deletePermission & hasLicense)
                                    {
                                        return !SelectedLineItem.PackId.HasValue;
                                    }

                                    return false;
                                },
                                response =>
                                {
                                    // Runs after the worker finishes. The flag is stored before
                                    // InvalidateAllActions so the refreshed actions read the new
                                    // value.
                                    _canAddToInventory = response;
                                    InvalidateAllActions();
                                });
        }

        #region Interface CODE.Framework.Wpf.Mvvm.IViewModel
        /// <summary>
        /// The model exposes this same instance.
        /// </summary>
        public ViewModel Model { get { return this; } }
        #endregion
        #region Interface CODE.Framework.Wpf.Mvvm.IHasCancelAction Members (

        public bool UseSelectedCustomer { get; set; }

        public bool IsCancel { get; set; }


        #endregion

        public void OnProcedurePassed(object sender, ProcedurePassedEventArgs args)
        {
        }

        public void OnProcedureFailed(object sender, ProcedureFailedEventArgs args)
        {
        }

        /// <summary>
        /// Loads the government-report validation setting before the ticket visitor runs. When
        /// requested, it then validates each line item through ValidateLineItem. A null LineItems
        /// collection is skipped instead of enumerated.
        /// </summary>
        public void ValidateTicket(TicketDataViewModel ticketInfo, bool validateLineItems)
        {
            LoadIsGovernmentReportValidationUsed();
            var governmentReportingValidationVisitor = new GovernmentReportValidationVisitor(new GovernmentReportValidationRepository());
            ticketInfo.Accept(governmentReportingValidationVisitor);

            if (validateLineItems && LineItems != null)
            {
                foreach (var item in LineItems)
                {
                    ValidateLineItem(item);
                }
            }
        }

        /// <summary>
        /// Each call builds its own visitor and repository, so line items share no validation
        /// state.
        /// </summary>
        public void ValidateLineItem(LineItemDataViewModel lineItem)
        {
            var governmentReportingValidationVisitor = new GovernmentReportValidationVisitor(new GovernmentReportValidationRepository());
            lineItem.Accept(governmentReportingValidationVisitor);
        }

        public AlertingConcurrentQueue<TicketDataViewModel> TicketValidationQueue { get; set; }

        /// <summary>
        /// For ValidationRequired, TicketInfo is enqueued only if TicketDataComparer finds no match
        /// already queued. This keeps repeated alerts from causing duplicate validations.
        /// </summary>
        private void OnTicketHeadAlert(object sender, AlertEventArgs args)
        {
            switch (args.AlertType)
            {
                case AlertType.ValidationRequired:
                    if (!TicketValidationQueue.Contains(TicketInfo, new TicketDataComparer()))
                    {
                        TicketValidationQueue.Enqueue(TicketInfo);
                    }
                    break;
                case AlertType.ValidationVisibilityChanged:
                    // When the ticket's validation panel is shown while a line item is selected,
                    // every line item's panel is hidden so only the ticket's remains.
                    if (SelectedLineItem != null && TicketInfo.IsValidationVisible)
                    {
                        foreach (var item in LineItems)
                        {
                            item.IsValidationVisible = false;
                        }
                    }
                    break;
            }
        }

        public AlertingConcurrentQueue<LineItemDataViewModel> LineItemValidationQueue { get; set; }

        private void OnLineItemAlert(object sender, AlertEventArgs args)
        {
            // Alerts whose RefObj is not a line item are ignored entirely.
            var lineItem = args.RefObj as LineItemDataViewModel;

            if (lineItem == null)
            {
                return;
            }

            switch (args.AlertType)
            {
                case AlertType.ValidationRequired:
                    // Duplicates are filtered with LineItemDataComparer, so a line item is queued
                    // at most once while waiting.
                    if (!LineItemValidationQueue.Contains(lineItem, new LineItemDataComparer()))
                    {
                        LineItemValidationQueue.Enqueue(lineItem);
                    }
                    break;
                case AlertType.ValidationVisibilityChanged:
                    SetSelectedLineItem(args.RefObj);
                    break;
            }

        }

        /// <summary>
        /// Showing a line item's validation hides the ticket's. The selection then moves to that
        /// line item only while the ticket panel is hidden. For example, if the item is visible,
        /// the ticket panel is cleared and the item becomes selected. If the item is not visible
        /// but the ticket panel is, the selection stays.
        /// </summary>
        private void SetSelectedLineItem(object obj)
        { 
            if (obj == null)
            {
                return;
            }

            var lineitem = obj as LineItemDataViewModel;

            if (lineitem == null)
            {
                return;
            }

            if (lineitem.IsValidationVisible)
            {
                TicketInfo.IsValidationVisible = false;
            }

            if (SelectedLineItem != lineitem && !TicketInfo.IsValidationVisible)
            {
                SelectedLineItem = lineitem;
            }
        }

        /// <summary>
        /// Pairs a purchase order item with the line item created for it.
        /// </summary>
        public class PurchaseOrderLineItem
        {
            public PurchaseOrderItemDataModel PurchaseOrderCommodity;
            public LineItemDataViewModel LineItem;
        }

        public class QuoteLineItem
        {
            public QuoteCommodityDataModel QuoteCommodity;
            public LineItemDataViewModel LineItem;
            /// <summary>
            /// Starts false, so a new pairing counts as not yet reviewed.
            /// </summary>
            public bool IsReviewed = false;
        }

    }
}
