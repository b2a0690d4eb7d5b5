/*
 * Manages purchase-order pricing on a scrap-buy ticket. It loads the customer's purchase orders
 * for the current yard from the back-office service and asks whether to apply them. If the user
 * agrees, it opens a lookup view, and when that view closes it links matching line items to the
 * chosen order's items and re-prices them. The shared state is PurchaseOrders,
 * selectedPurchaseOrder and _useAnyValidPurchaseOrders, and pricing is applied only when an order
 * is selected and the flag is true. UpdateMenuButtons separately limits the touch actions to
 * purchase-order or price-list commodities and relabels their captions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Layout;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Customer;
using FenlaRa.Client.BackOffice.Wpf.Models.VirtualKeyboard;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
    public partial class BuyViewModel : TouchActionViewModel, IViewModelExtended, IHaveKeyboardControl
    {
        #region Properties
        /// <summary>
        /// Math.Round with zero digits uses banker's rounding by default, so a weight of 1250.5
        /// shows as "Truck Weight: 1250" and 1251.5 shows as "Truck Weight: 1252".
        /// </summary>
        public string TruckLoadNetWeightDisplay { get { return "Truck Weight: " + Math.Round(TruckLoadNetWeight, 0); } }
        #endregion

        #region ScaleProperties
        public ScaleOptionDataViewModel LastScaleSelected
        {
            get { return _lastScaleSelected; }
            set
            {
                _lastScaleSelected = value;
            }
        }
        #endregion

        #region IsGovernmentReportUsed Validation

        public bool IsGovernmentReportValidationUsed
        {
            get { return _isGovernmentReportUsedValidation; }
            // Raises a change notification so that bindings on the flag update.
            set { _isGovernmentReportUsedValidation = value; NotifyChanged(() => IsGovernmentReportValidationUsed); }
        }

        #endregion

        #region PurchaseOrders

        /// <summary>
        /// Restores an order that the ticket already references, without prompting or re-pricing.
        /// FirstOrDefault leaves selectedPurchaseOrder null if the id is not in PurchaseOrders.
        /// </summary>
        private void SetLoadedPurchaseOrder(Guid orderId)
        {
            _useAnyValidPurchaseOrders = true;
            selectedPurchaseOrder = PurchaseOrders.FirstOrDefault(po => po.Id == orderId);
        }

        /// <summary>
        /// Loading is followed immediately by ApplyPurchaseOrders, which may prompt the user unless
        /// the ticket's related order is in the new list.
        /// </summary>
        private void SetPurchaseOrder(Guid custId)
        {
            PurchaseOrders = GetPurchaseOrdersForCustomer(custId);
            ApplyPurchaseOrders();
        }
        List<PurchaseOrderListDataViewModel> PurchaseOrders
        {
            get { return _purchaseOrders; }
            set
            {
                _purchaseOrders = value;
                // Runs on every assignment, including a null from a failed load.
                InvalidateAllActions();
            }
        }

        /// <summary>
        /// Reloads the list without prompting, and does nothing while the ticket has no customer
        /// (Guid.Empty).
        /// </summary>
        private void PurchaseOrdersRefresh()
        {
            if (TicketInfo.CustomerId == Guid.Empty)
                return;
            PurchaseOrders = GetPurchaseOrdersForCustomer(TicketInfo.CustomerId);
        }
        /// <summary>
        /// Returns null both when the call fails and when it succeeds with a null list, after
        /// showing the failure information. Callers treat null the same as an empty list.
        /// </summary>
        private List<PurchaseOrderListDataViewModel> GetPurchaseOrdersForCustomer(Guid custId)
        {
            var response = GetPurchaseOrdersByCustomer(new GetPurchaseOrderListRequest()
            {
                CustomerId = custId,
                FullData = true,
                Yards = new List<Guid>() { YardOptions.YardId },
                ForScrapBuy = true
            });

            if (response.Success && response.PurchaseOrders != null)
            {
                var purchaseOrders = new List<PurchaseOrderListDataViewModel>();
                foreach (PurchaseOrderListInformation item in response.PurchaseOrders)
                {
                    // The order header is converted first, and then each item is mapped one by one
                    // into a new PurchaseOrderItemDataModel and added to po.Items.
                    var po = item.ConvertToType<PurchaseOrderListInformation, PurchaseOrderListDataViewModel>();
                    foreach (PurchaseOrderItemInformation commodity in item.Items)
                    {
                        var ii = new PurchaseOrderItemDataModel();
                        Mapper.Map(commodity, ii);
                        po.Items.Add(ii);
                    }
                    purchaseOrders.Add(po);
                }
                return purchaseOrders;
            }
            StatusMessageHelper.Show(response.FailureInformation);
            return null;
        }

        private static GetPurchaseOrderListResponse GetPurchaseOrdersByCustomer(GetPurchaseOrderListRequest request)
        {
            // If the call returns null or another response type, the fallback from
            // PopulateNullResponse is returned instead, so the caller can read Success directly.
            var response = (new ServiceHelper().Call<IBackOfficeService>(service => service.GetPurchaseOrderList(request))
                as GetPurchaseOrderListResponse) ?? ServiceHelper.PopulateNullResponse<GetPurchaseOrderListResponse>();
            return response;
        }

        private void ClearPurchaseOrder()
        {
            _useAnyValidPurchaseOrders = false;
            selectedPurchaseOrder = null;
            // clear all applied commodity values here
            foreach (LineItemDataViewModel itm in LineItems.Where(itm => itm.PurchaseOrderItemId.HasValue))
            {
                // The link is removed before OverridePrice runs, so the re-pricing sees the item
                // without a PurchaseOrderItemId.
                RemovePurchaseOrderPricing(itm);
                OverridePrice(false, itm, false, false);
            }
            // Clearing the ticket's reference means a later ApplyPurchaseOrders call prompts again
            // instead of silently restoring the order.
            TicketInfo.RelatedPurchaseOrderId = null;
        }
        private bool ShowPurchaseOrdersOption()
        {
            // The option shows only on the menu and only when at least one order was loaded.
            return _onMenu && PurchaseOrders != null && PurchaseOrders.Any();
        }
        private void ApplyPurchaseOrders(bool fromAction = false)
        {
            if (PurchaseOrders == null || !PurchaseOrders.Any())
                return;
            // Outside the menu action, a ticket already tied to one of the loaded orders gets that
            // order back silently. From the action, the user is always asked.
            if (!fromAction)
                if (TicketInfo.RelatedPurchaseOrderId.HasValue)
                    if (PurchaseOrders.Select(po => po.Id).Contains(TicketInfo.RelatedPurchaseOrderId.Value))
                    {
                        SetLoadedPurchaseOrder(TicketInfo.RelatedPurchaseOrderId.Value);
                        return;
                    }
            MessageBoxHelper.ShowQuestion("Purchase Orders available for this customer. Apply purchase order pricing?", "Apply Purchase Orders", MessageBoxButtons.YesNoCancel, r =>
            {
                // Cancel is handled like No: the flag becomes false and every purchase-order link
                // on the line items is cleared.
                _useAnyValidPurchaseOrders = r.ModelMessageBox.Result == MessageBoxResults.Yes;
                if (r.ModelMessageBox.Result == MessageBoxResults.Yes)
                {
                    // Quotes are cleared before the lookup opens, so quote pricing and
                    // purchase-order pricing are not both in effect.
                    ClearQuotes();
                    GetPurchaseOrder();
                    return;
                }
                ClearPurchaseOrder();
            }, 15, null, null, DispatcherPriority.ApplicationIdle);
        }
        private void GetPurchaseOrder()
        {
            if (PurchaseOrders == null || !PurchaseOrders.Any()) return;
            var setEvents = new ViewResultEventSinks();
            setEvents.ViewClosed += GetPurchaseOrderClosed;
            // The display name is Company, or FirstName and LastName joined by a space when
            // Company is an empty string. Only the order ids are passed, and the lookup's result
            // comes back through GetPurchaseOrderClosed.
            Controller.Action("Customer",
                "PurchaseOrderLookup",
                new { CustomerId = TicketInfo.CustomerId, CustomerName = TicketInfo.Company == "" ? TicketInfo.FirstName + " " + TicketInfo.LastName : TicketInfo.Company, PurchaseOrderList = PurchaseOrders.Select(od => od.Id).ToList() },
                setEvents);
        }

        private void GetPurchaseOrderClosed(object sender, ViewResultEventArgs args)
        {
            var model = args.ViewResult.Model as PurchaseOrderLookupViewModel;
            // Closing without a selection resets the selection and the flag only. Line items and
            // RelatedPurchaseOrderId stay as they were.
            if (model == null || model.SelectedPurchaseOrder == null || model.IsCancel)
            {
                selectedPurchaseOrder = null;
                _useAnyValidPurchaseOrders = false;
                return;
            }
            selectedPurchaseOrder = model.SelectedPurchaseOrder;
            var poCommodities = selectedPurchaseOrder.Items.Select(it => it.CommodityId).ToList();
            // These are line items whose commodity has no matching item on the selected order.
            // They matter only when the order forbids adding materials.
            var nonRelatedPoCommodities = LineItems.Where(itm => !(poCommodities.Contains(itm.Commodity.Id))).ToList();
            if (!selectedPurchaseOrder.AllowAddMaterials && nonRelatedPoCommodities.Any())
            {
                MessageBoxHelper.ShowQuestion("You have existing line items that are not listed on the PO, void these items?",
                    "Restricted Line Items", MessageBoxButtons.YesNoCancel, r =>
                    {
                        if (r.ModelMessageBox.Result == MessageBoxResults.Yes)
                            // remove all items that aren't allowed by the purchase order
                            foreach (var lineItem in nonRelatedPoCommodities)
                            {
                                RemoveCommodityImplementation(lineItem, true);
                            }
                        // Runs after any answer, so No or Cancel keeps the unlisted items but
                        // still filters the menu and prices the matching ones.
                        FilterMenu();
                        UpdatePurchaseOrderPricing();
                    }
                    , 15, null, null, DispatcherPriority.ApplicationIdle);
            }
            else
            {
                FilterMenu();
                UpdatePurchaseOrderPricing();
            }
        }

        private void UpdatePurchaseOrderPricing()
        {
            if (selectedPurchaseOrder == null || !_useAnyValidPurchaseOrders) return;
            // The join pairs each order item with every line item of the same commodity. If the
            // order lists one commodity twice, the same line item is visited twice, and the later
            // order item's id is the one that stays.
            foreach (PurchaseOrderLineItem item in selectedPurchaseOrder.Items.Join(LineItems, itms => itms.CommodityId, comm => comm.Commodity.Id, (itms, comm) => new PurchaseOrderLineItem { LineItem = comm, PurchaseOrderCommodity = itms }).ToList())
            {
                item.LineItem.PurchaseOrderItemId = item.PurchaseOrderCommodity.Id;
                OverridePrice(false, item.LineItem);
            }
        }
        private void UpdateMenuButtons(BuyMenuUpdateType type)
        {
            List<Guid> allowedCommodities = new List<Guid>();
            List<UserDefinedListValueInformation> items = new List<UserDefinedListValueInformation>();
            // Both cases fill items with commodity ids and captions. allowedCommodities stays
            // empty unless a restriction applies, and an empty list means no action is removed.
            switch (type)
            {
                case BuyMenuUpdateType.PurchaseOrder:
                    // With no order selected, the touch actions are left unchanged.
                    if (selectedPurchaseOrder == null)
                        return;
                    // we need to mute all buttons that aren't from the purchase order
                    items = selectedPurchaseOrder.Items.Select<PurchaseOrderItemDataModel,
                            UserDefinedListValueInformation>(it => new UserDefinedListValueInformation()
                                                                   { Id = it.CommodityId, CodeValue = it.ButtonDescription })
                                                        .ToList();
                    // If the order allows adding materials, captions are still replaced but no
                    // action is removed.
                    if (!selectedPurchaseOrder.AllowAddMaterials)
                    {
                        allowedCommodities = items.Select(it => it.Id).ToList();
                    }
                    break;
                case BuyMenuUpdateType.PriceList:
                    // Only customers whose ticket restricts items to the price list are filtered
                    // here.
                    if (!TicketInfo.RestrictItemsToPriceList)
                        return;
                    var response = GetCustomerPriceLists(new GetCustomerPriceListsRequest()
                                                                { CustomerId = TicketInfo.CustomerId });
                    if (!response.Success)
                    {
                        MessageBoxHelper.Show(response.FailureInformation, "", MessageBoxButtons.OK, MessageBoxImages.Warning);
                        // A failed lookup shows a warning and leaves the touch actions unchanged.
                        return;
                    }
                    foreach (SpecialPriceListInformation x in response.PriceLists)
                    {
                        x.Values.ForEach(v =>
                                         {
                                             var action = new UserDefinedListValueInformation
                                                            {
                                                                Id = v.CommodityId,
                                                                CodeValue = v.Description
                                                            };
                                             items.Add(action);
                                         });
                    }
                    // need to mute all buttons that don't exist in the price list
                    allowedCommodities = items.Select(it => it.Id).ToList();
                    var nonRelatedPoCommodities = LineItems.Where(itm => !(allowedCommodities.Contains(itm.Commodity.Id))).ToList();
                    if (nonRelatedPoCommodities.Any())
                    {
                        // The question is passed as a callback, so the code after the switch keeps
                        // running without waiting for the answer, and the touch actions are
                        // filtered whatever the user chooses.
                        MessageBoxHelper.ShowQuestion("You have restricted line items that are not on the Price Lists associated with this customer, void these items?",
                    "Restricted Line Items", MessageBoxButtons.YesNoCancel, r =>
                    {
                        if (r.ModelMessageBox.Result == MessageBoxResults.Yes)
                            // remove all items that aren't allowed by the price lists
                            foreach (var lineItem in nonRelatedPoCommodities)
                            {
                                RemoveCommodityImplementation(lineItem, true);
                            }
                    }
                    , 15, null, null, DispatcherPriority.ApplicationIdle);
                    }
                    break;
            }
            // Remove functions on actions that are not allowed
            var actions = TouchActions;
            // Actions without a CommodityId are kept. For example, with allowed ids {A, B},
            // actions for A and for C, and one non-commodity action, only the action for C is
            // removed.
            if (allowedCommodities.Any())
                actions.RemoveAll(act => act.CommodityId.HasValue && !allowedCommodities.Contains(act.CommodityId.Value));
            // set all from the find list
            foreach (var action in TouchActions)
            {
                var local = action;
                // A null CommodityId never equals a Guid, so non-commodity actions keep their
                // captions. With duplicate ids, the first entry's caption is used.
                UserDefinedListValueInformation it = items.FirstOrDefault(itm => local.CommodityId == itm.Id);

                if (it != null && !string.IsNullOrEmpty(it.CodeValue))
                    action.Caption = it.CodeValue;
            }

        }

        /// <summary>
        /// Only the purchase-order fields are cleared here. Re-pricing is left to the caller, as
        /// ClearPurchaseOrder does with OverridePrice.
        /// </summary>
        private void RemovePurchaseOrderPricing(LineItemDataViewModel lineitem)
        {
            lineitem.PurchaseOrderItemId = null;
            lineitem.AvailablePurchaseOrderWeight = null;
            lineitem.PurchaseOrderUnitOfMeasure = null;
        }

        private decimal GetPurchaseOrderCommodityWeightUsed(Guid purchaseOrderCommId, bool isQuantity)
        {
            // Sums the Quantity or the NetWeight of non-void line items linked to the given order
            // item, and returns zero when none match. Two linked items of 500 and 300 plus a
            // voided 200 give 800.
            return LineItems.Where(itm => itm.TicketItemStatus != (int)TicketItemStatus.Void && itm.PurchaseOrderItemId == purchaseOrderCommId).Sum(i => isQuantity? i.Quantity : i.NetWeight);
        }

        #endregion
    }
}
