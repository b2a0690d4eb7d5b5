/*
 * Drives the pack-list page of a transfer wizard. It loads the packs for the transfer's inventory
 * items from the back-office service and splits them into packs available to add and packs already
 * on the list. The user then moves packs between the two sides, either one at a time by tag or in
 * groups by material. PackList.Items holds the list entries that get saved. The four pack
 * collections, their filtered copies for the selected transfer item, and the Info.OpenedPacks
 * cache hold the screen state, so every add or remove has to update both. Refresh loads data when
 * the page is shown, Update saves the transfer and pack list through the service, and each move
 * recomputes the totals and pushes them to the bindings.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Classes.Visitors;
using FenlaRa.Client.BackOffice.Wpf.Models.Inventory;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.BackOffice.Wpf.Models.Shipping;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.TransferWizard
{
    /// <summary>
    /// Wizard page for the pack list. It takes the transfer and its pack list from the shared
    /// wizard info model. It also keeps the packs it has loaded in Info.OpenedPacks, so a later
    /// visit to the page rebuilds from that cache instead of calling the service again.
    /// </summary>
    public class TransferWizardEditPackListViewModel : TransferWizardPageViewModelBase
    {
        /// <summary>
        /// Transfer and PackList are set before InitializeComponents runs. MaterialViewEnabled is
        /// still false at that point, so ViewDetailsCmd is built with the by-material caption. No
        /// pack data is loaded here; Refresh does that when the wizard shows the page.
        /// </summary>
        public TransferWizardEditPackListViewModel(TransferWizardInfoDataModel info) : base(info)
        {
            Transfer = info.Transfer;
            PackList = info.PackList;
            SetColors();
            InitializeComponents();
        }

        #region Display Properties

        public string ViewDetailsDisplay
        {
            get
            {
                // The caption names the view the button switches to: the tag view while the
                // material view is on, and the material view otherwise. Like every caption here,
                // it uses First, which throws InvalidOperationException when TextOptions has no
                // entry for the binding code.
                return MaterialViewEnabled ? TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ViewDetailsByTagNumberText).Text : TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ViewDetailsByMaterialText).Text;
            }
        }

        public string AverageCostDisplay
        {
            get
            {
                return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.AverageCostText).Text;
            }
        }

        public string TransferItemsDisplay
        {
            get
            {
                return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.TransferItemsText).Text;
            }
        }

        public string TransferNumberDisplay
        {
            get
            {
                // Appends " #" to the looked-up caption, so a caption of "Transfer" shows as
                // "Transfer #". SealNumberDisplay builds its text the same way.
                return (TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.TransferText).Text) + " #";
            }
        }

        public string DetailsDisplay
        {
            get
            {
                return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.DetailsText).Text;
            }
        }

        public string DetailsByTagDisplay
        {
            get
            {
                return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.DetailsByTagText).Text;
            }
        }

        public string DetailsByMaterialDisplay
        {
            get
            {
                return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.DetailsByMaterialText).Text;
            }
        }

        public string ViewTitle
        {
            get
            {
                return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.EditPackListViewTitle).Text;
            }
        }

        public string MaterialDisplay
        {
            get
            {
                return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.MaterialInformationText).Text;
            }
        }

        public string DescriptionDisplay
        {
            get
            {
                return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.DescriptionText).Text;
            }
        }

        public string TagNumberDisplay
        {
            get
            {
                return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.TagNumberText).Text;
            }
        }

        public string PackTypeDisplay
        {
            get
            {
                return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.PackTypeText).Text;
            }
        }

        public string NetWeightDisplay
        {
            get
            {
                return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.NetWeightText).Text;
            }
        }

        public string GrossWeightDisplay
        {
            get
            {
                return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.GrossWeightText).Text;
            }
        }

        public string TareWeightDisplay
        {
            get
            {
                return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.TareWeightText).Text;
            }
        }

        public string UnitsDisplay
        {
            get
            {
                return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.UnitsText).Text;
            }
        }

        public string TotalsDisplay
        {
            get
            {
                return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.TotalsText).Text;
            }
        }

        public string TagDateDisplay
        {
            get
            {
                return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.TagDateText).Text;
            }
        }

        public string PackListNumberDisplay
        {
            get
            {
                return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.PackListNumberText).Text;
            }
        }

        public string SealNumberDisplay
        {
            get
            {
                return (TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.SealNumberText).Text) + " #";
            }
        }

        public string AllWeightsInDisplay
        {
            get
            {
                // Appends a space and the transfer's unit text. CalculatePackTotals parses that
                // same string as the conversion target, so the label names the unit that every
                // converted weight and total on the page is shown in.
                return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.AllWeightsIn).Text + " " + Transfer.UnitOfMeasure;
            }
        }

        public string PackListDateDisplay
        {
            get
            {
                return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.PackListDateText).Text;
            }
        }

        public string AvailableInventoryDisplay
        {
            get
            {
                return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.AvailableInventoryInTransferItems).Text;
            }
        }

        public string ExistingInventoryDisplay
        {
            get
            {
                return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ExistingInventoryInTransferItems).Text;
            }
        }

        public string SummaryTextDisplay
        {
            get
            {
                return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.SummaryTextOnPackListPage).Text;
            }
        }

        public string TransferDisplay
        {
            get
            {
                return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.TransferText).Text;
            }
        }

        public string CostDisplay
        {
            get
            {
                return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.CostText).Text;
            }
        }

        public string UnitOfMeasureAbbreviationDisplay
        {
            get
            {
                return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.UnitOfMeasureAbbreviation).Text;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Each command is created once in InitializeComponents with a caption from TextOptions.
        /// FullScreenCmd is the only one that gets replaced later.
        /// </summary>
        public ViewAction AddAllToPackListCmd { get; set; }

        /// <summary>
        /// These five brushes are set once by SetColors in the constructor, and their setters raise
        /// no change notifications.
        /// </summary>
        public SolidColorBrush ScreenLaunchColor { get; set; }

        public SolidColorBrush AddPacksColor { get; set; }

        public SolidColorBrush RemovePacksColor { get; set; }

        public SolidColorBrush ViewPixColor { get; set; }

        public SolidColorBrush PrintColor { get; set; }

        public ViewAction RemoveAllCmd { get; set; }

        public ViewAction ViewDetailsCmd { get; set; }

        public ViewAction AddToPackListCmd { get; set; }

        public ViewAction ViewMaterialDetailsCmd { get; set; }

        public ViewAction ViewTagDetailsCmd { get; set; }

        public ViewAction RemoveCmd { get; set; }

        public ViewAction PrintPackingListCmd { get; set; }

        public ViewAction PrintPackCmd { get; set; }

        public ViewAction NewPackCmd { get; set; }

        public ViewAction ViewAllPixCmd { get; set; }

        public ViewAction ViewPixCmd { get; set; }

        /// <summary>
        /// OpenFullScreen and CloseFullScreen each swap in a new ViewAction, which flips the
        /// caption and handler between entering and leaving full screen. The setter raises no
        /// change itself; CloseFullScreen follows its swap with NotifyChanged("") to refresh the
        /// bindings.
        /// </summary>
        public ViewAction FullScreenCmd { get; set; }

        /// <summary>
        /// Collapsed while the full-screen view is open and Visible again after it closes. It has
        /// no notification of its own.
        /// </summary>
        public Visibility HeaderVisibility { get; set; }

        /// <summary>
        /// Chooses between the by-material layout and the by-tag layout. The by-material layout
        /// works on the two selection collections for the selected transfer item; the by-tag layout
        /// works on the single SelectedPack. Setting it invalidates every command and raises
        /// changes for the properties computed from it. LoadPackByTagNumber writes the backing
        /// field directly instead, so its temporary switch raises none of these.
        /// </summary>
        public bool MaterialViewEnabled
        {
            get
            {
                return _materialViewEnabled;
            }
            set
            {
                _materialViewEnabled = value;
                InvalidateAllActions();
                NotifyChanged("MaterialViewEnabled");
                NotifyChanged("MaterialViewDisabled");
                NotifyChanged("RemoveButtonEnabled");
                NotifyChanged("ViewDetailsDisplay");
            }
        }

        public bool MaterialViewDisabled
        {
            get
            {
                return !MaterialViewEnabled;
            }
        }

        public bool RemoveButtonEnabled
        {
            get
            {
                // True only on the details tab with at least one pack on the list. Editing
                // ExistingPacks does not raise this property by itself; the full refreshes after
                // each move, DetailsTabSelected and NotifyCollectionActions raise it.
                return DetailsTabSelected && ExistingPacks.Any();
            }
        }

        public bool PackListPrintEnabled
        {
            get
            {
                // Needs at least one list entry, and the workstation's setting must allow
                // packing-list printing. The add and remove paths raise this after changing
                // PackList.Items.
                return PackList.Items.Any() && ComputerSettings.PackingListIsPrint;
            }
        }

        public bool PackPrintEnabled
        {
            get
            {
                // Needs a selected pack, and the workstation's setting must allow tag printing.
                // SelectedPack's setter raises this on a non-null selection.
                return SelectedPack != null && ComputerSettings.InventoryTagIsPrint;
            }
        }

        public bool ViewPixEnabled
        {
            get
            {
                // Uses the same test as the guard in ViewPictures. In the tag view a selected pack
                // is needed; in the material view at least one pack must be selected in either
                // list.
                return (!MaterialViewEnabled && SelectedPack != null) || (MaterialViewEnabled && (SelectedAvailablePackCollection.Any() || SelectedExistingPackCollection.Any()));
            }
        }

        public ViewAction SearchExistingPacksCommand { get; set; }

        public long TagNumber
        {
            get => _tagNumber;
            set
            {
                _tagNumber = value;
                NotifyChanged("TagNumber");
            }
        }

        /// <summary>
        /// Holds the text the user types into the pack search. LoadPackByTagNumber matches it
        /// against tag numbers and internal pack numbers and clears it after a find. Selecting any
        /// pack also copies that pack's internal number in here.
        /// </summary>
        public string InternalPackNumber
        {
            get => _internalPackNumber;
            set
            {
                _internalPackNumber = value;
                NotifyChanged("InternalPackNumber");
            }
        }

        public TransferPackListHeadDataModel PackList
        {
            get
            {
                return _packList;
            }
            set
            {
                _packList = value;
                NotifyChanged("PackList");
            }
        }

        public TransferSentHeadDataModel Transfer { get; set; }

        public Visibility DetailsByMaterialVisibility
        {
            // Starts Hidden from its field initializer. ViewByMaterial and ViewByTagNumber always
            // set it opposite to DetailsByTagVisibility.
            get => _detailsByMaterialVisibility;
            set
            {
                _detailsByMaterialVisibility = value;
                NotifyChanged("DetailsByMaterialVisibility");
            }
        }

        public Visibility DetailsByTagVisibility
        {
            get => _detailsByTagVisibility;
            set
            {
                _detailsByTagVisibility = value;
                NotifyChanged("DetailsByTagVisibility");
            }
        }

        /// <summary>
        /// Once the summary rows exist, reading this with nothing selected picks the first summary
        /// row. It goes through the setter, so that first read also filters the packs. It checks
        /// only the cached _summaryItems, so it has no row to pick until SummaryItems has been
        /// read, for example by CalculateTransferTotals.
        /// </summary>
        public TransferSentItemDataModel SelectedTransferItem
        {
            get
            {
                if (_selectedTransferItem == null && _summaryItems != null)
                {
                    SelectedTransferItem = _summaryItems.FirstOrDefault();
                }

                return _selectedTransferItem;
            }
            set
            {
                _selectedTransferItem = value;
                // A null value is stored, but filtering and notification are skipped, so the
                // filtered lists keep showing the previous item's packs.
                if (_selectedTransferItem == null) return;

                FilterPacksByTransferItem();
                NotifyChanged("SelectedTransferItem");
            }
        }

        /// <summary>
        /// Every loaded pack for the transfer's inventory items that is not on the list, across all
        /// transfer items. FilteredAvailablePacks holds the subset for the selected item.
        /// </summary>
        public ObservableCollection<PackDataViewModel> AvailablePacks
        {
            get => _availablePacks;
            set
            {
                _availablePacks = value;
                NotifyChanged("AvailablePacks");
            }
        }

        /// <summary>
        /// The setter raises no change. The material view's add and picture commands read this
        /// collection, and AddtoPackList and AddAlltoPackList empty it after moving packs.
        /// </summary>
        public ObservableCollection<PackDataViewModel> SelectedAvailablePackCollection
        { 
            get => _selectedAvailablePackCollection;
            set => _selectedAvailablePackCollection = value;
        }

        /// <summary>
        /// Every pack currently on the list. UpdatePackListAdd and UpdatePackListRemove keep it in
        /// step with PackList.Items.
        /// </summary>
        public ObservableCollection<PackDataViewModel> ExistingPacks
        {
            get => _existingPacks;
            set
            {
                _existingPacks = value;
                NotifyChanged("ExistingPacks");
            }
        }

        public ObservableCollection<PackDataViewModel> SelectedExistingPackCollection
        {
            get => _selectedExistingPackCollection;
            set => _selectedExistingPackCollection = value;
        }

        /// <summary>
        /// Assigning a new collection recalculates the filtered totals before notifying, and a null
        /// value skips both. The add and remove paths edit the collection in place instead, which
        /// does not run this setter, so they call CalculateFilteredTotals themselves.
        /// </summary>
        public ObservableCollection<PackDataViewModel> FilteredAvailablePacks
        {
            get => _filteredavailablePacks;
            set
            {
                _filteredavailablePacks = value;
                if (_filteredavailablePacks == null) return;

                CalculateFilteredTotals();
                NotifyChanged("FilteredAvailablePacks");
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
                NotifyChanged("FilteredExistingPacks");
            }
        }

        /// <summary>
        /// Selecting a pack copies its tag number and internal number into the search fields. If
        /// the pack already has a list entry, it also selects the transfer item with that entry's
        /// inventory, which refilters the lists. Setting null stores null and raises nothing.
        /// </summary>
        public PackDataViewModel SelectedPack
        {
            get
            {
                return _selectedPack;
            }
            set
            {
                _selectedPack = value;
                if (_selectedPack == null) return;

                TagNumber = _selectedPack.TagNumber;
                InternalPackNumber = _selectedPack.InternalPackNumber;

                var listitem = PackList.Items.FirstOrDefault(itm => itm.PackId == _selectedPack.Id);

                if (listitem != null)
                {
                    SelectedTransferItem = Transfer.Items.FirstOrDefault(item => item.InventoryId == listitem.InventoryId);
                }

                NotifyChanged("SelectedPack");
                NotifyChanged("PackPrintEnabled");
                NotifyChanged("ViewPixEnabled");
            }
        }

        public bool DetailsTabSelected
        {
            get => _detailsTabSelected;
            set
            {
                _detailsTabSelected = value;
                NotifyChanged("DetailsTabSelected");
                NotifyChanged("RemoveButtonEnabled");
                NotifyChanged("AddPackEnabled");
            }
        }

        /// <summary>
        /// Adding packs is allowed only on the details tab, and only when the transfer belongs to
        /// the yard this client is working in.
        /// </summary>
        public bool AddPackEnabled
        {
            get
            {
                return Transfer.YardId == YardOptions.YardId && DetailsTabSelected;
            }
        }

        /// <summary>
        /// The setter raises no change, so the new count shows only when a later NotifyChanged("")
        /// refreshes all bindings.
        /// </summary>
        public int ListTotalUnitsDisplay { get; set; }

        /// <summary>
        /// The value is rounded to four places and then formatted to two using the current culture.
        /// For example, 1234.5678 stays 1234.5678 after rounding and shows as "1234.57". The other
        /// weight display strings here are built the same way.
        /// </summary>
        public string ListTotalGrossWeightDisplay { get => string.Format("{0:0.00}", Math.Round(TotalGrossWeight, 4)); }

        public string ListTotalTareWeightDisplay { get => string.Format("{0:0.00}", Math.Round(TotalTareWeight, 4)); }

        public string ListTotalNetWeightDisplay { get => string.Format("{0:0.00}", Math.Round(TotalNetWeight, 4)); }

        public string ListTotalBalanceDisplay { get => string.Format("{0:0.00}", Math.Round(TotalBalanceWeight, 4)); }

        public string ListTotalTransferWeightDisplay { get => string.Format("{0:0.00}", Math.Round(TotalTransferWeight, 4)); }

        /// <summary>
        /// Each weight setter raises the change for its matching display string, not for itself,
        /// because the view shows the formatted string.
        /// </summary>
        public decimal TotalGrossWeight
        {
            get => _totalGrossWeight;
            set
            {
                _totalGrossWeight = value;
                NotifyChanged("ListTotalGrossWeightDisplay");
            }
        }

        public decimal TotalTareWeight
        {
            get => _totalTareWeight;
            set
            {
                _totalTareWeight = value;
                NotifyChanged("ListTotalTareWeightDisplay");
            }
        }

        public decimal TotalNetWeight
        {
            get => _totalNetWeight;
            set
            {
                _totalNetWeight = value;
                NotifyChanged("ListTotalNetWeightDisplay");
            }
        }

        public decimal TotalBalanceWeight
        {
            get => _totalBalanceWeight;
            set
            {
                _totalBalanceWeight = value;
                NotifyChanged("ListTotalBalanceDisplay");
            }
        }

        public decimal TotalTransferWeight
        {
            get => _totalTransferWeight;
            set
            {
                _totalTransferWeight = value;
                NotifyChanged("ListTotalTransferWeightDisplay");
            }
        }

        /// <summary>
        /// Set by CalculatePackTotals without notification; it counts every pack on the list, not
        /// only the filtered ones.
        /// </summary>
        public int ExistingPackTotalUnits { get; set; }

        public string ExistingPackTotalGrossDisplay
        {
            get { return string.Format("{0:0.00}", Math.Round(ExistingTotalGrossWeight, 4)); }
        }

        public string ExistingPackTotalTareDisplay
        {
            get { return string.Format("{0:0.00}", Math.Round(ExistingTotalTareWeight, 4)); }
        }

        public string ExistingPackTotalNetDisplay
        {
            get { return string.Format("{0:0.00}", Math.Round(ExistingTotalNetWeight, 4)); }
        }

        public decimal ExistingTotalNetWeight
        {
            get=>_existingTotalNetWeight;
            set
            {
                _existingTotalNetWeight = value;
                NotifyChanged("ExistingPackTotalNetDisplay");
            }
        }

        public decimal ExistingTotalGrossWeight
        {
            get => _existingTotalGrossWeight;
            set
            {
                _existingTotalGrossWeight = value;
                NotifyChanged("ExistingPackTotalGrossDisplay");
            }
        }

        public decimal ExistingTotalTareWeight
        {
            get => _existingTotalTareWeight;
            set
            {
                _existingTotalTareWeight = value;
                NotifyChanged("ExistingPackTotalTareDisplay");
            }
        }

        /// <summary>
        /// These filtered totals cover only the packs shown for the selected transfer item. They
        /// are written by CalculateFilteredTotals.
        /// </summary>
        public int TotalFilteredExistingPackUnits
        {
            get => _totalFilteredExistingPackUnits;
            set
            {
                _totalFilteredExistingPackUnits = value;
                NotifyChanged("TotalFilteredExistingPackUnits");
            }
        }

        public string TotalFilteredExistingPackNetDisplay
        {
            get { return string.Format("{0:0.00}", Math.Round(TotalFilteredExistingPackNet, 4)); }
        }

        public decimal TotalFilteredExistingPackNet
        {
            get => _totalFilteredExistingPackNet;
            set
            {
                _totalFilteredExistingPackNet = value;
                NotifyChanged("TotalFilteredExistingPackNetDisplay");
            }
        }

        public int TotalFilteredAvailablePackUnits
        {
            get => _totalFilteredAvailablePackUnits;
            set
            {
                _totalFilteredAvailablePackUnits = value;
                NotifyChanged("TotalFilteredAvailablePackUnits");
            }
        }

        public string TotalFilteredAvailablePackNetDisplay
        {
            get { return string.Format("{0:0.00}", Math.Round(TotalFilteredAvailablePackNet, 4)); }
        }

        public decimal TotalFilteredAvailablePackNet
        {
            get => _totalFilteredAvailablePackNet;
            set
            {
                _totalFilteredAvailablePackNet = value;
                NotifyChanged("TotalFilteredAvailablePackNetDisplay");
            }
        }
        public override WizardPageType PageType { get { return WizardPageType.PackList; } }

        /// <summary>
        /// Every read runs GroupItems over the cached rows, so reading this property also refreshes
        /// each row's units and weights from ExistingPacks. For origin shipments the cache becomes
        /// Transfer.Items itself.
        /// </summary>
        public ObservableCollection<TransferSentItemDataModel> SummaryItems
        {
            get
            {
                _summaryItems = GroupItems(_summaryItems);
                return _summaryItems;
            }
        }

        #endregion

        #region Fields

        /// <summary>
        /// Defaults to Visibility.Visible, the enum's zero value. That matches the by-tag layout
        /// the page starts in while MaterialViewEnabled is false.
        /// </summary>
        private Visibility _detailsByTagVisibility;

        private bool _detailsTabSelected;

        private string _internalPackNumber;

        private bool _materialViewEnabled;

        private TransferPackListHeadDataModel _packList;

        private PackDataViewModel _selectedPack;

        private TransferSentItemDataModel _selectedTransferItem;

        private long _tagNumber;

        /// <summary>
        /// Filled by UpdateItems just before a save. UpdateTransferItemsForSave then puts these
        /// items on the transfer.
        /// </summary>
        private List<TransferSentItemDataModel> _transferItems;

        private decimal _existingTotalGrossWeight;

        private decimal _existingTotalNetWeight;

        private decimal _existingTotalTareWeight;

        private decimal _totalBalanceWeight;

        private decimal _totalFilteredAvailablePackNet;

        private int _totalFilteredAvailablePackUnits;

        private decimal _totalFilteredExistingPackNet;

        private int _totalFilteredExistingPackUnits;

        private decimal _totalGrossWeight;

        private decimal _totalNetWeight;

        private decimal _totalTareWeight;

        private decimal _totalTransferWeight;

        /// <summary>
        /// Null until SummaryItems is first read. After that it holds the grouped rows, which are
        /// updated in place.
        /// </summary>
        private ObservableCollection<TransferSentItemDataModel> _summaryItems;

        private ObservableCollection<PackDataViewModel> _availablePacks = new ObservableCollection<PackDataViewModel>();

        private Visibility _detailsByMaterialVisibility = Visibility.Hidden;

        private ObservableCollection<PackDataViewModel> _existingPacks = new ObservableCollection<PackDataViewModel>();

        private ObservableCollection<PackDataViewModel> _filteredavailablePacks = new ObservableCollection<PackDataViewModel>();

        private ObservableCollection<PackDataViewModel> _filteredexistingPacks = new ObservableCollection<PackDataViewModel>();

        private ObservableCollection<PackDataViewModel> _selectedAvailablePackCollection = new ObservableCollection<PackDataViewModel>();

        private ObservableCollection<PackDataViewModel> _selectedExistingPackCollection = new ObservableCollection<PackDataViewModel>();

        #endregion

        private void SetColors()
        {
            // The two theme brushes are cast to SolidColorBrush, so the cast throws if either
            // resource is a brush of another kind. The other three brushes are fixed colours.
            ScreenLaunchColor = (SolidColorBrush)GetBrushFromResource("CODE.Framework-Application-ThemeBrush1");
            AddPacksColor = (SolidColorBrush)GetBrushFromResource("CODE.Framework-Application-ThemeBrush2");
            RemovePacksColor = new SolidColorBrush(Colors.Green);
            ViewPixColor = new SolidColorBrush(Colors.PaleTurquoise);
            PrintColor = new SolidColorBrush(Colors.LightSlateGray);
        }

        private void ResetView()
        {
            PackList = null;
        }

        private void InitializeComponents()
        {
            // Every handler ignores the action and parameter it receives and calls one method of
            // this class. Commands that depend on a selection read that selection when they are
            // clicked, not when they are built.
            AddToPackListCmd = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.AddItemToListAction).Text, false, (a, o) => AddtoPackList(), null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Next");
            AddAllToPackListCmd = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.AddAllToListText).Text, false, (a, o) => AddAlltoPackList(), null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-SelectAll");
            RemoveCmd = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.RemoveText).Text, false, (a, o) => RemovePack(), null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Previous");
            RemoveAllCmd = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.RemoveAllText).Text, false, (a, o) => RemoveAllPacks(), null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-ImportAll");
            // The caption is fixed here from the starting view. The handler checks
            // MaterialViewEnabled each time it is clicked, so one command switches back and forth
            // between the two layouts.
            ViewDetailsCmd = new ViewAction(MaterialViewEnabled ? TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ViewDetailsByTagNumberText).Text : TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ViewDetailsByMaterialText).Text, false, (a, o) =>
            {
                if (MaterialViewEnabled)
                {
                    ViewByTagNumber();
                }
                else
                {
                    ViewByMaterial();
                }
            }, null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-List");
            PrintPackingListCmd = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.PrintListText).Text, false, (a, o) => PrintList(), null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Print");
            PrintPackCmd = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.PrintPackText).Text, false, (a, o) => PrintPack(), null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Print");
            NewPackCmd = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.NewPackText).Text, false, (a, o) => NewPack(), null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Day");
            ViewAllPixCmd = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ViewAllPicturesText).Text, false, (a, o) => ViewPictures(true), null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Pictures");
            ViewPixCmd = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ViewPicturesText).Text, false, (a, o) => ViewPictures(false), null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Photo");

            // Runs the combined tag number and internal number search over the list and the
            // available packs.
            SearchExistingPacksCommand = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.SearchForPacksInListAction).Text, false, (a, o) => LoadPackByTagNumber());

            FullScreenCmd = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.FullScreenText).Text, false, (a, o) => OpenFullScreen());
        }

        private void OpenFullScreen()
        {
            HeaderVisibility = Visibility.Collapsed;
            // Opens this same view model in a second view, so the full-screen screen and the
            // wizard page share every collection and selection.
            Controller.Action("TransferWizardController", "OpenFullScreen",
                new { ViewModel = this, ViewName = "TransferEditPackList" });
            FullScreenCmd = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ExitFullScreenText).Text, false, (a, o) => CloseFullScreen());
        }

        private void CloseFullScreen()
        {
            // Closes the full-screen view for this model and restores the enter caption.
            // NotifyChanged("") refreshes every binding, which includes HeaderVisibility and
            // FullScreenCmd, whose setters raise nothing.
            Controller.CloseViewForModel(this);
            FullScreenCmd = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.FullScreenText).Text, false, ((a, o) => OpenFullScreen()));
            HeaderVisibility = Visibility.Visible;
            NotifyChanged("");
        }

        /// <summary>
        /// Public so that code outside the class can refresh the two computed flags that depend on
        /// the selection collections. Changing those collections raises no property change for
        /// these flags.
        /// </summary>
        public void NotifyCollectionActions()
        {
            NotifyChanged("RemoveButtonEnabled");
            NotifyChanged("ViewPixEnabled");
        }

        private void ViewByTagNumber()
        {
            // The MaterialViewEnabled setter invalidates the commands first. Then the layouts
            // swap, the details tab is forced on so the chosen layout is visible, and
            // NotifyChanged("") refreshes every binding. ViewByMaterial follows the same steps
            // with the values reversed.
            MaterialViewEnabled = false;
            DetailsByMaterialVisibility = Visibility.Hidden;
            DetailsByTagVisibility = Visibility.Visible;
            if (!DetailsTabSelected)
            {
                DetailsTabSelected = true;
            }

            NotifyChanged("");
        }

        private void ViewByMaterial()
        {
            MaterialViewEnabled = true;
            DetailsByMaterialVisibility = Visibility.Visible;
            DetailsByTagVisibility = Visibility.Hidden;
            if (!DetailsTabSelected)
            {
                DetailsTabSelected = true;
            }
            NotifyChanged("");
        }

        private void LoadPackByTagNumber()
        {
            // InternalPackNumber is null until something is typed, and then there is nothing to
            // search for. A pack with a null internal number can still match by tag number.
            if (InternalPackNumber == null) return;
            // Both sides are lowercased before comparing. A pack matches when its tag number
            // written in invariant digits equals the text, such as tag 1042 against "1042", or
            // when its internal number equals it, such as "AB12" against "ab12". A pack already on
            // the list is only selected, not added again.
            SelectedPack = ExistingPacks.FirstOrDefault(pack => pack.TagNumber.ToString(CultureInfo.InvariantCulture).ToLower() == InternalPackNumber.ToLower() || pack.InternalPackNumber?.ToLower() == InternalPackNumber.ToLower());
            if (SelectedPack == null)
            {
                // Only when no listed pack matches are the available packs searched. A match there
                // is selected and then added to the list straight away.
                SelectedPack = AvailablePacks.FirstOrDefault(pack => pack.TagNumber.ToString(CultureInfo.InvariantCulture).ToLower() == InternalPackNumber.ToLower() || pack.InternalPackNumber?.ToLower() == InternalPackNumber.ToLower());
                if (SelectedPack != null)
                {
                    // The found pack is added as in tag view, whichever view is showing.
                    var materialView = _materialViewEnabled;
                    _materialViewEnabled = false;
                    // In the tag path AddtoPackList adds SelectedPack and sets it back to null, so
                    // the pack found here is no longer selected afterwards.
                    AddtoPackList();
                    _materialViewEnabled = materialView;
                    NotifyChanged("");
                }
                else
                {
                    // The text template gets its "<br>" markers turned into line breaks and "<#>"
                    // replaced with the search text. The early return keeps the typed text in the
                    // box so it can be corrected.
                    Controller.Notification(Helper.GetTextOptionsText(TextBindingName.NoPackFoundWithInternalPackNumberText).Replace("<br>", Environment.NewLine).Replace("<#>", InternalPackNumber));
                    return;
                }
            }

            InternalPackNumber = string.Empty;
        }

        /// <summary>
        /// In the material view, each selected available pack gets an entry tied to the selected
        /// transfer item, using that item's unit. In the tag view, the selected pack gets an entry
        /// tied to the first transfer item with the pack's inventory, using the pack's own unit.
        /// Both paths finish in UpdatePackListAdd, which moves the packs and recomputes the totals.
        /// </summary>
        private void AddtoPackList()
        {
            if (MaterialViewEnabled)
            {
                if (!SelectedAvailablePackCollection.Any()) return;
                var packs = new List<PackDataViewModel>();
                // Entries are created inside the loop, and the packs are moved once after it, so
                // the totals and the full refresh run once for the whole selection.
                foreach (var pk in SelectedAvailablePackCollection)
                {
                    PackList.Items.Add(new TransferPackListItemDataModel
                    {
                        Id = Guid.NewGuid(),
                        TransferSentItemId = SelectedTransferItem.Id,
                        InventoryId = SelectedTransferItem.InventoryId,
                        TransferPackListHeadId = PackList.Id,
                        PackId = pk.Id,
                        UnitOfMeasure = SelectedTransferItem.UnitOfMeasure,
                        UnitOfMeasureId = SelectedTransferItem.UnitOfMeasureId,
                        PackInfo = pk.ConvertToType<PackDataViewModel, PackListPackModel>()
                    });

                    packs.Add(pk);
                    pk.IsOnPackList = true;
                }

                UpdatePackListAdd(packs);
                // Emptying the selection means a second click finds nothing to add.
                SelectedAvailablePackCollection.Clear();
            }
            else
            {
                if (SelectedPack == null) return;

                // A pack whose inventory is not on the transfer has no item to attach to, so
                // nothing is added. When several transfer items share the inventory, the first one
                // gets the entry.
                var items = Transfer.Items.Where(item => item.InventoryId == SelectedPack.InventoryId).ToList();
                if (!items.Any()) return;

                PackList.Items.Add(new TransferPackListItemDataModel
                {
                    Id = Guid.NewGuid(),
                    TransferSentItemId = items.First().Id,
                    InventoryId = items.First().InventoryId,
                    TransferPackListHeadId = PackList.Id,
                    PackId = SelectedPack.Id,
                    UnitOfMeasure = SelectedPack.UnitOfMeasure,
                    UnitOfMeasureId = SelectedPack.UnitOfMeasureId,
                    PackInfo = SelectedPack.ConvertToType<PackDataViewModel, PackListPackModel>()
                });

                UpdatePackListAdd(new List<PackDataViewModel> { SelectedPack });
                SelectedPack = null;
            }
        }

        private void AddAlltoPackList()
        {
            // Works only in the material view, and adds every pack shown for the selected transfer
            // item.
            if (!MaterialViewEnabled) return;
            // The packs are gathered first and moved after the loop. UpdatePackListAdd removes
            // them from FilteredAvailablePacks, and removing items from the collection being
            // enumerated would throw InvalidOperationException.
            var packs = new List<PackDataViewModel>();
            foreach (var pk in FilteredAvailablePacks)
            {
                PackList.Items.Add(new TransferPackListItemDataModel
                {
                    Id = Guid.NewGuid(),
                    TransferSentItemId = SelectedTransferItem.Id,
                    InventoryId = SelectedTransferItem.InventoryId,
                    TransferPackListHeadId = PackList.Id,
                    PackId = pk.Id,
                    UnitOfMeasure = SelectedTransferItem.UnitOfMeasure,
                    UnitOfMeasureId = SelectedTransferItem.UnitOfMeasureId,
                    PackInfo = pk.ConvertToType<PackDataViewModel, PackListPackModel>()
                });

                packs.Add(pk);
                pk.IsOnPackList = true;
            }

            UpdatePackListAdd(packs);
            SelectedAvailablePackCollection.Clear();
        }

        /// <summary>
        /// Each pack leaves both available collections and joins both existing collections, edited
        /// in place. Then three recalculations run in order: the filtered totals, the pack totals
        /// (which also convert units), and the transfer totals through SummaryItems.
        /// NotifyChanged("") then refreshes every binding, which covers the flags and the unit
        /// counts that have no notification of their own.
        /// </summary>
        private void UpdatePackListAdd(IEnumerable<PackDataViewModel> packs)
        {
            foreach (var packData in packs)
            {
                AvailablePacks.Remove(packData);
                FilteredAvailablePacks.Remove(packData);
                ExistingPacks.Add(packData);
                FilteredExistingPacks.Add(packData);
                packData.IsOnPackList = true;
            }

            CalculateFilteredTotals();
            CalculatePackTotals();
            CalculateTransferTotals();
            NotifyChanged("");
        }

        /// <summary>
        /// The mirror image of UpdatePackListAdd: packs go back to the available side with
        /// IsOnPackList cleared, and the same recalculations and refresh follow. Callers remove the
        /// PackList.Items entries themselves before calling this.
        /// </summary>
        private void UpdatePackListRemove(IEnumerable<PackDataViewModel> packs)
        {
            foreach (var packData in packs)
            {
                ExistingPacks.Remove(packData);
                FilteredExistingPacks.Remove(packData);
                AvailablePacks.Add(packData);
                FilteredAvailablePacks.Add(packData);
                packData.IsOnPackList = false;
            }

            CalculateFilteredTotals();
            CalculatePackTotals();
            CalculateTransferTotals();
            NotifyChanged("");
        }

        private void PickTransferItem(object sender, ViewResultEventArgs args)
        {
            if (!(args.ViewResult.Model is SelectContractItemViewModel model))
            {
                return;
            }

            if (model.SelectedItem == null)
            {
                return;
            }

            PackList.Items.Add(new TransferPackListItemDataModel
            {
                Id = Guid.NewGuid(),
                TransferSentItemId = model.SelectedItem.ContractItemId,
                InventoryId = model.SelectedItem.InventoryId,
                TransferPackListHeadId = PackList.Id,
                PackId = model.PackId,
                UnitOfMeasureId = model.SelectedItem.UnitOfMeasureId,
                UnitOfMeasure = model.SelectedItem.UnitOfMeasure,
                PackInfo = SelectedPack.ConvertToType<PackDataViewModel, PackListPackModel>()
            });

            NotifyChanged("PackListPrintEnabled");
        }
        
        /// <summary>
        /// In the material view, each selected listed pack loses its list entry. A pack with no
        /// entry is skipped and stays on the existing side. In the tag view, the selected pack must
        /// be on the list; it moves back to the available side even when no entry is found for it.
        /// </summary>
        private void RemovePack()
        {
            if (MaterialViewEnabled)
            {
                if (!SelectedExistingPackCollection.Any()) return;
                var removePacks = new List<PackDataViewModel>();
                foreach (var existingPk in SelectedExistingPackCollection)
                {
                    var packData = PackList.Items.FirstOrDefault(item => item.PackId == existingPk.Id);
                    if (packData == null) continue;
                    PackList.Items.Remove(packData);

                    removePacks.Add(existingPk);
                }

                UpdatePackListRemove(removePacks);
            }
            else
            {

                if (SelectedPack == null || !ExistingPacks.Contains(SelectedPack)) return;
                var packData = PackList.Items.FirstOrDefault(item => item.PackId == SelectedPack.Id);
                if (packData != null)
                {
                    PackList.Items.Remove(packData);
                }

                UpdatePackListRemove(new List<PackDataViewModel> { SelectedPack });
            }
            NotifyChanged("PackListPrintEnabled");
        }

        private void RemoveAllPacks()
        {
            // The guard checks all listed packs, but the loop removes only FilteredExistingPacks,
            // the packs shown for the selected transfer item. Packs listed under other items stay
            // on the list.
            if (!ExistingPacks.Any()) return;
            // Collected first for the same reason as in AddAlltoPackList: UpdatePackListRemove
            // edits FilteredExistingPacks, which this loop enumerates.
            var removePacks = new List<PackDataViewModel>();
            foreach (var existingPk in FilteredExistingPacks)
            {
                var packData = PackList.Items.FirstOrDefault(item => item.PackId == existingPk.Id);
                if (packData == null) continue;
                PackList.Items.Remove(packData);

                removePacks.Add(existingPk);
            }

            UpdatePackListRemove(removePacks);
        }

        private static UpdateTransferPackListByItemResponse UpdateTransferPackListByItem(UpdateTransferPackListByItemRequest request)
        {
            var response =
                new ServiceHelper().Call<IBackOfficeService>(
                    service => service.UpdateTransferPackListByItem(request)) as
                    UpdateTransferPackListByItemResponse;
            // A null or wrongly typed service result is replaced by the helper's populated
            // response, and callers read Success on it directly. The other two service wrappers do
            // the same.
            return response ?? ServiceHelper.PopulateNullResponse<UpdateTransferPackListByItemResponse>();
        }

        private void CheckLoadedPacksAreAnItem()
        {
            // Sends every transfer item Id together with the pack list head Id to the service. It
            // runs synchronously at the start of Refresh, before the packs are loaded, and its
            // only visible result is an error box when it fails.
            var updateResponse = UpdateTransferPackListByItem(new UpdateTransferPackListByItemRequest
            {
                TransferSentItemIds = Transfer.Items.Select(item => item.Id).ToList(),
                TransferPackListHeadId = PackList.Id
            });
            if (!updateResponse.Success)
            {
                MessageBoxHelper.ShowError(updateResponse.FailureInformation);
            }
        }

        private static GetPacksByInventoryItemResponse GetPacksByInventoryItem(GetPacksByInventoryItemRequest request)
        {
            var response =
                new ServiceHelper().Call<IBackOfficeService>(
                    service => service.GetPacksByInventoryItem(request)) as
                    GetPacksByInventoryItemResponse;
            return response ?? ServiceHelper.PopulateNullResponse<GetPacksByInventoryItemResponse>();
        }

        private void LoadPackingListPacks()
        {
            // A missing or empty cache counts as a first visit and loads from the service;
            // otherwise the page is rebuilt from the cache. A first load that returns no packs
            // leaves the cache empty, so the next visit asks the service again.
            if (Info.OpenedPacks == null || !Info.OpenedPacks.Any())
            {
                Info.OpenedPacks = new List<PackDataViewModel>();
                ExistingPacks.Clear();
                FilteredExistingPacks.Clear();
                // The first lambda makes the service call; the second receives its response. The
                // request carries the transfer's inventory ids and the current list entry ids.
                AsyncWorker.Execute(
                    () =>
                        GetPacksByInventoryItem(new GetPacksByInventoryItemRequest
                        {
                            InventoryItemIds = Transfer.Items.Select(item => item.InventoryId).ToList(),
                            TransferPackListItemIds = PackList.Items.Select(item => item.Id).ToList()
                        }),
                    response =>
                    {
                        if (response.Success)
                        {
                            // The available packs are mapped first, so that the existing-pack loop
                            // can find and remove any pack the service returned in both lists.
                            // Such a pack ends up only on the existing side of the screen.
                            foreach (var pk in response.AvailablePacks)
                            {
                                var pack = new PackDataViewModel();
                                Mapper.Map(pk, pack);
                                pack.IsOnPackList = false;
                                AvailablePacks.Add(pack);
                                Info.OpenedPacks.Add(pack);
                            }

                            foreach (var pk in response.ExistingPacks)
                            {
                                var pack = new PackDataViewModel();
                                Mapper.Map(pk, pack);
                                pack.IsOnPackList = true;
                                ExistingPacks.Add(pack);
                                var pck = AvailablePacks.FirstOrDefault(pn => pn.Id == pk.Id);
                                AvailablePacks.Remove(pck);
                                FilteredAvailablePacks.Remove(pck);
                                Info.OpenedPacks.Add(pack);
                            }

                            // The order matters. Units are converted before any totals are summed.
                            // CalculateTransferTotals reads SummaryItems, which fills the summary
                            // cache, and that lets the SelectedTransferItem getter inside
                            // FilterPacksByTransferItem default to the first row before the
                            // filtering runs.
                            CalculatePackTotals();
                            CalculateTransferTotals();
                            FilterPacksByTransferItem();
                            NotifyChanged("");
                        }
                        else
                        {
                            MessageBoxHelper.ShowError(response.FailureInformation);
                        }
                    }, this);
            }
            else
            {
                LoadPreviouslyLoadedPacks();
            }
        }

        private void LoadPreviouslyLoadedPacks()
        {
            // Reuses the cached pack objects, so any IsOnPackList flags and unit conversions
            // already applied to them carry over.
            if (Info.OpenedPacks == null) return;
            AvailablePacks.Clear();
            FilteredAvailablePacks.Clear();
            ExistingPacks.Clear();
            FilteredExistingPacks.Clear();

            // Only cached packs whose inventory is still among the transfer's items are kept. Each
            // pack's IsOnPackList flag decides which side it lands on.
            foreach (var pack in Info.OpenedPacks.Where(pk => Transfer.Items.Select(item => item.InventoryId).ToList().Contains(pk.InventoryId)))
            {
                if (pack.IsOnPackList)
                {
                    ExistingPacks.Add(pack);
                }
                else
                {
                    AvailablePacks.Add(pack);
                }
            }

            FilterPacksByTransferItem();
            CalculatePackTotals();
            CalculateTransferTotals();
            NotifyChanged("PackListPrintEnabled");
            NotifyChanged("RemoveButtonEnabled");
        }

        /// <summary>
        /// Fetches available packs again after a new pack is created, then moves the new pack onto
        /// the list by Id. The new rows replace the previous available packs in AvailablePacks
        /// and in the cache.
        /// </summary>
        private void LoadAvailablePacks(Guid? packToAdd = null)
        {
            AsyncWorker.Execute(
                () =>
                    GetPacksByInventoryItem(new GetPacksByInventoryItemRequest
                    {
                        InventoryItemIds = Transfer.Items.Select(item => item.InventoryId).ToList()
                    }),
                response =>
                {
                    // Only AvailablePacks is read from the response, and the existing side stays
                    // as it is. Unlike LoadPackingListPacks, the request sends no list entry ids.
                    if (response.Success)
                    {
                        foreach (var old in AvailablePacks)
                        {
                            Info.OpenedPacks.Remove(old);
                        }

                        AvailablePacks.Clear();
                        foreach (var pk in response.AvailablePacks)
                        {
                            var pack = new PackDataViewModel();
                            Mapper.Map(pk, pack);
                            pack.IsOnPackList = false;
                            AvailablePacks.Add(pack);
                            Info.OpenedPacks.Add(pack);
                        }

                        // The new pack is found among the fresh rows by its Id. If the service
                        // does not return it as available, packadd is empty and nothing moves,
                        // while the list entry that NewPackClosed added stays in PackList.Items.
                        if (packToAdd != null)
                        {
                            var packadd = AvailablePacks.Where(p => p.Id == packToAdd).ToList();
                            UpdatePackListAdd(packadd);
                        }

                        FilterPacksByTransferItem();
                        NotifyChanged("");
                    }
                    else
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                }, this);
        }

        private void FilterPacksByTransferItem()
        {
            // Nothing to filter without a transfer item. The getter may supply the first summary
            // row here, though, once the summary has been built.
            if (SelectedTransferItem == null) return;

            // New collections are assigned rather than edited, so each setter recomputes the
            // filtered totals and notifies. Available packs are matched on their own inventory.
            FilteredAvailablePacks =
                new ObservableCollection<PackDataViewModel>(AvailablePacks.Where(pack => pack.InventoryId == SelectedTransferItem.InventoryId).ToList());

            // Listed packs are matched through their PackList entries, so a pack shows under the
            // inventory its entry names. For example, a pack whose entry has inventory X appears
            // when the selected item's inventory is X.
            var packItems = PackList.Items.Where(item => item.InventoryId == SelectedTransferItem.InventoryId).ToList();
            FilteredExistingPacks =
                new ObservableCollection<PackDataViewModel>(ExistingPacks.Where(pack => packItems.Any(itm => itm.PackId == pack.Id)).ToList());
        }

        private void CalculatePackTotals()
        {
            foreach (var pk in ExistingPacks)
            {
                // Enum.Parse is case-sensitive, and it throws ArgumentException when the
                // transfer's unit text or a pack's unit text does not name a ConversionWeight
                // member.
                var target = (ConversionWeight)Enum.Parse(typeof(ConversionWeight), Transfer.UnitOfMeasure);
                var source = (ConversionWeight)Enum.Parse(typeof(ConversionWeight), pk.UnitOfMeasure);

                // The converted value overwrites GrossWeight and TareWeight in place, and the pack
                // takes the transfer unit, so a later call leaves the weights as they are.
                pk.GrossWeight = Math.Round(UnitConverter.ConvertToUnit(pk.GrossWeight, source, target), 4);
                pk.TareWeight = Math.Round(UnitConverter.ConvertToUnit(pk.TareWeight, source, target), 4);
                // Net is recomputed from the rounded values. For example, a converted gross of
                // 1000.12346 and tare of 100.00004 round to 1000.1235 and 100.0000, giving a net
                // of 900.1235.
                pk.NetWeight = pk.GrossWeight - pk.TareWeight;
                pk.UnitOfMeasure = Transfer.UnitOfMeasure;
            }

            foreach (var pk in AvailablePacks)
            {
                var target = (ConversionWeight)Enum.Parse(typeof(ConversionWeight), Transfer.UnitOfMeasure);
                var source = (ConversionWeight)Enum.Parse(typeof(ConversionWeight), pk.UnitOfMeasure);

                pk.GrossWeight = Math.Round(UnitConverter.ConvertToUnit(pk.GrossWeight, source, target), 4);
                pk.TareWeight = Math.Round(UnitConverter.ConvertToUnit(pk.TareWeight, source, target), 4);
                pk.NetWeight = pk.GrossWeight - pk.TareWeight;
                // Available packs take the transfer unit after conversion, so converting them
                // again is a no-op.
                pk.UnitOfMeasure = Transfer.UnitOfMeasure;
            }

            // These totals count every pack on the list. Because each pack's net is its gross
            // minus its tare, the difference of the sums equals the sum of the nets.
            ExistingPackTotalUnits = ExistingPacks.Count;
            ExistingTotalGrossWeight = ExistingPacks.Sum(pack => pack.GrossWeight);
            ExistingTotalTareWeight = ExistingPacks.Sum(pack => pack.TareWeight);
            ExistingTotalNetWeight = ExistingTotalGrossWeight - ExistingTotalTareWeight; 
        }

        private void CalculateFilteredTotals()
        {
            // Net here is the summed gross minus the summed tare of the shown packs, so the stored
            // NetWeight values are not read.
            TotalFilteredAvailablePackUnits = FilteredAvailablePacks.Count;
            TotalFilteredAvailablePackNet = FilteredAvailablePacks.Sum(pack => pack.GrossWeight) - FilteredAvailablePacks.Sum(pack => pack.TareWeight);

            TotalFilteredExistingPackUnits = FilteredExistingPacks.Count;
            TotalFilteredExistingPackNet = FilteredExistingPacks.Sum(pack => pack.GrossWeight) - FilteredExistingPacks.Sum(pack => pack.TareWeight);
        }

        private void CalculateTransferTotals()
        {
            // Reading SummaryItems regroups the rows from ExistingPacks first, so these sums
            // reflect the current list. With no rows nothing changes. The weight setters notify
            // their display strings, but the unit count does not notify.
            var items = SummaryItems;
            if (items != null)
            {
                TotalGrossWeight = items.Sum(item => item.GrossWeight);
                TotalTareWeight = items.Sum(item => item.TareWeight);
                TotalNetWeight = items.Sum(item => item.NetWeight);
                ListTotalUnitsDisplay = items.Sum(item => item.PackListUnits);
            }
        }

        private void PrintPack()
        {
            // Looks up the internal tag summary report and previews it for the selected pack only.
            // The pack Id is the single option of a PackIds list filter, and the current yard is a
            // hidden filter. SelectedPack.Id is read without a check, and PackPrintEnabled is
            // false while no pack is selected.
            var reportId = Helper.LoadInternalReport("InventoryTagSummary").ReportId;

            var packParameterOptions = new ObservableCollection<ReportParameterOptionViewModel>
            {
                new ReportParameterOptionViewModel { GuidValue = SelectedPack.Id }
            };

            var parameters = new List<ReportParameterViewModel>
            {
                new ReportParameterViewModel
                {
                    ParameterName = "PackIds", AvailableOptions = packParameterOptions,
                    IsFilter = true, ParameterType = ReportParameterControlTypes.ListViewSelection
                },new ReportParameterViewModel
                {
                    ParameterName = "Yard", GuidValue =YardOptions.YardId,
                    IsFilter = true, ParameterType = ReportParameterControlTypes.HiddenFilter
                }
            };

            Helper.PreviewReportById(reportId, parameters);
        }

        private void PrintList()
        {
            // Printing stops with a message when the workstation has no packing-list report
            // configured, or when its printer setting is blank.
            var reportId = ComputerSettings.PackingListReportId;
            if (reportId == null)
            {
                MessageBoxHelper.Show(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.PackingListPrintReportUnavailable).Text);
                return;
            }

            var printerMapping = ComputerSettings.PackingListPrinter;

            if (printerMapping == null || string.IsNullOrEmpty(printerMapping))
            {
                MessageBoxHelper.Show(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.LabelReportPrintReportPrinterUnavailable).Text);
                return;
            }

            var copies = ComputerSettings.PackingListPrintCopies;

            var parameters = new List<ReportParameterViewModel>
            {
                new ReportParameterViewModel
                {
                    ParameterName = "PackListHeadId", GuidValue = PackList.Id, IsFilter = true, ParameterType = ReportParameterControlTypes.Hidden
                },
                new ReportParameterViewModel
                {
                    ParameterName = "Printer", TextValue = printerMapping, Text1 = "printer", ParameterType = ReportParameterControlTypes.UnReferencedText
                },
                new ReportParameterViewModel
                {
                    ParameterName = "NumberPrintCopies", TextValue = copies == 0 ? "1" : copies.ToString(), ParameterType = ReportParameterControlTypes.UnReferencedText
                },
                new ReportParameterViewModel
                {
                    ParameterName = "YardMemo", TextValue = YardOptions.YardMemo, ParameterType = ReportParameterControlTypes.UnReferencedText
                }
            };

            Helper.PrintReportById(reportId.Value, parameters, true);
        }
        
        /// <summary>
        /// Opens the new-pack menu limited to the transfer's inventory items and yard.
        /// NewPackClosed receives the outcome when that view closes.
        /// </summary>
        private void NewPack()
        {
            var events = new ViewResultEventSinks();
            events.ViewClosed += NewPackClosed;
            Controller.Action("Inventory", "NewPackMenu", new { InventoryIds = Transfer.Items.Select(item => item.InventoryId).ToList(), Transfer.YardId }, events);
        }

        private void NewPackClosed(object sender, ViewResultEventArgs args)
        {
            // Views closed without an inventory pack model, or with a pack that has no Id, are
            // ignored.
            if (!(args.ViewResult.Model is InventoryPackViewModel viewModel))
            {
                return;
            }

            if (viewModel.PackInfo == null || viewModel.PackInfo.Id == Guid.Empty)
            {
                return;
            }

            // The entry goes to the first transfer item with the new pack's inventory and takes
            // that item's unit. A pack for an inventory that is not on the transfer adds nothing
            // and triggers no reload.
            var items = Transfer.Items.Where(item => item.InventoryId == viewModel.PackInfo.InventoryId).ToList();
            if (!items.Any()) return;

            PackList.Items.Add(new TransferPackListItemDataModel
            {
                Id = Guid.NewGuid(),
                TransferSentItemId = items.First().Id,
                InventoryId = items.First().InventoryId,
                TransferPackListHeadId = PackList.Id,
                PackId = viewModel.PackInfo.Id,
                UnitOfMeasure = items.First().UnitOfMeasure,
                UnitOfMeasureId = items.First().UnitOfMeasureId,
                PackInfo = viewModel.PackInfo.ConvertToType<PackDataViewModel, PackListPackModel>()
            });
            // The available packs are reloaded so the newly saved pack appears. Its Id is passed
            // along so it moves straight onto the existing side.
            LoadAvailablePacks(viewModel.PackInfo.Id);
            NotifyChanged("PackListPrintEnabled");
        }
        
        private void ViewPictures(bool viewAll = false)
        {
            // The single-selection branch repeats the ViewPixEnabled test as a guard. The tag view
            // looks up pictures by the selected pack's tag number and yard; the material view
            // sends the Ids of the selected packs from both lists.
            if (!viewAll)
            {
                if ((!MaterialViewEnabled && SelectedPack == null) ||
                    (MaterialViewEnabled &&
                     (!SelectedAvailablePackCollection.Any() && !SelectedExistingPackCollection.Any())))
                    return;

                if (!MaterialViewEnabled)
                {
                    Jpegger.ViewPictureByTagNumber(SelectedPack.TagNumber, SelectedPack.YardId);
                }
                else if (MaterialViewEnabled)
                {
                    var packIds = SelectedAvailablePackCollection
                        .Concat(SelectedExistingPackCollection).Select(packs => packs.Id).ToList();

                    Jpegger.ViewPicturesByPackId(packIds);
                }
            }
            else
            {
                // Viewing all pictures sends every loaded pack, whether listed or available,
                // across all transfer items.
                var packIds = ExistingPacks.Concat(AvailablePacks).Select(packs => packs.Id).ToList();
                Jpegger.ViewPicturesByPackId(packIds);
            }
        }

        /// <summary>
        /// Rebuilds the transfer's items from the pack list, one new item per list entry, so three
        /// listed packs of one inventory give three items. Weights are converted by the visitor
        /// from the pack's unit to the transfer's unit. Margin cost and scale unit come from the
        /// first transfer item with the same inventory, and fall back to 0, "" and Guid.Empty when
        /// there is none.
        /// </summary>
        private void UpdateItems()
        {
            _transferItems = new List<TransferSentItemDataModel>();

            foreach (var packItem in PackList.Items)
            {
                var item = Transfer.Items.FirstOrDefault(si => si.InventoryId == packItem.InventoryId);

                packItem.PackInfo.Accept(new WeightConversionVisitor(packItem.PackInfo.UnitOfMeasure, Transfer.UnitOfMeasure));

                var sentItem =
                    new TransferSentItemDataModel(null)
                    {
                        InventoryList = Transfer.InventoryList,
                        GrossWeight = packItem.PackInfo.ConvertedGross,
                        TareWeight = packItem.PackInfo.ConvertedTare,
                        NetWeight = packItem.PackInfo.ConvertedNet,
                        TransferSentHeadId = Transfer.Id,
                        CommodityUnitList = Transfer.CommodityUnitList,
                        MarginCost = item == null ? 0 : item.MarginCost,
                        UnitOfMeasure = packItem.UnitOfMeasure,
                        UnitOfMeasureId = packItem.UnitOfMeasureId,
                        ScaleUnitOfMeasure = item == null ? "" : item.ScaleUnitOfMeasure,
                        ScaleUnitOfMeasureId = item == null ? Guid.Empty : item.ScaleUnitOfMeasureId
                    };

                sentItem.SelectedInventory = sentItem.InventoryList.FirstOrDefault(inv => inv.Id == packItem.InventoryId);

                sentItem.SelectedUnit = sentItem.CommodityUnitList.FirstOrDefault(unit => unit.Id == packItem.UnitOfMeasureId);

                // Every item gets a fresh Id, and the entry is pointed at it. That keeps each
                // saved list entry linked to the item built from it.
                sentItem.Id = Guid.NewGuid();
                packItem.TransferSentItemId = sentItem.Id;
                _transferItems.Add(sentItem);
            }
        }

        private void UpdateTransferItemsForSave()
        {
            // Must run after UpdateItems. Before then _transferItems is null, and the
            // ObservableCollection constructor throws ArgumentNullException on null.
            Transfer.Items = new ObservableCollection<TransferSentItemDataModel>(_transferItems);
        }

        #region TransferSent Service Request and Response
        private static SaveTransferSentResponse SaveTransferSent(SaveTransferSentRequest request)
        {
            var response =
                new ServiceHelper().Call<IBackOfficeService>(
                    service => service.SaveTransferSent(request)) as
                    SaveTransferSentResponse;
            return response ?? ServiceHelper.PopulateNullResponse<SaveTransferSentResponse>();
        }
        #endregion

        /// <summary>
        /// This page works with destination shipments, which matches CanSkip only letting
        /// destination transfers stop here.
        /// </summary>
        internal override ContractShipmentType DataRelatedShipmentType => ContractShipmentType.Destination;

        #region Save

        public override string DisplayName
        {
            get
            {
                return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.PackListTitle).Text;
            }
        }

        public override long TransferNumber
        {
            get
            {
                return Transfer.TransferNumber;
            }
        }

        internal override bool IsValid()
        {
            // The page counts as complete only when the list has at least one entry.
            return PackList.Items.Any();
        }

        internal override bool CanSkip()
        {
            return Transfer.ShipmentType != ContractShipmentType.Destination;
        }

        internal override bool Update()
        {
            return SaveData();
        }

        internal override void Refresh()
        {
            // The server check runs first and synchronously. LoadPackingListPacks then either
            // starts the asynchronous first load or rebuilds from the cache, and the summary rows
            // are re-announced to the view.
            CheckLoadedPacksAreAnItem();
            LoadPackingListPacks();
            NotifyChanged("SummaryItems");
        }

        private bool SaveData()
        {
            // The transfer items are rebuilt and replaced before mapping, so the request carries
            // one item per list entry. Transfer.Items keeps these rebuilt items even when the save
            // fails.
            UpdateItems();
            UpdateTransferItemsForSave();

            var destination = new TransferSentHeadInformation();
            Mapper.Map(Transfer, destination);
            foreach (var item in Transfer.Items)
            {
                var itemInfo = new TransferSentItemInformation();
                Mapper.Map(item, itemInfo);
                destination.Items.Add(itemInfo);
            }

            // The prefix is trimmed and the transfer number appended as text. For example, a
            // prefix of " AB " with transfer 1024 gives "AB1024".
            destination.InternalTransferNumber = YardOptions.CustomerNumberPrefix.Trim() + destination.TransferNumber;

            var transferPackList = new TransferPackListHeadInformation();
            Mapper.Map(PackList, transferPackList);
            foreach (var item in PackList.Items)
            {
                var itemInfo = new TransferPackListItemInformation();
                Mapper.Map(item, itemInfo);
                // Each entry's pack details are mapped separately into its PackInfo, in addition
                // to the entry's own fields.
                Mapper.Map(item.PackInfo, itemInfo.PackInfo);
                transferPackList.Items.Add(itemInfo);
            }

            var request = new SaveTransferSentRequest
            {
                Transfer = destination,
                TransferPackList = transferPackList
            };
            // The session is processed against the transfer's Id before the request is sent.
            request.CurrentSession = SessionHelper.ProcessSession(CurrentSession, destination.Id, this);

            var response = SaveTransferSent(request);
            // On success every item is marked saved, and the list takes the pack list number the
            // service returned. On failure an error box is shown unless the response asks to
            // suppress it.
            if (response.Success)
            {
                foreach (var item in Transfer.Items)
                {
                    item.IsSaved = true;
                }

                if (PackList != null)
                    PackList.PackListNumber = response.PackListNumber;

                return true;
            }

            if (!response.SuppressMessage)
            {
                MessageBoxHelper.ShowError(response.FailureInformation);
            }
            return false;
        }
        #endregion
        private ObservableCollection<TransferSentItemDataModel> GroupItems(ObservableCollection<TransferSentItemDataModel> summaryItems)
        {
            // Origin shipments show the transfer's own items, and the summary cache becomes that
            // same collection.
            if (Transfer.ShipmentType == ContractShipmentType.Origin)
            {
                return Transfer.Items;
            }

            // A null or empty collection is swapped for a new one, so an empty cache is replaced
            // rather than filled.
            if (summaryItems == null || !summaryItems.Any())
            {
                summaryItems = new ObservableCollection<TransferSentItemDataModel>();
            }

            // One row per distinct inventory id on the transfer, using the first item's code,
            // description and unit, with totals from the listed packs of that inventory. For
            // example, with two items for X and one for Y, and listed packs of X at 500/20 and
            // 300/10, there are two rows, and X has gross 800, tare 30 and net 770.
            foreach (var item in Transfer.Items.GroupBy(inv => inv.InventoryId).Select(gp => new
            {
                InventoryId = gp.Key, gp.First().InventoryCode, gp.First().Description,
                Cost = ExistingPacks.Where(p => p.InventoryId == gp.Key).Sum(p => p.Cost),
                CostDisplay = string.Format("{0:0.00}", Math.Round(ExistingPacks.Where(p => p.InventoryId == gp.Key).Sum(p => p.Cost), 2)),
                gp.First().UnitOfMeasure, gp.First().UnitOfMeasureId,
                GrossWeight = ExistingPacks.Where(p => p.InventoryId == gp.Key).Sum(p => p.GrossWeight),
                TareWeight = ExistingPacks.Where(p => p.InventoryId == gp.Key).Sum(p => p.TareWeight),
                NetWeight = ExistingPacks.Where(p => p.InventoryId == gp.Key).Sum(p => p.NetWeight)
            }).ToList())
            {
                var summaryItem = summaryItems.FirstOrDefault(si => si.InventoryId == item.InventoryId);
                // An existing row gets its pack count and three weights updated in place, which
                // keeps the row objects the view is bound to. Cost figures are set only when a row
                // is first created.
                if (summaryItem != null)
                {
                    summaryItem.PackListUnits = ExistingPacks.Count(p => p.InventoryId == item.InventoryId);
                    summaryItem.GrossWeight = item.GrossWeight;
                    summaryItem.TareWeight = item.TareWeight;
                    summaryItem.NetWeight = item.NetWeight;
                }
                else
                {
                    var ti = new TransferSentItemDataModel(null);
                    Mapper.Map(item, ti);
                    summaryItems.Add(ti);
                }
            }

            return summaryItems;
        }
    }
}
