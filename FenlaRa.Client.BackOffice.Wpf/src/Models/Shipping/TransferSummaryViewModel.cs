/*
 * View model for reviewing, editing and finalizing a sent transfer between yards, including its
 * items, pack list, freight and status. One constructor wraps a transfer already in memory; the
 * other starts from an id and fills everything through chained asynchronous loads: yards, then
 * bill-of-lading names, then the transfer with its pack list. Every status action sets
 * TransferStatus and calls Update, which runs PreSave, then IsValid, then UpdateTransfer;
 * UpdateTransfer checks packed rows, may create a freight ticket, saves through the back-office
 * service, adjusts inventory, prints and closes the view. Editing the pack list and looking up
 * inventory open other views whose ViewClosed handlers merge the results back, and the _noClose
 * flag lets EditPackList save without closing. The many Display properties only supply localized
 * labels.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Classes.Visitors;
using FenlaRa.Client.BackOffice.Wpf.Models.Inventory;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.BackOffice.Wpf.Models.TransferWizard;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
    /// <summary>
    /// Both constructors end in InitializeComponents, and most data then arrives in AsyncWorker
    /// callbacks, so nearly every member reads Transfer and expects it to be assigned by the time
    /// it runs.
    /// </summary>
    public class TransferSummaryViewModel : IdentifiableViewModel, IViewModelExtended
    {
        #region Fields

        /// <summary>
        /// Replaced rather than refilled by LoadTabItems; after either constructor it holds the
        /// General tab and the Item tab.
        /// </summary>
        private ObservableCollection<TransferTabItem> _transferTabItems = new ObservableCollection<TransferTabItem>();
        /// <summary>
        /// EditPackList sets this before saving so that a successful UpdateTransfer keeps the view
        /// open. UpdateTransfer clears it after a success or after a failure whose message is
        /// shown, and EditPackList then reads whether it was cleared to decide whether to open the
        /// pack list editor.
        /// </summary>
        private bool _noClose;
        private string _mainView;
        private TransferTabItem _selectedTransferTabItem;
        private Visibility _itemsEditVisibility;
        /// <summary>
        /// Together with _holdTransfer this pair is kept as opposites by the CloseTransfer and
        /// HoldTransfer setters; both start false until one setter runs.
        /// </summary>
        private bool _closeTransfer;
        private Visibility _costVisibility;
        private Visibility _freightCostVisibility;
        private bool _holdTransfer;
        /// <summary>
        /// Stays null for a new transfer until the pack list editor or a loaded transfer supplies
        /// one; EvaluatePackedItems, RemoveMaterial and ShipmentMaterial all check it for null.
        /// </summary>
        private TransferPackListHeadDataModel _packList;
        /// <summary>
        /// Swapped for a new empty collection each time LoadInventory starts, then filled when the
        /// response arrives.
        /// </summary>
        private ObservableCollection<InventoryQuickListDataModel> _inventoryList;
        /// <summary>
        /// Starts collapsed; only the id-based constructor changes it, showing the header for an
        /// existing transfer.
        /// </summary>
        private Visibility _headerVisibility = Visibility.Collapsed;
        /// <summary>
        /// Both enum lists are built once per instance and exposed read-only through
        /// InventoryTagPrintOptionList and ShipmentTypeList.
        /// </summary>
        private readonly List<EnumsForBinding<InventoryTagPrintOptionType>> _inventoryTagPrintOptionList = EnumSupport.GetEnumForBinding<InventoryTagPrintOptionType>();
        private readonly List<EnumsForBinding<ContractShipmentType>> _shipmentTypeList = EnumSupport.GetEnumForBinding<ContractShipmentType>();
        /// <summary>
        /// Filled by LoadUnits, which appends without clearing; LoadTransferImplementation looks up
        /// the transfer's bill-of-lading entry here, so this list has to be loaded first.
        /// </summary>
        private ObservableCollection<UserDefinedComboListViewModel> _billOfLadingList = new ObservableCollection<UserDefinedComboListViewModel>();
        /// <summary>
        /// Filled by LoadYardList with enabled yards, one entry per Id; TransferPropertyChanged and
        /// LoadTransferImplementation resolve the destination yard against it.
        /// </summary>
        private ObservableCollection<YardListDataViewModel> _yardCollection = new ObservableCollection<YardListDataViewModel>();

        #endregion

        #region Constructor
        /// <summary>
        /// Wraps a transfer and pack list already in memory. It adds no PropertyChanged handler to
        /// the transfer and passes no status to InitializeComponents, which therefore builds the
        /// pending action set and always includes Void.
        /// </summary>
        public TransferSummaryViewModel(TransferSentHeadDataModel transfer, TransferPackListHeadDataModel packList)
        {
            Transfer = transfer;
            PackList = packList;

            // Refresh may call Transfer.UpdateFreightFactoredCost; the visibility it sets is
            // overwritten by InitializeComponents below, which shows the cost and hides the
            // freight cost.
            Refresh();
            // The Item tab opens first only for a pending transfer that has been saved, e.g. a
            // Pending transfer with a real Id; a Guid.Empty transfer or any other status opens on
            // General.
            LoadTabItems(transfer.TransferStatus == TransferSentStatus.Pending &&
                         transfer.Id != Guid.Empty);
            InitializeComponents(true);
        }

        /// <summary>
        /// Builds the view model from an id and status. Transfer starts as an empty model and is
        /// filled by the asynchronous chain LoadYardList, LoadUnits, LoadTransfer,
        /// LoadTransferImplementation. With Guid.Empty the chain stops after the yards and prepares
        /// a new transfer for editing instead.
        /// </summary>
        public TransferSummaryViewModel(Guid transferId, TransferSentStatus status)
        {
            // Runs before Transfer is assigned; selecting a tab calls SetView, which reads only
            // the selected tab, and no actions exist yet at this point.
            LoadTabItems(status == TransferSentStatus.Pending && transferId != Guid.Empty);
            Transfer = new TransferSentHeadDataModel(false);
            // This handler keeps DestinationYardName in step with ToYardId and re-evaluates
            // actions whenever any Transfer property changes.
            Transfer.PropertyChanged += TransferPropertyChanged;
            HeaderVisibility = transferId == Guid.Empty ? Visibility.Collapsed : Visibility.Visible;

            // Must follow the Transfer assignment, because the yard callback writes
            // Transfer.YardId when a yard matches the yard options.
            LoadYardList(transferId);
            // Void is offered only for an existing transfer; the status passed on decides between
            // the pending actions (Edit, Open, Close) and the print action.
            InitializeComponents(transferId != Guid.Empty, status);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Contains the name of the current main view
        /// </summary>
        public string MainView
        {
            get { return _mainView; }
            set
            {
                _mainView = value;
                // Bound name of the main view; in this class it is only written by SetView.
                NotifyChanged("MainView");
            }
        }

        /// <summary>
        /// Gets or sets the main types.
        /// </summary>
        /// <value>
        /// The main types.
        /// </value>
        public ObservableCollection<TransferTabItem> TransferTabItems
        {
            get { return _transferTabItems; }
            set
            {
                _transferTabItems = value;
                NotifyChanged("TransferTabItems");
            }
        }

        /// <summary>
        /// Gets or sets the selected main types.
        /// </summary>
        /// <value>
        /// The selected main types.
        /// </value>
        public TransferTabItem SelectedTransferTabItem
        {
            get { return _selectedTransferTabItem; }
            set
            {
                _selectedTransferTabItem = value;
                NotifyChanged("SelectedTransferTabItem");
                // Every selection change re-evaluates the actions and then calls SetView, so
                // assigning a tab is enough to switch the main view.
                InvalidateAllActions();
                SetView();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="TransferSummaryViewModel"/> can edit pricing.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance can edit pricing; otherwise, <c>false</c>.
        /// </value>
        public bool CanEditPricing { get; set; }

        /// <summary>
        /// Gets or sets the items summary visibility.
        /// </summary>
        /// <value>
        /// The items summary visibility.
        /// </value>
        public Visibility ItemsSummaryVisibility
        {
            // Always the opposite of the edit area: Collapsed only when ItemsEditVisibility is
            // Visible, otherwise Visible, including when edit is Hidden.
            get { return ItemsEditVisibility == Visibility.Visible ? Visibility.Collapsed : Visibility.Visible; }
        }

        /// <summary>
        /// Gets or sets the items edit visibility.
        /// </summary>
        /// <value>
        /// The items edit visibility.
        /// </value>
        public Visibility ItemsEditVisibility
        {
            get { return _itemsEditVisibility; }
            set
            {
                _itemsEditVisibility = value;
                NotifyChanged("ItemsEditVisibility");
                // The summary visibility has no setter of its own, so its change is announced here
                // together with the edit visibility.
                NotifyChanged("ItemsSummaryVisibility");
            }
        }

        /// <summary>
        /// Gets or sets the selected item.
        /// </summary>
        /// <value>
        /// The selected item.
        /// </value>
        public TransferSentItemDataModel SelectedItem { get; set; }

        /// <summary>
        /// Gets or sets the get inventory command.
        /// </summary>
        /// <value>
        /// The get inventory command.
        /// </value>
        public ViewAction GetInventoryCommand { get; set; }

        /// <summary>
        /// Gets or sets the add material command.
        /// </summary>
        /// <value>
        /// The add material command.
        /// </value>
        public ViewAction AddMaterialCommand { get; set; }

        /// <summary>
        /// Gets or sets the remove material row command.
        /// </summary>
        /// <value>
        /// The remove material row command.
        /// </value>
        public ViewAction RemoveMaterialRowCommand { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [edit held].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [edit held]; otherwise, <c>false</c>.
        /// </value>
        public bool EditHeld { get; set; }

        /// <summary>
        /// Gets or sets the header visibility.
        /// </summary>
        /// <value>
        /// The header visibility.
        /// </value>
        public Visibility HeaderVisibility
        {
            get { return _headerVisibility; }
            set
            {
                _headerVisibility = value;
                NotifyChanged("HeaderVisibility");
            }
        }

        /// <summary>
        /// Gets or sets the bill of lading list.
        /// </summary>
        /// <value>
        /// The bill of lading list.
        /// </value>
        public ObservableCollection<UserDefinedComboListViewModel> BillOfLadingList
        {
            get { return _billOfLadingList; }
            set { _billOfLadingList = value; }
        }

        /// <summary>
        /// Gets or sets the shipment type list.
        /// </summary>
        /// <value>
        /// The shipment type list.
        /// </value>
        public List<EnumsForBinding<ContractShipmentType>> ShipmentTypeList
        {
            get { return _shipmentTypeList; }
        }

        /// <summary>
        /// Gets or sets the inventory tag print option list.
        /// </summary>
        /// <value>
        /// The inventory tag print option list.
        /// </value>
        public List<EnumsForBinding<InventoryTagPrintOptionType>> InventoryTagPrintOptionList
        {
            get { return _inventoryTagPrintOptionList; }
        }

        /// <summary>
        /// Gets or sets the yard collection.
        /// </summary>
        /// <value>
        /// The yard collection.
        /// </value>
        public ObservableCollection<YardListDataViewModel> YardCollection
        {
            get { return _yardCollection; }
            set
            {
                _yardCollection = value;
                NotifyChanged("YardCollection");
            }
        }

        /// <summary>
        /// Gets or sets the transfer to item.
        /// </summary>
        /// <value>
        /// The transfer to item.
        /// </value>
        public ObservableCollection<TransferSentItemDataModel> SummaryItems
        {
            get
            {
                // Non-packed transfers bind directly to Transfer.Items. Packed transfers get a
                // freshly grouped collection on every read, so edits made to those rows do not
                // reach Transfer.Items, and each SummaryItems notification yields a new
                // collection. A null Transfer yields an empty list.
                return Transfer != null
                    ? Transfer.ShipmentType != ContractShipmentType.Packed
                        ? Transfer.Items
                        : GroupedItems()
                    : new ObservableCollection<TransferSentItemDataModel>();
            }
        }

        /// <summary>
        /// Gets or sets the freight cost visibility.
        /// </summary>
        /// <value>
        /// The freight cost visibility.
        /// </value>
        public Visibility FreightCostVisibility
        {
            get { return _freightCostVisibility; }
            set
            {
                _freightCostVisibility = value;
                NotifyChanged("FreightCostVisibility");
            }
        }

        /// <summary>
        /// Gets or sets the cost visibility.
        /// </summary>
        /// <value>
        /// The cost visibility.
        /// </value>
        public Visibility CostVisibility
        {
            get { return _costVisibility; }
            set
            {
                _costVisibility = value;
                NotifyChanged("CostVisibility");
            }
        }

        /// <summary>
        /// Gets or sets the hold command.
        /// </summary>
        /// <value>
        /// The hold command.
        /// </value>
        public ViewAction HoldCmd { get; set; }

        /// <summary>
        /// Gets or sets the ship command.
        /// </summary>
        /// <value>
        /// The ship command.
        /// </value>
        public ViewAction ShipCmd { get; set; }

        /// <summary>
        /// Gets or sets the gross weight command.
        /// </summary>
        /// <value>
        /// The gross weight command.
        /// </value>
        public ViewAction GrossWeightCmd { get; set; }

        /// <summary>
        /// Gets or sets the tare weight command.
        /// </summary>
        /// <value>
        /// The tare weight command.
        /// </value>
        public ViewAction TareWeightCmd { get; set; }

        /// <summary>
        /// Gets or sets the get carrier command.
        /// </summary>
        /// <value>
        /// The get carrier command.
        /// </value>
        public ViewAction GetCarrierCommand { get; set; }

        /// <summary>
        /// Gets or sets the pack list.
        /// </summary>
        /// <value>
        /// The pack list.
        /// </value>
        public TransferPackListHeadDataModel PackList
        {
            get { return _packList; }
            set
            {
                _packList = value;
                NotifyChanged("PackList");
            }
        }

        /// <summary>
        /// Used for closing the transfer
        /// </summary>
        /// <value>The transfer.</value>
        public TransferSentHeadDataModel Transfer { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [close transfer].
        /// </summary>
        /// <value><c>true</c> if [close transfer]; otherwise, <c>false</c>.</value>
        public bool CloseTransfer
        {
            get { return _closeTransfer; }
            set
            {
                _closeTransfer = value;
                // Setting one flag forces the other to the opposite value, e.g. CloseTransfer =
                // true makes HoldTransfer false; only the property being set raises a change
                // notification.
                _holdTransfer = !value;
                NotifyChanged("CloseTransfer");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [hold transfer].
        /// </summary>
        /// <value><c>true</c> if [hold transfer]; otherwise, <c>false</c>.</value>
        public bool HoldTransfer
        {
            get { return _holdTransfer; }
            set
            {
                _holdTransfer = value;
                // The paired field is written directly, so no CloseTransfer notification follows
                // from setting HoldTransfer.
                _closeTransfer = !value;
                NotifyChanged("HoldTransfer");
            }
        }

        /// <summary>Used when creating a transfer staging new transfer</summary>
        /// <value>The margin cost display.</value>
        public string MarginCostDisplay
        {
            // Each label property looks up its text by binding code; LINQ First throws
            // InvalidOperationException when TextOptions.TextList has no entry for that code, so
            // every code used here has to exist in the loaded text options.
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.MarginCost).Text; }
        }

        /// <summary>
        /// Gets the scale weight display.
        /// </summary>
        /// <value>The scale weight display.</value>
        public string ScaleWeightDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ScaleWeight).Text; }
        }

        /// <summary>
        /// Gets the shipment weight display.
        /// </summary>
        /// <value>The shipment weight display.</value>
        public string ShipmentWeightDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ShipmentWeight).Text; }
        }

        /// <summary>
        /// Gets the cost display.
        /// </summary>
        /// <value>The cost display.</value>
        public string CostNoFreightDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.FreightCharge).Text; }
        }

        /// <summary>
        /// Gets the freight rate display.
        /// </summary>
        /// <value>The freight rate display.</value>
        public string FreightRateDisplay
        {
            // The current culture's currency symbol follows the label after one space, e.g. "$"
            // under en-US.
            get { return (TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.FreightRate).Text) + " " + CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol; }
        }

        public string ItemsDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Items).Text; }
        }

        public string DestinationYardDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.DestinationYard).Text; }
        }

        public string TransferFinishedDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Finished).Text; }
        }

        public string CostDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Cost).Text; }
        }

        public string UnitsDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Units).Text; }
        }

        public string ShipmentNumberDisplay
        {
            // The Shipment label with " #" appended; ShipmentDisplay further down returns the same
            // label without the suffix.
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Shipment).Text + " #"; }
        }

        public string VehicleNumberDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.VehicleNumber).Text; }
        }

        public string NameDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Name).Text; }
        }

        public string DescriptionDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Description).Text; }
        }

        public string Address1Display
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Address1).Text; }
        }

        public string TransferDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Transfer).Text; }
        }

        public string TransferInfoDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.TransferInfo).Text; }
        }

        public string TransferNumberDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.TransferNumber).Text; }
        }

        public string TransferDateDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.TransferDate).Text; }
        }

        public string ShipWeightDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ShipWeight).Text; }
        }

        public string CompanyDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Company).Text; }
        }

        public string CityDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.City).Text; }
        }

        public string StateDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.State).Text; }
        }

        public string ZipDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Zip).Text; }
        }

        public string CityStateZipDisplay
        {
            // Joins the three field labels with single spaces; it is a heading, not a formatted
            // address.
            get { return this.CityDisplay + " " + this.StateDisplay + " " + this.ZipDisplay; }
        }

        public string CountryDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Country).Text; }
        }

        public string OrderNumberDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.OrderNumber).Text; }
        }

        public string ContactDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Contact).Text; }
        }

        public string ShipViaDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ShipVia).Text; }
        }

        public string FreightOnBoardDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.FreightOnBoard).Text; }
        }

        public string CarrierDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Carrier).Text; }
        }

        public string BillOfLadingDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.BillOfLading).Text; }
        }

        public string FreightTermsDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.FreightTerms).Text; }
        }

        public string InvoiceOnMillDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.InvoiceOnMill).Text; }
        }

        public string InvoiceOnShipDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.InvoiceOnShip).Text; }
        }

        /// <summary>
        /// Used when a packed transfer is in close and Edit pack list button is clicked on.
        /// </summary>
        /// <value>The shipments display.</value>
        public string ShipmentsDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Shipments).Text; }
        }

        public string ShipLooseDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ShipLoose).Text; }
        }

        public string ShipPackedDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ShipPacked).Text; }
        }

        public string InventoryTagsPrintDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.InventoryTagsPrint).Text; }
        }

        public string ItemDescriptionDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ItemDescription).Text; }
        }

        public string TagDescriptionDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.TagDescription).Text; }
        }

        public string TransferDescriptionDisplay
        {
            // Uses the same Description text as DescriptionDisplay.
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Description).Text; }
        }

        public string MaterialDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Material).Text; }
        }

        public string PriceDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Price).Text; }
        }

        public string WeightDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Weight).Text; }
        }

        public string ExtendedDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Extended).Text; }
        }

        public string OverallValueDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ValueOverall).Text; }
        }

        public string UnitOfMeasureDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.UnitOfMeasure).Text; }
        }

        public string UnitOfMeasureAbbreviationDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.UnitOfMeasureAbbreviation).Text; }
        }

        public string ShipDateDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ShipDate).Text; }
        }

        public string ShipDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Ship).Text; }
        }

        public string HoldDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Hold).Text; }
        }

        public string ShipmentStatusPromptDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ShipmentStatusPrompt).Text; }
        }

        public string GrossDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Gross).Text; }
        }

        public string TareDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Tare).Text; }
        }

        public string NetDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.NetWeight).Text; }
        }

        public string ShipmentListDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ShipmentList).Text; }
        }

        public string SellCustomersDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.SellCustomers).Text; }
        }

        public string CustomerNumberDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.CustomerNumber).Text; }
        }

        public string BillToCompanyDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.BillToCompany).Text; }
        }

        public string BillToDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.BillTo).Text; }
        }

        public string ShipToDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ShipTo).Text; }
        }

        public string SealDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Seal).Text; }
        }

        public string DriverDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Driver).Text; }
        }

        public string BookingNumberDisplay
        {
            // The booking label with " #" appended, like ShipmentNumberDisplay.
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.BookingNumber).Text + " #"; }
        }

        public string ShipFromDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ShipFrom).Text; }
        }

        public string ShipmentDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Shipment).Text; }
        }

        public string ShipmentTypeDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ShipmentType).Text; }
        }

        public string PaymentTermsDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.PaymentTerms).Text; }
        }

        public string ShipmentMaterialDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ShipmentMaterial).Text; }
        }

        public string ShipmentMaterial
        {
            get
            {
                // For every shipment type except Scale this reads as the LoadedBy label, " # " and
                // the pack list number, with "0" when there is no pack list yet; for Scale it is
                // the description of the first item, and First throws if the transfer has no
                // items.
                return Transfer.ShipmentType != ContractShipmentType.Scale
                    ? TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.LoadedBy).Text + " # " + (PackList == null ? "0" : PackList.PackListNumber.ToString())
                    : Transfer.Items.First().Description;
            }
        }

        public string ItemsGrossDisplay
        {
            // Composite labels: the Items text, one space, then the Gross, Tare or Net label.
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Items).Text + " " + TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Gross).Text; }
        }

        public string ItemsTareDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Items).Text + " " + TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Tare).Text; }
        }

        public string ItemsNetDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Items).Text + " " + TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Net).Text; }
        }

        public string ViewTitle
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ConfirmShipment).Text; }
        }

        public string FactorFreightChargeDisplay
        {
            // From here on labels come through Helper.GetTextOptionsText instead of querying
            // TextOptions.TextList directly.
            get { return Helper.GetTextOptionsText(TextBindingName.FactorFreightCharge); }
        }

        public string AutoCreateFreightDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.AutoCreateFreight); }
        }

        public string FinishedDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Finished); }
        }

        public string ToYardDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.ToYard); }
        }

        public string FromYardDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.FromYard); }
        }

        public string AllowAdditionalMaterialsDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.AllowAdditionalMaterials); }
        }

        public string AverageCostDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.AverageCost); }
        }

        public string TotalOnHandDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.TotalOnHand); }
        }

        public string TotalPackedDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.TotalPacked); }
        }

        public string LineDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Line); }
        }

        public string ExpectedNetWeightDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.ExpectedNetWeight); }
        }

        public string ExpectedNumberOfPacksDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.ExpectedNumberOfPacks); }
        }

        public string UseMarginDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.UseMargin); }
        }

        /// <summary>
        /// Used to turn off prompt when closed my X button.
        /// </summary>
        /// <value>The is cancel.</value>
        public bool IsCancel { get; set; }

        #endregion

        /// <summary>
        /// Groupeds the items.
        /// </summary>
        /// <returns></returns>
        private ObservableCollection<TransferSentItemDataModel> GroupedItems()
        {
            // Scale transfers are returned ungrouped as the live item collection; every other type
            // gets one new row per InventoryId.
            if (Transfer.ShipmentType == ContractShipmentType.Scale)
                return Transfer.Items;

            var items = new ObservableCollection<TransferSentItemDataModel>();

            // Each group takes code, description and unit from its first row and sums cost and
            // converted weights; CostDisplay rounds the summed cost to two places. Example: two
            // rows for one inventory with costs 10.2 and 5.3 and converted gross 1000 and 800
            // become one row with cost 15.5, CostDisplay "15.50" and gross 1800.
            foreach (var i in Transfer.Items.GroupBy(inv => inv.InventoryId)
                .Select(gp => new
                {
                    InventoryId = gp.Key,
                    InventoryCode = gp.First().InventoryCode,
                    Description = gp.First().Description,
                    Cost = gp.Sum(itm => itm.Cost),
                    CostDisplay = string.Format("{0:0.00}", Math.Round(gp.Sum(itm => itm.Cost), 2)),
                    UnitOfMeasure = gp.First().UnitOfMeasure,
                    GrossWeight = gp.Sum(itm => itm.ConvertedGross),
                    TareWeight = gp.Sum(itm => itm.ConvertedTare),
                    NetWeight = gp.Sum(itm => itm.ConvertedNet)
                }).ToList())
            {
                var item = new TransferSentItemDataModel();
                // The mapper copies matching properties from the anonymous group row; Cost is then
                // assigned from the summed value directly.
                Mapper.Map(i, item);
                item.Cost = i.Cost;
                items.Add(item);
            }

            return items;
        }
        #region Methods
        /// <summary>
        /// Sets the view.
        /// </summary>
        public void SetView()
        {
            // With no tab selected the current main view is kept.
            if (SelectedTransferTabItem == null)
                return;

            // Tab types other than General and Item leave MainView unchanged.
            switch (SelectedTransferTabItem.TransferTabType)
            {
                case TransferTabType.General:
                    MainView = "TransferSummaryGeneral";
                    break;
                case TransferTabType.Item:
                    MainView = "TransferSummaryItem";
                    break;
            }
        }

        /// <summary>
        /// Loads the tab items.
        /// </summary>
        /// <param name="loadItemsFirst">if set to <c>true</c> [load items first].</param>
        private void LoadTabItems(bool loadItemsFirst)
        {
            // Tab captions come from the inventory-out general and inventory-adjustment item
            // texts.
            TransferTabItems = new ObservableCollection<TransferTabItem>
            {
                new TransferTabItem {TransferTabType = TransferTabType.General, Text1 = Helper.GetTextOptionsText(TextBindingName.InventoryOutGeneral)},
                new TransferTabItem {TransferTabType = TransferTabType.Item,Text1 = Helper.GetTextOptionsText(TextBindingName.InventoryAdjustmentItem)}
            };
            // Assigning the selection runs its setter, which sets MainView; both tab types were
            // just added, so First finds a match.
            SelectedTransferTabItem = loadItemsFirst
                ? TransferTabItems.First(t => t.TransferTabType == TransferTabType.Item)
                : TransferTabItems.First(t => t.TransferTabType == TransferTabType.General);
        }

        private void LoadRolePermissions()
        {
            // Only the Transfer_Pricing role is requested, so CanEditPricing is the one setting
            // this method can change.
            var roleList = new List<int>();
            roleList.Add((int)RoleType.Transfer_Pricing);

            var permissions = Helper.LoadRolesPermissions(roleList);
            foreach (var permission in permissions)
            {
                var role = permission.RoleIdentifier;
                switch (role)
                {
                    case (int)RoleType.Transfer_Pricing:
                        // When the returned permissions contain no entry for the role,
                        // CanEditPricing keeps its current value, which is false on a new
                        // instance.
                        CanEditPricing = permission.RolePermission;
                        break;
                }

            }
            // CanEditPricing raises no notification of its own; actions are re-evaluated once
            // after all permissions are applied.
            InvalidateAllActions();
        }

        private void AddMaterial()
        {
            // Rows can be added only when the transfer allows additional materials.
            if (!Transfer.AllowAdditionalMaterials)
                return;

            // A scale transfer is limited to one material row, so a second is refused; with zero
            // rows a row can still be added.
            if (Transfer.ShipmentType == ContractShipmentType.Scale && Transfer.Items.Count == 1)
                return;

            var unitList = new ObservableCollection<UserDefinedComboListViewModel>();
            // Each new row gets its own collection object holding the transfer's unit entries.
            Transfer.CommodityUnitList.ToList().ForEach(unitList.Add);
            // Sequence is one past the current count, e.g. three existing rows give 4; the row is
            // tied to the header's yard, item list and inventory list through
            // TransferHeadToItemDataModel.
            var item = new TransferSentItemDataModel(new TransferSentHeadDataModel.TransferHeadToItemDataModel(Transfer.YardId, Transfer.Items, Transfer.InventoryList))
            {
                TransferSentHeadId = Transfer.Id,
                Sequence = Transfer.Items.Count + 1,
                CommodityUnitList = unitList
            };
            Transfer.Items.Add(item);

            // Needed because packed transfers show a regrouped copy that does not follow changes
            // to Transfer.Items.
            NotifyChanged("SummaryItems");
        }

        private void RemoveMaterial()
        {
            if (SelectedItem == null)
                return;

            // A row that any pack list item points to through TransferSentItemId cannot be
            // removed, because UpdatePackListItemsFromLoad and EvaluatePackedItems match pack
            // items to transfer rows by that id.
            if (PackList != null && PackList.Items.Any(itm => itm.TransferSentItemId == SelectedItem.Id))
                return;

            // Removes every row whose Id equals the selected row's Id.
            Transfer.Items.RemoveAll(itm => itm.Id == SelectedItem.Id);
        }

        private void TransferPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ToYardId")
            {
                // An empty ToYardId leaves DestinationYardName unchanged; a non-empty id has to
                // exist in YardCollection, or First throws.
                if (Transfer.ToYardId != Guid.Empty)
                    Transfer.DestinationYardName = YardCollection.First(yd => yd.Id == Transfer.ToYardId).Name; 
            }
            // Runs for every Transfer property change, not only ToYardId.
            InvalidateAllActions();
        }

        private void UpdatePackListItemSentIds(IEnumerable<TransferSentItemDataModel> groupedItems)
        {
            foreach (var item in groupedItems)
            {
                // Points every pack list item to the row of the same inventory, e.g. a row with Id
                // R for inventory X makes all pack items for X refer to R; when two rows share an
                // inventory, the later one in the sequence wins.
                PackList.Items.Where(itm => itm.InventoryId == item.InventoryId).ToList().ForEach(pitem => pitem.TransferSentItemId = item.Id);
            }
        }

        private void InitializeComponents(bool includeVoid, TransferSentStatus? status = null)
        {
            // Permissions load first so the pricing flag is set before any action or command is
            // created.
            LoadRolePermissions();
            // These overwrite what Refresh set in the in-memory constructor;
            // LoadTransferImplementation calls Refresh again after loading.
            CostVisibility = Visibility.Visible;
            FreightCostVisibility = Visibility.Collapsed;
            // A null status comes from the in-memory constructor and is treated like Pending.
            if (!status.HasValue || status == TransferSentStatus.Pending)
            {
                // Edit saves the transfer through EditPackList before opening the pack list
                // editor, and is enabled only for packed shipments.
                Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Edit), false, delegate(IViewAction a, object o)
                {
                    EditPackList();
                }, delegate(IViewAction a, object o)
                {
                    return Transfer != null && Transfer.ShipmentType == ContractShipmentType.Packed;
                }, "", "", "", 0, false, false, ViewActionSignificance.Normal, null,
                "CODE.Framework-Icon-Edit"
                , "", "", 10000));

                // Open and Close set the new status before Update, so PreSave, IsValid,
                // EvaluatePackedItems and UpdateTransfer all see the target status; Close is the
                // path that can create a freight ticket and print.
                Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.OpenTransfer), false, delegate(IViewAction a, object o)
                {
                    Transfer.TransferStatus = TransferSentStatus.Pending;
                    Update();
                }, null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null,
                "CODE.Framework-Icon-Save"
                , "", "", 10000));
                Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.CloseTransfer), false, delegate(IViewAction a, object o)
                {
                    Transfer.TransferStatus = TransferSentStatus.Closed;
                    Update();
                }, null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null,
                "CODE.Framework-Icon-Save"
                , "", "", 10000));
            }
            else
            {
                // Transfers that are not pending get a print action instead of the status actions.
                Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.PrintTransferLabels).Text, false, delegate(IViewAction a, object o)
                {
                    PrintDocuments();
                }, null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null,
                "CODE.Framework-Icon-Print"
                , "", "", 10000));
            }
            // Void uses the same save path; UpdateInventory then asks the service to void existing
            // adjustments for the transfer's items when yard inventory updating is on.
            if (includeVoid)
                Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.VoidTransfer), false, delegate(IViewAction a, object o)
                {
                    Transfer.TransferStatus = TransferSentStatus.Void;
                    Update();
                }, null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null,
                "CODE.Framework-Icon-Delete"
                , "", "", 10000));

            // Cancel is added in every case, after the status-dependent actions.
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Cancel), false, delegate(IViewAction a, object o)
            {
                this.Cancel();
            }, null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null,
            "CODE.Framework-Icon-ClosePane"
            , "", "", 10000));
            // The row commands are kept as properties for the item grid rather than added to
            // Actions.
            RemoveMaterialRowCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.RemoveRow), false, delegate
            {
                RemoveMaterial();
            }, null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null,
            ""
            , "", "", 10000);
            GetInventoryCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.Browse), false, delegate
            {
                LookupInventory();
            }, null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null,
            ""
            , "", "", 10000);
            // Closing the view always unlocks the transfer and clears the session through OnClose.
            Closed += delegate
                {
                    OnClose();
                };
        }

        /// <summary>
        /// Lookups the inventory.
        /// </summary>
        private void LookupInventory()
        {
            // A row has to be selected before the lookup opens.
            if (SelectedItem == null)
                return;

            var sinks = new ViewResultEventSinks();
            sinks.ViewClosed += ItemPickerClosedEvent;
            // The lookup is limited to the transfer's source yard; ItemPickerClosedEvent writes
            // the pick into whatever row is SelectedItem when the picker closes.
            Controller.Action("Inventory", "InventoryMenuLookup", new { yardId = Transfer.YardId }, sinks);
        }

        /// <summary>
        /// Items the picker closed event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="CODE.Framework.Wpf.Mvvm.ViewResultEventArgs" /> instance containing the event data.</param>
        public void ItemPickerClosedEvent(object sender, ViewResultEventArgs args)
        {
            var viewModel = args.ViewResult.Model as InventoryTouchMenuViewModel;
            // A different result model, a cancelled picker or an empty selected id leaves the row
            // untouched.
            if (viewModel == null || (viewModel.IsCancel || viewModel.SelectedInventoryId == Guid.Empty))
                return;

            var inv = Helper.GetInventoryListInfo(viewModel.SelectedInventoryId);
            SelectedItem.InventoryId = inv.Id;
            SelectedItem.InventoryCode = inv.Code;
            SelectedItem.Description = inv.PrintDescription;
            // The row's unit changes only when the inventory has a default unit; otherwise the
            // previous unit is kept.
            if (inv.DefaultUomId.HasValue)
                SelectedItem.UnitOfMeasureId = inv.DefaultUomId.Value;
            SelectedItem.AverageCost = inv.AverageCost;
            SelectedItem.TotalOnHand = inv.TotalOnHand;
            SelectedItem.TotalPacked = inv.TotalPacked;

            // The scale unit always resets to the yard's default unit, whatever unit the inventory
            // uses.
            SelectedItem.ScaleUnitOfMeasureId = YardOptions.DefaultUomId;
            // An empty property name tells WPF bindings that every property of this view model
            // changed.
            NotifyChanged("");
        }

        /// <summary>
        /// Saves first without closing the view, then opens the pack list editor, so the editor
        /// always starts from a saved transfer.
        /// </summary>
        private void EditPackList()
        {
            _noClose = true;
            Update();

            // _noClose is cleared only inside UpdateTransfer, after a success or a shown failure.
            // If PreSave refuses, the packed-item check fails or a failure message is suppressed,
            // it stays true, and the flag is reset here without opening the editor.
            if (_noClose)
            {
                _noClose = false;
                return;
            }

            var sinks = new ViewResultEventSinks();
            sinks.ViewClosed += EditPackListResults;
            // Guid.Empty asks the editor to start a new pack list; otherwise the existing pack
            // list head is opened.
            if (!Transfer.TransferPackListHeadId.HasValue)
            {
                Controller.Action("Shipping", "EditTransferPackList", new { id = Guid.Empty, transfer = Transfer, currentSession = CurrentSession }, sinks);
                return;
            }
            Controller.Action("Shipping", "EditTransferPackList", new { id = Transfer.TransferPackListHeadId, transfer = Transfer, currentSession = CurrentSession }, sinks);
        }

        private void EditPackListResults(object sender, ViewResultEventArgs args)
        {
            var model = args.ViewResult.Model as EditTransferPackListViewModel;
            if (model == null)
                return;

            // A cancelled editor leaves both Transfer and PackList as they were.
            if (model.IsCancel)
                return;

            // The editor's transfer instance replaces Transfer rather than being copied into it.
            Transfer = model.Transfer;
            // RefreshPacks completes later, so SummaryItems is notified now and again once pack
            // weights are applied.
            RefreshPacks(model);
            NotifyChanged("SummaryItems");
        }

        private void RefreshPacks(EditTransferPackListViewModel viewModel)
        {
            AsyncWorker.Execute(
                delegate
                {
                    // The pack list is reloaded by the id the editor reports, so a pack list
                    // created in the editor is picked up here.
                    var request = new GetTransferPackingListRequest { Id = viewModel.Id, SkipSessionValidation = true };
                    return GetTransferPackingList(request);
                },
                delegate(GetTransferPackingListResponse response)
                {
                    // On failure PackList keeps its previous value; the error shows in the status
                    // area unless the response suppresses it.
                    if (!response.Success)
                    {
                        if (!response.SuppressMessage)
                            StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Error, DispatcherPriority.ApplicationIdle);
                        return;
                    }

                    // The head is converted first; items are then mapped one by one, with PackInfo
                    // and PacksInInventory copied in separate steps, and added to the new
                    // PackList.
                    PackList = response.TransferPackList.ConvertToType<TransferPackListHeadWithSentHeadInformation, TransferPackListHeadDataModel>();
                    foreach (var pack in response.TransferPackList.Items)
                    {
                        var packData = new TransferPackListItemDataModel();
                        Mapper.Map(pack, packData);
                        Mapper.Map(pack.PackInfo, packData.PackInfo);
                        packData.PacksInInventory = pack.PacksInInventory.ConvertListType<PackListPackInformation, PackListPackModel>();
                        PackList.Items.Add(packData);
                    }

                    // Recomputes row and total weights from the reloaded pack list and links its
                    // Id to the transfer.
                    UpdatePackListItemsFromLoad();
                }
                );
        }

        private static GetTransferPackingListResponse GetTransferPackingList(GetTransferPackingListRequest request)
        {
            var helper = new ServiceHelper();
            // Every service wrapper in this class follows this pattern: a null or differently
            // typed result is replaced by PopulateNullResponse, so callers can test Success
            // without checking for null.
            var response = helper.Call<IBackOfficeService>(service => service.GetTransferPackingList(request)) as GetTransferPackingListResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetTransferPackingListResponse>();
            return response;
        }

        private void IsValid()
        {
            // A closed transfer with zero or negative net weight asks for confirmation first, e.g.
            // closing with net 0 prompts, while saving a pending transfer with net 0 goes straight
            // on.
            if (Transfer.NetWeight <= 0 && Transfer.TransferStatus == TransferSentStatus.Closed)
            {
                MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.GrossIsZeroPrompt)
                                      , Helper.GetTextOptionsText(TextBindingName.Prompt),
                                      MessageBoxButtons.YesNoCancel,
                                      MessageBoxImages.Question,
                                      r =>
                                      {
                                          // Only Yes continues; No and Cancel leave the transfer
                                          // unsaved, though the status set by the action stays in
                                          // memory.
                                          if (r.ModelMessageBox.Result == MessageBoxResults.Yes)
                                              UpdateTransfer(Transfer.SelectedFreightRate == null);
                                      }, 15);
                return;
            }

            // skipFreight is true when no freight rate is selected, so UpdateTransfer creates a
            // freight ticket only for a closed transfer that already has SelectedFreightRate.
            UpdateTransfer(Transfer.SelectedFreightRate == null);
        }
        private void Update()
        {
            // Every status action and EditPackList save through this single entry point.
            PreSave();
        }

        private void Refresh()
        {
            // Decides which cost column the view shows: factoring freight into cost shows the
            // freight-inclusive cost and hides the plain cost.
            if (Transfer.FactorFreightChargeInCost)
            {
                // The transfer's own factoring takes off the share an earlier refresh added.
                Transfer.UpdateFreightFactoredCost();
                CostVisibility = Visibility.Collapsed;
                FreightCostVisibility = Visibility.Visible;
                return;
            }

            FreightCostVisibility = Visibility.Collapsed;
            CostVisibility = Visibility.Visible;
        }

        private void PreSave()
        {
            // TransferHelper.PreSave can stop the save before validation; nothing further runs
            // when it returns false.
            if (!TransferHelper.PreSave(Transfer))
                return;

            IsValid();
        }

        #endregion

        /// <summary>
        /// Gets the inventory list.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns></returns>
        private static GetInventoryListResponse GetInventoryList(GetInventoryListRequest request)
        {
            var helper = new ServiceHelper();
            var response = helper.Call<IBackOfficeService>(service => service.GetInventoryList(request)) as GetInventoryListResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetInventoryListResponse>();
            return response;
        }

        private void LoadInventory()
        {
            // The collection is replaced before the request goes out, so it stays empty until the
            // response is processed.
            _inventoryList = new ObservableCollection<InventoryQuickListDataModel>();
            AsyncWorker.Execute(
                delegate
                {
                    // Only active inventory of the transfer's source yard is requested, so
                    // Transfer.YardId has to be set first.
                    var request = new GetInventoryListRequest { ActiveOnly = true, Yards = new List<Guid>() { Transfer.YardId } };
                    return GetInventoryList(request);
                },
                delegate(GetInventoryListResponse response)
                {
                    if (response.Success)
                    {
                        foreach (var invent in response.InventoryItems)
                        {
                            // Price and default unit both take DefaultUnitOfMeasure from the
                            // inventory record.
                            var item = new InventoryQuickListDataModel
                            {
                                Id = invent.Id,
                                InventoryName = invent.PrintDescription,
                                YardId = invent.YardId,
                                Code = invent.Code,
                                CumulativeLoose = invent.CumulativeLoose,
                                Price = invent.Price,
                                PriceUnitOfMeasure = invent.DefaultUnitOfMeasure,
                                DefaultUnitOfMeasure = invent.DefaultUnitOfMeasure,
                                AverageCost = invent.AverageCost,
                                TotalAvailable = invent.TotalAvailable,
                                TotalOnHand = invent.TotalOnHand,
                                TotalPacked = invent.TotalPacked,
                                PriceUomId = invent.PriceUomId,
                                TotalCost = invent.TotalCost
                            };
                            _inventoryList.Add(item);
                        }
                        return;
                    }
                    // A failed request leaves the list empty and shows the service's failure text.
                    MessageBoxHelper.ShowError(response.FailureInformation);
                }
            , this);
        }

        private static GetContractComboListsResponse GetContractComboLists(GetContractComboListsRequest request)
        {
            var helper = new ServiceHelper();
            var response = helper.Call<IBackOfficeService>(service => service.GetContractComboLists(request)) as GetContractComboListsResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetContractComboListsResponse>();
            return response;
        }

        private void LoadUnits(Guid? transferId = null)
        {
            AsyncWorker.Execute(
                delegate
                {
                    // Units are requested along with the bill-of-lading names, but only the names
                    // are read in this callback.
                    var request = new GetContractComboListsRequest { IncludeUnits = true, RequestList = new List<UserDefinedType> { UserDefinedType.BillOfLadingName } };
                    return GetContractComboLists(request);
                },
                delegate(GetContractComboListsResponse response)
                {
                    if (response.Success)
                    {
                        foreach (var udlv in response.BillOfLadingTypes)
                        {
                            // Names are appended without clearing, so each call adds the returned
                            // entries again.
                            BillOfLadingList.Add(new UserDefinedComboListViewModel() { Id = udlv.Id, CodeValue = udlv.CodeValue });
                        }

                        // When an id was passed the chain goes on to load the transfer, which
                        // guarantees BillOfLadingList is filled before LoadTransferImplementation
                        // looks up the selected entry.
                        if (transferId != null)
                        {
                            LoadTransfer(transferId.Value);
                            return;
                        }
                    }
                    else
                        MessageBoxHelper.ShowError(response.FailureInformation);
                }
            , this);
        }

        private static GetYardListResponse GetYardList(GetYardListRequest request)
        {
            var helper = new ServiceHelper();
            var response = helper.Call<IBackOfficeService>(service => service.GetYardList(request)) as GetYardListResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetYardListResponse>();
            return response;
        }

        public void LoadYardList(Guid id)
        {
            AsyncWorker.Execute(
                delegate
                {
                    // Only active yards are requested; disabled ones are filtered again in the
                    // callback.
                    var request = new GetYardListRequest { ActiveOnly = true };
                    return GetYardList(request);
                },
                delegate(GetYardListResponse response)
                {
                    if (response.Success)
                    {
                        // Disabled yards are dropped and duplicates by Id keep their first entry,
                        // e.g. yards A, A again and disabled B leave only one A in YardCollection.
                        response.Yards.Where(y => !y.IsDisabled).GroupBy(y => y.Id).Select(y => y.First()).ToList().ForEach(
                            yardinfo =>
                            {
                                var y = new YardListDataViewModel();
                                Mapper.Map(yardinfo, y);
                                YardCollection.Add(y);
                                // The yard matching the current yard options becomes the
                                // transfer's source yard; if none matches, Transfer.YardId stays
                                // as it was.
                                if (y.Id == YardOptions.YardId)
                                {
                                    Transfer.YardId = y.Id;
                                }
                            });

                        // An existing transfer continues to LoadUnits and then LoadTransfer, so
                        // yards and bill-of-lading names exist before the transfer is mapped.
                        if (id != Guid.Empty)
                        {
                            LoadUnits(id);
                            return;
                        }
                        // A new transfer opens in edit mode with pending-style editing and loads
                        // the inventory and unit lists used by packed transfers.
                        ItemsEditVisibility = Visibility.Visible;
                        EditHeld = true;
                        LoadListsForPackedTransfers();
                        return;
                    }
                    // A failed yard request stops the chain, so neither units nor the transfer are
                    // loaded.
                    MessageBoxHelper.ShowError(response.FailureInformation);
                }
            , this);
        }

        private void UpdatePackListItemsFromLoad()
        {
            foreach (var td in Transfer.Items)
            {
                // Row weights are zeroed so that they become pure sums of pack weights.
                td.GrossWeight = 0;
                td.NetWeight = 0;
                td.TareWeight = 0;
            }

            foreach (var packListItem in PackList.Items)
            {
                // A pack item is matched to a row by TransferSentItemId first and by InventoryId
                // as a fallback; pack items matching neither are skipped. Only rows matched
                // directly by id get their inventory edit control hidden.
                var transferItem = Transfer.Items.FirstOrDefault(itm => itm.Id == packListItem.TransferSentItemId);
                if (transferItem == null)
                {
                    var defaultTransferItem = Transfer.Items.FirstOrDefault(itm => itm.InventoryId == packListItem.InventoryId);
                    if (defaultTransferItem == null)
                        continue;
                    transferItem = defaultTransferItem;
                }
                else if (transferItem.EditInventoryVisibility == Visibility.Visible)
                    transferItem.EditInventoryVisibility = Visibility.Hidden;

                // Pack weights are added before conversion, e.g. packs of gross 1000 and 1200 with
                // tare 50 and 60 on one row give gross 2200 and tare 110.
                transferItem.GrossWeight = transferItem.GrossWeight + packListItem.PackInfo.GrossWeight;

                transferItem.TareWeight = transferItem.TareWeight + packListItem.PackInfo.TareWeight;

                transferItem.NetWeight = transferItem.NetWeight + packListItem.PackInfo.NetWeight;

                // Both the pack and the row go through a WeightConversionVisitor built from the
                // pack's unit and the transfer's unit.
                packListItem.PackInfo.Accept(new WeightConversionVisitor(packListItem.PackInfo.UnitOfMeasure, Transfer.UnitOfMeasure));
                transferItem.Accept(new WeightConversionVisitor(packListItem.PackInfo.UnitOfMeasure, Transfer.UnitOfMeasure));
            }

            // Header totals use the converted row values, and the net is gross minus tare, e.g.
            // 2200 and 110 give 2090, rather than a sum of row nets.
            Transfer.ItemGrossWeight = Transfer.Items.Sum(t => t.ConvertedGross);
            Transfer.ItemTareWeight = Transfer.Items.Sum(t => t.ConvertedTare);
            Transfer.ItemNetWeight = Transfer.ItemGrossWeight - Transfer.ItemTareWeight;
            // Links the pack list to the transfer so the next save and EditPackList use it;
            // PackList must not be null here.
            Transfer.TransferPackListHeadId = PackList.Id;
            NotifyChanged("SummaryItems");
        }

        private void CreateFreightTicket()
        {
            // A ticket is created only when the transfer has none; with AutoCreateFreight it goes
            // ahead directly, otherwise the user is asked first.
            if (!Transfer.TicketHeadId.HasValue && Transfer.AutoCreateFreight)
            {
                CreateFreightTicketImplementation();
                return;
            }
            if (!Transfer.TicketHeadId.HasValue && !Transfer.AutoCreateFreight)
            {
                MessageBoxHelper.Show(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ConfirmFreightTicket).Text,
                    TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.NoFreightTicket).Text,
                    MessageBoxButtons.YesNoCancel,
                    MessageBoxImages.Question,
                    x =>
                    {
                        // Only Yes creates the ticket; No and Cancel skip it and the save
                        // continues.
                        if (x.ModelMessageBox.Result == MessageBoxResults.Yes)
                        {
                            CreateFreightTicketImplementation();
                        }
                    }, 15);
            }
        }

        private void CreateFreightTicketImplementation()
        {
            // Without a carrier no rate can be chosen, so no ticket is created.
            if (!Transfer.CarrierId.HasValue)
                return;

            SelectFreightRate();
        }

        private static GetFreightRatesResponse GetFreightRates(GetFreightRatesRequest request)
        {
            var helper = new ServiceHelper();
            var response = helper.Call<IBackOfficeService>(service => service.GetFreightRates(request)) as GetFreightRatesResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetFreightRatesResponse>();
            return response;
        }

        /// <summary>
        /// Called synchronously on the caller's thread; an empty carrier id returns an empty list
        /// without a service call.
        /// </summary>
        private List<FreightRateInformation> LoadFreightRates(Guid carrierId, Guid commodityYardId, List<Guid> associatedYardIdList)
        {
            List<FreightRateInformation> rates = new List<FreightRateInformation>();
            if (carrierId == Guid.Empty)
            {
                return rates;
            }

            var request = new GetFreightRatesRequest { CarrierId = carrierId, BaseYardId = commodityYardId, YardIdList = associatedYardIdList };
            var response = GetFreightRates(request);
            if (response.Success)
            {
                rates = response.Rates;
            }
            else
            {
                // On failure the message goes to the status area and the empty list is returned,
                // which SelectFreightRate reports as no rates found.
                StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Error, DispatcherPriority.ApplicationIdle);
            }

            return rates;
        }

        private static GetCommodityResponse GetCommodity(GetCommodityRequest request)
        {
            var helper = new ServiceHelper();
            var response = helper.Call<IBackOfficeService>(service => service.GetCommodity(request)) as GetCommodityResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetCommodityResponse>();
            return response;
        }

        private CommodityInformation GetCommodity(Guid id)
        {
            var request = new GetCommodityRequest { Id = id, SkipSessionValidation = true };
            var response = GetCommodity(request);
            // Returns null when the commodity cannot be loaded, which then flows into the freight
            // ticket as a null commodity.
            return response.Success ? response.Commodity : null;
        }

        private CommodityListInformation GetFreightRateCommodity(FreightRateInformation freightRate)
        {
            var c = GetCommodity(freightRate.CommodityId);
            // Converts the full commodity record to the list form the freight ticket needs, or
            // returns null.
            return c != null ? c.ConvertToType<CommodityInformation, CommodityListInformation>() : null;
        }

        private void SelectFreightRate()
        {
            if (Transfer.SelectedFreightRate == null)
            {
                // Rates are searched for the carrier with the source yard as base and both source
                // and destination yards as associated yards.
                var rates = LoadFreightRates(Transfer.CarrierId ?? Guid.Empty, Transfer.YardId, new List<Guid> { Transfer.YardId, Transfer.ToYardId });
                // No rates shows an error; more than one opens the SelectRate view and continues
                // in GetFreightRateResults; exactly one is used directly.
                if (rates.Count == 0)
                {
                    MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.NoRatesFoundContactCarrier), string.Empty, MessageBoxButtons.OK, MessageBoxImages.Error);
                }
                else
                    if (rates.Count > 1)
                    {
                        var sinks1 = new ViewResultEventSinks();
                        sinks1.ViewClosed += GetFreightRateResults;
                        Controller.Action("Shipping", "SelectRate", new { rates }, sinks1);
                    }
                    else
                    {
                        var rate = rates.First();
                        var processRate = new FreightRateDataModel();
                        Mapper.Map(rate, processRate);
                        var commodity = GetFreightRateCommodity(rate);
                        FreightTicket(processRate, commodity);
                    }
            }
            else
            {
                // An already selected rate skips the lookup and is converted only to fetch its
                // commodity.
                var commodity = GetFreightRateCommodity(Transfer.SelectedFreightRate.ConvertToType<FreightRateDataModel, FreightRateInformation>());
                FreightTicket(Transfer.SelectedFreightRate, commodity);
            }
        }

        private void FreightTicket(FreightRateDataModel selectedFreightRate, CommodityListInformation commodity)
        {
            // Both a rate and a carrier are required; either one missing ends without a ticket.
            if (selectedFreightRate == null || !Transfer.CarrierId.HasValue)
                return;
            // Weights, freight charge, unit and order number are taken from the transfer header as
            // it is at this moment, before UpdateTransfer saves.
            var freightTicketData = new FreightTicketData
            {
                CarrierId = Transfer.CarrierId.Value,
                RelatedId = Transfer.Id,
                FreightRate = selectedFreightRate,
                FreightCharge = Transfer.FreightCharge,
                GrossWeight = Transfer.GrossWeight,
                TareWeight = Transfer.TareWeight,
                UnitOfMeasure = Transfer.UnitOfMeasure,
                PurchaseOrderNumber = Transfer.OrderNumber
            };
            // The created object is not kept by this class.
            new FreightTicketFromTransferTicket(freightTicketData, commodity);
        }

        private void GetFreightRateResults(object sender, ViewResultEventArgs args)
        {
            var viewModel = args.ViewResult.Model as SelectFreightRateViewModel;
            // Closing the rate picker without a selection creates no ticket.
            if (viewModel == null || viewModel.SelectedRate == null)
                return;

            var rate = viewModel.SelectedRate.ConvertToType<FreightRateDataModel, FreightRateInformation>();
            var commodity = GetFreightRateCommodity(rate);
            FreightTicket(viewModel.SelectedRate, commodity);
        }

        private static SaveTransferSentResponse SaveTransferSent(SaveTransferSentRequest request)
        {
            var helper = new ServiceHelper();
            var response = helper.Call<IBackOfficeService>(service => service.SaveTransferSent(request)) as SaveTransferSentResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<SaveTransferSentResponse>();
            return response;
        }

        private void UpdateTransfer(bool skipFreight = false)
        {
            // A closed packed transfer without a pack list stops the save with a notification; the
            // <br> tags in the text become line breaks.
            if (!EvaluatePackedItems())
            {
                Controller.Notification(Helper.GetTextOptionsText(TextBindingName.PackedTransferAllItemsMustBeAssociated).Replace("<br>", Environment.NewLine), string.Empty);
                return;
            }

            // Freight runs before the transfer is mapped for saving, so rows removed by
            // EvaluatePackedItems are already gone.
            if (Transfer.TransferStatus == TransferSentStatus.Closed && !skipFreight)
                CreateFreightTicket();

            var header = new TransferSentHeadInformation();
            Mapper.Map(Transfer, header);
            foreach (var trfItem in Transfer.Items)
            {
                var tItem = new TransferSentItemInformation();
                // A row's total cost is calculated before mapping only when it has an average cost
                // but no cost yet, e.g. average cost 2.5 with cost 0 is recalculated, while a row
                // with both at 0 is sent as 0.
                if (!trfItem.AverageCost.Equals(0))
                {
                    if (trfItem.Cost.Equals(0))
                    {
                        trfItem.CalculateTotalCost();
                    }
                }
                Mapper.Map(trfItem, tItem);
                header.Items.Add(tItem);
            }

            var pkList = new TransferPackListHeadInformation();
            Mapper.Map(PackList, pkList);
            // Pack items and their PackInfo are mapped separately and only when a pack list
            // exists.
            if (PackList != null)
            {
                foreach (var pItem in PackList.Items)
                {
                    var tpk = new TransferPackListItemInformation();
                    Mapper.Map(pItem, tpk);
                    Mapper.Map(pItem.PackInfo, tpk.PackInfo);
                    pkList.Items.Add(tpk);
                }
            }
            // The internal number is the trimmed yard prefix followed by the transfer number, e.g.
            // prefix " AB " and number 15 give "AB15"; the response's numbers replace both values
            // after saving.
            header.InternalTransferNumber = YardOptions.CustomerNumberPrefix.Trim() + header.TransferNumber;
            var request = new SaveTransferSentRequest { Transfer = header, TransferPackList = pkList };
            // The session is processed for this transfer's id before the synchronous save call.
            request.CurrentSession = SessionHelper.ProcessSession(CurrentSession, header.Id, this);
            var response = SaveTransferSent(request);

            if (response.Success)
            {
                Transfer.TransferNumber = response.TransferNumber;
                Transfer.InternalTransferNumber = response.InternalTransferNumber;
                // Inventory is adjusted only after a successful save; UpdateInventory itself skips
                // pending transfers.
                UpdateInventory();

                // A closed transfer prints right after saving; PrintDocuments also closes this
                // view when the print view closes.
                if (Transfer.TransferStatus == TransferSentStatus.Closed)
                    PrintDocuments();

                // The view stays open only when EditPackList asked for it; the flag is consumed
                // here.
                if (!_noClose)
                {
                    Controller.CloseViewForModel(this);
                }
                else
                {
                    _noClose = false;
                }
            }
            else
            {
                // A suppressed failure keeps the view open and leaves _noClose as it was.
                if (!response.SuppressMessage)
                {
                    MessageBoxHelper.ShowError(response.FailureInformation);
                    _noClose = false;
                }
            }
        }

        private bool EvaluatePackedItems()
        {
            // A closed packed transfer needs a pack list; this is the only case that returns
            // false.
            if (Transfer.ShipmentType == ContractShipmentType.Packed)
                if (PackList == null && Transfer.TransferStatus == TransferSentStatus.Closed)
                    return false;

            if (Transfer.ShipmentType == ContractShipmentType.Packed && (Transfer.TransferStatus == TransferSentStatus.Closed))
            {
                // Rows no pack item points to are dropped before saving, e.g. rows A, B and C with
                // pack items referring to A and C lose B; ToList takes a copy so removing does not
                // change the collection being enumerated.
                var itemsToRemove = Transfer.Items.Where(itm => PackList.Items.FirstOrDefault(item => item.TransferSentItemId == itm.Id) == null).ToList();
                if (itemsToRemove.Any())
                {
                    itemsToRemove.ForEach(itm => Transfer.Items.Remove(itm));
                }
            }
            return true;
        }

        private void PrintDocuments()
        {
            var model = new TransferSentHeadPrintDataModel();
            Mapper.Map(Transfer, model);

            // A null result from the controller means no print view opened, and this view stays
            // open.
            var request = Controller.Action("Shipping", "TransferPrintDocument", new { model }, null);
            if (request == null) return;
            var result = request.Result as ViewResult;
            if (result != null)
                result.ViewClosed += (s, e) =>
                {
                    // Closing the print view also closes this view.
                    Controller.CloseViewForModel(this);
                };
        }

        private static GetTransferSentResponse GetTransferSent(GetTransferSentRequest request)
        {
            var helper = new ServiceHelper();
            var response = helper.Call<IBackOfficeService>(service => service.GetTransferSent(request)) as GetTransferSentResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetTransferSentResponse>();
            return response;
        }

        private void LoadTransfer(Guid id)
        {
            AsyncWorker.Execute(
                delegate
                {
                    // The pack list is requested with the transfer so LoadTransferImplementation
                    // can rebuild weights in one pass.
                    var request = new GetTransferSentRequest { TransferId = id, IncludePackList = true };
                    request.CurrentSession = SessionHelper.ProcessSession(CurrentSession, id, this);
                    return GetTransferSent(request);
                },
                delegate(GetTransferSentResponse response)
                {
                    if (response.Success)
                    {
                        LoadTransferImplementation(response);
                        return;
                    }

                    // A failed load leaves Transfer as the empty model made in the constructor.
                    if (!response.SuppressMessage)
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                }
            , this);
        }

        private void LoadTransferImplementation(GetTransferSentResponse response)
        {
            // The id-based constructor has already created Transfer, so the response is mapped
            // into that object and its handler stays attached.
            if (Transfer == null)
                Transfer = new TransferSentHeadDataModel(false);

            Mapper.Map(response.Transfer, Transfer);
            // Only pending transfers can be edited.
            EditHeld = Transfer.TransferStatus == TransferSentStatus.Pending;
            // Packed transfers start the inventory and unit loads, which appends the
            // bill-of-lading names to BillOfLadingList again.
            if (Transfer.ShipmentType == ContractShipmentType.Packed)
                LoadListsForPackedTransfers();
            Transfer.IsSaved = true;
            Transfer.CarrierCompany = response.Transfer.CarrierName;
            // Unit, bill of lading and destination yard are chosen from lists loaded earlier in
            // the chain; a missing match leaves the selection null.
            Transfer.SelectedUnit = Transfer.CommodityUnitList.FirstOrDefault(unit => unit.Id == response.Transfer.UnitOfMeasureId);
            Transfer.SelectedBillOfLading = BillOfLadingList.FirstOrDefault(itm => itm.Id == response.Transfer.BillOfLadingNameUdlvId);
            Transfer.SelectedToYard = YardCollection.FirstOrDefault(itm => itm.Id == response.Transfer.ToYardId);
            // This yard lookup runs synchronously, and a failed request leaves DestinationYardName
            // unchanged.
            var yardResponse = GetYardInformation(response.Transfer.ToYardId);
            if (yardResponse != null && yardResponse.Success)
            {
                Transfer.DestinationYardName = yardResponse.Yard.Name;
            }
            foreach (var d in response.Transfer.Items)
            {
                // Each row is linked to the header's yard, items and inventory list and shares the
                // header's unit list; Cost is copied after mapping.
                var item = new TransferSentItemDataModel(new TransferSentHeadDataModel.TransferHeadToItemDataModel(Transfer.YardId, Transfer.Items, Transfer.InventoryList)) { CommodityUnitList = Transfer.CommodityUnitList };
                Mapper.Map(d, item);
                item.Cost = d.Cost;
                Transfer.Items.Add(item);
            }

            // Without a pack list the row weights stay as loaded, and no head id is linked.
            if (response.PackList != null)
            {
                PackList = new TransferPackListHeadDataModel();
                Mapper.Map(response.PackList, PackList);

                foreach (var pack in response.PackList.Items)
                {
                    var packData = new TransferPackListItemDataModel();
                    Mapper.Map(pack, packData);
                    Mapper.Map(pack.PackInfo, packData.PackInfo);
                    packData.PacksInInventory = pack.PacksInInventory.ConvertListType<PackListPackInformation, PackListPackModel>();
                    PackList.Items.Add(packData);
                }

                UpdatePackListItemsFromLoad();
            }
            // The header goes through a WeightConversionVisitor with the yard's default scale
            // weight as both source and target.
            Transfer.Accept(new WeightConversionVisitor(YardOptions.DefaultScaleWeight.ToString(), YardOptions.DefaultScaleWeight.ToString()));
            // The item edit area shows only for pending transfers; the summary shows otherwise.
            ItemsEditVisibility = Transfer.TransferStatus == TransferSentStatus.Pending ? Visibility.Visible : Visibility.Collapsed;
            InvalidateAllActions();
            // Refreshes every binding once the whole transfer is mapped, before Refresh sets the
            // cost visibility.
            NotifyChanged("");
            Refresh();
        }

        /// <summary>
        /// Gets the yard.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns></returns>
        private static GetYardResponse GetYard(GetYardRequest request)
        {
            var helper = new ServiceHelper();
            var response = helper.Call<IBackOfficeService>(service => service.GetYard(request)) as GetYardResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetYardResponse>();
            return response;
        }

        private GetYardResponse GetYardInformation(Guid yardId)
        {
            // The yard is read without session validation.
            var request = new GetYardRequest { Id = yardId, SkipSessionValidation = true };
            var response = GetYard(request);
            return response;
        }

        private void LoadListsForPackedTransfers()
        {
            // Both loads run asynchronously and independently; neither waits for the other.
            LoadInventory();
            LoadUnits();
        }

        private static SaveInventoryAdjustmentFromTransferItemResponse SaveInventoryAdjustmentFromTransferItem(SaveInventoryAdjustmentFromTransferItemRequest request)
        {
            var helper = new ServiceHelper();
            var response = helper.Call<IBackOfficeService>(service => service.SaveInventoryAdjustmentFromTransferItem(request)) as SaveInventoryAdjustmentFromTransferItemResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<SaveInventoryAdjustmentFromTransferItemResponse>();
            return response;
        }

        private void UpdateInventory()
        {
            // Pending transfers and yards without inventory updating never adjust inventory.
            if (Transfer.TransferStatus == TransferSentStatus.Pending || !YardOptions.InventoryUpdate)
                return;
            AsyncWorker.Execute(
                delegate
                {
                    // Every row id is sent; for a voided transfer VoidExisting asks the service to
                    // reverse existing adjustments.
                    var request = new SaveInventoryAdjustmentFromTransferItemRequest { TransferItemIds = Transfer.Items.Select(item => item.Id).ToList(), VoidExisting = Transfer.TransferStatus == TransferSentStatus.Void };
                    return SaveInventoryAdjustmentFromTransferItem(request);
                },
                delegate(SaveInventoryAdjustmentFromTransferItemResponse response)
                {
                    // A success that still carries failure text is shown too; each "#" in that
                    // text becomes a line break.
                    if (!response.Success || !string.IsNullOrEmpty(response.FailureInformation))
                    {
                        MessageBoxHelper.Show(response.FailureInformation.Replace("#", "\r\n"), string.Empty, MessageBoxButtons.OK, MessageBoxImages.Error);
                    }
                }
            );
        }

        private void UnlockTransfer()
        {
            // An unsaved transfer with an empty Id has no lock to release.
            if (Transfer == null || Transfer.Id == Guid.Empty)
                return;
            LockServices.UnlockTransferSent(Transfer.Id, true);
        }

        private void OnClose()
        {
            // The lock is released before the session is cleared, using the request only to carry
            // the processed session.
            UnlockTransfer();
            var request = new SaveYardWithOptionsRequest();
            request.CurrentSession = SessionHelper.ProcessSession(CurrentSession, CurrentSession.ItemIds, this);
            SessionHelper.PostServiceClearSession(request, CurrentSession.ModelId, CurrentSession.SessionId);
        }
    }
}
