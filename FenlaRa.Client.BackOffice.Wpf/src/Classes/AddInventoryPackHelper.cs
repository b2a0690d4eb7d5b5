/*
 * Builds pack data for a purchase line item from the inventories linked to its commodity and hands
 * it to an inventory pack view model, for a new pack or for the line item's existing pack.
 * UpdatePack and AddToInventory both look up the commodity's inventories. With none they show a
 * prompt, with one they use it directly, and with several they open a SelectInventory view. That
 * view's close handler, SelectInventoryClosed, finishes the same work from values kept in the
 * private fields. Pack closings are passed on through OnPackClosed to subscribers of
 * PackClosedEventHandler, with this helper as the sender.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes.Args;
using FenlaRa.Client.BackOffice.Wpf.Models.Inventory;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.BackOffice.Wpf.Models.User;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;


namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    public class AddInventoryPackHelper
    {
        /// <summary>
        /// Subscribers get a copy of the line item id, pack id and pack number when a pack view
        /// model wired up here reports closing. This is a plain delegate field, so assigning to it
        /// with = replaces earlier subscribers.
        /// </summary>
        public EventHandler<BuyScreenPackClosedArgs> PackClosedEventHandler;
        /// <summary>
        /// These fields hold the single pending request between opening the SelectInventory view
        /// and its close handler. A second call made before that view closes overwrites them.
        /// </summary>
        private LineItemDataViewModel _selectedLineItem;
        private Guid _customerId;
        private string _company;
        /// <summary>
        /// True when the pending request came from UpdatePack and false when it came from
        /// AddToInventory. SelectInventoryClosed reads it to take the matching branch.
        /// </summary>
        private bool _isUpdate;

        /// <summary>
        /// selectedLineItem and its Commodity must be non-null, because both are dereferenced
        /// before any check.
        /// </summary>
        public void UpdatePack(LineItemDataViewModel selectedLineItem, Guid customerId, string company )
        {
            var inventories = GetInventoryFromCommodity(selectedLineItem.Commodity.Id);
            // The count picks the path: 0 inventories shows the prompt, 1 is used at once, and 3
            // become a three-item selection list.
            switch (inventories.Count)
            {
                case 0:
                    // This is also reached when the lookup fails, because
                    // GetInventoryFromCommodity then returns an empty list after showing its own
                    // error.
                    Helpers.StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.SelectInventoryPrompt));
                    break;
                case 1:
                    InventoryValueQuickInformation inventory = inventories.First();
                    PackDataViewModel packDataViewModel = new PackDataViewModel
                    {
                        InventoryId = inventory.Id,
                        CreatedByUserId = FenlaRaPrincipal.CurrentUserId,
                        YardId = YardOptions.YardId,
                        GrossWeight = selectedLineItem.GrossWeight,
                        TareWeight = selectedLineItem.TareWeight,
                        NetWeight = selectedLineItem.NetWeight,
                        UnitOfMeasure = selectedLineItem.ScaleUnit,
                        CustomerId = customerId,
                        CustomerDisplay = company,
                    };
                    
                    // Only a line item that already has a pack id gets a pack view model here.
                    // Without one, this case ends with nothing built.
                    if(selectedLineItem.PackId != null)
                    {
                        var inventoryPackViewModel = new InventoryPackViewModel(packDataViewModel, (Guid)selectedLineItem.PackId);
                        // Hooking OnPackClosed passes the pack's close details on to this helper's
                        // own subscribers.
                        inventoryPackViewModel.PackClosedEventHandler += OnPackClosed;
                    }
                    
                    break;
                default:
                    if (inventories.Count > 1)
                    {
                        var inventoryQuickSelects = inventories
                            .Select(item => new InventoryQuickSelectDataModel {Id = item.Id, YardId = item.YardId, PrintDescription = item.InventoryName}).ToList();
                        var results = new ViewResultEventSinks();
                        // The inputs are kept because the selection result arrives later, in
                        // SelectInventoryClosed, rather than as a return value.
                        _selectedLineItem = selectedLineItem;
                        _customerId = customerId;
                        _company = company;
                        _isUpdate = true;
                        results.ViewClosed += SelectInventoryClosed;
                        Controller.Action("Shared", "SelectInventory", new { Inventories = inventoryQuickSelects }, results);
                    }

                    break;
            }
        }

        /// <summary>
        /// Prepares and shows a buy pack form
        /// </summary>
        /// <param name="selectedLineItem">Line item to add pack for</param>
        /// <param name="customerId">Customer Id</param>
        /// <param name="company">Customer's company name</param>
        public void AddToInventory(LineItemDataViewModel selectedLineItem, Guid customerId, string company)
        {
            var inventories = GetInventoryFromCommodity(selectedLineItem.Commodity.Id);
            switch (inventories.Count)
            {
                case 0:
                    Helpers.StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.SelectInventoryPrompt));
                    break;
                case 1:
                    InventoryValueQuickInformation inventory = inventories.First();
                    PackDataViewModel packDataViewModel = new PackDataViewModel
                    {
                        InventoryId = inventory.Id,
                        CreatedByUserId = FenlaRaPrincipal.CurrentUserId,
                        YardId = YardOptions.YardId,
                        GrossWeight = selectedLineItem.GrossWeight,
                        TareWeight = selectedLineItem.TareWeight,
                        NetWeight = selectedLineItem.NetWeight,
                        UnitOfMeasure = selectedLineItem.ScaleUnit,
                        CustomerId = customerId,
                        CustomerDisplay = company,
                    };
                    // When override is not allowed, the pack view model is built directly from the
                    // line item id. Otherwise the Inventory controller's AddToInventory action
                    // runs, and its open and close sinks attach the handlers.
                    if (!ComputerSettings.AllowInventoryPackOverride)
                    {
                        var inventoryPackViewModel = new InventoryPackViewModel(packDataViewModel, selectedLineItem.Id, true);
                        inventoryPackViewModel.PackClosedEventHandler += OnPackClosed;
                    }
                    else
                    {
                        var results = new ViewResultEventSinks();
                        // PackOpened wires OnPackClosed onto the view model that the action
                        // creates, because that instance is not available here.
                        results.ViewOpened += PackOpened;
                        results.ViewClosed += PackClosed;
                        Controller.Action("Inventory", "AddToInventory", new {packData = packDataViewModel, id = selectedLineItem.Id}, results);
                    }

                    break;
                default:
                    if (inventories.Count > 1)
                    {
                        var inventoryQuickSelects = inventories
                            .Select(item => new InventoryQuickSelectDataModel {Id = item.Id, YardId = item.YardId, PrintDescription = item.InventoryName}).ToList();
                        var results = new ViewResultEventSinks();
                        _selectedLineItem = selectedLineItem;
                        _customerId = customerId;
                        _company = company;
                        _isUpdate = false;
                        results.ViewClosed += SelectInventoryClosed;
                        Controller.Action("Shared", "SelectInventory", new { Inventories = inventoryQuickSelects }, results);
                    }

                    break;
            }
        }


        /// <summary>
        /// Event called when the Pack window is closed
        /// </summary>
        /// <param name="sender">object that raised the event</param>
        /// <param name="eventArgs">The pack close event variables</param>
        private void OnPackClosed(object sender, BuyScreenPackClosedArgs eventArgs)
        {
            //call the close method so that the line item value is updated if required
            if (PackClosedEventHandler != null)
                PackClosedEventHandler(this, new BuyScreenPackClosedArgs() { LineItemId = eventArgs.LineItemId, PackId = eventArgs.PackId, PackNumber = eventArgs.PackNumber });

        }

        /// <summary>
        /// On success, returns the service's inventory list. On failure, shows the failure text and
        /// returns an empty list, so callers fall into their zero-inventory case.
        /// </summary>
        private List<InventoryValueQuickInformation> GetInventoryFromCommodity(Guid commoidtyId)
        {
            var response = GetInventoryQuickFromCommodity(new GetInventoryQuickFromCommodityRequest
            {
                CommodityId = commoidtyId
            });
            if (response.Success)
                return response.InventoryQuickInfo;

            Helpers.MessageBoxHelper.ShowError(response.FailureInformation);
            return new List<InventoryValueQuickInformation>();
        }

        private static GetInventoryQuickFromCommodityResponse GetInventoryQuickFromCommodity(GetInventoryQuickFromCommodityRequest request)
        {
            var helper = new ServiceHelper();
            // A null result, or a result of another type, makes the cast yield null; the response
            // from PopulateNullResponse is used in its place.
            return helper.Call<IBackOfficeService>(service => service.GetInventoryQuickFromCommodity(request)) as GetInventoryQuickFromCommodityResponse ??
                   ServiceHelper.PopulateNullResponse<GetInventoryQuickFromCommodityResponse>();
        }

        /// <summary>
        /// Results done from selecting inventory
        /// </summary>
        private void SelectInventoryClosed(object sender, ViewResultEventArgs args)
        {
            // Results from any other model type are ignored. A cancelled view, or one closed
            // without a selection, builds nothing.
            if (!(args.ViewResult.Model is SelectInventoryViewModel model)) return;
            if (!model.IsCancel && model.SelectedInventory != null)
            {
                // Pack data is built from the stored line item, customer id and company, the same
                // way UpdatePack and AddToInventory build it from their arguments.
                PackDataViewModel packDataViewModel = new PackDataViewModel
                {
                    InventoryId = model.SelectedInventory.Id,
                    CreatedByUserId = FenlaRaPrincipal.CurrentUserId,
                    YardId = YardOptions.YardId,
                    GrossWeight = _selectedLineItem.GrossWeight,
                    TareWeight = _selectedLineItem.TareWeight,
                    NetWeight = _selectedLineItem.NetWeight,
                    UnitOfMeasure = _selectedLineItem.ScaleUnit,
                    CustomerId = _customerId,
                    CustomerDisplay = _company,
                };
                // The flag repeats the original path: update still needs an existing pack id, and
                // add follows the same override setting.
                if (_isUpdate)
                {
                    if (_selectedLineItem.PackId != null)
                    {
                        var inventoryPackViewModel = new InventoryPackViewModel(packDataViewModel, (Guid)_selectedLineItem.PackId);
                        inventoryPackViewModel.PackClosedEventHandler += OnPackClosed;
                    }
                } 
                else
                {
                    if (!ComputerSettings.AllowInventoryPackOverride)
                    {
                        var inventoryPackViewModel = new InventoryPackViewModel(packDataViewModel, _selectedLineItem.Id, true);
                        inventoryPackViewModel.PackClosedEventHandler += OnPackClosed;
                    }
                    else
                    {
                        var results = new ViewResultEventSinks();
                        results.ViewOpened += PackOpened;
                        results.ViewClosed += PackClosed;
                        Controller.Action("Inventory", "AddToInventory", new {packData = packDataViewModel, id = _selectedLineItem.Id}, results);
                    }
                }
            }
        }

        /// <summary>
        /// Local event for packed closed.
        /// </summary>
        private void PackClosed(object sender, ViewResultEventArgs args)
        {
            var model = args.ViewResult.Model as InventoryPackViewModel;
        }

        /// <summary>
        /// Event catch for Pack open
        /// </summary>
        private void PackOpened(object sender, ViewResultEventArgs args)
        {
            var model = args.ViewResult.Model as InventoryPackViewModel;
            // Only an InventoryPackViewModel is handled. OnPackClosed is attached so its close
            // details reach this helper's subscribers, and SkipMenu is set to true on it.
            if (model == null) return;
            model.PackClosedEventHandler += OnPackClosed;
            model.SkipMenu = true;
        }

    }
}
