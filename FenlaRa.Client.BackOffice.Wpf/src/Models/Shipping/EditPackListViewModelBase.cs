/*
 * Manages editing of a packing list. Packs move between an available list and the packs already on
 * the list, pack edits are kept in step with the list's line items, and the view offers print,
 * save, void and close actions. The constructor obtains a session, then Initialize wires the
 * selection-collection handlers and InitializeComponents builds the toolbar actions and commands.
 * Derived classes supply loading, adding, refreshing and saving through the abstract members. An
 * edit starts from an edit command or a pack's Alert event, goes through a dialog or the scale,
 * and reaches UpdateItemPackInfo, which copies the pack into its item, saves the pack and an
 * inventory adjustment, and asks the derived class to update the list. Service calls go through
 * small static wrappers, and most run through AsyncWorker so their results are handled in
 * callbacks.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Admin;
using FenlaRa.Client.BackOffice.Wpf.Models.Buy;
using FenlaRa.Client.BackOffice.Wpf.Models.Inventory;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.BackOffice.Wpf.Models.User;
using FenlaRa.Client.BackOffice.Wpf.Models.VirtualKeyboard;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.Security;
using System.Windows.Media;



namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
    /// <summary>
    /// T is the item type held in Items: each item refers to a pack by PackId and carries a
    /// PackInfo copy, which UpdateItemPackInfo overwrites from the pack view model. This base holds
    /// the shared state, commands and service calls, while derived classes decide how packs are
    /// loaded, added, refreshed and saved.
    /// </summary>
    public abstract class EditPackListViewModelBase<T> : IdentifiableViewModel, IViewModelExtended where T : PackListItemDataModel
    {
        // PRIVATE PROPERTIES


        private bool _canCreateNewPack;
        /// <summary>
        /// Set, together with the field above, from the role permission lookup in
        /// LoadRolePermissions. A role the lookup does not return keeps its previous value, which
        /// is false on a new instance.
        /// </summary>
        private bool _canUnlockPackList;
        /// <summary>
        /// Packs that can still be added to the list. Packs move between this collection and
        /// ExistingPacks: InsertPackIntoExistingPacks moves one onto the list, and RemovePack and
        /// RemoveAllPacks move packs back here.
        /// </summary>
        private ObservableCollection<PackDataViewModel> _availablePacks = new ObservableCollection<PackDataViewModel>();
        private Visibility _detailsByMaterialVisibility = Visibility.Hidden;
        private Visibility _detailsByTagVisibility;
        private bool _detailsTabSelected;
        private ObservableCollection<PackDataViewModel> _existingPacks = new ObservableCollection<PackDataViewModel>();
        private int _existingPackTotalUnits;
        private decimal _existingTotalGrossWeight;
        private decimal _existingTotalNetWeight;
        private decimal _existingTotalQuantity;
        private decimal _existingTotalTareWeight;
        /// <summary>
        /// The two filtered collections are assigned from outside through their properties, and
        /// each assignment recomputes the filtered unit and net totals.
        /// </summary>
        private ObservableCollection<PackDataViewModel> _filteredavailablePacks = new ObservableCollection<PackDataViewModel>();
        private ObservableCollection<PackDataViewModel> _filteredexistingPacks = new ObservableCollection<PackDataViewModel>();
        private string _internalPackNumber;
        private Guid? _invoiceHeadId;
        /// <summary>
        /// The list's line items. A pack counts as on the list when an item with its PackId is
        /// here, which is the lookup used by the remove paths and by UpdateItemPackInfo.
        /// </summary>
        private List<T> _items = new List<T>();
        private bool _materialViewEnabled;
        private bool _notInvoiced = true;
        private ObservableCollection<PackDataViewModel> _selectedAvailablePackCollection = new ObservableCollection<PackDataViewModel>();
        private ObservableCollection<PackDataViewModel> _selectedExistingPackCollection = new ObservableCollection<PackDataViewModel>();
        private PackDataViewModel _selectedPack;
        private string _titleDisplay;
        private decimal _totalBalanceWeight;

        private decimal _totalFilteredAvailablePackNet;
        private int _totalFilteredAvailablePackUnits;
        private decimal _totalFilteredExistingPackNet;
        private int _totalFilteredExistingPackUnits;
        private decimal _totalGrossWeight;
        private decimal _totalNetWeight;
        private decimal _totalTareWeight;
        /// <summary>
        /// Written by PackListOnShipment so that VoidPackList can tell a failed shipment check from
        /// a list that is on no shipment, since both cases return null.
        /// </summary>
        private bool _shipmentCheckFailed;

        /// <summary>
        /// Public field read live by the CanExecute lambdas of the Update, Void, Add, Remove,
        /// NewPack and search commands, and set by CheckIfInvoiced from the service. It starts
        /// true, so a new list can be edited.
        /// </summary>
        public bool NotInvoiced = true;


        // PROTECTED
        protected EditPackListViewModelBase(bool skipSession = false)
        {
            // skipSession lets a derived class build the model without requesting a new session
            // id.
            if (!skipSession)
            {
                SessionHelper.GetNewSessionId(CurrentSession);
                // An id still equal to Guid.Empty means no session was obtained. In that case the
                // view is closed and the constructor returns before either initializer runs, so no
                // actions or commands are built for it.
                if (CurrentSession.SessionId == Guid.Empty)
                {
                    MessageBoxHelper.Show("Error obtaining session");
                    Controller.CloseViewForModel(this);
                    return;
                }
            }

            // Initialize must run first because it creates the selection collections and their
            // handlers. Those handlers touch the commands only when a selection later changes,
            // which is after InitializeComponents has created the commands.
            Initialize(); //init screen actions
            InitializeComponents();
        }
        // PUBLIC
        public bool IsTransfer { get; set; }
        /// <summary>
        /// Derived classes supply the combined weight text, since it depends on their item type.
        /// </summary>
        public abstract string AllWeightsInDisplay { get; }
        public ViewAction AddAllToPackListCmd { get; set; }
        public SolidColorBrush AddPacksColor { get; set; }
        public ViewAction AddToPackListCmd { get; set; }
        /// <summary>
        /// Each of these labels looks up its text by binding code. Enumerable.First throws
        /// InvalidOperationException when the text list has no entry for that code.
        /// </summary>
        public string AvailableInventoryDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.AvailableInventory).Text;
        public string AverageCostLabel => Helper.GetTextOptionsText(TextBindingName.AverageCost);

        /// <summary>
        /// Replacing the collection raises a notification; adding or removing single packs relies
        /// on ObservableCollection's own change events.
        /// </summary>
        public ObservableCollection<PackDataViewModel> AvailablePacks
        {
            get => _availablePacks;
            set
            {
                _availablePacks = value;
                NotifyChanged(() => AvailablePacks);
            }
        }

        /// <summary>
        /// Session item ids that OnClose must leave in the session. When this list is non-empty,
        /// only the other ids are cleared.
        /// </summary>
        public List<Guid> DoNotClearSessionItemIdList { get; set; }
        public string BalanceDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Balance).Text;
        protected abstract void AddAllToPackList();
        protected abstract void AddToPackList();
        public Guid CreatedByUserId { get; set; }
        private DateTime _dateCreated;

        public DateTime DateCreated
        {
            get => _dateCreated;
            set
            {
                _dateCreated = value;
                NotifyChanged(() => DateCreated);
            }
        }

        private DateTime? _dateShipped;
        public DateTime? DateShipped
        {
            get => _dateShipped;
            set
            {
                _dateShipped = value;
                NotifyChanged(() => DateShipped);
            }
        }
        public string DescriptionDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Description).Text;
        public string DetailsByMaterialDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.DetailsByMaterialTitle).Text;

        public Visibility DetailsByMaterialVisibility
        {
            get => _detailsByMaterialVisibility;
            set
            {
                _detailsByMaterialVisibility = value;
                NotifyChanged(() => DetailsByMaterialVisibility);
            }
        }
        public string DetailsByTagDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.DetailsByTagTitle).Text;

        public Visibility DetailsByTagVisibility
        {
            get => _detailsByTagVisibility;
            set
            {
                _detailsByTagVisibility = value;
                NotifyChanged(() => DetailsByTagVisibility);
            }
        }
        public string DetailsDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Details).Text;

        /// <summary>
        /// Switching the details tab re-evaluates every action, so commands that depend on the tab
        /// refresh.
        /// </summary>
        public bool DetailsTabSelected
        {
            get => _detailsTabSelected;
            set
            {
                _detailsTabSelected = value;
                NotifyChanged(() => DetailsTabSelected);
                InvalidateAllActions();
            }
        }

        public ViewAction EditGrossWeightCommand { get; set; }
        public ViewAction EditInternalPackNumberCommand { get; set; }
        public ViewAction EditPackDescriptionCommand { get; set; }
        public ViewAction EditPackTypeCommand { get; set; }
        public ViewAction EditQuantityCommand { get; set; }
        public ViewAction EditTareWeightCommand { get; set; }
        public string ExistingInventoryDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ExistingInventory).Text;

        /// <summary>
        /// Packs currently on the list. FindAndSelectPack and InsertPackIntoExistingPacks reorder
        /// it so the found or newest pack sits at index 0.
        /// </summary>
        public ObservableCollection<PackDataViewModel> ExistingPacks
        {
            get => _existingPacks;
            set
            {
                _existingPacks = value;
                NotifyChanged(() => ExistingPacks);
            }
        }

        public int ExistingPackTotalUnits
        {
            get => _existingPackTotalUnits;
            set
            {
                _existingPackTotalUnits = value;
                NotifyChanged(() => ExistingPackTotalUnits);
            }
        }

        public decimal ExistingTotalGrossWeight
        {
            get => _existingTotalGrossWeight;
            set
            {
                _existingTotalGrossWeight = value;
                NotifyChanged(() => ExistingTotalGrossWeight);
            }
        }

        public decimal ExistingTotalNetWeight
        {
            get => _existingTotalNetWeight;
            set
            {
                _existingTotalNetWeight = value;
                NotifyChanged(() => ExistingTotalNetWeight);
            }
        }

        public decimal ExistingTotalQuantity
        {
            get => _existingTotalQuantity;
            set
            {
                _existingTotalQuantity = value;
                NotifyChanged(() => ExistingTotalQuantity);
            }
        }

        public decimal ExistingTotalTareWeight
        {
            get => _existingTotalTareWeight;
            set
            {
                _existingTotalTareWeight = value;
                NotifyChanged(() => ExistingTotalTareWeight);
            }
        }

        public ObservableCollection<PackDataViewModel> FilteredAvailablePacks
        {
            get => _filteredavailablePacks;
            set
            {
                _filteredavailablePacks = value;
                // A null value is stored, but neither the totals nor the notification run for it.
                if (_filteredavailablePacks == null) return;
                // CalculateFilteredTotals reads both filtered collections, so assigning either
                // side recomputes the totals for both sides.
                CalculateFilteredTotals();
                NotifyChanged(() => FilteredAvailablePacks);
            }
        }

        public ObservableCollection<PackDataViewModel> FilteredExistingPacks
        {
            get => _filteredexistingPacks;
            set
            {
                _filteredexistingPacks = value;
                if (_filteredexistingPacks == null) return;
                CalculateFilteredTotals();
                NotifyChanged(() => FilteredExistingPacks);
            }
        }

        /// <summary>
        /// Set by UpdateItemPackInfo after a pack change; this class never reads or resets it.
        /// </summary>
        public bool ForceReload { get; set; }
        public string GrossWeightDisplay => Helper.GetTextOptionsText(TextBindingName.GrossWeight);
        public Guid Id { get; set; }

        public string InternalPackNumber
        {
            get => _internalPackNumber;
            set
            {
                _internalPackNumber = value;
                NotifyChanged(() => InternalPackNumber);
            }
        }
        public DateTime? InvoiceDate { get; set; }
        public Guid? InvoiceHeadId
        {
            get => _invoiceHeadId;
            set => _invoiceHeadId = value;
        }

        public long InvoiceNumber { get; set; }
        public bool IsCancel { get; set; }
        /// <summary>
        /// Replacing the list re-evaluates actions but raises no property notification. Adding to
        /// or removing from the list in place raises nothing.
        /// </summary>
        public List<T> Items
        {
            get => _items;
            set
            {
                _items = value;
                InvalidateAllActions();
            }
        }
        /// <summary>
        /// The weight is rounded to four places and then formatted with two. For example, 12.34567
        /// becomes 12.3457 and is shown as 12.35, using the current culture's decimal separator.
        /// </summary>
        public string ListTotalBalanceDisplay => $"{Math.Round(TotalBalanceWeight, 4):0.00}";
        public string ListTotalGrossWeightDisplay => $"{Math.Round(TotalGrossWeight, 4):0.00}";

        public string ListTotalNetWeightDisplay => $"{Math.Round(TotalNetWeight, 4):0.00}";

        public string ListTotalTareWeightDisplay => $"{Math.Round(TotalTareWeight, 4):0.00}";

        public int ListTotalUnitsDisplay { get; set; }

        public string MaterialDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Material).Text;

        public bool MaterialViewDisabled => !MaterialViewEnabled;

        /// <summary>
        /// Switching between material and tag view changes several dependent displays, so each one
        /// is notified here. RemoveButtonEnabled is raised by name only.
        /// </summary>
        public bool MaterialViewEnabled
        {
            get => _materialViewEnabled;
            set
            {
                _materialViewEnabled = value;
                NotifyChanged(() => MaterialViewEnabled);
                NotifyChanged(() => MaterialViewDisabled);
                NotifyChanged("RemoveButtonEnabled");
                NotifyChanged(() => ViewDetailsDisplay);
            }
        }
        public string EstimatedUnitsLabel => Helper.GetTextOptionsText(TextBindingName.EstimatedUnitsTitle);
        public string EstimatedNetWeightLabel => Helper.GetTextOptionsText(TextBindingName.EstimatedNetWeightTitle);
        public string NetShippedDisplay => Helper.GetTextOptionsText(TextBindingName.NetWtShipUomStandard);
        public string NetWeightDisplay => Helper.GetTextOptionsText(TextBindingName.NetWeight);
        public ViewAction NewPackCmd { get; set; }
        public string OrderWeightDisplay => Helper.GetTextOptionsText(TextBindingName.OrderWeight);
        public string PackListDateDisplay => Helper.GetTextOptionsText(TextBindingName.PackListDate);
        public long PackListNumber { get; set; }
        public string PackListNumberDisplay => Helper.GetTextOptionsText(TextBindingName.PackListNumber);
        public int PackListStatus { get; set; }
        public string PackTypeDisplay => Helper.GetTextOptionsText(TextBindingName.PackType);
        public SolidColorBrush PrintColor { get; set; }
        public ViewAction PrintPackCmd { get; set; }
        public ViewAction PrintPackingListCmd { get; set; }
        public string PackListWeightDisplay => Helper.GetTextOptionsText(TextBindingName.PackListWeight);
        public string QuantityDisplay => Helper.GetTextOptionsText(TextBindingName.Quantity);
        public string QuantityShippedDisplay => Helper.GetTextOptionsText(TextBindingName.QtyShippedStandard);
        public ViewAction RemoveAllCmd { get; set; }
        public ViewAction RemoveCmd { get; set; }
        public SolidColorBrush RemovePacksColor { get; set; }
        public SolidColorBrush ScreenLaunchColor { get; set; }
        public string SealNumber { get; set; }
        public string SealNumberDisplay => $"{Helper.GetTextOptionsText(TextBindingName.Seal)} #";
        public string SearchDisplay => Helper.GetTextOptionsText(TextBindingName.Search);

        public ViewAction SearchExistingPacksCommand { get; set; }

        public ObservableCollection<PackDataViewModel> SelectedAvailablePackCollection
        {
            get => _selectedAvailablePackCollection;
            set
            {
                _selectedAvailablePackCollection = value;
                NotifyChanged(() => SelectedAvailablePackCollection);
            }
        }

        public ObservableCollection<PackDataViewModel> SelectedExistingPackCollection
        {
            get => _selectedExistingPackCollection;
            set
            {
                _selectedExistingPackCollection = value;
                NotifyChanged(() => SelectedExistingPackCollection);
            }
        }

        /// <summary>
        /// Selecting a pack re-evaluates all actions and then calls SelectedPackChanged, which
        /// refreshes the per-pack edit and print commands.
        /// </summary>
        public PackDataViewModel SelectedPack
        {
            get => _selectedPack;
            set
            {
                _selectedPack = value;
                NotifyChanged(() => SelectedPack);
                InvalidateAllActions();
                SelectedPackChanged();
            }
        }

        public IEnumerable<ShipmentHeadDataModel> ShipmentHeadDataModels { get; set; }
        public Guid? ShipmentHeadId { get; set; }
        public string ItemNumber { get; set; }
        
        private string _itemNumberDisplay;
        public string ItemNumberDisplay
        {
            get => _itemNumberDisplay;
            set
            {
                _itemNumberDisplay = value;
                NotifyChanged(() => ItemNumberDisplay);
            }
        }
        public string ShippedWeightDisplay => Helper.GetTextOptionsText(TextBindingName.ShippedWeight);
        public string SummaryTextDisplay => Helper.GetTextOptionsText(TextBindingName.Summary);
        public string TagDateDisplay => Helper.GetTextOptionsText(TextBindingName.TagDate);
        public string TagNumberDisplay => Helper.GetTextOptionsText(TextBindingName.TagNumber);
        public string TareWeightDisplay => Helper.GetTextOptionsText(TextBindingName.TareWeight);
        public string TitleDisplay
        {
            get => _titleDisplay;
            set
            {
                _titleDisplay = value;
                NotifyChanged(() => TitleDisplay);
            }
        }

        /// <summary>
        /// Each total-weight setter notifies only its List…Display string, not the decimal property
        /// itself, so bindings must use the display strings to see updates.
        /// </summary>
        public decimal TotalBalanceWeight
        {
            get => _totalBalanceWeight;
            set
            {
                _totalBalanceWeight = value;
                NotifyChanged(() => ListTotalBalanceDisplay);
            }
        }

        public decimal TotalFilteredAvailablePackNet
        {
            get => _totalFilteredAvailablePackNet;
            set
            {
                _totalFilteredAvailablePackNet = value;
                NotifyChanged(() => TotalFilteredAvailablePackNetDisplay);
            }
        }

        /// <summary>
        /// Uses the same rounding rule as the list totals: round to four places, then show two
        /// decimals.
        /// </summary>
        public string TotalFilteredAvailablePackNetDisplay => $"{Math.Round(TotalFilteredAvailablePackNet, 4):0.00}";

        public int TotalFilteredAvailablePackUnits
        {
            get => _totalFilteredAvailablePackUnits;
            set
            {
                _totalFilteredAvailablePackUnits = value;
                NotifyChanged(() => TotalFilteredAvailablePackUnits);
            }
        }

        public decimal TotalFilteredExistingPackNet
        {
            get => _totalFilteredExistingPackNet;
            set
            {
                _totalFilteredExistingPackNet = value;
                NotifyChanged(() => TotalFilteredExistingPackNetDisplay);
            }
        }

        public string TotalFilteredExistingPackNetDisplay => $"{Math.Round(TotalFilteredExistingPackNet, 4):0.00}";

        public int TotalFilteredExistingPackUnits
        {
            get => _totalFilteredExistingPackUnits;
            set
            {
                _totalFilteredExistingPackUnits = value;
                NotifyChanged(() => TotalFilteredExistingPackUnits);
            }
        }

        public decimal TotalGrossWeight
        {
            get => _totalGrossWeight;
            set
            {
                _totalGrossWeight = value;
                NotifyChanged(() => ListTotalGrossWeightDisplay);
            }
        }

        public decimal TotalNetWeight
        {
            get => _totalNetWeight;
            set
            {
                _totalNetWeight = value;
                NotifyChanged(() => ListTotalNetWeightDisplay);
            }
        }

        public string TotalsDisplay => Helper.GetTextOptionsText(TextBindingName.TotalsTitle);

        public decimal TotalTareWeight
        {
            get => _totalTareWeight;
            set
            {
                _totalTareWeight = value;
                NotifyChanged(() => ListTotalTareWeightDisplay);
            }
        }

        public int Units { get; set; }
        public string UnitsDisplay => Helper.GetTextOptionsText(TextBindingName.Units);
        public string UnitOfMeasureLabel => Helper.GetTextOptionsText(TextBindingName.UnitOfMeasureStandard);
        public ViewAction ViewAllPixCmd { get; set; }
        public ViewAction ViewDetailsCmd { get; set; }
        /// <summary>
        /// Shows the label for the view the toggle will switch to: "by tag" while material view is
        /// on, "by material" otherwise.
        /// </summary>
        public string ViewDetailsDisplay => MaterialViewEnabled ? Helper.GetTextOptionsText(TextBindingName.ViewByTag) : Helper.GetTextOptionsText(TextBindingName.ViewByMaterial);
        public ViewAction ViewMaterialDetailsCmd { get; set; }
        public ViewAction ViewPixCmd { get; set; }
        public SolidColorBrush ViewPixColor { get; set; }
        public ViewAction ViewTagDetailsCmd { get; set; }
        public string ViewTitle => Helper.GetTextOptionsText(TextBindingName.ViewTitle);
        /// <summary>
        /// Derived classes load the packs for the list. LoadDefaults calls this with no arguments
        /// once a new list's fields are set.
        /// </summary>
        protected abstract void LoadPackingListPacksAsync(Guid? packToAdd = null, Action onComplete = null);
        /// <summary>
        /// Turns an item's pack unit of measure into a ConversionWeight. An empty unit is first
        /// replaced, on the item itself, with the name of the yard's default scale weight, so the
        /// item is changed as a side effect. Enum.TryParse accepts a member name or a numeric
        /// string, and any other text throws.
        /// </summary>
        protected static ConversionWeight GetConversionWeight(PackListItemDataModel item)
        {
            if (string.IsNullOrEmpty(item.PackInfo.UnitOfMeasure)) item.PackInfo.UnitOfMeasure = YardOptions.DefaultScaleWeight.ToString();
            if (!Enum.TryParse(item.PackInfo.UnitOfMeasure, out ConversionWeight conversionWeight))
                throw new Exception("Failed to parse the Pack Info Unit of Measure into a valid Conversion Weight");
            return conversionWeight;
        }
        /// <summary>
        /// Receives a successful packing list response. LoadPackList empties Items before calling
        /// it, and AdminOverrideClose calls it after locking the list.
        /// </summary>
        protected abstract void LoadPackListImplementation(GetPackingListResponse response);
        /// <summary>
        /// When Id is empty, the commands are rebuilt without asking the service. Otherwise the
        /// invoice status is fetched in the background. On success NotInvoiced is set from it; on
        /// failure the error is shown and NotInvoiced keeps its value. The commands are rebuilt in
        /// both cases.
        /// </summary>
        protected void CheckIfInvoiced(Guid id)
        {
            if (Id == Guid.Empty)
            {
                InitializeComponents();
                return;
            }

            AsyncWorker.Execute(
                () => CheckPackListInvoiceStatus(new CheckPackListInvoiceStatusRequest { PackListId = id }),
                response =>
                {
                    if (response.Success)
                    {
                        NotInvoiced = !response.IsInvoiced;
                        if (NotInvoiced == false) Helper.GetTextOptionsText(TextBindingName.InvoicedPacklist);
                        InitializeComponents();
                    }
                    else
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                        InitializeComponents();
                    }
                },
                this);
        }

        protected void FindAndSelectPack(Guid? packId = null)
        {
            // With a pack id, or with no typed number, the match is by Id, so when neither is
            // given nothing matches. With no id and a typed number, the match is case-insensitive
            // on InternalPackNumber or on the invariant-culture TagNumber text, so typing ab12
            // finds a pack numbered AB12.
            var pack = packId.HasValue || InternalPackNumber == null ? ExistingPacks.FirstOrDefault(p => p.Id == packId) : ExistingPacks.FirstOrDefault(p => p.InternalPackNumber.ToUpper() == InternalPackNumber.ToUpper() || p.TagNumber.ToString(CultureInfo.InvariantCulture).ToUpper() == InternalPackNumber.ToUpper());
            if (pack != null)
            {
                var index = ExistingPacks.IndexOf(pack);
                // The found pack is moved to the top and selected. The typed number is cleared
                // whether or not a pack was found.
                ExistingPacks.Move(index, 0);
                SelectedPack = ExistingPacks.FirstOrDefault();
            }
            InternalPackNumber = String.Empty;
        }

        /// <summary>
        /// Asks the service for this yard's next packing list number. LoadDefaults runs only on
        /// success, so a new list gets its number before its new Id and before its packs are
        /// loaded.
        /// </summary>
        protected void GetNextNumber()
        {
            AsyncWorker.Execute(
                () => GetNextNumber(new GetNextNumberRequest { NumberType = NextNumberType.PackingList, YardId = YardOptions.YardId }),
                response =>
                {
                    if (response.Success)
                    {
                        PackListNumber = response.NextNumber;
                        LoadDefaults();
                    }
                    else MessageBoxHelper.ShowError(response.FailureInformation);
                },
                this);
        }

        protected void InsertPackIntoExistingPacks(PackDataViewModel pack)
        {
            // The alert subscription is refreshed first so the inserted pack's edit alerts reach
            // OnAlert. An approved pack gets the remove colour and any other pack the in-session
            // brush. Inserting at index 0 puts the newest pack on top.
            SetPackAlert(pack);
            pack.BackgroundBrushColor = pack.Approved ? RemovePacksColor : (SolidColorBrush)GetBrushFromResource("ListBox-Item-InSession");
            ExistingPacks.Insert(0, pack);
            AvailablePacks.Remove(pack);
        }

        /// <summary>
        /// A blocking service call on the calling thread, unlike the AsyncWorker calls elsewhere.
        /// It loads the pack without locking it and, on failure, returns an empty
        /// PackListPackInformation instead of null, so the result alone does not show whether the
        /// load failed.
        /// </summary>
        protected PackListPackInformation LoadPack(Guid packid)
        {
            var newPack = new PackListPackInformation();
            var request = new GetPackRequest { PackId = packid, LockPack = false };
            request.CurrentSession = SessionHelper.ProcessSession(CurrentSession, packid, this);
            var response = GetPack(request);

            if (response.Success)
            {
                Mapper.Map(response.Pack, newPack);
                return newPack;
            }

            if (!response.SuppressMessage) MessageBoxHelper.ShowError(response.FailureInformation);
            return newPack;
        }
        /// <summary>
        /// Loads the list in the background. On success Items is emptied first so the derived
        /// implementation fills it from scratch. A failure flagged SuppressMessage shows nothing.
        /// </summary>
        protected virtual void LoadPackList(Guid id)
        {
            AsyncWorker.Execute(
                () => GetPackingList(new GetPackingListRequest { Id = id, CurrentSession = SessionHelper.ProcessSession(CurrentSession, id, this) }),
                response =>
                {
                    if (response.Success)
                    {
                        Items.Clear();
                        LoadPackListImplementation(response);
                    }
                    else if (!response.SuppressMessage) MessageBoxHelper.ShowError(response.FailureInformation);
                },
                this);
        }

        /// <summary>
        /// Checks the two pack-list roles and stores the answers, then re-evaluates the actions so
        /// that commands which depend on them refresh.
        /// </summary>
        protected void LoadRolePermissions()
        {
            var rolesTobeChecked = new List<int>
            {
                (int) RoleType.Create_New_Pack,
                (int) RoleType.Unlock_PackList
            };
            var rolePermissionList = Helper.LoadRolesPermissions(rolesTobeChecked);
            foreach (var rolePermission in rolePermissionList)
            {
                switch ((RoleType)rolePermission.RoleIdentifier)
                {
                    case RoleType.Create_New_Pack:
                        _canCreateNewPack = rolePermission.RolePermission;
                        break;

                    case RoleType.Unlock_PackList:
                        _canUnlockPackList = rolePermission.RolePermission;
                        break;
                }
            }

            InvalidateAllActions();
        }

        /// <summary>
        /// Called from the SelectedPack setter after all actions are invalidated. It refreshes the
        /// per-pack edit and print commands, and derived classes may extend it.
        /// </summary>
        protected virtual void SelectedPackChanged()
        {
            EditPackDescriptionCommand.InvalidateCanExecute();
            EditPackTypeCommand.InvalidateCanExecute();
            EditGrossWeightCommand.InvalidateCanExecute();
            EditTareWeightCommand.InvalidateCanExecute();
            EditInternalPackNumberCommand.InvalidateCanExecute();
            PrintPackCmd.InvalidateCanExecute();
        }
        protected void SetPackAlert(PackDataViewModel item)
        {
            item.Alert -= OnAlert;
            item.Alert += OnAlert;
        }
        /// <summary>
        /// Each static wrapper below makes one synchronous service call and casts the reply. A null
        /// reply, or a reply of another type, which the as cast turns into null, is replaced with
        /// ServiceHelper.PopulateNullResponse so callers can test Success.
        /// </summary>
        static CheckPackListInvoiceStatusResponse CheckPackListInvoiceStatus(CheckPackListInvoiceStatusRequest request)
        {
            CheckPackListInvoiceStatusResponse response = new ServiceHelper().Call<IBackOfficeService>(service => service.CheckPackListInvoiceStatus(request)) as CheckPackListInvoiceStatusResponse;
            if (response == null) response = ServiceHelper.PopulateNullResponse<CheckPackListInvoiceStatusResponse>();
            return response;
        }
        static GetNextNumberResponse GetNextNumber(GetNextNumberRequest request)
        {
            GetNextNumberResponse response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetNextNumber(request)) as GetNextNumberResponse;
            if (response == null) response = ServiceHelper.PopulateNullResponse<GetNextNumberResponse>();
            return response;
        }
        static GetPackResponse GetPack(GetPackRequest request)
        {
            GetPackResponse response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetPack(request)) as GetPackResponse;
            if (response == null) response = ServiceHelper.PopulateNullResponse<GetPackResponse>();
            return response;
        }
        static GetPackingListResponse GetPackingList(GetPackingListRequest request)
        {
            GetPackingListResponse response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetPackingList(request)) as GetPackingListResponse;
            if (response == null) response = ServiceHelper.PopulateNullResponse<GetPackingListResponse>();
            return response;
        }
        static LockPackListResponse LockPackList(LockPackListRequest request)
        {
            LockPackListResponse response = new ServiceHelper().Call<IBackOfficeService>(service => service.LockPackList(request)) as LockPackListResponse;
            if (response == null) response = ServiceHelper.PopulateNullResponse<LockPackListResponse>();
            return response;
        }
        static SaveAdjustmentFromPackResponse SaveAdjustmentFromPack(SaveAdjustmentFromPackRequest request)
        {
            SaveAdjustmentFromPackResponse response = new ServiceHelper().Call<IBackOfficeService>(service => service.SaveAdjustmentFromPack(request)) as SaveAdjustmentFromPackResponse;
            if (response == null) response = ServiceHelper.PopulateNullResponse<SaveAdjustmentFromPackResponse>();
            return response;
        }
        static SavePackResponse SavePack(SavePackRequest request)
        {
            SavePackResponse response = new ServiceHelper().Call<IBackOfficeService>(service => service.SavePack(request)) as SavePackResponse;
            if (response == null) response = ServiceHelper.PopulateNullResponse<SavePackResponse>();
            return response;
        }
        static CheckPackListOnShipmentResponse CheckPackListOnShipment(CheckPackListOnShipmentRequest request)
        {
            CheckPackListOnShipmentResponse response = new ServiceHelper().Call<IBackOfficeService>(service => service.CheckPackListOnShipment(request)) as CheckPackListOnShipmentResponse;
            if (response == null) response = ServiceHelper.PopulateNullResponse<CheckPackListOnShipmentResponse>();
            return response;
        }
        /// <summary>
        /// The only protected wrapper, so derived classes can save the list through it.
        /// </summary>
        protected static SavePackListResponse SavePackList(SavePackListRequest request)
        {
            SavePackListResponse response = new ServiceHelper().Call<IBackOfficeService>(service => service.SavePackList(request)) as SavePackListResponse;
            if (response == null) response = ServiceHelper.PopulateNullResponse<SavePackListResponse>();
            return response;
        }
        static UnlockPackResponse UnlockPack(UnlockPackRequest request)
        {
            UnlockPackResponse response = new ServiceHelper().Call<IBackOfficeService>(service => service.UnlockPack(request)) as UnlockPackResponse;
            if (response == null) response = ServiceHelper.PopulateNullResponse<UnlockPackResponse>();
            return response;
        }
        static UnlockPackListResponse UnlockPackList(UnlockPackListRequest request)
        {
            UnlockPackListResponse response = new ServiceHelper().Call<IBackOfficeService>(service => service.UnlockPackList(request)) as UnlockPackListResponse;
            if (response == null) response = ServiceHelper.PopulateNullResponse<UnlockPackListResponse>();
            return response;
        }
        // PRIVATE
        private void AdminOverrideClose(object parameter, ViewResultEventArgs args)
        {
            // Handles the close of an override view. The parameter must be the held packing list
            // response and the result model an OverrideViewModel; otherwise nothing happens. With
            // permission, the list is locked and the held response is loaded. Without it, the user
            // is told and this view closes.
            GetPackingListResponse response = parameter as GetPackingListResponse;
            if (response == null) return;
            var viewModel = args.ViewResult.Model as OverrideViewModel;
            if (viewModel == null) return;

            if (viewModel.Permission)
            {
                LockPackList();
                LoadPackListImplementation(response);
            }
            else
            {
                Controller.Notification("Packlist could not be unlocked.");
                Controller.CloseViewForModel(this);
            }
        }
        protected void CalculateFilteredTotals()
        {
            // Units are pack counts and net is the sum of ConvertedNet. For example, three
            // filtered available packs of 100, 250.5 and 0 give 3 units and 350.5 net.
            TotalFilteredAvailablePackUnits = FilteredAvailablePacks.Count;
            TotalFilteredAvailablePackNet = FilteredAvailablePacks.Sum(pack => pack.ConvertedNet);
            TotalFilteredExistingPackUnits = FilteredExistingPacks.Count;
            TotalFilteredExistingPackNet = FilteredExistingPacks.Sum(pack => pack.ConvertedNet);
        }
        private void Close()
        {
            // Yes hands both saving and closing to the derived UpdatePackList(true). Any other
            // answer closes the view without saving.
            MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.SaveChangesPromptShipping), Helper.GetTextOptionsText(TextBindingName.SaveChangesPromptShippingTitle),
                MessageBoxButtons.YesNo, MessageBoxImages.WarningQuestion, r =>
                {
                    if (r.ModelMessageBox.Result == MessageBoxResults.Yes)
                    {
                        UpdatePackList(true);
                        return;
                    }

                    Controller.CloseViewForModel(this);
                }
            );
        }
        private void EditGrossWeight()
        {
            // Each edit entry point checks the selection itself, because the edit commands have no
            // CanExecute.
            if (SelectedPack == null) return;  //check if an item is selected
            GetScaleInput(ScaleStyle.Gross_Weight);
        }
        private void EditInternalPackNumber()
        {
            if (SelectedPack == null) return; //check if an item is selected
            // A new sink on each call carries the dialog result to EditInternalPackNumberResult.
            // The current value is passed in so the dialog starts from it.
            var sink = new ViewResultEventSinks();
            sink.ViewClosed += EditInternalPackNumberResult;
            Controller.Action("Shared", "StringChange", new {SelectedPack.InternalPackNumber, InstanceName = "Internal Pack Number" }, sink);
        }
        private void EditInternalPackNumberResult(object sender, ViewResultEventArgs e)
        {
            var viewModel = e.ViewResult.Model as StringChangeViewModel;
            if (viewModel == null || viewModel.IsCancel)
                return; 
            
            // Only a real change is written back, which avoids a needless pack save and list
            // update.
            if (SelectedPack.InternalPackNumber != viewModel.Value)
            {
                SelectedPack.InternalPackNumber = viewModel.Value;
                UpdateItemPackInfo(SelectedPack);
            }
        }
        private void EditPackDescription()
        {
            if (SelectedPack == null) return;  //check if an item is selected
            var sink = new ViewResultEventSinks();
            sink.ViewClosed += EditPackDescriptionResult;
            Controller.Action("Shared", "StringChange", new { SelectedPack.PrintDescription, InstanceName = "Pack Print Description" }, sink);
        }
        private void EditPackDescriptionResult(object sender, ViewResultEventArgs e)
        {
            var viewModel = e.ViewResult.Model as StringChangeViewModel;
            if (viewModel == null || viewModel.IsCancel)
                return; 
            
            if (SelectedPack.PrintDescription != viewModel.Value)
            {
                SelectedPack.PrintDescription = viewModel.Value;
                UpdateItemPackInfo(SelectedPack);
            }
        }
        private void EditPackType()
        {
            if (SelectedPack == null) return;  //check if an item is selected
            var sink = new ViewResultEventSinks();
            sink.ViewClosed += EditPackTypeResult;
            // The pack type lookup opens without a starting value.
            Controller.Action("Shared", "PackTypeLookup", null, sink);
        }
        private void EditPackTypeResult(object sender, ViewResultEventArgs args)
        {
            var viewModel = args.ViewResult.Model as PackTypeLookupViewModel;
            if (viewModel == null || viewModel.IsCancel)
                return;

            // The comparison is by id. On a change, both the id and its code value are copied so
            // the displayed and saved type match.
            if (SelectedPack.PackTypeUdlvId != viewModel.SelectedPackType.Id)
            {
                SelectedPack.PackTypeUdlvId = viewModel.SelectedPackType.Id;
                SelectedPack.PackType = viewModel.SelectedPackType.CodeValue;
                UpdateItemPackInfo(SelectedPack);
            }
        }
        private void EditQuantity()
        {
            if (SelectedPack == null) return;  //check if an item is selected
            GetScaleInput(ScaleStyle.Quantity);
        }
        private void EditTareWeight()
        {
            if (SelectedPack == null) return; //check if an item is selected
            GetScaleInput(ScaleStyle.Tare_Weight);
        }
        /// <summary>
        /// Opens the scale for the selected pack, seeded with the pack's current value for the
        /// chosen style; ScaleCallback receives the result. When no scale is configured, the
        /// missing-scale notice is shown with its &lt;br&gt; tags turned into line breaks.
        /// </summary>
        private void GetScaleInput(ScaleStyle scaleStyle)
        {
            //check if an item is selected
            if (SelectedPack == null) return;
            //check if there are scales available
            if (ComputerSettings.ScaleDataList.Count == 0)
            {
                Controller.Notification(Helper.GetTextOptionsText(TextBindingName.MissingScale).Replace("<br>", Environment.NewLine));
                return;
            }
            // The ticket data links any capture to the pack's tag in the Invtags table, and the
            // reference data links the weight log entry to the pack id.
            var scaleParameters = new ScaleParameters
            {
                ScaleStyle = scaleStyle,
                TicketData = new JpeggerCaptureDataModel
                {
                    TicketNumber = SelectedPack.TagNumber,
                    CommodityName = SelectedPack.PrintDescription,
                    CompanyName = SelectedPack.CustomerDisplay ?? string.Empty,
                    Table = "Invtags"
                },
                GrossOrQuantityValue = GetScaleInputValue(scaleStyle),
                ReferenceData = new WeightReferenceDataModel
                {
                    ReferenceType = WeightLogReferenceType.Pack,
                    ReferenceId = SelectedPack.Id
                }
            };

            ScaleHelperViewModel.CallScale(
                scaleParameters, 
                ScaleCallback);
        }
        /// <summary>
        /// Returns 0 when no pack is selected or when the style is not gross, tare or quantity.
        /// </summary>
        private decimal GetScaleInputValue(ScaleStyle scaleStyle)
        {
            var scaleValue = default(decimal);
            if (SelectedPack == null)
                return scaleValue;

            switch (scaleStyle)
            {
                case ScaleStyle.Gross_Weight:
                    scaleValue = SelectedPack.GrossWeight;
                    break;
                case ScaleStyle.Tare_Weight:
                    scaleValue = SelectedPack.TareWeight;
                    break;
                case ScaleStyle.Quantity:
                    scaleValue = SelectedPack.Quantity;
                    break;
            }

            return scaleValue;
        }
        private void Initialize()
        {
            // The handlers are attached to these two instances. Assigning new collections through
            // the setters later would leave the new collections without the handlers.
            SelectedAvailablePackCollection = new ObservableCollection<PackDataViewModel>();
            SelectedExistingPackCollection = new ObservableCollection<PackDataViewModel>();
            SelectedExistingPackCollection.CollectionChanged +=
                delegate
                {
                    NotifyChanged(() => SelectedExistingPackCollection);
                    RemoveCmd.InvalidateCanExecute();
                    RemoveAllCmd.InvalidateCanExecute();
                };
            SelectedAvailablePackCollection.CollectionChanged +=
                delegate
                {
                    NotifyChanged(() => SelectedAvailablePackCollection);
                    AddAllToPackListCmd.InvalidateCanExecute();
                    AddToPackListCmd.InvalidateCanExecute();
                };
            // Brushes are set here, before any pack is coloured by insert or remove.
            SetColors();
        }

        private bool _contractAllowsAdditionalItems;

        /// <summary>
        /// A change only re-evaluates actions; no property notification is raised.
        /// </summary>
        public bool ContractAllowsAdditionalItems
        {
            get => _contractAllowsAdditionalItems;

            set
            {
                _contractAllowsAdditionalItems = value;
                InvalidateAllActions();
            }
        }

        /// <summary>
        /// Runs from the constructor and again from CheckIfInvoiced. The toolbar actions are
        /// therefore cleared first, and every command built here is replaced by a new instance.
        /// </summary>
        private void InitializeComponents()
        {
            Actions.Clear();

            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Print), false, (a, o) => { PrintList(); }, null, string.Empty, string.Empty, string.Empty, 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Print"));
            // Update and Void, like the add, remove, new-pack and search commands below, can run
            // only while NotInvoiced is true. Each lambda reads the field at the time it is
            // evaluated.
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Update), false, (a, o) => { UpdatePackList(false); }, (a, o) => { return NotInvoiced; }, string.Empty, string.Empty, string.Empty, 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Save"));
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.VoidPacklist), false, (a, o) => { VoidPackList(); }, (a, o) => { return NotInvoiced; }, string.Empty, string.Empty, string.Empty, 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-No"));

            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Close), false, (a, o) => { Close(); }, null, string.Empty, string.Empty, string.Empty, 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-ClosePane"));

            AddAllToPackListCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.AddAll), false, (a, o) => { AddAllToPackList(); }, (a, o) => { return NotInvoiced; }, string.Empty, string.Empty, string.Empty, 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-SelectAll");
            AddToPackListCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.Add), false, (a, o) => { AddToPackList(); }, (a, o) => { return NotInvoiced; }, string.Empty, string.Empty, string.Empty, 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Next");
            RemoveCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.Remove), false, (a, o) => { RemovePack(); }, (a, o) => { return NotInvoiced; }, string.Empty, string.Empty, string.Empty, 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Previous");
            RemoveAllCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.RemoveAll), false, (a, o) => { RemoveAllPacks(); }, (a, o) => { return NotInvoiced; }, string.Empty, string.Empty, string.Empty, 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-ImportAll");
            // The caption is fixed when the command is built, while the branch it executes reads
            // MaterialViewEnabled each time. ViewDetailsDisplay carries the caption that follows
            // the toggle.
            ViewDetailsCmd = new ViewAction(MaterialViewEnabled ? Helper.GetTextOptionsText(TextBindingName.ViewByTag) : Helper.GetTextOptionsText(TextBindingName.ViewByMaterial), false, (a, o) => { if (MaterialViewEnabled) ViewByTagNumber(); else ViewByMaterial(); }, null, string.Empty, string.Empty, string.Empty, 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-List");
            PrintPackingListCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.PrintPackList), false, (a, o) => PrintList());
            // Printing a tag is possible only while a pack is selected.
            PrintPackCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.PrintCurrentTag), false, (a, o) => PrintPack(), (a, o) => SelectedPack != null);
            NewPackCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.NewPack), false, (a, o) => { NewPack(); }, (a, o) => { return NotInvoiced; });

            ViewAllPixCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.ViewAllImages), false, (a, o) => { ViewPictures(true); }, null, string.Empty, string.Empty, string.Empty, 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Pictures");
            ViewPixCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.ViewImages), false, (a, o) => { ViewPictures(); }, null, string.Empty, string.Empty, string.Empty, 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Photo");

            SearchExistingPacksCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.FindPackByTag), false, (a, o) => LoadPackByTagNumber(), (a, o) => NotInvoiced);

            // The edit commands have no CanExecute; each edit method returns early when no pack is
            // selected.
            EditPackDescriptionCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.InventoryMaintenanceEditPackDescriptionTooltip), false, (a, o) => EditPackDescription());
            EditPackTypeCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.InventoryMaintenanceEditPackTypeTooltip), false, (a, o) => EditPackType());
            EditGrossWeightCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.InventoryMaintenanceEditGrossWeightTooltip), false, (a, o) => EditGrossWeight());
            EditTareWeightCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.InventoryMaintenanceEditTareWeightTooltip), false, (a, o) => EditTareWeight());
            EditInternalPackNumberCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.InventoryMaintenanceEditInternalPackNumberTooltip), false, (a, o) => EditInternalPackNumber());
            EditQuantityCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.InventoryMaintenanceEditQuantityTooltip), false, (a, o) => EditQuantity());

            // Removing the handler before adding it keeps a single OnClose subscription across
            // rebuilds.
            Closed -= OnClose;
            Closed += OnClose;
        }
        private void OnClose(object sender, EventArgs e)
        {
            OnClose();
        }

        protected virtual void LoadDefaults()
        {
            // A new list gets its Id on the client, and it starts as Held with no units and no
            // seal. The packs are loaded after these fields are set.
            Id = Guid.NewGuid();
            CreatedByUserId = FenlaRaPrincipal.CurrentUserId;
            DateCreated = DateTime.Now;
            SealNumber = String.Empty;
            Units = 0;
            PackListStatus = (int)FenlaRa.Service.Contracts.BackOffice.PackListStatus.Held;
            LoadPackingListPacksAsync();
        }
        static GetPackBySearchStringResponse GetPackBySearchString(GetPackBySearchStringRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetPackBySearchString(request)) as GetPackBySearchStringResponse;
            if (response == null) response = ServiceHelper.PopulateNullResponse<GetPackBySearchStringResponse>();
            return response;
        }
        protected void SearchForPack()
        {
            // Searches this yard by the typed pack number with a blocking call.
            var request = new GetPackBySearchStringRequest
            {
                YardId = YardOptions.YardId,
                SearchString = InternalPackNumber,
            };
            request.CurrentSession = SessionHelper.ProcessSession(CurrentSession, null, this);
            var response = GetPackBySearchString(request);

            // On success the session is updated from the reply and the found pack becomes
            // SelectedPack, which also re-evaluates actions. On failure the selection is cleared
            // and no message is shown.
            if (response.Success)
            {
                SessionHelper.UpdateSessionOnServiceValidation(CurrentSession, response.CurrentSession);
                var pack = new PackDataViewModel();
                Mapper.Map(response.Pack, pack);
                SelectedPack = pack;
            }
            else SelectedPack = null;
        }
        static GetInventoryItemResponse GetInventoryItem(GetInventoryItemRequest request)
        {
            GetInventoryItemResponse response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetInventoryItem(request)) as GetInventoryItemResponse;
            if (response == null) response = ServiceHelper.PopulateNullResponse<GetInventoryItemResponse>();
            return response;
        }

        /// <summary>
        /// Skips session validation and returns null on any failure without showing a message.
        /// </summary>
        protected InventoryInformation GetInventoryItemById(Guid inventoryId)
        {
            var request = new GetInventoryItemRequest { YardId = YardOptions.YardId, Id = inventoryId, SkipSessionValidation = true };
            var result = GetInventoryItem(request);
            if (result.Success)
                return result.InventoryItem;
            return null;
        }
        /// <summary>
        /// Locks the list in the background and reports only a failure.
        /// </summary>
        private void LockPackList()
        {
            AsyncWorker.Execute(
                () => LockPackList(new LockPackListRequest { PackListId = Id }),
                response =>
                {
                    if (!response.Success) MessageBoxHelper.ShowError(response.FailureInformation);
                });
        }
        private void OnAlert(object sender, AlertEventArgs e)
        {
            // Alerts raised by a pack are routed here. The pack is looked up in ExistingPacks and
            // selected first, because each edit works on SelectedPack; then the matching command
            // runs. An alert for a pack not in ExistingPacks clears the selection and does nothing
            // else.
            SelectedPack = ExistingPacks.FirstOrDefault(p => p.Id == e.RefId);
            if (SelectedPack == null) return;

            switch (e.AlertType)
            {
                case AlertType.EditGrossWeight:
                    EditGrossWeightCommand.Execute(null);
                    break;

                case AlertType.EditQuantity:
                    EditQuantityCommand.Execute(null);
                    break;

                case AlertType.EditPackDescription:
                    EditPackDescriptionCommand.Execute(null);
                    break;

                case AlertType.EditPackType:
                    EditPackTypeCommand.Execute(null);
                    break;

                case AlertType.EditInternalPackNumber:
                    EditInternalPackNumberCommand.Execute(null);
                    break;

                case AlertType.EditTareWeight:
                    EditTareWeightCommand.Execute(null);
                    break;
            }
        }
        private void OnClose()
        {
            //if there were pre-existing items in the packlist that the session knows about, we just need to be carefull not to delete them.  Remove them from the items list and clear the session.
            if (DoNotClearSessionItemIdList != null && DoNotClearSessionItemIdList.Any())
            {
                // For example, session ids A, B and C with B protected post a clear for A and C
                // only.
                var postItemIds = new List<Guid>();
                postItemIds.AddRange(CurrentSession.ItemIds);

                postItemIds.RemoveAll(x => DoNotClearSessionItemIdList.Contains(x));
                SessionHelper.PostServiceClearSessionItems(SessionHelper.ProcessSession(CurrentSession, CurrentSession.ItemIds, this), postItemIds);
            }

            else
            {
                // Otherwise the whole session is cleared, through a request built only to carry
                // the processed session.
                var request = new SavePackListRequest();
                request.CurrentSession = SessionHelper.ProcessSession(CurrentSession, CurrentSession.ItemIds, this);
                SessionHelper.PostServiceClearSession(request, CurrentSession.ModelId, CurrentSession.SessionId, false);
            }
        }
        protected virtual void PrintList()
        {
            // Both a report id and a printer must be configured; each missing setting shows its
            // own message and stops printing.
            var packingListReportId = ComputerSettings.PackingListReportId;
            if (packingListReportId == null)
            {
                MessageBoxHelper.Show(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.MissingPackingListReportSettingsMessage).Text);
                return;
            }

            string printername = ComputerSettings.PackingListPrinter;
            if (printername == null || String.IsNullOrEmpty(printername))
            {
                MessageBoxHelper.Show(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.MissingPrinterSettingsMessage).Text);
                return;
            }

            // A copy count of 0 is sent as 1; any other value is sent as it is.
            int numCopies = ComputerSettings.PackingListPrintCopies;

            var parameters = new List<ReportParameterViewModel>{
		        new ReportParameterViewModel {
			        ParameterName = "PackListHeadId",
			        GuidValue = Id,
			        IsFilter = true,
			        ParameterType = ReportParameterControlTypes.TextOnly
		        },
		        new ReportParameterViewModel {
			        ParameterName = "IsTransfer",
			        BoolValue = IsTransfer,
			        IsFilter = true,
			        ParameterType = ReportParameterControlTypes.YesNo
		        },
		        new ReportParameterViewModel {
			        //this is the target for the report printer
			        ParameterName = "Printer",
			        TextValue = printername,
			        Text1 = "printer",
			        ParameterType = ReportParameterControlTypes.Hidden
		        },
		        new ReportParameterViewModel {
			        ParameterName = "NumberPrintCopies",
                    TextValue = numCopies == 0 ? "1" : numCopies.ToString(),
			        ParameterType = ReportParameterControlTypes.Hidden
		        },
		        new ReportParameterViewModel {
			        ParameterName = "YardMemo",
			        TextValue = YardOptions.YardMemo,
			        ParameterType = ReportParameterControlTypes.Hidden
		        }
	        };

            // The list report opens in a preview pop-up, whereas PrintPack sends the tag report
            // straight to print.
            Helper.PreviewReportByIdPopUp(packingListReportId.Value, parameters);
        }
        protected virtual void PrintPack()
        {
            // Prints the selected pack's tag using the inventory tag report, printer and copy
            // count, with the same checks and copy rule as PrintList.
            if (SelectedPack == null) return;
            var inventoryTagReportId = ComputerSettings.InventoryTagReportId;
            if (inventoryTagReportId == null)
            {
                MessageBoxHelper.Show(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.MissingPackingListReportSettingsMessage).Text);
                return;
            }

            string printername = ComputerSettings.InventoryTagPrinter;
            if (printername == null || String.IsNullOrEmpty(printername))
            {
                MessageBoxHelper.Show(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.MissingPrinterSettingsMessage).Text);
                return;
            }

            int numCopies = ComputerSettings.InventoryTagPrintCopies;

            var parameters = new List<ReportParameterViewModel>
            {
		        new ReportParameterViewModel
                {
			        ParameterName = "PackId",
			        GuidValue = SelectedPack.Id,
			        IsFilter = true,
			        ParameterType = ReportParameterControlTypes.TextOnly
		        },
		        new ReportParameterViewModel
                {
			        //this is the target for the report printer
			        ParameterName = "Printer",
			        TextValue = printername,
			        Text1 = "pack",
			        ParameterType = ReportParameterControlTypes.Hidden
		        },
		        new ReportParameterViewModel
                {
			        ParameterName = "NumberPrintCopies",
			        TextValue = numCopies == 0 ? "1" : numCopies.ToString(),
			        ParameterType = ReportParameterControlTypes.Hidden
		        }
	        };

            Helper.PrintReportById(inventoryTagReportId.Value, parameters, true);
        }
        protected virtual void RemoveAllPacks()
        {
            // After confirmation, moves the packs back to the available side: every existing pack
            // in tag view, only the filtered ones in material view.
            MessageBoxHelper.ShowWarning(
                "Removal of all packs was selected.  This will remove all the packs from the list.  Continue?",
                "Remove All",
                MessageBoxButtons.YesNo,
                answer =>
                {
                    if (answer.ModelMessageBox.Result != MessageBoxResults.Yes) return;
                    if (!ExistingPacks.Any()) return; // nothing to remove

                    // The packs are copied first because the loop removes them from ExistingPacks,
                    // and changing a collection while enumerating it throws.
                    ObservableCollection<PackDataViewModel> removedPacks = new ObservableCollection<PackDataViewModel>();
                    if (!MaterialViewEnabled) removedPacks.AddRange(ExistingPacks);
                    else removedPacks.AddRange(FilteredExistingPacks);

                    foreach (var existingPk in removedPacks)
                    {
                        var item = Items.FirstOrDefault(i => i.PackId == existingPk.Id);
                        // A pack with no matching item stays on the existing side and gets no
                        // RemovePackHandler call.
                        if (item == null) continue;
                        Items.Remove(item);
                        existingPk.BackgroundBrushColor = existingPk.Approved ? AddPacksColor : (SolidColorBrush)GetBrushFromResource("ListBox-Item-InSession");
                        AvailablePacks.Add(existingPk);
                        ExistingPacks.Remove(existingPk);
                        RemovePackHandler?.Invoke(this, new Wpf.Classes.Args.ValueArgs<PackDataViewModel> { Value = existingPk });
                    }
                    // RefreshPackList runs once, after all packs have moved.
                    RefreshPackList();
                });
        }
        protected void RemovePack()
        {
            // Material view removes the multi-selection, and tag view removes SelectedPack. In
            // both views, RemovePackHandler fires even when the pack had no matching item, and
            // RefreshPackList runs once at the end. Only the material branch resets the pack's
            // background colour.
            if (MaterialViewEnabled)
            {
                if (SelectedExistingPackCollection == null || !SelectedExistingPackCollection.Any()) return;

                foreach (var existingPk in SelectedExistingPackCollection)
                {
                    var item = Items.FirstOrDefault(i => i.PackId == existingPk.Id);
                    if (item != null)
                    {
                        Items.Remove(item);
                        existingPk.BackgroundBrushColor = existingPk.Approved ? AddPacksColor : (SolidColorBrush)GetBrushFromResource("ListBox-Item-InSession");
                        AvailablePacks.Add(existingPk);
                        ExistingPacks.Remove(existingPk);
                    }
                    RemovePackHandler?.Invoke(this, new Wpf.Classes.Args.ValueArgs<PackDataViewModel> { Value = existingPk });
                }
                RefreshPackList();
            }
            else
            {
                if (SelectedPack == null) return;

                {
                    var item = Items.FirstOrDefault(i => i.PackId == SelectedPack.Id);
                    if (item != null)
                    {
                        Items.Remove(item);
                        AvailablePacks.Add(SelectedPack);
                        ExistingPacks.Remove(SelectedPack);
                    }
                    RemovePackHandler?.Invoke(this, new Wpf.Classes.Args.ValueArgs<PackDataViewModel> { Value = SelectedPack });
                    RefreshPackList();
                }
            }

            
        }
        /// <summary>
        /// Invoked once for each removed pack so that other code can react. It is a public delegate
        /// field, not an event, so any caller can replace it or invoke it.
        /// </summary>
        public EventHandler<Wpf.Classes.Args.ValueArgs<PackDataViewModel>> RemovePackHandler;
        /// <summary>
        /// Asks the service, in the background, to record an inventory adjustment for the pack. A
        /// failure shows a warning status, not a dialog.
        /// </summary>
        protected void SaveInventoryAdjustment(Guid packId)
        {
            var request = new SaveAdjustmentFromPackRequest
            {
                PackId = packId
            };

            AsyncWorker.Execute(
                () => SaveAdjustmentFromPack(request),
                response =>
                {
                    if (!response.Success) StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Warning);
                });
        }
        protected void SavePackChanges(PackDataViewModel pack)
        {
            var request = new SavePackRequest();
            request.CurrentSession = SessionHelper.ProcessSession(CurrentSession, pack.Id, this);
            Mapper.Map(pack, request.Pack);
            // The status is set on its own after mapping, as its integer value.
            request.Pack.PackStatus = (int)pack.PackStatus;

            AsyncWorker.Execute(
                () => SavePack(request),
                response =>
                {
                    // The else branch runs on success and also on a failure whose message is
                    // suppressed, and in both cases it starts the inventory adjustment for the
                    // pack.
                    if (!response.Success && !response.SuppressMessage) StatusMessageHelper.Show($"{Helper.GetTextOptionsText(TextBindingName.PackSaveFail)}", ApplicationStatus.Ready);
                    else SaveInventoryAdjustment(request.Pack.Id);
                });
        }
        private void ScaleCallback(IViewModelExtended viewModel)
        {
            // Results that are not a ScaleViewModel are ignored. Otherwise the readings are copied
            // onto SelectedPack and the change goes through UpdateItemPackInfo, so the pack is
            // saved and the list is updated.
            var scaleViewModel = viewModel as ScaleViewModel;
            if (scaleViewModel == null)
                return;
            SetScaleInput(scaleViewModel);
            UpdateItemPackInfo(SelectedPack);
        }
        protected void SetColors()
        {
            // The launch and add colours come from theme resources and the rest are fixed colours.
            // BackgroundForColor is notified by name.
            ScreenLaunchColor = (SolidColorBrush)GetBrushFromResource("CODE.Framework-Application-ThemeBrush1");
            AddPacksColor = (SolidColorBrush)GetBrushFromResource("CODE.Framework-Application-ThemeBrush2");
            RemovePacksColor = new SolidColorBrush(Colors.Green);
            ViewPixColor = new SolidColorBrush(Colors.PaleTurquoise);
            PrintColor = new SolidColorBrush(Colors.LightSlateGray);
            NotifyChanged("BackgroundForColor");
        }
        private void SetScaleInput(ScaleViewModel scaleViewModel)
        {
            // Gross and tare store the unit, the total used for the pack and the raw scale
            // reading. A quantity takes the scale's TotalWeight value. Any other style leaves the
            // pack unchanged.
            switch (scaleViewModel.ScaleStyle)
            {
                case ScaleStyle.Gross_Weight:
                    SelectedPack.GrossUnitOfMeasure = scaleViewModel.UnitsOfMeasure;
                    SelectedPack.GrossWeight = scaleViewModel.TotalWeight;
                    SelectedPack.ScaleGrossWeight = scaleViewModel.ScaleWeight;
                    break;

                case ScaleStyle.Tare_Weight:
                    SelectedPack.TareUnitOfMeasure = scaleViewModel.UnitsOfMeasure;
                    SelectedPack.TareWeight = scaleViewModel.TotalWeight;
                    SelectedPack.ScaleTareWeight = scaleViewModel.ScaleWeight;
                    break;

                case ScaleStyle.Quantity:
                    SelectedPack.Quantity = scaleViewModel.TotalWeight;
                    break;

                default:
                    break;
            }
        }
        /// <summary>
        /// Unlocks one pack in the background; suppressError hides the failure dialog.
        /// </summary>
        protected void UnlockPack(Guid packId, bool suppressError = false)
        {
            var request = new UnlockPackRequest { PackId = packId };
            AsyncWorker.Execute(
                () => UnlockPack(request),
                response =>
                {
                    if (!response.Success && !suppressError) MessageBoxHelper.ShowError(response.FailureInformation);
                });
        }
        private void UnlockPackList(bool supressError = false)
        {
            // A list without an Id is skipped. Otherwise this follows the same pattern as
            // UnlockPack.
            if (Id == Guid.Empty) return;
            var request = new UnlockPackListRequest { PackListId = Id };

            AsyncWorker.Execute(
                () => UnlockPackList(request),
                response =>
                {
                    if (!response.Success && !supressError) MessageBoxHelper.ShowError(response.FailureInformation);
                });
        }
        /// <summary>
        /// Only a pack with an item on this list is written. Its data is copied into the item's
        /// PackInfo and saved to the service, followed by an inventory adjustment, and the list is
        /// updated without closing. ForceReload is set last. A pack that is not on the list is
        /// ignored.
        /// </summary>
        protected void UpdateItemPackInfo(PackDataViewModel pack)
        {
            var item = Items.FirstOrDefault(i => i.PackId == pack.Id);
            if (item != null)
            {
                Mapper.Map(pack, item.PackInfo);
                SavePackChanges(pack);
                UpdatePackList();
                ForceReload = true;
            }
        }
        protected abstract void NewPack();
        protected abstract void RefreshPackList();
        protected abstract void LoadPackByTagNumber();
        protected abstract void UpdatePackList(bool close = false);
        protected void ViewByMaterial()
        {
            // DetailsTabSelected is set only when it is false, so an already selected tab does not
            // trigger another action refresh.
            MaterialViewEnabled = true;
            DetailsByMaterialVisibility = Visibility.Visible;
            DetailsByTagVisibility = Visibility.Hidden;
            if (!DetailsTabSelected) DetailsTabSelected = true;
        }
        protected void ViewByTagNumber()
        {
            MaterialViewEnabled = false;
            DetailsByMaterialVisibility = Visibility.Hidden;
            DetailsByTagVisibility = Visibility.Visible;
            if (!DetailsTabSelected) DetailsTabSelected = true;
        }
        private void ViewPictures(bool viewAll = false)
        {
            // A single pack's pictures are looked up by tag number and yard. Viewing all pictures
            // gathers the ids of the packs on both sides.
            if (!viewAll)
            {
                if (SelectedPack == null) return;
                Jpegger.ViewPictureByTagNumber(SelectedPack.TagNumber, SelectedPack.YardId);
            }
            else
            {
                Jpegger.ViewPicturesByPackId(ExistingPacks.Concat(AvailablePacks).Select(packs => packs.Id).ToList());
            }
        }
        private void VoidPackList()
        {
            // After confirmation, the shipment check runs synchronously. A failed check stops
            // here, with its error already shown. A list on no shipment is marked Void, emptied
            // and saved with close. A list on a shipment is left unchanged, with a message naming
            // the shipment number.
            MessageBoxHelper.ShowQuestion(
                Helper.GetTextOptionsText(TextBindingName.VoidPacklistPrompt),
                Helper.GetTextOptionsText(TextBindingName.VoidPacklistPromptTitle),
                MessageBoxButtons.YesNo,
                x =>
                {
                    if (x.ModelMessageBox.Result != MessageBoxResults.Yes) return;
                    var shipmentnumber = PackListOnShipment();
                    if (_shipmentCheckFailed) return;
                    if (shipmentnumber == null)
                    {
                        PackListStatus = (int)FenlaRa.Service.Contracts.BackOffice.PackListStatus.Void;
                        Items.Clear();
                        UpdatePackList(true);
                    }
                    else
                    {
                        MessageBoxHelper.Show("PackList is on Shipment #" + shipmentnumber + " and cannot be voided.");
                    }
                });
        }
        private long? PackListOnShipment()
        {
            // Returns the shipment number, or null both when the list is on no shipment and when
            // the check fails. A failure is recorded in _shipmentCheckFailed and shown to the
            // user.
            long? result = null;

            var response = CheckPackListOnShipment(new CheckPackListOnShipmentRequest { PackListId = Id });
            _shipmentCheckFailed = !response.Success;
            if (!response.Success)
                MessageBoxHelper.ShowError(response.FailureInformation);
            else
                result = response.ShipmentNumber;
            return result;
        }
    }
}
