/*
 * Runs the inventory item edit screen: it loads lookup lists and an item from the back-office
 * service, lets the user edit the item across six tabbed sub-views, and saves, deletes, clones,
 * promotes or demotes it. Every service call goes through a static wrapper, and all but the yard
 * default unit run in AsyncWorker, with the result handled in a callback. Loading is a chain that
 * depends on the item: combo lists, then the item, then related items, then the parent, then the
 * yard filter, then child commodities, each step started from the previous one's callback. The
 * shared _isNewItem flag and the model's InitialIsParentItem decide which steps run and whether
 * saving needs a promotion or demotion first. Previous and next navigation saves the current item
 * before loading a neighbour from InventoryIdList.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows.Media;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Inventory
{
    /// <summary>
    /// Model carries the item's fields, while this view model owns the lookup lists, the tab
    /// selection, the navigation flags and the toolbar actions.
    /// </summary>
    public class InventoryEditViewModel : IdentifiableViewModel
    {
        /// <summary>
        /// Sets up what every construction path needs: actions, labels, a model whose Alert events
        /// reach this view model, an empty navigation list, the screen lock helper and the tabs.
        /// Loading the tabs selects General, so MainView is InventoryEditGeneral before any data
        /// arrives. Loading data is left to the other constructors.
        /// </summary>
        public InventoryEditViewModel()
        {
            LoadActions();

            Labels = new InventoryEditLabels();

            Model = new InventoryEditModel();
            // Without this subscription, yard changes, status changes and action invalidation
            // raised by the model would not be handled; GetClearedModel repeats it for replacement
            // models.
            Model.Alert += Alert;

            // Starts empty so IndexOf works even on the clone path, which never assigns a list.
            InventoryIdList = new List<Guid>();
            LockScreenHelper = new LockScreenHelper();

            LoadInventoryTabItems();
        }

        /// <summary>
        /// Opens an existing or new item: id is the item to load (Guid.Empty gives a new item with
        /// defaults) and inventoryIds is the ordered list that the previous and next commands move
        /// through. The combo lists load first and the item is loaded from their callback, so unit
        /// and yard lookups are filled before the item's data arrives.
        /// </summary>
        public InventoryEditViewModel(Guid id, List<Guid> inventoryIds)
            : this()
        {
            // The parent icon is read before loading so LoadRelated and LoadChildCommodities can
            // mark parent items in their lists.
            Model.ParentImageBrush = GetBrushFromResource("ParentCommodity");
            Model.Id = id;
            // Keeps the caller's list object itself, so later changes the caller makes to it are
            // seen here.
            InventoryIdList = inventoryIds;
            LoadComboLists();
        }

        /// <summary>
        /// Builds a copy of another edit screen's item: the combo lists load first, then the source
        /// model is copied in and reset in LoadCloneInventoryData. SetNavigationButtonStatus is
        /// never called on this path, so both navigation flags keep their initial false.
        /// </summary>
        public InventoryEditViewModel(InventoryEditViewModel inventory)
            : this()
        {
            Model.ParentImageBrush = GetBrushFromResource("ParentCommodity");
            LoadComboLists(inventory);
        }

        /// <summary>
        /// Assigned the standard palette in LoadData and null until then; no change notification is
        /// raised for it.
        /// </summary>
        public ObservableCollection<Xceed.Wpf.Toolkit.ColorItem> ColorList { get; set; }

        private ObservableCollection<UserDefinedComboListViewModel> _commodityTypeList = new ObservableCollection<UserDefinedComboListViewModel>();
        public ObservableCollection<UserDefinedComboListViewModel> CommodityTypeList
        {
            get { return _commodityTypeList; }
            set { _commodityTypeList = value; }
        }

        private ObservableCollection<UserDefinedComboListViewModel> _commodityUnitList = new ObservableCollection<UserDefinedComboListViewModel>();
        /// <summary>
        /// Besides the price unit combos, this list turns the parent's PriceUomId into text
        /// (matched by Id) and the yard's default scale unit into DefaultUomId (matched by
        /// CodeValue).
        /// </summary>
        public ObservableCollection<UserDefinedComboListViewModel> CommodityUnitList
        {
            get { return _commodityUnitList; }
            set { _commodityUnitList = value; }
        }

        public ViewAction EditRelatedInventoryCommand { get; set; }

        private ObservableCollection<UserDefinedComboListViewModel> _glAccountList = new ObservableCollection<UserDefinedComboListViewModel>();
        public ObservableCollection<UserDefinedComboListViewModel> GlAccountList
        {
            get { return _glAccountList; }
            set { _glAccountList = value; }
        }

        private bool _hasNextItem;
        /// <summary>
        /// Set only by SetNavigationButtonStatus, together with HasPreviousItem.
        /// </summary>
        public bool HasNextItem
        {
            get { return _hasNextItem; }
            set
            {
                _hasNextItem = value;
                NotifyChanged("HasNextItem");
            }
        }

        private bool _hasPreviousItem;
        public bool HasPreviousItem
        {
            get { return _hasPreviousItem; }
            set
            {
                _hasPreviousItem = value;
                NotifyChanged("HasPreviousItem");
            }
        }

        private ObservableCollection<UserDefinedComboListViewModel> _includedCommoditiesList = new ObservableCollection<UserDefinedComboListViewModel>();
        public ObservableCollection<UserDefinedComboListViewModel> IncludedCommoditiesTypeList
        {
            get { return _includedCommoditiesList; }
            set { _includedCommoditiesList = value; }
        }

        /// <summary>
        /// Position in this list is found with IndexOf on Model.Id, so an id missing from the list
        /// gives index -1.
        /// </summary>
        public List<Guid> InventoryIdList { get; set; }

        private ObservableCollection<InventoryTabItem> _inventoryTabItems;
        public ObservableCollection<InventoryTabItem> InventoryTabItems
        {
            get { return _inventoryTabItems; }
            set
            {
                _inventoryTabItems = value;
                NotifyChanged("InventoryTabItems");
            }
        }

        /// <summary>
        /// True from LoadDefaults until the first successful save. While true, CanDelete,
        /// FilterYardList and LoadChildCommodities do nothing, and LoadRelated goes straight to
        /// FilterYardList instead of loading the parent.
        /// </summary>
        private bool _isNewItem;

        /// <summary>
        /// False when no model is set; the model's StatusChange alert raises this property's change
        /// notification.
        /// </summary>
        public bool IsActive => Model != null && Model.IsActive;

        public InventoryEditLabels Labels { get; set; }
        public ViewAction LocationSearchCommand { get; set; }

        /// <summary>
        /// LoadData unlocks it once an item has loaded or defaults are set; the navigation commands
        /// refuse to run while its CanExecute is false.
        /// </summary>
        public LockScreenHelper LockScreenHelper { get; set; }

        private string _mainView;
        /// <summary>
        /// Name of the sub-view for the selected tab, set by SetView.
        /// </summary>
        public string MainView
        {
            get { return _mainView; }
            set
            {
                _mainView = value;
                NotifyChanged("MainView");
            }
        }

        /// <summary>
        /// Replaced by Save during navigation; this setter raises no change notification, and the
        /// LoadData that follows calls NotifyChanged when its call returns.
        /// </summary>
        public InventoryEditModel Model { get; set; }
        public ViewAction NextInventoryCommand { get; set; }

        private ObservableCollection<UserDefinedComboListViewModel> _packTypeList = new ObservableCollection<UserDefinedComboListViewModel>();
        public ObservableCollection<UserDefinedComboListViewModel> PackTypeList
        {
            get { return _packTypeList; }
            set { _packTypeList = value; }
        }

        public ViewAction ParentSearchCommand { get; set; }

        public ViewAction PreviousInventoryCommand { get; set; }

        private ObservableCollection<UserDefinedComboListViewModel> _reportGroupList = new ObservableCollection<UserDefinedComboListViewModel>();
        public ObservableCollection<UserDefinedComboListViewModel> ReportGroupList
        {
            get { return _reportGroupList; }
            set { _reportGroupList = value; }
        }

        public ViewAction RowSearchCommand { get; set; }

        private InventoryTabItem _selectedInventoryTabItem;
        /// <summary>
        /// Every assignment, including the first one in LoadInventoryTabItems, calls SetView, so
        /// MainView follows the selected tab.
        /// </summary>
        public InventoryTabItem SelectedInventoryTabItem
        {
            get { return _selectedInventoryTabItem; }
            set
            {
                _selectedInventoryTabItem = value;
                NotifyChanged("SelectedInventoryTabItem");
                SetView();
            }
        }

        /// <summary>
        /// Font sizes 10 through 57, because Enumerable.Range(10, 48) starts at 10 and yields 48
        /// values. A new collection is built on every read. The default text size 12 from
        /// LoadDefaults lies in this range.
        /// </summary>
        public ObservableCollection<int> TextSizeList => new ObservableCollection<int>(Enumerable.Range(10, 48).ToList());

        /// <summary>
        /// The two fixed choices for Model.UnitInventory; LoadDefaults starts that field as an
        /// empty string, which matches neither.
        /// </summary>
        private ObservableCollection<string> _unitInventoryList = new ObservableCollection<string>() { "Standard Pack", "Vehicle ID" };
        public ObservableCollection<string> UnitInventoryList
        {
            get { return _unitInventoryList; }
            set { _unitInventoryList = value; }
        }

        private ObservableCollection<YardListDataViewModel> _yardList = new ObservableCollection<YardListDataViewModel>();
        /// <summary>
        /// Filled by LoadComboLists with enabled yards only, then trimmed by FilterYardList.
        /// </summary>
        public ObservableCollection<YardListDataViewModel> YardList
        {
            get { return _yardList; }
            set { _yardList = value; }
        }

        #region Methods

        /// <summary>
        /// Copies the current item into Model.ParentInventoryInfo, formats its name and price, then
        /// opens another Inventory Edit view with this view model as its parameter. The price text
        /// is the invariant-culture price, a slash and the price unit's code: a price of 12.5 with
        /// a unit coded LB gives "12.5 / LB", and with no matching unit it ends in "/ ". When that
        /// view closes, CloneFormClosed clears these parent fields again.
        /// </summary>
        public void Clone()
        {
            Model.ParentInventoryInfo = new InventoryInformation();
            Mapper.Map(Model, Model.ParentInventoryInfo);
            Model.ParentInventoryName = Model.ParentInventoryInfo.PrintDescription;
            var unit = CommodityUnitList.FirstOrDefault(unit => unit.Id == Model.ParentInventoryInfo.PriceUomId);
            Model.ParentInventoryPrice = Model.ParentInventoryInfo.Price.ToString(CultureInfo.InvariantCulture) + " / " + (unit == null ? "" : unit.CodeValue);

            var sink = new ViewResultEventSinks();
            sink.ViewClosed += CloneFormClosed;
            Controller.Action("Inventory", "Edit", new ModelParameter<InventoryEditViewModel>(this), sink);
        }

        /// <summary>
        /// Deletes the item on the server inside the item's session; success closes this view, and
        /// failure shows the error unless the response asks to suppress it. The Delete action
        /// follows DeleteEnabled, which CanDelete sets from the server for existing items and which
        /// LoadDefaults and LoadCloneInventoryData set to true.
        /// </summary>
        public void Delete()
        {
            AsyncWorker.Execute(() =>
            {
                var request = new DeleteInventoryCommodityRequest { InventoryId = Model.Id };
                request.CurrentSession = SessionHelper.ProcessSession(CurrentSession, Model.Id, this, 0);
                return DeleteInventoryCommodity(request); ;
            },
            response =>
            {
                if (response.Success)
                    Controller.CloseViewForModel(this);
                else if (response.SuppressMessage == false)
                    MessageBoxHelper.ShowError(response.FailureInformation);
            },
            null, ModelStatus.Working);
        }

        /// <summary>
        /// Runs when the model reports a yard change. It gets the yard's default scale unit and
        /// picks the entry in CommodityUnitList whose code equals the enum name; for
        /// DefaultScaleWeight.LB that is a unit coded "LB". If no unit has that code, DefaultUomId
        /// becomes null.
        /// </summary>
        public void LoadYardDefaultUnit()
        {
            var defaultWeightUnit = GetYardDefaultUnit();
            var defaultWeightType = CommodityUnitList.FirstOrDefault(itm => itm.CodeValue == defaultWeightUnit.ToString());

            Model.DefaultUomId = defaultWeightType?.Id;
        }

        /// <summary>
        /// With no tab selected, or a tab type not listed below, MainView keeps its previous value.
        /// </summary>
        public void SetView()
        {
            if (SelectedInventoryTabItem == null)
                return;

            switch (SelectedInventoryTabItem.InventoryTabType)
            {
                case InventoryTabType.General:
                    MainView = "InventoryEditGeneral";
                    break;
                case InventoryTabType.GeneralLedger:
                    MainView = "InventoryEditGeneralLedger";
                    break;
                case InventoryTabType.MenuButton:
                    MainView = "InventoryEditMenuButton";
                    break;
                case InventoryTabType.RelatedItems:
                    MainView = "InventoryEditRelatedItems";
                    break;
                case InventoryTabType.Shipping:
                    MainView = "InventoryEditShipping";
                    break;
                case InventoryTabType.Price:
                    MainView = "InventoryEditPrice";
                    break;
            }
        }

        /// <summary>
        /// Each static wrapper below makes one service call and casts the result with as, so a null
        /// result or a response of another type is replaced by the one from
        /// ServiceHelper.PopulateNullResponse; callers then branch on Success rather than checking
        /// for null.
        /// </summary>
        private static CanDeleteInventoryCommodityResponse CanDeleteInventoryCommodity(CanDeleteInventoryCommodityRequest request)
        {
            var response = new ServiceHelper().Call(service => service.CanDeleteInventoryCommodity(request)) as CanDeleteInventoryCommodityResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<CanDeleteInventoryCommodityResponse>();
            return response;
        }

        /// <summary>
        /// Used by Delete.
        /// </summary>
        private static DeleteInventoryCommodityResponse DeleteInventoryCommodity(DeleteInventoryCommodityRequest request)
        {
            var response = new ServiceHelper().Call(service => service.DeleteInventoryCommodity(request)) as DeleteInventoryCommodityResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<DeleteInventoryCommodityResponse>();
            return response;
        }

        /// <summary>
        /// Used by DemoteParentInventory; besides Success, the response's Demoted flag says whether
        /// the server made the change.
        /// </summary>
        private static DemoteInventoryToChildResponse DemoteInventoryToChild(DemoteInventoryToChildRequest request)
        {
            var response = new ServiceHelper().Call(service => service.DemoteInventoryToChild(request)) as DemoteInventoryToChildResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<DemoteInventoryToChildResponse>();
            return response;
        }

        /// <summary>
        /// Called directly by GetYardDefaultUnit, outside AsyncWorker.
        /// </summary>
        private static GetDefaultWeightUnitByYardResponse GetDefaultWeightUnitByYard(GetDefaultWeightUnitByYardRequest request)
        {
            var response = new ServiceHelper().Call(service => service.GetDefaultWeightUnitByYard(request)) as GetDefaultWeightUnitByYardResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetDefaultWeightUnitByYardResponse>();
            return response;
        }

        /// <summary>
        /// Used once per screen, by LoadComboLists.
        /// </summary>
        private static GetInventoryComboListsResponse GetInventoryComboLists(GetInventoryComboListsRequest request)
        {
            var response = new ServiceHelper().Call(service => service.GetInventoryComboLists(request)) as GetInventoryComboListsResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetInventoryComboListsResponse>();
            return response;
        }

        /// <summary>
        /// Used by LoadData.
        /// </summary>
        private static GetInventoryItemResponse GetInventoryItem(GetInventoryItemRequest request)
        {
            var response = new ServiceHelper().Call(service => service.GetInventoryItem(request)) as GetInventoryItemResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetInventoryItemResponse>();
            return response;
        }

        /// <summary>
        /// Used by LoadParentCommodity.
        /// </summary>
        private static GetParentInventoryItemResponse GetParentInventoryItem(GetParentInventoryItemRequest request)
        {
            var response = new ServiceHelper().Call(service => service.GetParentInventoryItem(request)) as GetParentInventoryItemResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetParentInventoryItemResponse>();
            return response;
        }

        /// <summary>
        /// Used by both LoadRelated and FilterYardList, each time with Model.ParentId.
        /// </summary>
        private static GetRelatedInventoryResponse GetRelatedInventory(GetRelatedInventoryRequest request)
        {
            var response = new ServiceHelper().Call(service => service.GetRelatedInventory(request)) as GetRelatedInventoryResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetRelatedInventoryResponse>();
            return response;
        }

        /// <summary>
        /// Used by LoadChildCommodities.
        /// </summary>
        private static LoadChildCommoditiesResponse LoadChildCommodities(LoadChildCommoditiesRequest request)
        {
            var response = new ServiceHelper().Call(service => service.LoadChildCommodities(request)) as LoadChildCommoditiesResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<LoadChildCommoditiesResponse>();
            return response;
        }

        /// <summary>
        /// Used by PromoteInventory; the request carries only the description, and the response
        /// carries the parent id the item then takes.
        /// </summary>
        private static PromoteInventoryItemToParentResponse PromoteInventoryToParent(PromoteInventoryItemToParentRequest request)
        {
            var response = new ServiceHelper().Call(service => service.PromoteInventoryToParent(request)) as PromoteInventoryItemToParentResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<PromoteInventoryItemToParentResponse>();
            return response;
        }

        /// <summary>
        /// Used by Save.
        /// </summary>
        private static SaveInventoryItemResponse SaveInventoryItem(SaveInventoryItemRequest request)
        {
            var response = new ServiceHelper().Call(service => service.SaveInventoryItem(request)) as SaveInventoryItemResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<SaveInventoryItemResponse>();
            return response;
        }

        /// <summary>
        /// Handles three alert types from the model and ignores any other. InvalidateAllActions
        /// re-evaluates the toolbar actions' checks, such as those of Clone and Delete.
        /// </summary>
        private void Alert(object sender, AlertEventArgs alertEventArgs)
        {
            switch (alertEventArgs.AlertType)
            {
                case AlertType.InvalidateActionsRequired:
                    InvalidateAllActions();
                    break;
                case AlertType.SelectedYardChanged:
                    LoadYardDefaultUnit();
                    break;
                case AlertType.StatusChange:
                    NotifyChanged(nameof(IsActive));
                    break;
            }
        }

        /// <summary>
        /// Asks the server whether the item can be deleted, copies the answer into DeleteEnabled,
        /// then re-evaluates the actions so the Delete button follows it. New items are skipped,
        /// keeping the value LoadDefaults set, and a failed call changes nothing.
        /// </summary>
        private void CanDelete()
        {
            if (_isNewItem)
                return;
            AsyncWorker.Execute(() => CanDeleteInventoryCommodity(new CanDeleteInventoryCommodityRequest { InventoryId = Model.Id }), response =>
            {
                if (response.Success)
                {
                    Model.DeleteEnabled = response.CanDelete;
                    InvalidateAllActions();
                }
            }, this, ModelStatus.Working);
        }

        /// <summary>
        /// Final step of the Save action after ValidateEntries. An item must either be a parent or
        /// have a parent id; otherwise only a notification is shown. A change of the parent flag
        /// against InitialIsParentItem asks for confirmation and goes through PromoteInventory or
        /// DemoteParentInventory, which save afterwards; answering No leaves the item unsaved.
        /// </summary>
        private void CheckIfParent()
        {
            if (Model.IsParentItem == false && Model.ParentId == Guid.Empty)
            {
                Controller.Notification("Please select parent" + Environment.NewLine + " or assign as parent");
                return;
            }

            // A new item marked as parent always goes through promotion, because
            // InitialIsParentItem is only set for an item that was loaded or saved. An existing
            // parent that stays a parent falls through to a plain save.
            if ((Model.IsParentItem && Model.InitialIsParentItem == false) || (Model.IsParentItem && _isNewItem))
            {
                MessageBoxHelper.Show("", @"You are about to promote this Inventory to a parent, do you want to continue?", MessageBoxButtons.YesNo, MessageBoxImages.Question, (dialogResult) =>
                {
                    if (dialogResult.ModelMessageBox.Result == MessageBoxResults.Yes)
                        PromoteInventory();
                });
            }
            else if ((Model.IsParentItem == false) && Model.InitialIsParentItem)
            {
                MessageBoxHelper.Show("", @"You are about to demote this Inventory to a child, do you want to continue?", MessageBoxButtons.YesNo, MessageBoxImages.Question, (dialogResult) =>
                {
                    if (dialogResult.ModelMessageBox.Result == MessageBoxResults.Yes)
                        DemoteParentInventory();
                });
            }
            else
                Save();
        }

        /// <summary>
        /// Empties the parent fields borrowed by Clone or left from an earlier load, then raises a
        /// change notification with an empty property name; callers follow with LoadRelated to
        /// rebuild them.
        /// </summary>
        private void ClearParentInfo()
        {
            Model.ParentInventoryInfo = null;
            Model.ParentInventoryName = "";
            Model.ParentInventoryPrice = "";

            NotifyChanged("");
        }

        /// <summary>
        /// Runs when the view opened by Clone closes; related items are reloaded from the server
        /// afterwards.
        /// </summary>
        private void CloneFormClosed(object sender, ViewResultEventArgs args)
        {
            ClearParentInfo();
            LoadRelated();
        }

        /// <summary>
        /// Only a Yes answer starts Clone.
        /// </summary>
        private void CloneWarning()
        {
            MessageBoxHelper.Show("", @"You are about to clone" + Model.PrintDescription + ", do you want to continue?", MessageBoxButtons.YesNo, MessageBoxImages.Question, (dialogResult) =>
            {
                if (dialogResult.ModelMessageBox.Result == MessageBoxResults.Yes)
                    Clone();
            });
        }

        /// <summary>
        /// When ParentInventoryInfo describes this same item, only a warning is shown, asking for a
        /// new parent first; another parent is set through ParentSearch and LoadParentCommodity.
        /// Otherwise the server decides, and Demoted false leads to the warning about child
        /// commodities. A failed call shows nothing.
        /// </summary>
        private void DemoteParentInventory()
        {
            if (Model.ParentInventoryInfo.Id == Model.Id)
            {
                StatusMessageHelper.Show("In order to demote this commodity you must first assign a new parent inventory.", ApplicationStatus.Warning);
                return;
            }

            AsyncWorker.Execute(() =>
            {
                var request = new DemoteInventoryToChildRequest { ParentId = Model.ParentId, InventoryId = Model.Id };
                request.CurrentSession = SessionHelper.ProcessSession(CurrentSession, Model.Id, this, 0);
                return DemoteInventoryToChild(request); ;
            },
            response =>
            {
                if (response.Success)
                {
                    if (response.Demoted)
                    {
                        // The flag is cleared before Save so the item is saved as a child; Save
                        // then sets InitialIsParentItem to match.
                        Model.IsParentItem = false;
                        Save();
                    }
                    else
                        StatusMessageHelper.Show("In order to demote this Inventory you must reassign all the child commodities associated with it.", ApplicationStatus.Warning);
                }
            },
            this, ModelStatus.Working);
        }

        /// <summary>
        /// Opens the selected related item in its own edit view after checking the user's role
        /// permission for that item's yard. With the empty id list there, IndexOf gives -1 and the
        /// count is 0, so both -1 &gt; 0 and -1 &lt; -1 are false and both navigation flags stay
        /// off. Closing it reloads parent info and related items here.
        /// </summary>
        private void EditRelated()
        {
            if (Model.SelectedRelatedInventory == null)
                return;

            var hasPermission = Classes.Helper.LoadRolePermission(52, Model.SelectedRelatedInventory.YardId);
            if (!hasPermission)
            {
                StatusMessageHelper.Show(string.Format("Current user does not have permission to access inventory at '{0}'", Model.SelectedRelatedInventory.Yard), ApplicationStatus.Warning);
                return;
            }

            var sink = new ViewResultEventSinks();
            sink.ViewClosed += EditRelatedClosed;
            Controller.Action("Inventory", "Edit", new ModelParameter<Guid, List<Guid>>(Model.SelectedRelatedInventory.Id, new List<Guid>()), sink);
        }

        private void EditRelatedClosed(object sender, ViewResultEventArgs args)
        {
            ClearParentInfo();
            LoadRelated();
        }

        /// <summary>
        /// Removes from YardList each yard holding another item under the same parent, but keeps
        /// the current item's own yard. Example: related items in yards A and B while this item is
        /// in A removes only B. It then continues the load chain with LoadChildCommodities; new
        /// items skip both steps.
        /// </summary>
        private void FilterYardList()
        {
            if (_isNewItem)
                return;

            AsyncWorker.Execute(() => GetRelatedInventory(new GetRelatedInventoryRequest { ParentId = Model.ParentId }), response =>
            {
                if (response.Success)
                {
                    // Filters the Yard list by removing all the yards that already have a related inventory.
                    foreach (var inventory in response.ParentInventoryList)
                    {
                        foreach (var yard in YardList)
                        {
                            if (inventory.YardId == yard.Id && inventory.YardId != Model.YardId)
                            {
                                YardList.Remove(yard);
                                // Removing from the collection being enumerated would make the
                                // next step of that foreach throw, so the inner loop stops after
                                // the one matching yard.
                                break;
                            }
                        }
                    }

                    LoadChildCommodities();
                }
                else
                    MessageBoxHelper.ShowError(response.FailureInformation);
            }, this, ModelStatus.Working);
        }

        /// <summary>
        /// Builds the blank model used when navigating, subscribed to Alert like the constructor's
        /// model so yard and status changes keep being handled.
        /// </summary>
        private InventoryEditModel GetClearedModel()
        {
            var result = new InventoryEditModel();
            result.Alert += Alert;
            return result;
        }

        /// <summary>
        /// Handles the close of the parent lookup opened by ParentSearch. The chosen item's
        /// ParentId becomes this item's parent id, and then both loads start their own calls; for
        /// an existing child, LoadRelated requests the parent a second time. A lookup with no
        /// selected item changes nothing.
        /// </summary>
        private void GetFormClosed(object sender, ViewResultEventArgs args)
        {
            var viewModel = args.ViewResult.Model as InventoryLookupViewModel;
            if (viewModel?.SelectedInventoryItem != null)
            {
                Model.ParentId = viewModel.SelectedInventoryItem.ParentId;
                LoadParentCommodity();
                LoadRelated();
            }
        }

        /// <summary>
        /// A cancelled lookup, or one without a location, leaves the current defaults untouched.
        /// </summary>
        private void GetLocationClosed(object sender, ViewResultEventArgs args)
        {
            var viewModel = args.ViewResult.Model as Location.LocationRowSelectViewModel;

            if (viewModel == null || viewModel.IsCancel || viewModel.SelectedLocation == null)
                return;

            Model.DefaultLocationId = viewModel.SelectedLocation.Id;
            // A location chosen without a row clears the default row.
            Model.DefaultLocationRowId = viewModel.SelectedLocationRow?.Id;
            Model.DefaultLocation = viewModel.SelectedLocation.Name;
            Model.DefaultRow = viewModel.SelectedLocationRow?.Description;
        }

        /// <summary>
        /// Returns LB when no yard is chosen or when the service call fails, otherwise the yard's
        /// configured unit. The call runs synchronously on the caller's thread.
        /// </summary>
        private DefaultScaleWeight GetYardDefaultUnit()
        {
            var selectedYard = DefaultScaleWeight.LB;
            if (Model.YardId == Guid.Empty)
                return selectedYard;

            var response = GetDefaultWeightUnitByYard(new GetDefaultWeightUnitByYardRequest { YardId = Model.YardId });
            if (response.Success)
                selectedYard = response.DefaultScaleWeight;

            return selectedYard;
        }

        /// <summary>
        /// The Status action that calls this is enabled only while InventoryProcessingDisabled is
        /// false.
        /// </summary>
        private void InventoryStatus()
        {
            Controller.Action("Inventory", "InventoryStatus", new ModelParameter<Guid, Guid>(Model.Id, Model.YardId));
        }

        /// <summary>
        /// Creates the toolbar actions, the lookup and navigation commands, and the close handler.
        /// The second lambda of each toolbar action is its check, re-evaluated after
        /// InvalidateAllActions: Clone follows Model.CanClone, Delete follows DeleteEnabled, and
        /// Status follows InventoryProcessingDisabled; Save and Close have no check. Save starts at
        /// ValidateEntries instead of saving directly.
        /// </summary>
        private void LoadActions()
        {
            Actions.Add(new ViewAction("Clone", false, (a, o) => CloneWarning(), (a, o) => Model.CanClone, brushResourceKey: "CODE.Framework-Icon-Copy"));
            Actions.Add(new ViewAction(Classes.Helper.GetTextOptionsText(TextBindingName.Delete), false, (a, o) => Delete(), (a, o) => Model.DeleteEnabled, brushResourceKey: "CODE.Framework-Icon-Remove"));
            Actions.Add(new ViewAction(Classes.Helper.GetTextOptionsText(TextBindingName.Status), false, (a, o) => InventoryStatus(), (a, o) => Model.InventoryProcessingDisabled == false, brushResourceKey: "CODE.Framework-Icon-Zoom"));
            Actions.Add(new ViewAction(Classes.Helper.GetTextOptionsText(TextBindingName.Save), false, (a, o) => ValidateEntries(), brushResourceKey: "CODE.Framework-Icon-Save"));
            Actions.Add(new ViewAction(Classes.Helper.GetTextOptionsText(TextBindingName.Close), false, (a, o) => Controller.CloseViewForModel(this), brushResourceKey: "CODE.Framework-Icon-ClosePane"));

            ParentSearchCommand = new ViewAction("Path Lookup", false, (a, o) => ParentSearch());
            LocationSearchCommand = new ViewAction("Location Lookup", false, (a, o) => LocationSearch());
            EditRelatedInventoryCommand = new ViewAction("Edit", false, (a, o) => EditRelated());
            // While LockScreenHelper.CanExecute is false, both navigation commands only show a
            // loading warning; LoadData ends by unlocking the screen.
            PreviousInventoryCommand = new ViewAction(Classes.Helper.GetTextOptionsText(TextBindingName.Navigate), false, (a, o) =>
            {
                if (LockScreenHelper.CanExecute() == false)
                    StatusMessageHelper.Show(Classes.Helper.GetTextOptionsText(TextBindingName.ScreenIsLoading), ApplicationStatus.Warning);
                else
                    LoadPreviousInventory();
            });
            NextInventoryCommand = new ViewAction(Classes.Helper.GetTextOptionsText(TextBindingName.Navigate), false, (a, o) =>
            {
                if (LockScreenHelper.CanExecute() == false)
                    StatusMessageHelper.Show(Classes.Helper.GetTextOptionsText(TextBindingName.ScreenIsLoading), ApplicationStatus.Warning);
                else
                    LoadNextInventory();
            });

            // On close, a save request serves only to carry the session: it is built over all of
            // the session's item ids and passed to PostServiceClearSession with the model and
            // session ids.
            Closed += (sender, args) =>
            {
                var request = new SaveInventoryItemRequest();
                request.CurrentSession = SessionHelper.ProcessSession(CurrentSession, CurrentSession.ItemIds, this, 0);
                SessionHelper.PostServiceClearSession(request, CurrentSession.ModelId, CurrentSession.SessionId);
            };
        }

        /// <summary>
        /// Rebuilds the child commodities of a saved item. The list is cleared before the call, so
        /// it stays empty if the call fails. AssignedCommoditiesExist records whether any child
        /// came back, each child's colour strings become brushes through BrushConverter, and parent
        /// items among them get the parent icon.
        /// </summary>
        private void LoadChildCommodities()
        {
            if (Model.Id == Guid.Empty || _isNewItem)
                return;

            Model.Commodities.Clear();
            AsyncWorker.Execute(() => LoadChildCommodities(new LoadChildCommoditiesRequest { InventoryId = Model.Id }), response =>
            {
                if (response.Success)
                {
                    Model.AssignedCommoditiesExist = response.CommodityList.Any();
                    foreach (var item in response.CommodityList)
                    {
                        var viewModel = new CommodityListDataViewModel();
                        Mapper.Map(item, viewModel);
                        viewModel.Yard = item.Name;
                        viewModel.Foreground = (SolidColorBrush)new BrushConverter().ConvertFromString(item.ForegroundColor);
                        viewModel.TileBackgroundBrush = (SolidColorBrush)new BrushConverter().ConvertFromString(item.BackgroundColor);
                        if (item.IsParentItem) viewModel.ParentImage = Model.ParentImageBrush;
                        Model.Commodities.Add(viewModel);
                    }
                }
                else
                    MessageBoxHelper.ShowError(response.FailureInformation);
            }, this, ModelStatus.Working);
        }

        /// <summary>
        /// Copies the mapped fields of the source screen's model, then clears the yard and parent
        /// flag, enables Delete and gives a fresh id, so saving uses an id different from the
        /// source's.
        /// </summary>
        private void LoadCloneInventoryData(InventoryEditViewModel clone)
        {
            Mapper.Map(clone.Model, Model);
            Model.YardId = Guid.Empty;
            Model.IsParentItem = false;
            Model.DeleteEnabled = true;
            Model.Id = Guid.NewGuid(); ;

            // LoadRelated returns at once if the copied model has no parent id.
            LoadRelated();
        }


        /// <summary>
        /// Fetches every lookup list in one call: yards, units and five user-defined types, leaving
        /// out disabled yards. Lists are only appended to; this runs once, from a constructor.
        /// Whether or not the call succeeded, the callback then loads the item or the clone.
        /// </summary>
        private void LoadComboLists(InventoryEditViewModel inventoryClone = null)
        {
            AsyncWorker.Execute(() => GetInventoryComboLists(new GetInventoryComboListsRequest
            {
                IncludeYards = true,
                IncludeUnits = true,
                RequestList = new List<UserDefinedType>
                {
                    UserDefinedType.CommodityType,
                    UserDefinedType.InvenotryReportGroup,
                    UserDefinedType.PackType,
                    UserDefinedType.GlThirdPartyAccount,
                    UserDefinedType.GlRelatedPartyAccount
                }
            }), response =>
            {
                if (response.Success)
                {
                    foreach (var commodity in response.CommodityTypes)
                    {
                        CommodityTypeList.Add(new UserDefinedComboListViewModel()
                        {
                            Id = commodity.Id,
                            CodeValue = commodity.CodeValue
                        });
                    }

                    foreach (var reportGroup in response.InvenotryReportGroup)
                    {
                        ReportGroupList.Add(new UserDefinedComboListViewModel()
                        {
                            Id = reportGroup.Id,
                            CodeValue = reportGroup.CodeValue
                        });
                    }

                    foreach (var unitList in response.CommodityUnits)
                    {
                        CommodityUnitList.Add(new UserDefinedComboListViewModel()
                        {
                            Id = unitList.Id,
                            CodeValue = unitList.Code
                        });
                    }

                    foreach (var glCodes in response.GlAccountTypes)
                    {
                        GlAccountList.Add(new UserDefinedComboListViewModel()
                        {
                            Id = glCodes.Id,
                            CodeValue = glCodes.CodeValue
                        });
                    }

                    foreach (var packType in response.PackTypes)
                    {
                        PackTypeList.Add(new UserDefinedComboListViewModel()
                        {
                            Id = packType.Id,
                            CodeValue = packType.CodeValue
                        });
                    }

                    foreach (var yard in response.YardList.Where(y => !y.IsDisabled))
                    {
                        YardList.Add(new YardListDataViewModel()
                        {
                            Id = yard.Id,
                            Name = yard.Name
                        });
                    }
                }
                else
                    MessageBoxHelper.ShowError(response.FailureInformation);

                if (inventoryClone == null)
                {
                    LoadData(Model.Id);
                    // Example: with three ids and Model.Id at index 2, previous is enabled and
                    // next is not.
                    var index = InventoryIdList.IndexOf(Model.Id);
                    SetNavigationButtonStatus(index);
                }
                else
                    LoadCloneInventoryData(inventoryClone);

            }, this, ModelStatus.Working);
        }

        /// <summary>
        /// Loads the item with the given id into Model, or sets defaults for Guid.Empty. On success
        /// the item is mapped in, the shipping tolerance is shown as a percentage (0.05 becomes 5),
        /// IsActive is the inverse of IsDisabled, and the related-items chain starts. Both branches
        /// run CanDelete and unlock the screen, also after a failed load.
        /// </summary>
        private void LoadData(Guid id)
        {
            ColorList = ColorPallet.Standard;
            if (id != Guid.Empty)
            {
                AsyncWorker.Execute(() =>
                {
                    var request = new GetInventoryItemRequest { Id = id };
                    request.CurrentSession = SessionHelper.ProcessSession(CurrentSession, id, this, 0);
                    return GetInventoryItem(request);
                },
                response =>
                {
                    if (response.Success)
                    {
                        // Only a parent sets this flag here; for a child it keeps whatever value
                        // the model already had before mapping.
                        if (response.InventoryItem.IsParentItem)
                            Model.InitialIsParentItem = true;

                        Mapper.Map(response.InventoryItem, Model);
                        Model.ShippingToleranceDisplay = Model.ShippingTolerance * 100;
                        Model.IsActive = !Model.IsDisabled;

                        LoadRelated();
                    }
                    else
                    {
                        if (response.SuppressMessage == false)
                            StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Error);
                    }

                    CanDelete();
                    NotifyChanged();

                    LockScreenHelper.UnlockScreen();
                },
                this, ModelStatus.Working);
            }
            else
            {
                LoadDefaults();
                CanDelete();
                LockScreenHelper.UnlockScreen();
            }
        }

        /// <summary>
        /// Resets the editable fields for a new item: a fresh id, no yard and no commodity type so
        /// ValidateEntries will ask for them, zero prices, text size 12 and null lookups.
        /// </summary>
        private void LoadDefaults()
        {
            Model.Id = Guid.NewGuid();
            Model.YardId = Guid.Empty;
            Model.Code = string.Empty;
            Model.IsDisabled = false;
            Model.LastModifiedDate = DateTime.Now;
            Model.PrintDescription = string.Empty;
            Model.Taxable = false;
            Model.PackTypeUdlvId = null;
            Model.CommodityTypeUdlvId = Guid.Empty;
            Model.ReportGroupTypeUdlvId = null;
            Model.DefaultUomId = null;
            Model.Price = 0;
            Model.PriceUomId = null;
            Model.MinPrice = 0;
            Model.MinPriceUomId = null;
            Model.ForegroundColor = string.Empty;
            Model.BackgroundColor = string.Empty;
            Model.TextSize = 12;
            Model.MenuText = string.Empty;
            Model.UnitInventory = string.Empty;
            Model.GeneralLedgerIdCode = string.Empty;
            Model.GlPurchasesThirdPartyUdlvId = null;
            Model.GlSalesThirdPartyUdlvId = null;
            Model.GlCogsThirdPartyUdlvId = null;
            Model.GlPurchasesRelatedCompanyUdlvId = null;
            Model.GlSalesRelatedCompanyUdlvId = null;
            Model.GlCogsRelatedCompanyUdlvId = null;
            Model.InventoryProcessingDisabled = false;
            Model.IsParentItem = false;
            Model.ParentInventoryName = string.Empty;
            Model.ParentInventoryPrice = string.Empty;
            Model.DeleteEnabled = true;
            Model.DefaultLocationId = null;
            Model.DefaultLocationRowId = null;

            // This flag is set only here and cleared once a save succeeds, so the screen treats
            // the item as new until it is saved.
            _isNewItem = true;
        }

        /// <summary>
        /// Builds the six tabs in display order; selecting General here gives MainView its first
        /// value.
        /// </summary>
        private void LoadInventoryTabItems()
        {
            InventoryTabItems = new ObservableCollection<InventoryTabItem>
            {
                new InventoryTabItem
                {
                    InventoryTabType = InventoryTabType.General,
                    Text1 = Classes.Helper.GetTextOptionsText(TextBindingName.General)
                },
                new InventoryTabItem
                {
                    InventoryTabType = InventoryTabType.Price,
                    Text1 = Classes.Helper.GetTextOptionsText(TextBindingName.Price)
                },
                new InventoryTabItem
                {
                    InventoryTabType = InventoryTabType.Shipping,
                    Text1 = Classes.Helper.GetTextOptionsText(TextBindingName.Shipping)
                },
                new InventoryTabItem
                {
                    InventoryTabType = InventoryTabType.RelatedItems,
                    Text1 = Classes.Helper.GetTextOptionsText(TextBindingName.RelatedItems)
                },
                new InventoryTabItem
                {
                    InventoryTabType = InventoryTabType.MenuButton,
                    Text1 = Classes.Helper.GetTextOptionsText(TextBindingName.MenuButton)
                },
                new InventoryTabItem
                {
                    InventoryTabType = InventoryTabType.GeneralLedger,
                    Text1 = Classes.Helper.GetTextOptionsText(TextBindingName.GeneralLedger)
                }
            };

            SelectedInventoryTabItem = InventoryTabItems.First(t => t.InventoryTabType == InventoryTabType.General);
        }

        /// <summary>
        /// Saves the current item and, only when the save succeeds, loads the next id. Example:
        /// with ids [a, b, c] and b showing, index 1 is below 2, so c is loaded and next turns off.
        /// If Model.Id is not in the list, index is -1 and the first id is loaded. The buttons
        /// change right away, before the save returns.
        /// </summary>
        private void LoadNextInventory()
        {
            var index = InventoryIdList.IndexOf(Model.Id);

            if (InventoryIdList.Count() - 1 > index)
            {
                Save(LoadData, InventoryIdList[index + 1]);
                SetNavigationButtonStatus(index + 1);
            }
            else
                StatusMessageHelper.Show(Classes.Helper.GetTextOptionsText(TextBindingName.NoMoreInventoryItems), ApplicationStatus.Warning);
        }

        /// <summary>
        /// Loads the details of Model.ParentId. A returned inventory with an empty id is treated as
        /// no parent and changes nothing, and a failed call leaves an empty InventoryInformation.
        /// When a parent is found, its name and price text are set as in Clone, and FilterYardList
        /// continues the chain.
        /// </summary>
        private void LoadParentCommodity()
        {
            AsyncWorker.Execute(() => GetParentInventoryItem(new GetParentInventoryItemRequest { ParentId = Model.ParentId }), response =>
            {
                if (response.Success)
                {
                    if (response.Inventory.Id != Guid.Empty)
                    {
                        Model.ParentInventoryInfo = response.Inventory;
                        Model.ParentInventoryName = Model.ParentInventoryInfo.PrintDescription;

                        var unit = string.Empty;
                        foreach (var item in CommodityUnitList)
                        {
                            if (item.Id == Model.ParentInventoryInfo.PriceUomId)
                            {
                                unit = item.CodeValue;
                            }
                        }
                        Model.ParentInventoryPrice = Model.ParentInventoryInfo.Price.ToString(CultureInfo.InvariantCulture) + " / " + unit;

                        FilterYardList();
                        return;
                    }
                }
                else
                    Model.ParentInventoryInfo = new InventoryInformation();
            }, this, ModelStatus.Working);
        }

        /// <summary>
        /// Mirrors LoadNextInventory: at index 0, or with an id missing from the list (-1), only
        /// the no-more-items warning is shown and nothing is saved.
        /// </summary>
        private void LoadPreviousInventory()
        {
            var index = InventoryIdList.IndexOf(Model.Id);

            if (index > 0)
            {
                Save(LoadData, InventoryIdList[index - 1]);
                SetNavigationButtonStatus(index - 1);
            }
            else
                StatusMessageHelper.Show(Classes.Helper.GetTextOptionsText(TextBindingName.NoMoreInventoryItems), ApplicationStatus.Warning);
        }

        /// <summary>
        /// Lists the other items sharing this item's parent, leaving out the item itself; without a
        /// parent id it returns before clearing, so the old list stays. Empty colour strings give
        /// no brush. For a saved child the chain continues with LoadParentCommodity; for a parent
        /// or a new item it goes straight to FilterYardList.
        /// </summary>
        private void LoadRelated()
        {
            if (Model.ParentId == Guid.Empty)
                return;
            Model.RelatedInventoryList.Clear();

            AsyncWorker.Execute(() => GetRelatedInventory(new GetRelatedInventoryRequest { ParentId = Model.ParentId }), response =>
            {
                if (response.Success)
                {
                    foreach (var item in response.ParentInventoryList.Where(item => item.Id != Model.Id))
                    {
                        var viewModel = new InventoryListDataViewModel();
                        Mapper.Map(item, viewModel);
                        viewModel.Foreground = string.IsNullOrEmpty(item.ForegroundColor) ? null : (SolidColorBrush)new BrushConverter().ConvertFromString(item.ForegroundColor);
                        viewModel.TileBackgroundBrush = string.IsNullOrEmpty(item.BackgroundColor) ? null : (SolidColorBrush)new BrushConverter().ConvertFromString(item.BackgroundColor);
                        viewModel.ParentImage = viewModel.IsParentItem ? Model.ParentImageBrush : null;
                        Model.RelatedInventoryList.Add(viewModel);
                    }

                    if (!Model.IsParentItem && !_isNewItem)
                    {
                        LoadParentCommodity();
                    }
                    else
                    {
                        FilterYardList();
                        NotifyChanged();
                    }
                }
                else
                    MessageBoxHelper.ShowError(response.FailureInformation);
            }, this, ModelStatus.Working);
        }

        /// <summary>
        /// Passes the current yard id to the location picker; GetLocationClosed applies the choice.
        /// </summary>
        private void LocationSearch()
        {
            var sink = new ViewResultEventSinks();
            sink.ViewClosed += GetLocationClosed;
            Controller.Action("Location", "LocationSelect", new ModelParameter<Guid>(Model.YardId), sink);
        }

        /// <summary>
        /// Opens the inventory lookup so a child item can pick its parent. Parent items get a
        /// warning instead, and when Model.CanClone is true the lookup is not opened, with no
        /// message.
        /// </summary>
        private void ParentSearch()
        {
            if (Model.IsParentItem)
            {
                StatusMessageHelper.Show(Classes.Helper.GetTextOptionsText(TextBindingName.ParentCannotHaveParent), ApplicationStatus.Warning);
                return;
            }

            if (Model.CanClone)
                return;

            var sink = new ViewResultEventSinks();
            sink.ViewClosed += GetFormClosed;
            Controller.Action("Inventory", "InventoryLookup", new ModelParameter<bool, Guid>(true, Model.YardId), sink);
        }


        /// <summary>
        /// Asks the server to create a parent from the item's print description; on success the
        /// item takes the returned parent id, becomes a parent and is saved. A failed call shows
        /// nothing and leaves the item unsaved.
        /// </summary>
        private void PromoteInventory()
        {
            AsyncWorker.Execute(() => PromoteInventoryToParent(new PromoteInventoryItemToParentRequest { Description = Model.PrintDescription }), response =>
            {
                if (response.Success)
                {
                    Model.ParentId = response.ParentId;
                    Model.IsParentItem = true;
                    Save();
                }
            }
          , this, ModelStatus.Working);
        }

        private void RefreshCommodities()
        {
            LoadChildCommodities();
        }

        /// <summary>
        /// Maps Model into a save request inside the item's session. On success the item stops
        /// being new and InitialIsParentItem follows the parent flag, so a later save with no
        /// parent change goes straight here from CheckIfParent. Failures show the error unless
        /// suppressed.
        /// </summary>
        private void Save(Action<Guid> action = null, Guid? inventoryId = null)
        {
            AsyncWorker.Execute(() =>
            {
                var request = new SaveInventoryItemRequest();
                request.CurrentSession = SessionHelper.ProcessSession(CurrentSession, Model.Id, this, 0);
                Mapper.Map(Model, request.InventoryItem);
                return SaveInventoryItem(request);
            },
              response =>
              {
                  if (response.Success)
                  {
                      _isNewItem = false;
                      Model.InitialIsParentItem = Model.IsParentItem;
                      // Only navigation passes both arguments: Model is replaced with a blank one
                      // carrying the next id, and the action, LoadData, fills it. Plain saves keep
                      // the same Model.
                      if (action != null && inventoryId != null)
                      {
                          var modelCleared = GetClearedModel();
                          Model = modelCleared;
                          if (Model != null)
                          {
                              Model.Id = inventoryId.Value;
                              action(Model.Id);
                          }
                      }
                  }
                  else if (response.SuppressMessage == false)
                      MessageBoxHelper.ShowError(response.FailureInformation);
              }, this, ModelStatus.Saving);
        }

        /// <summary>
        /// Previous is on for any index above 0 and next for any index below the last; with ids [a,
        /// b, c], index 0 gives previous off and next on.
        /// </summary>
        private void SetNavigationButtonStatus(int index)
        {
            HasPreviousItem = index > 0;
            HasNextItem = index < InventoryIdList.Count() - 1;
        }

        /// <summary>
        /// Checks commodity type first and yard second, showing only the first one missing; when
        /// both are set, CheckIfParent decides how the item is saved.
        /// </summary>
        private void ValidateEntries()
        {
            if (Model.CommodityTypeUdlvId == Guid.Empty)
            {
                Controller.Notification("Please select commodity" + Environment.NewLine + "type");
            }
            else if (Model.YardId == Guid.Empty)
            {
                Controller.Notification("Please select yard");
            }
            else
            {
                CheckIfParent();
            }
        }

        #endregion Methods
    }
}
