/*
 * A view model for adding items to a contract. It lists the contract's existing items and offers
 * an edit panel where the user picks an inventory item, unit, yard, price and order weight, then
 * saves one new item through the back-office service. The constructor sets the contract and yard,
 * decides multi-yard mode from the license list, collapses the panel and starts LoadLists; when
 * LoadLists completes, it loads the existing items. Add fills defaults and shows the panel. Save
 * validates in Presave, saves, reloads the existing items and collapses the panel again, and
 * EditItemVisibility decides which of the two actions is enabled. Price and OrderWeight recompute
 * ExtendedAmount, and YardId re-filters the inventory view.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Services.Client;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.Security;

#endregion

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
    public class EditContractItemViewModel : ViewModel, IViewModelExtended
    {
        /// <summary>
        /// Order matters here. LoadMultiYardLicense sets _multiYardOn, which LoadLists reads when
        /// it builds the inventory request. When YardId is first set, InventoryView does not exist
        /// yet, so its refresh is skipped. Each action label is looked up with First, which throws
        /// if TextOptions has no entry for that binding code.
        /// </summary>
        public EditContractItemViewModel(Guid contractId)
        {
            ContractHeadId = contractId;
            YardId = YardOptions.YardId;
            LoadMultiYardLicense();
            ResetView();
            LoadLists();
            // Save is enabled only while the edit panel is visible and Add only while it is
            // collapsed. Because EditItemVisibility's setter calls InvalidateAllActions, these two
            // lambdas are checked again whenever the panel is shown or hidden.
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Save).Text, false, o => Presave(), a => EditItemVisibility == Visibility.Visible) { Icon = "CODE.Framework-Icon-Save", IsDismissButton = false, Significance = ViewActionSignificance.Normal, IsSecure = false });
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Add).Text, false, o => AddMaterial(), a => EditItemVisibility == Visibility.Collapsed) { Icon = "CODE.Framework-Icon-Add", IsDismissButton = false, Significance = ViewActionSignificance.Normal, IsSecure = false });
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Exit).Text, false, o => Controller.CloseViewForModel(this)) { Icon = "CODE.Framework-Icon-ClosePane", IsSecure = false });
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Cancel).Text, false, o => this.Cancel()) { Icon = "CODE.Framework-Icon-ClosePane", IsSecure = false });
            // Kept outside Actions; it opens the inventory lookup for the current yard.
            GetInventoryCommand = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.GetInventory).Text, false, o => GetInventory());
        }

        /// <summary>
        /// Like every text property below, this looks the text up again on each get, and First
        /// throws InvalidOperationException when no entry has the binding code.
        /// </summary>
        public string ViewTitle
        {
            get
            {
                return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ContractItemViewTitle).Text;
            }
        }

        public string GeneralDisplay
        {
            get
            {
                return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.GeneralDisplay).Text;
            }
        }

        public string ShipmentDisplay
        {
            get
            {
                return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ShipmentDisplay).Text;
            }
        }

        public string DescriptionDisplay
        {
            get
            {
                return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Description).Text;
            }
        }

        public string YardDisplay
        {
            get
            {
                return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.YardDisplay).Text;
            }
        }

        public string InventoryDisplay
        {
            get
            {
                return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.InventoryDisplay).Text;
            }
        }
        public string MaterialDisplay
        {
            get
            {
                return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.MaterialDisplay).Text;
            }
        }

        public string PriceDisplay
        {
            get
            {
                return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.PriceDisplay).Text;
            }
        }

        public string OrderWeightDisplay
        {
            get
            {
                return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.OrderWeightDisplay).Text;
            }
        }

        public string ShippedWeightDisplay
        {
            get
            {
                return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ShippedWeightDisplay).Text;
            }
        }
        
        public string ExtendedDisplay
        {
            get
            {
                return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ExtendedDisplay).Text;
            }
        }

        public string UnitOfMeasureDisplay
        {
            get
            {
                return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.UnitOfMeasureDisplay).Text;
            }
        }

        public string UnitOfMeasureAbbreviationDisplay
        {
            get
            {
                return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.UnitOfMeasureAbbreviationDisplay).Text;
            }
        }

        public string SequenceDisplay
        {
            get
            {
                return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Sequence).Text;
            }
        }
        
        public string ExpectedShipmentsDisplay
        {
            get
            {
                return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ExpectedShipments).Text;
            }
        }

        public ViewAction GetInventoryCommand { get; set; }

        /// <summary>
        /// Set once by LoadMultiYardLicense. It decides whether the yard selector is shown, which
        /// yards the inventory request names, and how InventoryFilter matches items.
        /// </summary>
        private bool _multiYardOn;

        private Visibility _yardVisibility;
        public Visibility YardVisibility
        {
            get { return _yardVisibility; }
            set
            {
                _yardVisibility = value;
                NotifyChanged("YardVisibility");
            }
        }

        public Guid Id { get; set; }
        public Guid ContractHeadId { get; set; }
        public Guid InventoryId { get; set; }
        public Guid UnitOfMeasureId { get; set; }
        public int ContractItemStatus { get; set; }
        public string UnitOfMeasure { get; set; }

        private string _description;
        public string Description
        {
            get { return _description; }
            set
            {
                _description = value;
                NotifyChanged("Description");
            }
        }

        /// <summary>
        /// Rounds half away from zero, so a Price of 12.345 shows as 12.35, then " / " and the unit
        /// code. The Price setter raises the change for this property.
        /// </summary>
        public string DisplayPrice => Math.Round(Price, 2, MidpointRounding.AwayFromZero) + " / " + UnitOfMeasure;

        private decimal _extendedAmount;
        /// <summary>
        /// Also raises ExtendedAmountDisplay, because that property is computed from this value on
        /// every get.
        /// </summary>
        public decimal ExtendedAmount
        {
            get { return _extendedAmount; }
            set
            {
                _extendedAmount = value;
                NotifyChanged("ExtendedAmount");
                NotifyChanged("ExtendedAmountDisplay");
            }
        }

        private string _extendedAmountDisplay;
        public string ExtendedAmountDisplay
        {
            // Formats the amount with two decimals in the current culture, so an ExtendedAmount of
            // 5 shows as 5.00.
            get { return String.Format("{0:0.00}", Math.Round(ExtendedAmount, 2)); }
            set { _extendedAmountDisplay = value; }
        }
        public DateTime DateCreated { get; set; }
        private int _sequence;
        public int Sequence {
            get { return _sequence; }
            set
            {
                _sequence = value; 
                NotifyChanged("Sequence");
            }
        }

        private decimal _orderWeight;
        /// <summary>
        /// Recomputes ExtendedAmount before announcing its own change, so bindings see the new
        /// weight and amount together.
        /// </summary>
        public decimal OrderWeight
        {
            get { return _orderWeight; }
            set
            {
                _orderWeight = value;
                CalculateExtendedAmount();
                NotifyChanged("OrderWeight");
            }
        }

        private decimal _price;
        public decimal Price
        {
            get { return _price; }
            set
            {
                _price = value;
                CalculateExtendedAmount();
                NotifyChanged("Price");
                NotifyChanged("DisplayPrice");
            }
        }

        private Guid _yardId;
        /// <summary>
        /// Refreshing the view runs InventoryFilter again, so the inventory choices follow the
        /// selected yard. Before SetInventory has created the view, nothing is refreshed.
        /// </summary>
        public Guid YardId
        {
            get { return _yardId; }
            set
            {
                _yardId = value;
                NotifyChanged("YardId");
                if (InventoryView != null && InventoryView.View != null) InventoryView.View.Refresh();
            }
        }
        public string InventoryCode { get; set; }
        public int? ExpectedShipments { get; set; }

        #region Inventory CollectionViewSource
        /// <summary>
        /// SetInventory replaces this with a new instance on each call. The property itself raises
        /// no change.
        /// </summary>
        public CollectionViewSource InventoryView { get; set; }
        /// <summary>
        /// Opens the shared inventory lookup with the current YardId as a parameter; the choice is
        /// read in GetInventoryClosed when that view closes.
        /// </summary>
        private void GetInventory()
        {
            var events = new ViewResultEventSinks();
            events.ViewClosed += GetInventoryClosed;
            Controller.Action("Shared", "InventoryLookupAll", new { yardId = YardId }, events);
        }

        /// <summary>
        /// The lookup's item is matched by Id against InventoryList, so SelectedInventory is set to
        /// one of the bound list's own objects. If nothing matches, SelectedInventory becomes null,
        /// and the setter's early return leaves the edit fields unchanged.
        /// </summary>
        private void GetInventoryClosed(object sender, ViewResultEventArgs args)
        {
            var model = args.ViewResult.Model as InventoryLookupViewModel;
            if (model == null || model.SelectedInventoryItem == null) return;

            SelectedInventory = InventoryList.FirstOrDefault(inv => inv.Id == model.SelectedInventoryItem.Id);
        }
        #endregion

        #region Multi Yard
        /// <summary>
        /// A missing MultiYard license entry is treated the same as one whose HasLicense is false.
        /// In multi-yard mode the yard list loads asynchronously; otherwise YardId is pinned to the
        /// configured yard and the yard selector is collapsed.
        /// </summary>
        private void LoadMultiYardLicense()
        {
            var multiYardLicense = YardOptions.LicenseList.FirstOrDefault(t => t.SoftwareType == SoftwareModule.MultiYard);
            if (multiYardLicense == null || !multiYardLicense.HasLicense)
            {
                _multiYardOn = false;
            }
            else if (multiYardLicense.HasLicense)
            {
                _multiYardOn = true;
            }

            if (_multiYardOn)
            {
                LoadYardList();
            }
            else
            {
                YardId = YardOptions.YardId;
            }

            YardVisibility = _multiYardOn ? Visibility.Visible : Visibility.Collapsed;
        }
        public ObservableCollection<YardListDataViewModel> YardList { get; set; } = new ObservableCollection<YardListDataViewModel>();
        #endregion

        #region Entry Methods
        /// <summary>
        /// Uses the default banker's rounding (to even), unlike DisplayPrice. For example, Price
        /// 0.25 times OrderWeight 0.5 is 0.125, which rounds to 0.12. The ExtendedAmount setter
        /// then raises changes for both the amount and its display string.
        /// </summary>
        private void CalculateExtendedAmount()
        {
            ExtendedAmount = Math.Round(Price * OrderWeight, 2);
        }

        /// <summary>
        /// Resets the fields before showing the panel. Showing the panel also moves the enabled
        /// action from Add to Save.
        /// </summary>
        private void AddMaterial()
        {
            LoadDefaults();
            EditItemVisibility = Visibility.Visible;
        }

        private void ResetView()
        {
            EditItemVisibility = Visibility.Collapsed;
        }
        #endregion

        #region Inventory List
        public ObservableCollection<InventoryQuickListDataModel> InventoryList
        {
            get { return _inventoryList; }
            set
            {
                _inventoryList = value;
                NotifyChanged("InventoryList");
            }
        }

        /// <summary>
        /// Like the other static service wrappers in this class, it replaces a null response, or
        /// one of another type, with ServiceHelper.PopulateNullResponse, and callers then read
        /// Success without a null check.
        /// </summary>
        private static GetInventoryListResponse GetInventoryList(GetInventoryListRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetInventoryList(request)) as GetInventoryListResponse ?? ServiceHelper.PopulateNullResponse<GetInventoryListResponse>();
            return response;
        }

        /// <summary>
        /// Rebuilds InventoryList in place with Clear and Add, so the collection instance stays the
        /// same. Both PriceUnitOfMeasure and DefaultUnitOfMeasure take the item's default unit,
        /// while PriceUomId is copied on its own.
        /// </summary>
        private void SetInventory(GetInventoryListResponse response)
        {
            InventoryList.Clear();
            foreach (var inv in response.InventoryItems)
            {
                var mappedInv = new InventoryQuickListDataModel
                {
                    Id = inv.Id,
                    InventoryName = inv.PrintDescription,
                    YardId = inv.YardId,
                    Code = inv.Code,
                    CumulativeLoose = inv.CumulativeLoose,
                    Price = inv.Price,
                    PriceUnitOfMeasure = inv.DefaultUnitOfMeasure,
                    DefaultUnitOfMeasure = inv.DefaultUnitOfMeasure,
                    AverageCost = inv.AverageCost,
                    TotalAvailable = inv.TotalAvailable,
                    TotalOnHand = inv.TotalOnHand,
                    PriceUomId = inv.PriceUomId
                };
                InventoryList.Add(mappedInv);
            }

            // The filter handler is attached before Source is set, so the view created from the
            // source already uses InventoryFilter. The explicit Refresh applies it again.
            InventoryView = new CollectionViewSource();
            InventoryView.Filter += InventoryFilter;
            InventoryView.Source = InventoryList;
            InventoryView.View.Refresh();
        }

        /// <summary>
        /// Without multi-yard, only items of the configured yard pass. With multi-yard, an empty
        /// YardId hides every item until a yard is chosen; otherwise only items of that yard pass.
        /// For example, with items in yards A and B and YardId set to A, only A's items show.
        /// </summary>
        private void InventoryFilter(object sender, FilterEventArgs e)
        {
            if (e.Item == null) return;
            var inventory = (InventoryQuickListDataModel) e.Item;

            if (!_multiYardOn)
            {
                e.Accepted = inventory.YardId == YardOptions.YardId;
            }
            else
            {
                if (YardId == Guid.Empty)
                {
                    e.Accepted = false;
                    return;
                }
                e.Accepted = inventory.YardId == YardId;
            }

            // This raises InventoryView's change once for every item the filter sees, since the
            // property itself does not notify.
            NotifyChanged("InventoryView");
        }

        private InventoryQuickListDataModel _selectedInventory;
        /// <summary>
        /// Copies the item's id, code, name and price into the edit fields, and setting Price
        /// recomputes ExtendedAmount. A null value is stored without any notification, and the
        /// fields keep their current values.
        /// </summary>
        public InventoryQuickListDataModel SelectedInventory
        {
            get { return _selectedInventory; }
            set
            {
                _selectedInventory = value;
                if (_selectedInventory == null) return;
                InventoryId = SelectedInventory.Id;
                InventoryMaterialDisplay = SelectedInventory.Code;
                // If the item has no price unit, the current selection is kept by looking up the
                // present UnitOfMeasureId; otherwise the item's price unit is chosen. If the
                // lookup finds nothing, SelectedUnit receives null and the previous unit id stays.
                SelectedUnit = SelectedInventory.PriceUomId == null
                    ? CommodityUnitList.FirstOrDefault(unit => unit.Id == UnitOfMeasureId)
                    : CommodityUnitList.FirstOrDefault(unit => unit.Id == SelectedInventory.PriceUomId);
                Description = SelectedInventory.InventoryName;
                Price = SelectedInventory.Price;
                NotifyChanged("SelectedInventory");
            }
        }

        private string _inventoryMaterialDisplay;

        public string InventoryMaterialDisplay
        {
            get { return _inventoryMaterialDisplay; }
            set
            {
                _inventoryMaterialDisplay = value;
                NotifyChanged("InventoryMaterialDisplay");
            }
        }

        private UserDefinedComboListViewModel _selectedUnit;
        /// <summary>
        /// Pushes the unit's id and code into UnitOfMeasureId and UnitOfMeasure, which Presave
        /// checks and DisplayPrice shows. A null value is stored and leaves both unchanged.
        /// </summary>
        public UserDefinedComboListViewModel SelectedUnit
        {
            get { return _selectedUnit; }
            set
            {
                _selectedUnit = value;
                if (_selectedUnit == null) return;
                UnitOfMeasureId = _selectedUnit.Id;
                UnitOfMeasure = _selectedUnit.CodeValue;
                NotifyChanged("SelectedUnit");
            }
        }
        #endregion

        private ObservableCollection<InventoryQuickListDataModel> _inventoryList = new ObservableCollection<InventoryQuickListDataModel>();
        private ObservableCollection<UserDefinedComboListViewModel> _commodityUnitList = new ObservableCollection<UserDefinedComboListViewModel>();

        public ObservableCollection<UserDefinedComboListViewModel> CommodityUnitList
        {
            get { return _commodityUnitList; }
            set { _commodityUnitList = value; }
        }

        private static GetContractItemsForShipmentResponse GetContractItemsForShipment(GetContractItemsForShipmentRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetContractItemsForShipment(request)) as GetContractItemsForShipmentResponse ?? ServiceHelper.PopulateNullResponse<GetContractItemsForShipmentResponse>();
            return response;
        }

        public bool IsCancel { get; set; }
        private Visibility _editItemVisibility = Visibility.Collapsed;
        /// <summary>
        /// Besides notifying, this makes the Save and Add actions, which depend on this value, be
        /// evaluated again.
        /// </summary>
        public Visibility EditItemVisibility
        {
            get { return _editItemVisibility; }
            set
            {
                _editItemVisibility = value;
                NotifyChanged("EditItemVisibility");
                InvalidateAllActions();
            }
        }

        private ObservableCollection<ContractItemListDataModel> _contractItems = new ObservableCollection<ContractItemListDataModel>();

        public ObservableCollection<ContractItemListDataModel> ExistingContractItems
        {
            get { return _contractItems; }
            set { _contractItems = value; }
        }

        #region Loading Methods
        private static GetYardsPermissionResponse GetYardsPermission(GetYardsPermissionRequest request)
        {
            var response = new ServiceHelper().Call<ISecurityService>(service => service.GetYardsPermission(request)) as GetYardsPermissionResponse ?? ServiceHelper.PopulateNullResponse<GetYardsPermissionResponse>();
            return response;
        }

        /// <summary>
        /// Runs only in multi-yard mode. Disabled yards are dropped, and duplicates by Id keep
        /// their first occurrence; for example, yards A, A and a disabled B give just one A. The
        /// list is cleared only on success, while a failure shows an error box and keeps the
        /// previous entries.
        /// </summary>
        private void LoadYardList()
        {
            AsyncWorker.Execute(() => GetYardsPermission(new GetYardsPermissionRequest()),
                response =>
                {
                    if (response.Success)
                    {
                        YardList.Clear();
                        foreach (var item in response.Yards.Where(y => !y.IsDisabled).GroupBy(y => y.Id).Select(y => y.First()))
                        {
                            var mappedItem = new YardListDataViewModel();
                            Mapper.Map(item, mappedItem);
                            YardList.Add(mappedItem);
                        }
                    }
                    else
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                }, this);
        }

        private static GetContractComboListsResponse GetContractComboLists(GetContractComboListsRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetContractComboLists(request)) as GetContractComboListsResponse ?? ServiceHelper.PopulateNullResponse<GetContractComboListsResponse>();
            return response;
        }

        /// <summary>
        /// Appends to CommodityUnitList without clearing it. The default unit is the one whose code
        /// equals the text of YardOptions.DefaultScaleWeight; if none matches, SelectedUnit gets
        /// null and UnitOfMeasureId keeps its empty default.
        /// </summary>
        private void SetUnitList(GetContractComboListsResponse response)
        {
            foreach (var item in response.CommodityUnits)
            {
                CommodityUnitList.Add(new UserDefinedComboListViewModel
                {
                    Id = item.Id,
                    CodeValue = item.Code
                });
            }

            SelectedUnit = CommodityUnitList.FirstOrDefault(nt => nt.CodeValue == YardOptions.DefaultScaleWeight.ToString());
        }

        /// <summary>
        /// Sends the unit-list and inventory requests through a single AsyncWorker.Execute call,
        /// whose callback receives both responses. Each response is applied or reported on its own,
        /// and LoadExisting runs afterwards even if either one failed.
        /// </summary>
        private void LoadLists()
        {
            AsyncWorker.Execute(
                () => GetContractComboLists(new GetContractComboListsRequest()
                {
                    IncludeUnits = true,
                    RequestList = new List<UserDefinedType>()
                }),
                () =>
                {
                    // Without multi-yard, the request names only the configured yard. In
                    // multi-yard mode it sends an empty yard list, and InventoryFilter narrows the
                    // items to the chosen yard.
                    var request = new GetInventoryListRequest
                    {
                        ActiveOnly = true,
                        Yards = !_multiYardOn ? new List<Guid> { YardOptions.YardId } : new List<Guid>()
                    };
                    return GetInventoryList(request);
                }, (r1, r2) =>
                {
                    //UOM Units
                    if (r1.Success)
                    {
                        SetUnitList(r1);
                    }
                    else
                    {
                        StatusMessageHelper.Show(r1.FailureInformation);
                    }

                    //Inventory
                    if (r2.Success)
                    {
                        SetInventory(r2);
                    }
                    else
                    {
                        StatusMessageHelper.Show(r2.FailureInformation);
                    }

                    //Load the existing items
                    LoadExisting();
                });
        }

        /// <summary>
        /// Called after the lists load and after each successful save. It asks for the contract's
        /// items for the current YardId, so a later yard change shows up in this list only on the
        /// next call.
        /// </summary>
        private void LoadExisting()
        {
            AsyncWorker.Execute(
                ()=> GetContractItemsForShipment(new GetContractItemsForShipmentRequest()
                {
                    ContractId = ContractHeadId,
                    YardId = YardId
                }),
                response =>
                {
                    if (response.Success)
                    {
                        SetExistingItems(response);
                    }
                    else
                    {
                        StatusMessageHelper.Show(response.FailureInformation);
                    }
                }, this);
        }

        private void SetExistingItems(GetContractItemsForShipmentResponse response)
        {
            ExistingContractItems.Clear();
            // Items are added in Sequence order. LoadDefaults numbers the next item from this
            // collection's count.
            response.ContractItems.ConvertListType<ContractItemListInformation, ContractItemListDataModel>().OrderBy(itm => itm.Sequence).ToList().ForEach(itm => ExistingContractItems.Add(itm));

            NotifyChanged("");
        }

        /// <summary>
        /// Prepares a new item: a fresh Id, cleared inventory and unit ids, zero price and weight,
        /// and YardId set back to the configured yard, which refreshes the inventory filter.
        /// Sequence is one past the existing count, so three loaded items give 4. SelectedInventory
        /// and SelectedUnit keep their previous objects; only the id fields are cleared.
        /// </summary>
        private void LoadDefaults()
        {
            Id = Guid.NewGuid();
            ContractHeadId = ContractHeadId;
            InventoryId = Guid.Empty;
            InventoryCode = string.Empty;
            UnitOfMeasureId = Guid.Empty;
            ContractItemStatus = 0;
            UnitOfMeasure = string.Empty;
            Description = string.Empty;
            Price = 0;
            ExtendedAmount = 0;
            DateCreated = FenlaRa.Service.Contracts.BackOffice.DateHelper.Now();
            Sequence = ExistingContractItems.Count + 1;
            OrderWeight = 0;
            YardId = YardOptions.YardId;
            ExpectedShipments = null;
        }
        #endregion 

        #region Save Methods

        /// <summary>
        /// Checks the inventory, unit, contract head and yard ids in that order and stops at the
        /// first empty one with its text message, so each attempt shows at most one error.
        /// </summary>
        private void Presave()
        {
            if (InventoryId == Guid.Empty)
            {
                MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.ErrorNoInventoryItemSelected));
                return;
            }

            if (UnitOfMeasureId == Guid.Empty)
            {
                MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.ErrorNoUnitOfMeasureSelected));
                return;
            }

            if (ContractHeadId == Guid.Empty)
            {
                MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.ErrorNoContractHeadSelected));
                return;
            }

            if (YardId == Guid.Empty)
            {
                MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.ErrorNoYardSelected));
                return;
            }

            SaveNewContractItem();
        }

        #region Actual Save

        /// <summary>
        /// Sends the request through ServiceHelper.Call on the back-office service; any other
        /// result falls back to PopulateNullResponse.
        /// </summary>
        private static SaveContractItemResponse SaveContractItem(SaveContractItemRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.SaveContractItem(request)) as SaveContractItemResponse ?? ServiceHelper.PopulateNullResponse<SaveContractItemResponse>();
            return response;
        }

        /// <summary>
        /// Calls the service directly, without AsyncWorker. On failure it returns the response at
        /// once and leaves the panel open with the entered values. On success it reloads the
        /// existing items and collapses the panel, which enables Add again. Presave ignores the
        /// returned response.
        /// </summary>
        private SaveContractItemResponse SaveNewContractItem()
        {
            var itemToSave = this.ConvertToType<EditContractItemViewModel, ContractItemInformation>();
            var response = SaveContractItem(new SaveContractItemRequest { ContractItem = itemToSave });
            if (!response.Success) return response;

            LoadExisting();
            ResetView();
            return response;
        } 
        #endregion
        #endregion

    }
}
