/*
 * Drives the pack list step of a contract wizard: it shows inventory packs in two panels, packs
 * still available and packs already on the pack list, and moves packs between them while keeping
 * PackList.Items in step. Packs come from back office service calls run through AsyncWorker and
 * are cached in Info.OpenedPacks. Their IsOnPackList flags rebuild both panels when the page is
 * visited again. Adds and removes funnel into UpdatePackListAdd or UpdatePackListRemove, which
 * move packs and recalculate totals. On Update the list items are grouped by contract item into
 * shipment items and saved in one synchronous SaveSpotContract call.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.ServiceModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Inventory;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Client.BackOffice.Wpf.Models.Shipping;
using FenlaRa.GeneralLedger.Objects;
using FenlaRa.Service.Contracts.BackOffice;
using ExtensionMethods = FenlaRa.Client.BackOffice.Wpf.Classes.ExtensionMethods;

namespace FenlaRa.Client.BackOffice.Wpf.Models.ContractWizard
{
    /// <summary>
    /// Keeps two views of the same packs: the full AvailablePacks and ExistingPacks lists, and the
    /// Filtered copies that show only packs belonging to SelectedContractItem. Adds and removes
    /// change both views at once, while FilterPacksByContractItem rebuilds the filtered pair from
    /// the full lists whenever the contract item changes.
    /// </summary>
    public class ContractWizardEditPackListViewModel : ContractWizardPageViewModelBase
    {
        /// <summary>
        /// Contract, Shipment and PackList are taken from info, so edits made here land on the
        /// objects the wizard's other pages hold. They are copied before InitializeComponents,
        /// which runs while MaterialViewEnabled is still false, so the page opens in tag view and
        /// ViewDetailsCmd gets the by-material caption.
        /// </summary>
        public ContractWizardEditPackListViewModel(ContractWizardInfoDataModel info)
            : base(info)
        {
            Contract = info.Contract;
            Shipment = info.Shipment;
            PackList = info.PackList;
            SetColors();
            InitializeComponents();
        }

        // the display text depends on the context
        #region Display
        public string ViewDetailsDisplay
        {
            get
            {
                // The caption names the view the button switches to: tag view offers the material
                // view and material view offers the tag view. Like every display property here,
                // First throws InvalidOperationException when TextOptions.TextList has no entry
                // for the binding code.
                if (!MaterialViewEnabled)
                    return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ByMaterial).Text;
                return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ByTagNumber).Text;
            }
        }

        // the display text depends on the enum
        public string ContractItemsDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ContractItems).Text; } }
        public string DetailsDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Details).Text; } }
        public string DetailsByTagDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.DetailsByTagNumber).Text; } }
        public string DetailsByMaterialDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.DetailsByMaterial).Text; } }
        public string ViewTitle { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Contract).Text; } }
        public string MaterialDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Material).Text; } }
        public string DescriptionDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Description).Text; } }
        public string OrderWeightDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.OrderWeight).Text; } }
        public string ShippedWeightDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ShippedWeight).Text; } }
        public string BalanceDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Balance).Text; } }
        public string TagNumberDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.TagNumber).Text; } }
        public string PackTypeDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.PackType).Text; } }
        public string NetWeightDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.PartNetWeight).Text; } }
        public string GrossWeightDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.PartGrossWeight).Text; } }
        public string TareWeightDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.PartTareWeight).Text; } }
        public string UnitsDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Units).Text; } }
        public string TotalsDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Totals).Text; } }
        public string TagDateDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.TagDate).Text; } }
        public string PackListNumberDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.PackListNumber).Text; } }
        public string ShipmentNumberDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ShipmentNumber).Text; } }
        public string SealNumberDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.SealNumber).Text + " #"; } }
        /// <summary>
        /// Suffixes the contract's unit of measure, which is the unit CalculatePackTotals converts
        /// every pack weight into.
        /// </summary>
        public string AllWeightsInDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.AllWeightsIn).Text + " " + Contract.UnitOfMeasure; } }
        public string PackListDateDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.PackListDate).Text; } }
        public string AvailableInventoryDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.AvailableInventory).Text; } }
        public string ExistingInventoryDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ExistingInventory).Text; } }
        public string SummaryTextDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ContractSummary).Text; } }
        public string ContractDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ContractInformation).Text; } }
        public string PriceDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ContractPrice).Text; } }
        public string UnitOfMeasureAbbreviationDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.UnitOfMeasureAbbreviation).Text; } }
        #endregion

        #region Colors

        /// <summary>
        /// The first two brushes come from theme resources in SetColors and the other three are
        /// fixed colors; none raises a change, so they are only set once, in the constructor.
        /// </summary>
        public SolidColorBrush ScreenLaunchColor { get; set; }
        public SolidColorBrush AddPacksColor { get; set; }
        public SolidColorBrush RemovePacksColor { get; set; }
        public SolidColorBrush ViewPixColor { get; set; }
        public SolidColorBrush PrintColor { get; set; }

        #endregion

        #region ViewActions

        /// <summary>
        /// All commands are created in InitializeComponents; FullScreenCmd alone is replaced later,
        /// each time full screen opens or closes, so a view bound to it sees the swap only through
        /// a later change notification.
        /// </summary>
        public ViewAction AddAllToPackListCmd { get; set; }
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
        public ViewAction FullScreenCmd { get; set; }

        /// <summary>
        /// Runs LoadPackByTagNumber with the value currently held in TagNumber.
        /// </summary>
        public ViewAction SearchExistingPacksCommand { get; set; }

        #endregion

        #region Notifications

        /// <summary>
        /// A plain auto-property with no notification; OpenFullScreen collapses it and
        /// CloseFullScreen restores it before refreshing every binding.
        /// </summary>
        public Visibility HeaderVisibility { get; set; }

        bool _materialViewEnabled;
        public bool MaterialViewEnabled
        {
            get { return _materialViewEnabled; }
            // Changing the mode invalidates the actions and raises the mode flags, the remove
            // button state and the ViewDetailsDisplay caption, all of which read this value.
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
            get { return !MaterialViewEnabled; }
        }

        /// <summary>
        /// Removal is offered only while the details tab is selected and at least one pack is on
        /// the list. ExistingPacks changes are not observed here, so code that changes it raises
        /// this property itself, as UpdatePackListAdd, UpdatePackListRemove and
        /// NotifyCollectionActions do.
        /// </summary>
        public bool RemoveButtonEnabled
        {
            get
            {
                return DetailsTabSelected && ExistingPacks.Any();
            }
        }

        /// <summary>
        /// Needs at least one pack list item and packing list printing turned on in the computer
        /// settings.
        /// </summary>
        public bool PackListPrintEnabled
        {
            get
            {
                return PackList.Items.Any() && ComputerSettings.PackingListIsPrint;
            }
        }

        public bool PackPrintEnabled
        {
            get
            {
                return SelectedPack != null && ComputerSettings.InventoryTagIsPrint;
            }
        }

        /// <summary>
        /// Tag view needs a single SelectedPack; material view needs at least one highlighted pack
        /// in either panel. ViewPictures applies the same test before opening any pictures.
        /// </summary>
        public bool ViewPixEnabled
        {
            get
            {
                return ((!MaterialViewEnabled && SelectedPack != null) ||
                        (MaterialViewEnabled && (SelectedAvailablePackCollection.Any() || SelectedExistingPackCollection.Any())));
            }
        }

        /// <summary>
        /// Holds the tag searched by SearchExistingPacksCommand; selecting a pack also copies its
        /// tag number here.
        /// </summary>
        long _tagNumber;
        public long TagNumber
        {
            get { return _tagNumber; }
            set { _tagNumber = value; NotifyChanged("TagNumber"); }
        }

        #endregion

        public override WizardPageType PageType
        {
            get { return WizardPageType.PackList; }
        }

        internal override ContractShipmentType DataRelatedShipmentType
        {
            get { return ContractShipmentType.Scrap; }
        }

        /// <summary>
        /// The page counts as complete once the pack list holds at least one item.
        /// </summary>
        internal override bool IsValid()
        {
            return PackList.Items.Any();
        }

        /// <summary>
        /// Scrap shipments cannot skip this page; every other shipment type can.
        /// </summary>
        internal override bool CanSkip()
        {
            if (Shipment.ShipmentType == ContractShipmentType.Scrap) return false;
            return true;
        }

        public override string DisplayName
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.PackList).Text; }
        }

        /// <summary>
        /// Committing the page saves the shipment and pack list through SaveData and reports
        /// whether the service call succeeded.
        /// </summary>
        internal override bool Update()
        {
            return SaveData();
        }

        /// <summary>
        /// Rebuilds the panels: from the service on the first visit, from the Info.OpenedPacks
        /// cache on later ones.
        /// </summary>
        internal override void Refresh()
        {
            LoadPackingListPacks();
        }

        public override long ContractNumber { get { return Contract.ContractNumber; } }
        public override long ShipmentNumber { get { return Shipment.ShipmentNumber; } }

        #region Properties

        PackListHeadDataModel _packList;
        public PackListHeadDataModel PackList
        {
            get { return _packList; }
            set { _packList = value; NotifyChanged("PackList"); }
        }

        /// <summary>
        /// Set once from info and never raised; display captions, totals and every list item read
        /// it directly.
        /// </summary>
        public ContractWizardHeadDataModel Contract { get; set; }

        ContractWizardShipmentHeadDataModel _shipment;
        public ContractWizardShipmentHeadDataModel Shipment
        {
            get { return _shipment; }
            set { _shipment = value; NotifyChanged("Shipment"); }
        }

        /// <summary>
        /// Starts hidden; DetailsByTagVisibility has no initializer and so starts at the Visibility
        /// default, Visible, matching the tag view the page opens in.
        /// </summary>
        Visibility _detailsByMaterialVisibility = Visibility.Hidden;
        public Visibility DetailsByMaterialVisibility
        {
            get { return _detailsByMaterialVisibility; }
            set { _detailsByMaterialVisibility = value; NotifyChanged("DetailsByMaterialVisibility"); }
        }

        Visibility _detailsByTagVisibility;
        public Visibility DetailsByTagVisibility
        {
            get { return _detailsByTagVisibility; }
            set { _detailsByTagVisibility = value; NotifyChanged("DetailsByTagVisibility"); }
        }

        ContractItemQuickDataModel _selectedContractItem;
        public ContractItemQuickDataModel SelectedContractItem
        {
            get { return _selectedContractItem; }
            // Setting a contract item rebuilds both filtered panels for it. A null value is stored
            // but returns before filtering and without raising a change, so the panels keep their
            // last contents.
            set
            {
                _selectedContractItem = value;
                if (_selectedContractItem == null) return;
                FilterPacksByContractItem();
                NotifyChanged("SelectedContractItem");
            }
        }

        /// <summary>
        /// Packs of the contract's inventory that are not on the pack list; together with
        /// ExistingPacks it splits the packs loaded for the page.
        /// </summary>
        ObservableCollection<PackDataViewModel> _availablePacks = new ObservableCollection<PackDataViewModel>();
        public ObservableCollection<PackDataViewModel> AvailablePacks
        {
            get { return _availablePacks; }
            set { _availablePacks = value; NotifyChanged("AvailablePacks"); }
        }

        /// <summary>
        /// Packs highlighted in the available panel; this class only reads and clears it, and its
        /// setter raises no change.
        /// </summary>
        ObservableCollection<PackDataViewModel> _selectedAvailablePackCollection = new ObservableCollection<PackDataViewModel>();
        public ObservableCollection<PackDataViewModel> SelectedAvailablePackCollection
        {
            get { return _selectedAvailablePackCollection; }
            set { _selectedAvailablePackCollection = value; }
        }

        ObservableCollection<PackDataViewModel> _existingPacks = new ObservableCollection<PackDataViewModel>();
        public ObservableCollection<PackDataViewModel> ExistingPacks
        {
            get { return _existingPacks; }
            set { _existingPacks = value; NotifyChanged("ExistingPacks"); }
        }

        ObservableCollection<PackDataViewModel> _selectedExistingPackCollection = new ObservableCollection<PackDataViewModel>();
        public ObservableCollection<PackDataViewModel> SelectedExistingPackCollection
        {
            get { return _selectedExistingPackCollection; }
            set { _selectedExistingPackCollection = value; }
        }

        /// <summary>
        /// Assigning a new collection recalculates the filtered totals before raising the change.
        /// FilterPacksByContractItem assigns this before FilteredExistingPacks, so the
        /// existing-side totals computed here still use the old panel and are set right by the
        /// second assignment.
        /// </summary>
        ObservableCollection<PackDataViewModel> _filteredavailablePacks = new ObservableCollection<PackDataViewModel>();
        public ObservableCollection<PackDataViewModel> FilteredAvailablePacks
        {
            get { return _filteredavailablePacks; }
            set
            {
                _filteredavailablePacks = value;
                if (_filteredavailablePacks == null) return;
                CalculateFilteredTotals();
                NotifyChanged("FilteredAvailablePacks");
            }
        }

        ObservableCollection<PackDataViewModel> _filteredexistingPacks = new ObservableCollection<PackDataViewModel>();
        public ObservableCollection<PackDataViewModel> FilteredExistingPacks
        {
            get { return _filteredexistingPacks; }
            set
            {
                _filteredexistingPacks = value;
                if (_filteredexistingPacks == null) return;
                CalculateFilteredTotals();
                NotifyChanged("FilteredExistingPacks");
            }
        }

        PackDataViewModel _selectedPack;
        public PackDataViewModel SelectedPack
        {
            get { return _selectedPack; }
            // Selecting a pack copies its tag number into TagNumber and, when the pack already has
            // a pack list item, switches SelectedContractItem to that item, which refilters both
            // panels. Clearing to null stores the value and returns before any notification.
            set
            {
                _selectedPack = value;
                if (_selectedPack == null) return;
                TagNumber = _selectedPack.TagNumber;
                var listitem = PackList.Items.FirstOrDefault(itm => itm.PackId == _selectedPack.Id);
                if (listitem != null)
                    SelectedContractItem = Contract.ContractItems.FirstOrDefault(item => item.Id == listitem.ContractItemId);
                NotifyChanged("SelectedPack");
                NotifyChanged("PackPrintEnabled");
                NotifyChanged("ViewPixEnabled");
            }
        }

        bool _detailsTabSelected;
        public bool DetailsTabSelected
        {
            get { return _detailsTabSelected; }
            // Raising RemoveButtonEnabled here keeps the remove button in step with tab changes.
            set
            {
                _detailsTabSelected = value;
                NotifyChanged("DetailsTabSelected");
                NotifyChanged("RemoveButtonEnabled");
            }
        }

        //List totals
        public int ListTotalUnitsDisplay { get; set; }
        /// <summary>
        /// Values are rounded to four places and then formatted with two, so a total of 12.34567
        /// becomes 12.3457 and shows as 12.35.
        /// </summary>
        public string ListTotalGrossWeightDisplay { get { return String.Format("{0:0.00}", Math.Round(TotalGrossWeight, 4)); } }
        public string ListTotalTareWeightDisplay { get { return String.Format("{0:0.00}", Math.Round(TotalTareWeight, 4)); } }
        public string ListTotalNetWeightDisplay { get { return String.Format("{0:0.00}", Math.Round(TotalNetWeight, 4)); } }
        public string ListTotalBalanceDisplay { get { return String.Format("{0:0.00}", Math.Round(TotalBalanceWeight, 4)); } }
        public string ListTotalContractWeightDisplay { get { return String.Format("{0:0.00}", Math.Round(TotalContractWeight, 4)); } }
        decimal _totalGrossWeight;
        public decimal TotalGrossWeight
        {
            get { return _totalGrossWeight; }
            // Each total setter raises only its formatted display property, which is what the view
            // binds to.
            set { _totalGrossWeight = value; NotifyChanged("ListTotalGrossWeightDisplay"); }
        }
        decimal _totalTareWeight;
        public decimal TotalTareWeight
        {
            get { return _totalTareWeight; }
            set { _totalTareWeight = value; NotifyChanged("ListTotalTareWeightDisplay"); }
        }
        decimal _totalNetWeight;
        public decimal TotalNetWeight
        {
            get { return _totalNetWeight; }
            set { _totalNetWeight = value; NotifyChanged("ListTotalNetWeightDisplay"); }
        }
        decimal _totalBalanceWeight;
        public decimal TotalBalanceWeight
        {
            get { return _totalBalanceWeight; }
            set { _totalBalanceWeight = value; NotifyChanged("ListTotalBalanceDisplay"); }
        }
        decimal _totalContractWeight;
        public decimal TotalContractWeight
        {
            get { return _totalContractWeight; }
            set { _totalContractWeight = value; NotifyChanged("ListTotalContractWeightDisplay"); }
        }

        //Existing Pack Totals
        public int ExistingPackTotalUnits { get; set; }
        /// <summary>
        /// Filled by CalculatePackTotals from the full ExistingPacks list, using the same
        /// round-then-format as the list totals.
        /// </summary>
        public string ExistingPackTotalGrossDisplay { get { return String.Format("{0:0.00}", Math.Round(ExistingTotalGrossWeight, 4)); } }
        public string ExistingPackTotalTareDisplay { get { return String.Format("{0:0.00}", Math.Round(ExistingTotalTareWeight, 4)); } }
        public string ExistingPackTotalNetDisplay { get { return String.Format("{0:0.00}", Math.Round(ExistingTotalNetWeight, 4)); } }
        decimal _existingTotalNetWeight;
        public decimal ExistingTotalNetWeight
        {
            get { return _existingTotalNetWeight; }
            set { _existingTotalNetWeight = value; NotifyChanged("ExistingPackTotalNetDisplay"); }
        }
        decimal _existingTotalGrossWeight;
        public decimal ExistingTotalGrossWeight
        {
            get { return _existingTotalGrossWeight; }
            set { _existingTotalGrossWeight = value; NotifyChanged("ExistingPackTotalGrossDisplay"); }
        }
        decimal _existingTotalTareWeight;
        public decimal ExistingTotalTareWeight
        {
            get { return _existingTotalTareWeight; }
            set { _existingTotalTareWeight = value; NotifyChanged("ExistingPackTotalTareDisplay"); }
        }

        //Filtered Panel Total
        int _totalFilteredExistingPackUnits;
        /// <summary>
        /// Filled by CalculateFilteredTotals for the panels of the selected contract item.
        /// </summary>
        public int TotalFilteredExistingPackUnits
        {
            get { return _totalFilteredExistingPackUnits; }
            set { _totalFilteredExistingPackUnits = value; NotifyChanged("TotalFilteredExistingPackUnits"); }
        }
        public string TotalFilteredExistingPackNetDisplay { get { return String.Format("{0:0.00}", Math.Round(TotalFilteredExistingPackNet, 4)); } }
        decimal _totalFilteredExistingPackNet;
        public decimal TotalFilteredExistingPackNet
        {
            get { return _totalFilteredExistingPackNet; }
            set { _totalFilteredExistingPackNet = value; NotifyChanged("TotalFilteredExistingPackNetDisplay"); }
        }

        int _totalFilteredAvailablePackUnits;
        public int TotalFilteredAvailablePackUnits
        {
            get { return _totalFilteredAvailablePackUnits; }
            set { _totalFilteredAvailablePackUnits = value; NotifyChanged("TotalFilteredAvailablePackUnits"); }
        }
        public string TotalFilteredAvailablePackNetDisplay { get { return String.Format("{0:0.00}", Math.Round(TotalFilteredAvailablePackNet, 4)); } }
        decimal _totalFilteredAvailablePackNet;
        public decimal TotalFilteredAvailablePackNet
        {
            get { return _totalFilteredAvailablePackNet; }
            set { _totalFilteredAvailablePackNet = value; NotifyChanged("TotalFilteredAvailablePackNetDisplay"); }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// The two theme brushes are looked up from application resources and cast, so those
        /// resources must be SolidColorBrush instances.
        /// </summary>
        private void SetColors()
        {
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

        /// <summary>
        /// Each action takes its caption from TextOptions and binds a handler; no can-execute
        /// delegate is passed, so the guards live inside the handlers, such as the empty checks in
        /// AddtoPackList, RemovePack and ViewPictures.
        /// </summary>
        void InitializeComponents()
        {
            HeaderVisibility = Visibility.Visible;
            AddToPackListCmd = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Add).Text, execute: (action, parameter) => AddtoPackList(), brushResourceKey: "CODE.Framework-Icon-Next");
            AddAllToPackListCmd = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.AddAll).Text, execute: (action, parameter) => AddAlltoPackList(), brushResourceKey: "CODE.Framework-Icon-SelectAll");
            RemoveCmd = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Remove).Text, execute: (action, parameter) => RemovePack(), brushResourceKey: "CODE.Framework-Icon-Previous");
            RemoveAllCmd = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.RemoveAll).Text, execute: (action, parameter) => RemoveAllPacks(), brushResourceKey: "CODE.Framework-Icon-ImportAll");
            // The caption is fixed when the action is built, while the handler reads
            // MaterialViewEnabled on each run, so one command toggles between the two detail
            // views; ViewDetailsDisplay supplies the current caption.
            ViewDetailsCmd = new ViewAction(MaterialViewEnabled ? TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ByTagNumber).Text : TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ByMaterial).Text, execute: (action, parameter) =>
            {
                if (MaterialViewEnabled)
                    ViewByTagNumber();
                else
                    ViewByMaterial();
            }, brushResourceKey: "CODE.Framework-Icon-List");
            PrintPackingListCmd = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.PrintPackingList).Text, execute: (action, parameter) => PrintList(), brushResourceKey: "CODE.Framework-Icon-Print");
            PrintPackCmd = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.PrintTag).Text, execute: (action, parameter) => PrintPack(), brushResourceKey: "CODE.Framework-Icon-Print");
            NewPackCmd = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.TagNew).Text, execute: (action, parameter) => NewPack(), brushResourceKey: "CODE.Framework-Icon-Day");
            ViewAllPixCmd = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ViewPictures).Text, execute: (action, parameter) => ViewPictures(true), brushResourceKey: "CODE.Framework-Icon-Pictures");
            ViewPixCmd = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ViewPicture).Text, execute: (action, parameter) => ViewPictures(), brushResourceKey: "CODE.Framework-Icon-Photo");
            SearchExistingPacksCommand = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Search).Text, execute: (action, parameter) => LoadPackByTagNumber());
            FullScreenCmd = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.FullScreen).Text, execute: (action, parameter) => OpenFullScreen());
        }

        /// <summary>
        /// The full screen view is opened on this same view model instance, so it shows the same
        /// panels and selections. FullScreenCmd is then swapped for a Close action and
        /// CloseFullScreen swaps it back, which makes the single command a toggle.
        /// </summary>
        void OpenFullScreen()
        {
            HeaderVisibility = Visibility.Collapsed;
            Controller.Action("ContractWizardController", "OpenFullScreen", new { model = this, WizardStepContractName = "ContractEditPackList" });
            FullScreenCmd = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Close).Text, execute: (action, parameter) =>
            {
                CloseFullScreen();
            });
        }

        /// <summary>
        /// NotifyChanged with an empty name raises a change for all properties, which pushes the
        /// restored HeaderVisibility and the new FullScreenCmd to the bindings, since neither
        /// raises its own change.
        /// </summary>
        void CloseFullScreen()
        {
            Controller.CloseViewForModel(this);
            FullScreenCmd = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.FullScreen).Text, execute: (action, parameter) =>
            {
                OpenFullScreen();
            });
            HeaderVisibility = Visibility.Visible;
            NotifyChanged("");

        }

        /// <summary>
        /// Raises the two properties that depend on ExistingPacks and the selection collections,
        /// which this class does not observe itself.
        /// </summary>
        public void NotifyCollectionActions()
        {
            NotifyChanged("RemoveButtonEnabled");
            NotifyChanged("ViewPixEnabled");
        }

        /// <summary>
        /// Switching views also moves to the details tab, then refreshes every binding so captions,
        /// visibilities and button states all follow the new mode.
        /// </summary>
        private void ViewByTagNumber()
        {
            MaterialViewEnabled = false;
            DetailsByMaterialVisibility = Visibility.Hidden;
            DetailsByTagVisibility = Visibility.Visible;
            if (!DetailsTabSelected)
                DetailsTabSelected = true;
            NotifyChanged("");
        }

        private void ViewByMaterial()
        {
            MaterialViewEnabled = true;
            DetailsByMaterialVisibility = Visibility.Visible;
            DetailsByTagVisibility = Visibility.Hidden;
            if (!DetailsTabSelected)
                DetailsTabSelected = true;
            NotifyChanged("");
        }

        /// <summary>
        /// Searches the existing panel first, and a pack already on the list is only selected. A
        /// pack found among the available packs is added at once through the tag-number path of
        /// AddtoPackList. Otherwise a not-found notice is shown, with &lt;br&gt; turned into line
        /// breaks and &lt;#&gt; replaced by the tag number.
        /// </summary>
        void LoadPackByTagNumber()
        {
            SelectedPack = ExistingPacks.FirstOrDefault(pack => pack.TagNumber == TagNumber);
            if (SelectedPack != null) return;
            SelectedPack = AvailablePacks.FirstOrDefault(pack => pack.TagNumber == TagNumber);
            if (SelectedPack != null)
            {
                AddtoPackList(true);
                return;
            }
            Controller.Notification(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.PackNotFound).Text.Replace("<br>", Environment.NewLine).Replace("<#>", TagNumber.ToString()));
        }

        /// <summary>
        /// Behaves differently depending on the view. In material view, it adds every highlighted
        /// available pack under the currently selected contract item. In tag view, it adds
        /// SelectedPack under the contract item whose InventoryId matches the pack. If more than
        /// one item matches, it opens a picker and lets PickContractItem finish the add. A pack
        /// found by its tag number is added the tag-view way in either view.
        /// </summary>
        void AddtoPackList(bool byTagNumber = false)
        {
            // byTagNumber forces the single-pack branch below even in material view, which is how
            // LoadPackByTagNumber adds the pack it found.
            if (MaterialViewEnabled && !byTagNumber)
            {
                if (!SelectedAvailablePackCollection.Any()) return;
                var addedPacks = new List<PackDataViewModel>();
                foreach (var pk in SelectedAvailablePackCollection)
                {
                    // Units numbers the list items per contract item, counted after each earlier
                    // add: three packs added to an item that already has two list items get 3, 4
                    // and 5. Unit of measure and price come from SelectedContractItem, while the
                    // weights come from the pack.
                    PackList.Items.Add(new PackListItemDataModel
                    {
                        Id = Guid.NewGuid(),
                        ContractItemId = SelectedContractItem.Id,
                        PackListHeadId = PackList.Id,
                        Units = PackList.Items.Count(items => items.ContractItemId == SelectedContractItem.Id) + 1,
                        PackId = pk.Id,
                        UnitOfMeasure = SelectedContractItem.UnitOfMeasure,
                        UnitOfMeasureId = SelectedContractItem.UnitOfMeasureId,
                        Price = SelectedContractItem.Price,
                        PackInfo = new PackListPackModel
                        {
                            Id = pk.Id,
                            InventoryId = pk.InventoryId,
                            Location = pk.Location,
                            Row = pk.Row,
                            PackType = pk.PackType,
                            PackTypeUdlvId = pk.PackTypeUdlvId,
                            TagNumber = pk.TagNumber,
                            PrintDescription = pk.PrintDescription,
                            DateCreated = pk.DateCreated,
                            DateClosed = pk.DateClosed,
                            UnitOfMeasure = pk.UnitOfMeasure,
                            GrossWeight = pk.GrossWeight,
                            TareWeight = pk.TareWeight,
                            NetWeight = pk.NetWeight
                        }
                    });
                    addedPacks.Add(pk);
                    pk.IsOnPackList = true;
                }
                // Moving the packs waits until after the loop and the selection is cleared last,
                // so the highlighted collection is only read while it is enumerated.
                UpdatePackListAdd(addedPacks);
                SelectedAvailablePackCollection.Clear();
                return;
            }
            if (SelectedPack == null) return;
            // Contract items are matched on the pack's InventoryId; a pack whose inventory is on
            // no contract item is ignored without a message.
            var relatedContractItem = Contract.ContractItems.Where(item => item.InventoryId == SelectedPack.InventoryId).ToList();
            if (!relatedContractItem.Any()) return;
            // When several contract items share the pack's inventory, the add is deferred to the
            // picker. PickContractItem looks the pack up by the id passed to the picker.
            if (relatedContractItem.Count() > 1)
            {
                var eventSinks = new ViewResultEventSinks();
                eventSinks.ViewClosed += PickContractItem;
                Controller.Action("Shipping", "SelectContractItem", new { contractItems = relatedContractItem, packId = SelectedPack.Id }, eventSinks);
                return;
            }
            // With exactly one matching item the pack goes under it. Unlike the material branch,
            // the unit of measure comes from the pack rather than the contract item, while the
            // price still comes from the item.
            PackList.Items.Add(new PackListItemDataModel
            {
                Id = Guid.NewGuid(),
                ContractItemId = relatedContractItem.First().Id,
                PackListHeadId = PackList.Id,
                Units = PackList.Items.Count(items => items.ContractItemId == relatedContractItem.First().Id) + 1,
                PackId = SelectedPack.Id,
                UnitOfMeasure = SelectedPack.UnitOfMeasure,
                UnitOfMeasureId = SelectedPack.UnitOfMeasureId,
                Price = relatedContractItem.First().Price,
                PackInfo = new PackListPackModel
                {
                    Id = SelectedPack.Id,
                    InventoryId = SelectedPack.InventoryId,
                    Location = SelectedPack.Location,
                    Row = SelectedPack.Row,
                    PackType = SelectedPack.PackType,
                    PackTypeUdlvId = SelectedPack.PackTypeUdlvId,
                    TagNumber = SelectedPack.TagNumber,
                    PrintDescription = SelectedPack.PrintDescription,
                    DateCreated = SelectedPack.DateCreated,
                    DateClosed = SelectedPack.DateClosed,
                    UnitOfMeasure = SelectedPack.UnitOfMeasure,
                    GrossWeight = SelectedPack.GrossWeight,
                    TareWeight = SelectedPack.TareWeight,
                    NetWeight = SelectedPack.NetWeight
                }
            });
            UpdatePackListAdd(new List<PackDataViewModel> { SelectedPack });
            // Its setter returns early on null, so no change is raised for SelectedPack here.
            SelectedPack = null;
        }

        /// <summary>
        /// Only active in material view. It adds every available pack of the selected contract
        /// item's inventory and assigns them to that item.
        /// </summary>
        private void AddAlltoPackList()
        {
            // Takes packs from the full AvailablePacks list, matched on SelectedContractItem's
            // InventoryId, not from the highlighted set, so it needs a contract item to be
            // selected.
            if (!MaterialViewEnabled)
                return;
            var addedPacks = new List<PackDataViewModel>();
            // The Where runs lazily during the loop; this works because the loop body only adds to
            // PackList.Items and never changes AvailablePacks, whose packs move in
            // UpdatePackListAdd afterwards.
            foreach (var pk in AvailablePacks.Where(pack => pack.InventoryId == SelectedContractItem.InventoryId))
            {
                PackList.Items.Add(new PackListItemDataModel
                {
                    Id = Guid.NewGuid(),
                    ContractItemId = SelectedContractItem.Id,
                    PackListHeadId = PackList.Id,
                    Units = PackList.Items.Count(items => items.ContractItemId == SelectedContractItem.Id) + 1,
                    PackId = pk.Id,
                    UnitOfMeasure = SelectedContractItem.UnitOfMeasure,
                    UnitOfMeasureId = SelectedContractItem.UnitOfMeasureId,
                    Price = SelectedContractItem.Price,
                    PackInfo = new PackListPackModel
                    {
                        Id = pk.Id,
                        InventoryId = pk.InventoryId,
                        Location = pk.Location,
                        Row = pk.Row,
                        PackType = pk.PackType,
                        PackTypeUdlvId = pk.PackTypeUdlvId,
                        TagNumber = pk.TagNumber,
                        PrintDescription = pk.PrintDescription,
                        DateCreated = pk.DateCreated,
                        DateClosed = pk.DateClosed,
                        UnitOfMeasure = pk.UnitOfMeasure,
                        GrossWeight = pk.GrossWeight,
                        TareWeight = pk.TareWeight,
                        NetWeight = pk.NetWeight
                    }
                });
                addedPacks.Add(pk);
                pk.IsOnPackList = true;
            }
            UpdatePackListAdd(addedPacks);
            // The highlighted set is cleared as well, even though this adds by contract item
            // rather than by highlight.
            SelectedAvailablePackCollection.Clear();
        }

        /// <summary>
        /// Moves packs from the available side to the existing side in both the full and the
        /// filtered lists, then recalculates. The filtered existing panel receives each pack
        /// whatever contract item it went under, until FilterPacksByContractItem next rebuilds it.
        /// CalculatePackTotals also rewrites each pack's weights in the contract's unit.
        /// </summary>
        private void UpdatePackListAdd(IEnumerable<PackDataViewModel> packs)
        {
            foreach (var pk in packs)
            {
                AvailablePacks.Remove(pk);
                FilteredAvailablePacks.Remove(pk);
                ExistingPacks.Add(pk);
                FilteredExistingPacks.Add(pk);
                pk.IsOnPackList = true;
            }
            CalculateFilteredTotals();
            CalculatePackTotals();
            NotifyChanged("PackListPrintEnabled");
            NotifyChanged("RemoveButtonEnabled");
        }

        /// <summary>
        /// Mirrors UpdatePackListAdd; the matching PackList.Items entries are removed by the
        /// callers before this runs.
        /// </summary>
        private void UpdatePackListRemove(IEnumerable<PackDataViewModel> packs)
        {
            foreach (var pk in packs)
            {
                ExistingPacks.Remove(pk);
                FilteredExistingPacks.Remove(pk);
                AvailablePacks.Add(pk);
                FilteredAvailablePacks.Add(pk);
                pk.IsOnPackList = false;
            }
            CalculateFilteredTotals();
            CalculatePackTotals();
            NotifyChanged("PackListPrintEnabled");
            NotifyChanged("RemoveButtonEnabled");
        }

        /// <summary>
        /// Completes an add deferred to the contract item picker, both from tag view and after
        /// creating a new pack. The list item's pack id comes from the picker. The PackInfo details
        /// come from the available pack with that id, which is then moved to the existing panels
        /// and the totals recalculated.
        /// </summary>
        private void PickContractItem(object sender, ViewResultEventArgs args)
        {
            // The picker returns the chosen item and the pack id it was opened with; closing it
            // without a choice leaves the pack unadded. When NewPackClosed opened the picker it
            // first put the new pack into AvailablePacks, which lets the lookup below find it.
            var contractItemVM = args.ViewResult.Model as SelectContractItemViewModel;
            if (contractItemVM == null) return;
            if (contractItemVM.SelectedItem == null) return;
            // Price falls back to 0 when the chosen id is not among the contract's items, while
            // the unit of measure comes straight from the picker's item.
            var contractItem = Contract.ContractItems.FirstOrDefault(itm => itm.Id == contractItemVM.SelectedItem.ContractItemId);
            var pack = AvailablePacks.FirstOrDefault(p => p.Id == contractItemVM.PackId);
            // A pack no longer in AvailablePacks, such as one added already, ends the handler with
            // no change.
            if (pack == null) return;
            PackList.Items.Add(new PackListItemDataModel
            {
                Id = Guid.NewGuid(),
                ContractItemId = contractItemVM.SelectedItem.ContractItemId,
                PackListHeadId = PackList.Id,
                Units = PackList.Items.Count(items => items.ContractItemId == contractItemVM.SelectedItem.ContractItemId) + 1,
                PackId = contractItemVM.PackId,
                UnitOfMeasureId = contractItemVM.SelectedItem.UnitOfMeasureId,
                UnitOfMeasure = contractItemVM.SelectedItem.UnitOfMeasure,
                Price = contractItem == null ? 0 : contractItem.Price,
                PackInfo = new PackListPackModel
                {
                    Id = pack.Id,
                    InventoryId = pack.InventoryId,
                    Location = pack.Location,
                    Row = pack.Row,
                    PackType = pack.PackType,
                    PackTypeUdlvId = pack.PackTypeUdlvId,
                    TagNumber = pack.TagNumber,
                    PrintDescription = pack.PrintDescription,
                    DateCreated = pack.DateCreated,
                    DateClosed = pack.DateClosed,
                    UnitOfMeasure = pack.UnitOfMeasure,
                    GrossWeight = pack.GrossWeight,
                    TareWeight = pack.TareWeight,
                    NetWeight = pack.NetWeight
                }
            });
            UpdatePackListAdd(new List<PackDataViewModel> { pack });
            NotifyChanged("PackListPrintEnabled");
        }

        void RefreshPackList()
        {
            SelectedPack = null;
        }

        /// <summary>
        /// The as cast with a PopulateNullResponse fallback gives callers a response object even
        /// when the call yields null or another type, so they test Success without a null check;
        /// the other service wrappers below work the same way.
        /// </summary>
        private static GetPackingListResponse GetPackingList(GetPackingListRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetPackingList(request)) as GetPackingListResponse ?? ServiceHelper.PopulateNullResponse<GetPackingListResponse>();
            return response;
        }

        /// <summary>
        /// Clears the items at once, so printing is disabled while the request runs, then asks for
        /// the pack list by PackList.Id without session validation. On success each item is rebuilt
        /// with its PackInfo and PacksInInventory before the packs are loaded; a failure only shows
        /// an error box.
        /// </summary>
        private void LoadPackList()
        {
            PackList.Items.Clear();
            NotifyChanged("PackListPrintEnabled");
            AsyncWorker.Execute(() => GetPackingList(new GetPackingListRequest
            {
                Id = PackList.Id,
                SkipSessionValidation = true
            }),
                response =>
                {

                    if (response.Success)
                    {
                        // The response head is mapped onto this view model itself, not onto
                        // PackList; the items are added one by one below.
                        Mapper.Map(response.PackList, this);
                        foreach (var item in response.PackList.Items)
                        {
                            var newpackItem = new PackListItemDataModel();
                            Mapper.Map(item, newpackItem);
                            Mapper.Map(item.PackInfo, newpackItem.PackInfo);
                            newpackItem.PacksInInventory = item.PacksInInventory.ConvertListType<PackListPackInformation, PackListPackModel>();

                            PackList.Items.Add(newpackItem);
                        }
                        CalculateContractTotals();
                        LoadPackingListPacks();
                        NotifyChanged("PackListPrintEnabled");
                        return;
                    }
                    MessageBoxHelper.ShowError(response.FailureInformation);

                },
                this);
        }

        /// <summary>
        /// Material view removes each highlighted existing pack that has a pack list item and skips
        /// the rest. Tag view needs SelectedPack on the existing side and moves it back even when
        /// no list item is found. The remaining items keep their Units numbers.
        /// </summary>
        private void RemovePack()
        {
            if (MaterialViewEnabled)
            {
                if (!SelectedExistingPackCollection.Any()) return;
                var removedPacks = new List<PackDataViewModel>();
                foreach (var existingPk in SelectedExistingPackCollection)
                {
                    var removedPack = PackList.Items.FirstOrDefault(item => item.PackId == existingPk.Id);
                    if (removedPack == null) continue;
                    PackList.Items.Remove(removedPack);
                    removedPacks.Add(existingPk);
                }
                UpdatePackListRemove(removedPacks);
            }
            else
            {
                if (SelectedPack == null || !ExistingPacks.Contains(SelectedPack)) return;
                var removedPack = PackList.Items.FirstOrDefault(item => item.PackId == SelectedPack.Id);
                if (removedPack != null)
                    PackList.Items.Remove(removedPack);
                UpdatePackListRemove(new List<PackDataViewModel> { SelectedPack });
            }
            NotifyChanged("PackListPrintEnabled");
        }

        /// <summary>
        /// ExistingPacks is only read in the loop and the packs leave it in UpdatePackListRemove
        /// afterwards, since changing an ObservableCollection while enumerating it throws. Packs
        /// without a list item stay on the existing side.
        /// </summary>
        private void RemoveAllPacks()
        {
            if (!ExistingPacks.Any()) return;
            var removedPacks = new List<PackDataViewModel>();
            foreach (var existingPk in ExistingPacks)
            {
                var removedPack = PackList.Items.FirstOrDefault(item => item.PackId == existingPk.Id);
                if (removedPack == null) continue;
                PackList.Items.Remove(removedPack);
                removedPacks.Add(existingPk);
            }
            UpdatePackListRemove(removedPacks);
        }

        private static GetPacksByContractItemResponse GetPacksByContractItem(GetPacksByContractItemRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetPacksByContractItem(request)) as GetPacksByContractItemResponse ?? ServiceHelper.PopulateNullResponse<GetPacksByContractItemResponse>();
            return response;
        }

        /// <summary>
        /// A null Info.OpenedPacks marks the first visit. The cache is created before the request
        /// is sent, so a Refresh arriving while it runs takes the cached path with an empty cache.
        /// </summary>
        private void LoadPackingListPacks()
        {
            if (Info.OpenedPacks == null)
            {
                Info.OpenedPacks = new List<PackDataViewModel>();
                ExistingPacks.Clear();
                FilteredExistingPacks.Clear();
                AsyncWorker.Execute(() => GetPacksByContractItem(new GetPacksByContractItemRequest
                {
                    ContractItemIds = Contract.ContractItems.Select(item => item.Id).ToList(),
                    CurrentSession = SessionHelper.ProcessSession(CurrentSession, null, this, 0)
                }),
                response =>
                {

                    if (response.Success)
                    {
                        SessionHelper.UpdateSessionOnServiceValidation(CurrentSession, response.CurrentSession);
                        // Available packs are added first and each existing pack then removes its
                        // twin by id, so a pack returned in both lists shows only on the existing
                        // side. The filtered lists are not filled here; selecting the first
                        // contract item below rebuilds them.
                        foreach (var ap in response.AvailablePacks)
                        {
                            var pack = new PackDataViewModel();
                            Mapper.Map(ap, pack);
                            pack.IsOnPackList = false;
                            AvailablePacks.Add(pack);
                            Info.OpenedPacks.Add(pack);
                        }
                        foreach (var pack in response.ExistingPacks)
                        {
                            var pk = new PackDataViewModel();
                            Mapper.Map(pack, pk);
                            pk.IsOnPackList = true;
                            ExistingPacks.Add(pk);
                            var removePack = AvailablePacks.FirstOrDefault(p => p.Id == pack.Id);
                            AvailablePacks.Remove(removePack);
                            FilteredAvailablePacks.Remove(removePack);
                            Info.OpenedPacks.Add(pk);
                        }

                        // With no contract items the setter returns early, so the filtered panels
                        // stay empty.
                        SelectedContractItem = Contract.ContractItems.FirstOrDefault();//select the first contract item in the drop down
                        // Totals and unit conversion run only after both sides are filled.
                        CalculatePackTotals();
                        NotifyChanged("");
                        return;
                    }
                    MessageBoxHelper.ShowError(response.FailureInformation);

                },
                this);
                return;
            }
            LoadPreviouslyLoadedPacks();
        }

        /// <summary>
        /// Rebuilds all four lists from the cache, split on IsOnPackList, so every add and remove
        /// must keep that flag current. The filtered lists receive every cached pack, not only
        /// those of SelectedContractItem, and totals are not recalculated here.
        /// </summary>
        void LoadPreviouslyLoadedPacks()
        {
            if (Info.OpenedPacks == null) return;
            AvailablePacks.Clear();
            FilteredAvailablePacks.Clear();
            ExistingPacks.Clear();
            FilteredExistingPacks.Clear();
            foreach (var pack in Info.OpenedPacks)
            {
                if (pack.IsOnPackList)
                {
                    ExistingPacks.Add(pack);
                    FilteredExistingPacks.Add(pack);
                }
                else
                {
                    AvailablePacks.Add(pack);
                    FilteredAvailablePacks.Add(pack);
                }
            }
            NotifyChanged("PackListPrintEnabled");
            NotifyChanged("RemoveButtonEnabled");
        }

        private static GetPacksByInventoryItemResponse GetPacksByInventoryItem(GetPacksByInventoryItemRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetPacksByInventoryItem(request)) as GetPacksByInventoryItemResponse ?? ServiceHelper.PopulateNullResponse<GetPacksByInventoryItemResponse>();
            return response;
        }

        /// <summary>
        /// Appends packs for all of the contract's inventory items to AvailablePacks and to the
        /// cache, skipping packs the cache already holds. When
        /// addSelectedPackId is given, the matching packs are moved straight to the existing
        /// panels.
        /// </summary>
        private void LoadAvailablePacks(Guid? addSelectedPackId = null)
        {
            // Requires Info.OpenedPacks to exist. Cached packs are skipped, so their objects and
            // IsOnPackList state are kept as they are.
            AsyncWorker.Execute(() => GetPacksByInventoryItem(new GetPacksByInventoryItemRequest { InventoryItemIds = Contract.ContractItems.Select(item => item.InventoryId).ToList() }),
                response =>
                {
                    if (response.Success)
                    {
                        foreach (var pack in response.AvailablePacks)
                        {
                            if (Info.OpenedPacks.Any(p => p.Id == pack.Id)) continue;
                            var pk = new PackDataViewModel();
                            Mapper.Map(pack, pk);
                            pk.IsOnPackList = false;
                            AvailablePacks.Add(pk);
                            Info.OpenedPacks.Add(pk);
                        }

                        // When called from NewPackClosed this is the new pack, whose list item is
                        // already in PackList.Items, so only the panels need to follow.
                        if (addSelectedPackId != null)
                        {
                            // Uses Where instead of FirstOrDefault so that every pack with this
                            // id moves together.
                            var addPacks = AvailablePacks.Where(p => p.Id == addSelectedPackId).ToList();
                            if (addPacks.Any())
                                UpdatePackListAdd(addPacks);
                        }

                        // Refiltering afterwards replaces both filtered panels with packs of
                        // SelectedContractItem only.
                        FilterPacksByContractItem();
                        NotifyChanged("");
                        return;
                    }
                    MessageBoxHelper.ShowError(response.FailureInformation);
                },
                this);
        }

        private void CalculateContractTotals()
        {
        }

        /// <summary>
        /// Available packs are matched on the item's InventoryId, existing packs on having a list
        /// item under the item's Id. A pack of the same inventory listed under another contract
        /// item is therefore absent from this item's existing panel.
        /// </summary>
        private void FilterPacksByContractItem()
        {
            if (SelectedContractItem == null) return;
            FilteredAvailablePacks = new ObservableCollection<PackDataViewModel>(AvailablePacks.Where(pack => pack.InventoryId == SelectedContractItem.InventoryId).ToList());
            var packItems = PackList.Items.Where(item => item.ContractItemId == SelectedContractItem.Id).ToList();
            FilteredExistingPacks = new ObservableCollection<PackDataViewModel>(ExistingPacks.Where(pack => packItems.Any(itm => itm.PackId == pack.Id)).ToList());
        }

        /// <summary>
        /// Both sides are converted in place, and Enum.Parse throws ArgumentException for a unit
        /// name that is not a ConversionWeight member. Net is recomputed as gross minus tare after
        /// both are rounded to four places. Each pack's unit is then set to the contract's, so on
        /// later calls both parsed units are the contract's.
        /// </summary>
        private void CalculatePackTotals()
        {
            foreach (var pk in ExistingPacks)
            {
                //convert weights to contract unit of measure
                var unitfrom = (ConversionWeight)Enum.Parse(typeof(ConversionWeight), Contract.UnitOfMeasure);
                var unitto = (ConversionWeight)Enum.Parse(typeof(ConversionWeight), pk.UnitOfMeasure);
                pk.GrossWeight = Math.Round(UnitConverter.ConvertToUnit(pk.GrossWeight, unitto, unitfrom, false), 4);
                pk.TareWeight = Math.Round(UnitConverter.ConvertToUnit(pk.TareWeight, unitto, unitfrom, false), 4);
                pk.NetWeight = pk.GrossWeight - pk.TareWeight;
                pk.UnitOfMeasure = Contract.UnitOfMeasure;
            }

            foreach (var pk in AvailablePacks)
            {
                //convert weights to contract unit of measure
                var unitfrom = (ConversionWeight)Enum.Parse(typeof(ConversionWeight), Contract.UnitOfMeasure);
                var unitto = (ConversionWeight)Enum.Parse(typeof(ConversionWeight), pk.UnitOfMeasure);
                pk.GrossWeight = Math.Round(UnitConverter.ConvertToUnit(pk.GrossWeight, unitto, unitfrom, false), 4);
                pk.TareWeight = Math.Round(UnitConverter.ConvertToUnit(pk.TareWeight, unitto, unitfrom, false), 4);
                pk.NetWeight = pk.GrossWeight - pk.TareWeight;
                pk.UnitOfMeasure = Contract.UnitOfMeasure;
            }
            // Only the existing side is totalled: two packs of 1200 and 800 gross with 200 and 100
            // tare give 2000 gross, 300 tare and 1700 net.
            ExistingPackTotalUnits = ExistingPacks.Count;
            ExistingTotalGrossWeight = ExistingPacks.Sum(pack => pack.GrossWeight);
            ExistingTotalTareWeight = ExistingPacks.Sum(pack => pack.TareWeight);
            ExistingTotalNetWeight = ExistingTotalGrossWeight - ExistingTotalTareWeight;
        }

        /// <summary>
        /// Net is the gross sum minus the tare sum rather than a sum of NetWeight: gross 1000 and
        /// 500 with tare 100 and 50 give 1350.
        /// </summary>
        private void CalculateFilteredTotals()
        {
            TotalFilteredAvailablePackUnits = FilteredAvailablePacks.Count;
            TotalFilteredAvailablePackNet = FilteredAvailablePacks.Sum(pack => pack.GrossWeight) - FilteredAvailablePacks.Sum(pack => pack.TareWeight);
            TotalFilteredExistingPackUnits = FilteredExistingPacks.Count;
            TotalFilteredExistingPackNet = FilteredExistingPacks.Sum(pack => pack.GrossWeight) - FilteredExistingPacks.Sum(pack => pack.TareWeight);
        }

        /// <summary>
        /// Previews the internal tag report filtered to SelectedPack's id and the current yard.
        /// SelectedPack is read without a check; PackPrintEnabled is false when no pack is
        /// selected.
        /// </summary>
        void PrintPack()
        {
            var reportId = Helper.LoadInternalReport("InventoryTagSummary").ReportId;
            var packParams = new ObservableCollection<ReportParameterOptionViewModel>();
            packParams.Add(new ReportParameterOptionViewModel { GuidValue = SelectedPack.Id });
            var printParams = new List<ReportParameterViewModel>
            {
                new ReportParameterViewModel {ParameterName = "PackIds", AvailableOptions = packParams, IsFilter = true, ParameterType = ReportParameterControlTypes.PACKGUID},
                new ReportParameterViewModel { ParameterName = "Yard", GuidValue = YardOptions.YardId, IsFilter = true, ParameterType = ReportParameterControlTypes.Yard }
            };
            Classes.Helper.PreviewReportById(reportId, printParams);
        }

        /// <summary>
        /// Stops with a message when no packing list report or printer is configured. A copies
        /// setting of 0 is sent as 1, so 0 and 1 both give one copy. The report is filtered by
        /// PackList.Id and gets the printer name and yard memo as text parameters.
        /// </summary>
        void PrintList()
        {
            var reportId = ComputerSettings.PackingListReportId;
            if (reportId == null)
            {
                Classes.Helpers.MessageBoxHelper.Show(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.PackingListReportNotFound).Text);
                return;
            }
            var printerName = ComputerSettings.PackingListPrinter;
            if (printerName == null || String.IsNullOrEmpty(printerName))
            {
                Classes.Helpers.MessageBoxHelper.Show(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.PackingListPrinterNotSelected).Text);
                return;
            }
            var copies = ComputerSettings.PackingListPrintCopies;
            var parameters = new List<ReportParameterViewModel>
            {
                new ReportParameterViewModel {ParameterName="PackListHeadId", GuidValue = PackList.Id, IsFilter = true, ParameterType = ReportParameterControlTypes.PackingList},
                new ReportParameterViewModel {ParameterName = "Printer", TextValue = printerName, Text1 = "printer", ParameterType = ReportParameterControlTypes.Text},
                new ReportParameterViewModel {ParameterName = "NumberPrintCopies", TextValue = copies == 0 ? "1" : copies.ToString(), ParameterType = ReportParameterControlTypes.Text},
                new ReportParameterViewModel {ParameterName = "YardMemo", TextValue = YardOptions.YardMemo, ParameterType = ReportParameterControlTypes.Text }
            };
            Classes.Helper.PrintReportById(reportId.Value, parameters, true);
        }

        /// <summary>
        /// Opens the new-pack menu with the contract items' inventory ids, passed under the name
        /// contractItemIds, and finishes in NewPackClosed when that view closes.
        /// </summary>
        void NewPack()
        {
            var eventSinks = new ViewResultEventSinks();
            eventSinks.ViewClosed += NewPackClosed;
            Controller.Action("Inventory", "NewPackMenu", new { contractItemIds = Contract.ContractItems.Select(item => item.InventoryId).ToList() }, eventSinks);
        }

        /// <summary>
        /// A closed view with no pack, or with an empty id, adds nothing. A new pack whose
        /// inventory matches several contract items is put into AvailablePacks and the cache before
        /// the picker opens, because PickContractItem only adds packs it finds there.
        /// </summary>
        private void NewPackClosed(object sender, ViewResultEventArgs args)
        {
            var invpkVM = args.ViewResult.Model as InventoryPackViewModel;
            if (invpkVM == null) return;
            if (invpkVM.PackInfo == null || invpkVM.PackInfo.Id == Guid.Empty)
                return;
            var relatedContractItem = Contract.ContractItems.Where(item => item.InventoryId == invpkVM.PackInfo.InventoryId).ToList();
            if (!relatedContractItem.Any()) return;
            if (relatedContractItem.Count() > 1)
            {
                var eventSinks = new ViewResultEventSinks();
                eventSinks.ViewClosed += PickContractItem;
                var newPack = new PackDataViewModel();
                Mapper.Map(invpkVM.PackInfo, newPack);
                newPack.IsOnPackList = false;
                AvailablePacks.Add(newPack);
                Info.OpenedPacks.Add(newPack);
                Controller.Action("Shipping", "SelectContractItem", new { contractItems = relatedContractItem, packId = invpkVM.PackInfo.Id }, eventSinks);
                return;
            }
            // With one matching item the list item is built here, with unit and price from the
            // contract item. The pack is not yet in the panels; LoadAvailablePacks fetches it with
            // the other packs and moves it to the existing side by id.
            var packListItem = new PackListItemDataModel
            {
                Id = Guid.NewGuid(),
                ContractItemId = relatedContractItem.First().Id,
                PackListHeadId = PackList.Id,
                Units = PackList.Items.Count(items => items.ContractItemId == relatedContractItem.First().Id) + 1,
                PackId = invpkVM.PackInfo.Id,
                UnitOfMeasure = relatedContractItem.First().UnitOfMeasure,
                UnitOfMeasureId = relatedContractItem.First().UnitOfMeasureId,
                Price = relatedContractItem.First().Price,
                PackInfo = new PackListPackModel
                {
                    Id = invpkVM.PackInfo.Id,
                    InventoryId = invpkVM.PackInfo.InventoryId,
                    Location = invpkVM.PackInfo.Location,
                    Row = invpkVM.PackInfo.Row,
                    PackType = invpkVM.PackInfo.PackType,
                    PackTypeUdlvId = invpkVM.PackInfo.PackTypeUdlvId,
                    TagNumber = invpkVM.PackInfo.TagNumber,
                    PrintDescription = invpkVM.PackInfo.PrintDescription,
                    DateCreated = invpkVM.PackInfo.DateCreated,
                    DateClosed = invpkVM.PackInfo.DateClosed,
                    UnitOfMeasure = invpkVM.PackInfo.UnitOfMeasure,
                    GrossWeight = invpkVM.PackInfo.GrossWeight,
                    TareWeight = invpkVM.PackInfo.TareWeight,
                    NetWeight = invpkVM.PackInfo.NetWeight
                }
            };
            PackList.Items.Add(packListItem);
            //Refresh all available packs
            LoadAvailablePacks(packListItem.PackId);
            NotifyChanged("PackListPrintEnabled");
        }
        /// <summary>
        /// With viewAll every loaded pack is sent by id. Otherwise tag view shows the selected pack
        /// by tag number and yard, and material view shows the highlighted packs of both panels
        /// together; the guard repeats ViewPixEnabled.
        /// </summary>
        private void ViewPictures(bool viewAll = false)
        {
            if (!viewAll)
            {
                if ((!MaterialViewEnabled && SelectedPack == null) ||
                    (MaterialViewEnabled && (!SelectedAvailablePackCollection.Any() && !SelectedExistingPackCollection.Any())))
                    return;
                if (!MaterialViewEnabled)
                {
                    Classes.Jpegger.ViewPictureByTagNumber(SelectedPack.TagNumber, SelectedPack.YardId);
                    return;
                }
                if (MaterialViewEnabled)
                {
                    Classes.Jpegger.ViewPicturesByPackId(SelectedAvailablePackCollection.Concat(SelectedExistingPackCollection).Select(packs => packs.Id).ToList());
                    return;
                }
                return;
            }
            // View all pictures
            Classes.Jpegger.ViewPicturesByPackId(ExistingPacks.Concat(AvailablePacks).Select(packs => packs.Id).ToList());
        }

        /// <summary>
        /// Replaces the shipment items with one per contract item on the pack list, taking unit,
        /// description and unit-of-measure id from the group's first item and summing the PackInfo
        /// weights. For example, two packs of one item with nets 100 and 50 at price 0.5 give one
        /// shipment item with net 150 and extended amount 75.
        /// </summary>
        void UpdateShipment()
        {
            Shipment.ShipmentItems.Clear();
            foreach (var packItem in PackList.Items.GroupBy(g => g.ContractItemId).Select(a => new { a.First().ContractItemId, a.First().UnitOfMeasureId, a.First().InventoryDescription, UnitOfMeasure = a.First().PackInfo.UnitOfMeasure, GrossWeight = a.Sum(s => s.PackInfo.GrossWeight), TareWeight = a.Sum(s => s.PackInfo.TareWeight), NetWeight = a.Sum(s => s.PackInfo.NetWeight) }).ToList())
            {
                // A contract item id absent from the contract gives price 0 and so an extended
                // amount of 0.
                var price = Contract.ContractItems.FirstOrDefault(i => i.Id == packItem.ContractItemId) == null ? 0 : Contract.ContractItems.First(i => i.Id == packItem.ContractItemId).Price;
                Shipment.ShipmentItems.Add(new ShipmentItemDataModel
                {
                    ShipmentHeadId = Shipment.Id,
                    ContractItemId = packItem.ContractItemId,
                    Description = packItem.InventoryDescription,
                    UnitOfMeasureId = packItem.UnitOfMeasureId,
                    UnitOfMeasure = packItem.UnitOfMeasure,
                    Price = price,
                    TotalGrossWeight = packItem.GrossWeight,
                    TotalTareWeight = packItem.TareWeight,
                    TotalNetWeight = packItem.NetWeight,
                    ExtendedAmount = price * packItem.NetWeight
                });
            }
            Shipment.ShipmentItemsGrossWeight = Shipment.ShipmentItems.Sum(pk => pk.TotalGrossWeight);
            Shipment.ShipmentItemsTareWeight = Shipment.ShipmentItems.Sum(pk => pk.TotalTareWeight);
            Shipment.ShipmentItemsNetWeight = Shipment.ShipmentItems.Sum(pk => pk.TotalNetWeight);
            // First needs at least one shipment item, so an empty pack list throws
            // InvalidOperationException here; the header takes the first item's unit.
            Shipment.ShipmentItemsUnitOfMeasure = Shipment.ShipmentItems.First().UnitOfMeasure;
            Shipment.PackListHeadId = PackList.Id;
        }

        private static SaveSpotContractResponse SaveSpotContract(SaveSpotContractRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.SaveSpotContract(request)) as SaveSpotContractResponse ?? ServiceHelper.PopulateNullResponse<SaveSpotContractResponse>();
            return response;
        }

        /// <summary>
        /// Maps the rebuilt shipment and the pack list, each item with its PackInfo, into one
        /// request and saves both in a single synchronous call with the current yard. On success
        /// every contract item is marked saved and the pack list takes the number the service
        /// assigned; a failure shows an error and returns false to Update.
        /// </summary>
        bool SaveData()
        {
            UpdateShipment();
            var shipmentHeadInformation = new ShipmentHeadInformation();
            Mapper.Map(Shipment, shipmentHeadInformation);
            foreach (var shipmentItem in Shipment.ShipmentItems)
            {
                var shipmentItemInformation = new ShipmentItemInformation();
                Mapper.Map(shipmentItem, shipmentItemInformation);
                shipmentHeadInformation.ShipmentItems.Add(shipmentItemInformation);
            }
            var packListHeadInformation = new PackListHeadInformation();
            Mapper.Map(PackList, packListHeadInformation);

            foreach (var item in PackList.Items)
            {
                var newpackItem = new PackListItemInformation();
                Mapper.Map(item, newpackItem);
                Mapper.Map(item.PackInfo, newpackItem.PackInfo);
            packListHeadInformation.Items.Add(newpackItem);
            }

            var response = SaveSpotContract(new SaveSpotContractRequest { Shipment = shipmentHeadInformation, PackList = packListHeadInformation, YardId = YardOptions.YardId });
            if (response.Success)
            {
                foreach (var item in Contract.ContractItems)
                    item.IsSaved = true;
                if(PackList != null)
                    PackList.PackListNumber = response.PackListNumber;
                return true;
            }
            Classes.Helpers.MessageBoxHelper.ShowError(response.FailureInformation);
            return false;
        }
        #endregion
    }
}
