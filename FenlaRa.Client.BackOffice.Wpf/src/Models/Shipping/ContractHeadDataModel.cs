namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping {
    using System; 
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Threading;
    using CODE.Framework.Core.Utilities;
    using CODE.Framework.Wpf.Mvvm;
    using Classes;
    using Shared;
    using Service.Contracts.BackOffice;


    /// <summary>
    /// Contract header data model
    /// </summary>
    public class ContractHeadDataModel : ViewModel {
        /// <summary>
        /// Raised when a material row has been added.
        /// </summary>
        public EventHandler MaterialAddedHandler;

        /// <summary>
        /// All invoices attached to the contract, before filtering.
        /// </summary>
        public List<InvoiceDataModel> FullInvoiceList = new List<InvoiceDataModel>();

        /// <summary>
        /// All shipments attached to the contract, before filtering.
        /// </summary>
        public List<ShipmentHeadDataModel> FullShipmentList = new List<ShipmentHeadDataModel>();

        /// <summary>
        /// Initializes a new instance of the <see cref="ContractHeadDataModel" /> class.
        /// </summary>
        public ContractHeadDataModel() {
            Id = Guid.NewGuid();
            BillToId = Guid.Empty;
            ShipToId = Guid.Empty;
            BillToAddressId = null;
            ShipToAddressId = null;
            PaymentTermsId = Guid.Empty;
            // The yard and currency come from the current yard options, and the creator from the
            // signed-in principal. These are read once, when the model is built.
            YardId = YardOptions.YardId;
            CreatedByUserId = User.FenlaRaPrincipal.CurrentUserId;
            UnitOfMeasureId = Guid.Empty;
            CarrierId = null;
            TraderUdlvId = null;
            FreightOnBoardUdlvId = null;
            BillOfLadingNameUdlvId = null;
            FreightTermsUdlvId = null;
            ShipViaUdlvId = null;
            ContractTypeBasedOnCommodityUdlvId = null;
            // Local time is used, not UTC.
            DateCreated = DateTime.Now;
            BeginDate = null;
            EndDate = null;
            ContractStatus = ContractStatus.Active;
            IsFinished = false;
            ContractNumber = 0;
            BookingNumber = string.Empty;
            ShipToOrderNumber = string.Empty;
            ShipToContact = string.Empty;
            ShipToCarrier = string.Empty;
            ShipToCompany = string.Empty;
            ShipToAddress1 = string.Empty;
            ShipToAddress2 = string.Empty;
            ShipToCity = string.Empty;
            ShipToState = string.Empty;
            ShipToZip = string.Empty;
            ShipToCountry = string.Empty;
            ShipToCustomerNumber = string.Empty;
            BillToCompany = string.Empty;
            BillToAddress1 = string.Empty;
            BillToAddress2 = string.Empty;
            BillToCity = string.Empty;
            BillToState = string.Empty;
            BillToZip = string.Empty;
            BillToCountry = string.Empty;
            BillToCustomerNumber = string.Empty;
            BillToContact = string.Empty;
            BillToOrderNumber = string.Empty;
            InvoiceOnMillOn = false;
            BillToIsRelatedCompany = false;
            BillToExportShipmentsOn = false;
            IsBillable = true;
            TotalOrderWeight = 0;
            TotalShipWeight = 0;
            TotalMillWeight = 0;
            UnitOfMeasure = string.Empty;
            ContractDescription = string.Empty;
            InvoicePrinted = false;
            BillOfLadingName = string.Empty;
            VoidDate = null;
            VoidedByUserId = null;
            AllowAddMaterials = false;
            InventoryTagPrintOption = InventoryTagPrintOptionType.ResetOnEachShipment;

            // Initialize observable lists
            ContractNotes = new ObservableCollection<ContractNotesDataModel>();
            ContractItems = new ObservableCollection<ContractItemDataModel>();
            // Setting the filter here runs FilterShipments against the empty FullShipmentList
            // before the collections below are replaced.
            ShipmentFilter = ShipmentFilters.All;
            ShipmentsDataList = new ObservableCollection<ShipmentHeadDataModel>();
            PackListDataList = new ObservableCollection<PackListHeadDataModel>();
            Invoices = new ObservableCollection<InvoiceDataModel>();
            FreightRateList = new ObservableCollection<FreightRateDataModel>();

            // Set the email at close flag to false;
            EmailAtClose = false;

            // Default to 0 for MAX and MIN shipment weight
            MaxShipmentWeight = 0;
            MinShipmentWeight = 0;
            // default to false for creating freight rates
            AutoCreateFreight = false;

            // Retrieve currency id From Yard setting
            CurrencyId = YardOptions.CurrencyId;

            // Default to false for international export
            InternationalExport = false; 

            // The button text is taken from TextOptions at construction. If no entry has the
            // AddColumnButton binding, First throws and the model cannot be created.
            AddMaterialRowCommand = new ViewAction(Text: TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.AddColumnButton).Text, Command: (a, o) => AddMaterial(), ImageID: "CODE.Framework-Icon-Add");
            AddNoteRowCommand = new ViewAction(Text: TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.AddColumnButton).Text, Command: (a, o) => AddNote(), ImageID: "CODE.Framework-Icon-Add");
            AddRateRowCommand = new ViewAction(Text: TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.AddColumnButton).Text, Command: (a, o) => AddRate(), ImageID: "CODE.Framework-Icon-Add");

            FilterShipmentsCommand = new ViewAction(Text: "", Command: (a, o) => FilterShipments());

        }

        #region Properties

        #region IncludeInactiveInventory
        /// <summary>
        ///  Includes inactive invetory in the list? 
        /// </summary>
        /// <value>
        ///   <c>true</c> if [include inactive inventory]; otherwise, <c>false</c>.
        /// </value>
        public bool IncludeInactiveInventory { get; set; }
        #endregion IncludeInactiveInventory

		#region AddMaterialRowCommand
		/// <summary>
		/// Add a row to the material list
		/// </summary>
		/// <value>The add material row command.</value>
		public ViewAction AddMaterialRowCommand { get; set; }
		#endregion AddMaterialRowCommand

		#region AddNoteRowCommand
		/// <summary>
		/// Add a row to note list
		/// </summary>
		/// <value>The add note row command.</value>
		public ViewAction AddNoteRowCommand { get; set; }
		#endregion AddNoteRowCommand

		#region AddRateRowCommand
		/// <summary>
		/// Add a row to rate
		/// </summary>
		/// <value>The add rate row command.</value>
		public ViewAction AddRateRowCommand { get; set; }
		#endregion AddRateRowCommand

		#region AllowAddMaterials
		/// <summary>
		/// Allow the materials to be added? 
		/// </summary>
		/// <value><c>true</c> if [allow add materials]; otherwise, <c>false</c>.</value>
		public bool AllowAddMaterials { get; set; }
		#endregion AllowAddMaterials

		#region AutoCreateFreight
		/// <summary>
		/// Auto create frieght from the contract
		/// </summary>
		/// <value><c>true</c> if [automatic create freight]; otherwise, <c>false</c>.</value>
		public bool AutoCreateFreight { get; set; }
		#endregion AutoCreateFreight

		#region BeginDate
		private DateTime? _beginDate;
		/// <summary>
		/// Date the contract is active
		/// </summary>
		/// <value>The begin date.</value>
		public DateTime? BeginDate {
			get { return _beginDate; }
			set {
				_beginDate = value;
				NotifyChanged("BeginDate");
			}
		}
		#endregion BeginDate

		#region BillAll
		private bool _billAll;
		/// <summary>
		/// Bill all shipments attached to the contract
		/// </summary>
		/// <value><c>true</c> if [bill all]; otherwise, <c>false</c>.</value>
		public bool BillAll {
			get { return _billAll; }
			set {
				_billAll = value;
				// Changing BillAll sets BillNow on every bill-enabled shipment in the filtered
				// list. Shipments that are filtered out, or not bill-enabled, are left as they
				// are.
				SetAllShipmentBilling(_billAll);
				NotifyChanged("BillAll");
			}
		}
		#endregion BillAll

		#region BillCityStateZipDisplay
		private string _billcityStateZipDisplay;
		/// <summary>
		/// Gets the bill city state zip display.
		/// </summary>
		public string BillCityStateZipDisplay
		{
			// Parts are joined with single spaces even when they are empty. All-empty parts give "
			// " (two spaces).
			get { return BillToCity + " " + BillToState + " " + BillToZip; }
			set { _billcityStateZipDisplay = value; }
		}
		#endregion BillCityStateZipDisplay

		#region BillOfLadingName
		/// <summary>
		/// Gets or sets the bill of lading name.
		/// </summary>
		public string BillOfLadingName { get; set; }
		#endregion BillOfLadingName

		#region BillOfLadingNameUdlvId
		/// <summary>
		/// Gets or sets the bill of lading name UDLV.
		/// </summary>
		public Guid? BillOfLadingNameUdlvId { get; set; }
		#endregion BillOfLadingNameUdlvId

		#region BillToAddress1
		/// <summary>
		/// Gets or sets the bill to address1.
		/// </summary>
		public string BillToAddress1 { get; set; }
		#endregion BillToAddress1

		#region BillToAddress2
		/// <summary>
		/// Gets or sets the bill to address2.
		/// </summary>
		public string BillToAddress2 { get; set; }
		#endregion BillToAddress2

		#region BillToAddressId
		/// <summary>
		/// Gets or sets the bill to address id.
		/// </summary>
		public Guid? BillToAddressId { get; set; }
		#endregion BillToAddressId

		#region BillToCity
		/// <summary>
		/// Gets or sets the bill to city.
		/// </summary>
		public string BillToCity { get; set; }
		#endregion BillToCity

		#region BillToCompany
		/// <summary>
		/// Gets or sets the bill to company.
		/// </summary>
		public string BillToCompany { get; set; }
		#endregion BillToCompany

		#region BillToContact
		/// <summary>
		/// Gets or sets the bill to contact.
		/// </summary>
		public string BillToContact { get; set; }
		#endregion BillToContact

		#region BillToCountry
		/// <summary>
		/// Gets or sets the bill to country.
		/// </summary>
		public string BillToCountry { get; set; }
		#endregion BillToCountry

		#region BillToCustomerNumber
		private string _billToCustomerNumber;
		/// <summary>
		/// Gets or sets the bill to customer number.
		/// </summary>
		public string BillToCustomerNumber {
			get { return _billToCustomerNumber; }
			set {
				_billToCustomerNumber = value;
				NotifyChanged("BillToCustomerNumber");
			}
		}
		#endregion BillToCustomerNumber

		#region BillToExportShipmentsOn
		/// <summary>
		/// Gets or sets a value indicating whether [bill to export shipments on].
		/// </summary>
		public bool BillToExportShipmentsOn { get; set; }
		#endregion BillToExportShipmentsOn

		#region BillToId
		/// <summary>
		/// Gets or sets the bill to id.
		/// </summary>
		public Guid BillToId { get; set; }
		#endregion BillToId

		#region BillToIsRelatedCompany
		/// <summary>
		/// Gets or sets a value indicating whether [bill to is related company].
		/// </summary>
		public bool BillToIsRelatedCompany { get; set; }
		#endregion BillToIsRelatedCompany

		#region BillToOrderNumber
		/// <summary>
		/// Gets or sets the bill to order number.
		/// </summary>
		public string BillToOrderNumber { get; set; }
		#endregion BillToOrderNumber

		#region BillToState
		/// <summary>
		/// Gets or sets the bill to state.
		/// </summary>
		public string BillToState { get; set; }
		#endregion BillToState

		#region BillToZip
		/// <summary>
		/// Gets or sets the bill to zip.
		/// </summary>
		public string BillToZip { get; set; }
		#endregion BillToZip

		#region BookingNumber
		/// <summary>
		/// Gets or sets the booking number.
		/// </summary>
		public string BookingNumber { get; set; }
		#endregion BookingNumber

		#region CarrierId
		/// <summary>
		/// Gets or sets the carrier id.
		/// </summary>
		public Guid? CarrierId { get; set; }
		#endregion CarrierId

		#region CommodityUnitList
		private ObservableCollection<UserDefinedComboListViewModel> _commodityUnitList = new ObservableCollection<UserDefinedComboListViewModel>();
		/// <summary>
		/// Gets or sets the commodity unit list.
		/// </summary>
		public ObservableCollection<UserDefinedComboListViewModel> CommodityUnitList {
			get { return _commodityUnitList; }
			set { _commodityUnitList = value; }
		}
		#endregion CommodityUnitList

		#region ContractCost
		/// <summary>
		/// Gets the contract cost.
		/// </summary>
		public decimal ContractCost { get { return ContractItems.Sum(item => item.ExtendedAmount); } }
		#endregion ContractCost

		#region ContractCostDisplay
		private string _contractCostDisplay;
		/// <summary>
		/// Gets the contract cost display.
		/// </summary>
		public string ContractCostDisplay {
			// The value is rounded to cents with the default banker's rounding, then formatted
			// with two decimals. The setter only stores a field that the getter never reads.
			get { return String.Format("{0:0.00}", Math.Round(ContractCost, 2)); }
			set { _contractCostDisplay = value; }
		}
		#endregion ContractCostDisplay

		#region ContractDescription
		private string _contractDescription;
		/// <summary>
		/// Gets or sets the contract description.
		/// </summary>
		public string ContractDescription {
			get { return _contractDescription; }
			set {
				_contractDescription = value;
				NotifyChanged("ContractDescription");
			}
		}
		#endregion ContractDescription

		#region ContractItems
		private ObservableCollection<ContractItemDataModel> _contractItems;
		/// <summary>
		/// Gets or sets the contract items.
		/// </summary>
		public ObservableCollection<ContractItemDataModel> ContractItems {
			get { return _contractItems; }
			set {
				_contractItems = value;
				NotifyChanged("ContractItems");
			}
		}
		#endregion ContractItems

		#region ContractNotes
		private ObservableCollection<ContractNotesDataModel> _contractNotes;
		/// <summary>
		/// Gets or sets the contract notes.
		/// </summary>
		public ObservableCollection<ContractNotesDataModel> ContractNotes {
			get { return _contractNotes; }
			set {
				_contractNotes = value;
				NotifyChanged("ContractNotes");
			}
		}
		#endregion ContractNotes

		#region ContractNumber
		private Int64 _contractNumber;
		/// <summary>
		/// Gets or sets the contract number.
		/// </summary>
		public Int64 ContractNumber {
			get { return _contractNumber; }
			set {
				_contractNumber = value;
				NotifyChanged("ContractNumber");
			}
		}
		#endregion ContractNumber

		#region ContractStatus
		private ContractStatus _contractStatus;
		/// <summary>
		/// Gets or sets the contract status.
		/// </summary>
		public ContractStatus ContractStatus {
			get { return _contractStatus; }
			set {
				// Voiding is refused while the contract has shipments, invoices or pack lists. In
				// that case the field keeps its old value and nothing is stored.
				if (value == Service.Contracts.BackOffice.ContractStatus.Void && !CanVoid()) {
					Controller.Notification(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ContractCouldNotBeVoided).Text.Replace("<br>", Environment.NewLine));
					// The change notice is raised later through the dispatcher, after the binding
					// that set Void has finished. The control then reads the old status back and
					// stops showing the rejected value.
					Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() => {
						NotifyChanged("ContractStatus");
					}));
					return;
				}
				_contractStatus = value;
				NotifyChanged("ContractStatus");
			}
		}
		#endregion ContractStatus

		#region ContractTypeBasedOnCommodityUdlvId
		/// <summary>
		/// Gets or sets the contract type based on commodity UDLV id.
		/// </summary>
		public Guid? ContractTypeBasedOnCommodityUdlvId { get; set; }
		#endregion ContractTypeBasedOnCommodityUdlvId

		#region CreatedByUserId
		/// <summary>
		/// Gets or sets the created by user id.
		/// </summary>
		public Guid CreatedByUserId { get; set; }
		#endregion CreatedByUserId

		#region CurrencyId
		/// <summary>
		/// Gets or sets the currency id.
		/// </summary>
		public Guid CurrencyId { get; set; }
		#endregion CurrencyId

		#region DateCreated
		/// <summary>
		/// Gets or sets the date created.
		/// </summary>
		public DateTime DateCreated { get; set; }
		#endregion DateCreated

		#region DateDisplay
		/// <summary>
		/// Gets the date display.
		/// </summary>
		public string DateDisplay {
			// DateCreated is formatted with the current culture's default DateTime format, and
			// includes the time.
			get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.DateAssigned).Text + ": " + DateCreated; }
		}
		#endregion DateDisplay

		#region EmailAtClose
		private bool _emailAtClose;
		/// <summary>
		/// Gets or sets a value indicating whether [email at close].
		/// </summary>
		public bool EmailAtClose {
			get { return _emailAtClose; }
			set {
				_emailAtClose = value;
				NotifyChanged("EmailAtClose");
			}
		}
		#endregion EmailAtClose

		#region EndDate

		private DateTime? _endDate;
		/// <summary>
		/// Gets or sets the end date.
		/// </summary>
		public DateTime? EndDate {
			get { return _endDate; }
			set {
				_endDate = value;
				NotifyChanged("EndDate");
			}
		}
		#endregion EndDate

		#region FilterShipmentsCommand
		/// <summary>
		/// Gets or sets the filter shipments command.
		/// </summary>
		public ViewAction FilterShipmentsCommand { get; set; }
		#endregion FilterShipmentsCommand

		#region FilterShipmentsLabel
		/// <summary>
		/// Gets the filter shipments label.
		/// </summary>
		public string FilterShipmentsLabel {
			get { return Classes.Helper.GetTextOptionsText(TextBindingName.FilterShipments); }
		}
		#endregion FilterShipmentsLabel

		#region FilterString
		private string _shipmentFilterString;
		/// <summary>
		/// Gets or sets the shipment filter string.
		/// </summary>
		public string ShipmentFilterString {
			get { return _shipmentFilterString; }
			set {
				_shipmentFilterString = value;
				NotifyChanged("ShipmentFilterString");
			}
		}
		#endregion FilterString

		#region FreightOnBoardUdlvId
		/// <summary>
		/// Gets or sets the freight on board UDLV id.
		/// </summary>
		public Guid? FreightOnBoardUdlvId { get; set; }
		#endregion FreightOnBoardUdlvId

		#region FreightRateList
		private ObservableCollection<FreightRateDataModel> _freightRateList = new ObservableCollection<FreightRateDataModel>();
		/// <summary>
		/// Gets or sets the freight rate list.
		/// </summary>
		public ObservableCollection<FreightRateDataModel> FreightRateList {
			get { return _freightRateList; }
			set {
				_freightRateList = value;
				NotifyChanged("FreightList");
			}
		}
		#endregion FreightRateList

		#region FreightTermsUdlvId
		/// <summary>
		/// Gets or sets the freight terms UDLV id.
		/// </summary>
		public Guid? FreightTermsUdlvId { get; set; }
		#endregion FreightTermsUdlvId

		#region Id
		/// <summary>
		/// Gets or sets the id.
		/// </summary>
		public Guid Id { get; set; }
		#endregion Id

		#region InventoryList
		private ObservableCollection<InventoryQuickListDataModel> _inventoryList = new ObservableCollection<InventoryQuickListDataModel>();
		/// <summary>
		/// Gets or sets the inventory list.
		/// </summary>
		public ObservableCollection<InventoryQuickListDataModel> InventoryList {
			get { return _inventoryList; }
			set {
				_inventoryList = value;
				NotifyChanged("InventoryList");
			}
		}
		#endregion InventoryList

		#region InventoryTagPrintOption
		private InventoryTagPrintOptionType _inventoryTagPrintOption;
		/// <summary>
		/// Gets or sets the inventory tag print option.
		/// </summary>
		public InventoryTagPrintOptionType InventoryTagPrintOption {
			get { return _inventoryTagPrintOption; }
			set {
				_inventoryTagPrintOption = value;
				NotifyChanged("InventoryTagPrintOption");
			}
		}
		#endregion InventoryTagPrintOption

		#region InvoiceCostDisplay
		private string _invoiceCostDisplay;
		/// <summary>
		/// Gets the invoice cost display.
		/// </summary>
		public string InvoiceCostDisplay {
			get { return String.Format("{0:0.00}", Math.Round(InvoiceTotal, 2)); }
			set { _invoiceCostDisplay = value; }
		}
		#endregion InvoiceCostDisplay

		#region InvoiceFilter
		private InvoiceFilters _invoiceFilter;
		/// <summary>
		/// Gets or sets the invoice filter.
		/// </summary>
		public InvoiceFilters InvoiceFilter {
			get { return _invoiceFilter; }
			set {
				_invoiceFilter = value;
				NotifyChanged("InvoiceFilter");
				// The filter is applied right after the notice, so setting the property always
				// rebuilds Invoices.
				FilterInvoices();
			}
		}
		#endregion InvoiceFilter

		#region InvoiceFilterList
		/// <summary>
		/// Gets the invoice filter list.
		/// </summary>
		public List<EnumsForBinding<InvoiceFilters>> InvoiceFilterList { get { return EnumSupport.GetEnumForBinding<InvoiceFilters>(); } }
		#endregion InvoiceFilterList

		#region InvoiceOnMillOff
		private bool _invoiceOnMillOff;
		/// <summary>
		/// Gets or sets a value indicating whether [invoice on mill off].
		/// </summary>
		public bool InvoiceOnMillOff {
			get { return _invoiceOnMillOff; }
			set {
				_invoiceOnMillOff = value;
				// The On and Off flags are kept as exact opposites. Each setter writes the other's
				// field directly and raises only the other property's notice, so the two setters
				// never call each other.
				_invoiceOnMillOn = !value;
				NotifyChanged("InvoiceOnMillOn");
			}
		}
		#endregion InvoiceOnMillOff

		#region InvoiceOnMillOn
		private bool _invoiceOnMillOn;
		/// <summary>
		/// Gets or sets a value indicating whether [invoice on mill on].
		/// </summary>
		public bool InvoiceOnMillOn {
			get { return _invoiceOnMillOn; }
			set {
				_invoiceOnMillOn = value;
				_invoiceOnMillOff = !value;
				NotifyChanged("InvoiceOnMillOff");
			}
		}
		#endregion InvoiceOnMillOn

		#region InvoicePrinted
		/// <summary>
		/// Gets or sets a value indicating whether [invoice printed].
		/// </summary>
		public bool InvoicePrinted { get; set; }
		#endregion InvoicePrinted

		#region Invoices
		private ObservableCollection<InvoiceDataModel> _invoices = new ObservableCollection<InvoiceDataModel>();
		/// <summary>
		/// Gets or sets the invoices.
		/// </summary>
		public ObservableCollection<InvoiceDataModel> Invoices {
			get { return _invoices; }
			set {
				_invoices = value;
				NotifyChanged("Invoices");
			}
		}
		#endregion Invoices

		#region InvoiceTotal
		private decimal _invoiceTotal;
		/// <summary>
		/// Gets the invoice total.
		/// </summary>
		public decimal InvoiceTotal { get { return Invoices.Sum(item => item.AmountDue); } }
		#endregion InvoiceTotal

		#region IsBillable
		/// <summary>
		/// Gets or sets a value indicating whether value is bill able.
		/// </summary>
		public bool IsBillable { get; set; }
		#endregion IsBillable

		#region IsFinished
		/// <summary>
		/// Gets or sets a value indicating whether this instance is finished.
		/// </summary>
		public bool IsFinished { get; set; }
		#endregion IsFinished

		#region IsSaved
		/// <summary>
		/// Gets or sets a value indicating whether this instance is saved.
		/// </summary>
		public bool IsSaved { get; set; }
		#endregion IsSaved

		#region MaxShipmentWeight
		/// <summary>
		/// Gets or sets the max shipment weight.
		/// </summary>
		public decimal MaxShipmentWeight { get; set; }
		#endregion MaxShipmentWeight

		#region MinShipmentWeight
		/// <summary>
		/// Gets or sets the min shipment weight.
		/// </summary>
		public decimal MinShipmentWeight { get; set; }
		#endregion MinShipmentWeight

		#region PackListDataList
		private ObservableCollection<PackListHeadDataModel> _packlistDataList = new ObservableCollection<PackListHeadDataModel>();
		/// <summary>
		/// Gets or sets the pack list data list.
		/// </summary>
		public ObservableCollection<PackListHeadDataModel> PackListDataList {
			get { return _packlistDataList; }
			set {
				_packlistDataList = value;
				NotifyChanged("PackListDataList");
			}
		}
		#endregion PackListDataList

		#region PaymentTermsId
		private Guid _paymentTermsId;
		/// <summary>
		/// Gets or sets the payment terms id.
		/// </summary>
		public Guid PaymentTermsId {
			get { return _paymentTermsId; }
			set {
				_paymentTermsId = value;
				NotifyChanged("PaymentTermsList");
			}
		}
		#endregion PaymentTermsId

		#region SelectedInventory
		/// <summary>
		/// Gets or sets the inventory.
		/// </summary>
		public InventoryQuickListDataModel SelectedInventory { get; set; }
		#endregion SelectedInventory

		#region SelectedUnit
		private UserDefinedComboListViewModel _selectedUnit;
		/// <summary>
		/// Gets or sets the selected unit.
		/// </summary>
		public UserDefinedComboListViewModel SelectedUnit {
			get { return _selectedUnit; }
			set {
				_selectedUnit = value;
				// A null selection is stored, but the unit id and code keep their previous values
				// and no notice is raised.
				if (_selectedUnit == null) return;
				UnitOfMeasureId = _selectedUnit.Id;
				// CodeValue becomes UnitOfMeasure, which CalculateTotals parses as a
				// ConversionWeight name. It must match one of that enum's names.
				UnitOfMeasure = _selectedUnit.CodeValue;
				NotifyChanged("SelectedUnit");
			}
		}
		#endregion SelectedUnit

		#region ShipCityStateZipDisplay
		private string _shipcityStateZipDisplay;
		/// <summary>
		/// Gets the ship to city state zip display.
		/// </summary>
		public string ShipCityStateZipDisplay {
			get { return ShipToCity + " " + ShipToState + " " + ShipToZip; }
			set { _shipcityStateZipDisplay = value; }
		}
		#endregion ShipCityStateZipDisplay

		#region ShipmentFilter
		private ShipmentFilters _shipmentFilter;
		/// <summary>
		/// Gets or sets the shipment filter.
		/// </summary>
		public ShipmentFilters ShipmentFilter {
			get { return _shipmentFilter; }
			set {
				_shipmentFilter = value;
				NotifyChanged("ShipmentFilter");
				// Setting the status filter rebuilds the shipment list from FullShipmentList and
				// applies the text filter again.
				FilterShipments();
			}
		}
		#endregion ShipmentFilter

		#region ShipmentFilterList
		/// <summary>
		/// Gets the shipment filter list.
		/// </summary>
		public List<EnumsForBinding<ShipmentFilters>> ShipmentFilterList { get { return EnumSupport.GetEnumForBinding<ShipmentFilters>(); } }

		#endregion ShipmentFilterList

		#region ShipmentFilterType
		private ShipmentFilterType _shipmentFilterType;
		/// <summary>
		/// Gets or sets the type of the shipment filter.
		/// </summary>
		/// <value>The type of the shipment filter.</value>
		public ShipmentFilterType ShipmentFilterType {
			get { return _shipmentFilterType; }
			set {
				_shipmentFilterType = value;
				// No change notice is raised for the type itself. Only the filtered list is
				// refreshed.
				this.FilterShipments();
			}
		}
		#endregion

		#region ShipmentFilterTypeList
		/// <summary>
		/// Gets the ShipmentFilterType list.
		/// </summary>
		public List<EnumsForBinding<ShipmentFilterType>> ShipmentFilterTypeList { 
			get { return EnumSupport.GetEnumForBinding<ShipmentFilterType>(); } 
		}
		#endregion

		#region ShipmentsDataList
		private ObservableCollection<ShipmentHeadDataModel> _shipmentsDataList = new ObservableCollection<ShipmentHeadDataModel>();
		/// <summary>
		/// Gets or sets the shipments data list.
		/// </summary>
		public ObservableCollection<ShipmentHeadDataModel> ShipmentsDataList {
			get { return _shipmentsDataList; }
			set {
				_shipmentsDataList = value;
				NotifyChanged("ShipmentsDataList");
			}
		}
		#endregion ShipmentsDataList

		#region ShippedCost
		/// <summary>
		/// Gets the shipped cost.
		/// </summary>
		public decimal ShippedCost { get { return ShipmentsDataList.Sum(item => item.ExtendedAmount); } }
		#endregion ShippedCost

		#region ShippedCostDisplay
		private string _shippedCostDisplay;
		/// <summary>
		/// Gets the shipped cost display.
		/// </summary>
		public string ShippedCostDisplay {
			get { return String.Format("{0:0.00}", Math.Round(ShippedCost, 2)); }
			set { _shippedCostDisplay = value; }
		}
		#endregion ShippedCostDisplay

		#region ShipToAddress1
		/// <summary>
		/// Gets or sets the ship to address1.
		/// </summary>
		public string ShipToAddress1 { get; set; }
		#endregion ShipToAddress1

		#region ShipToAddress2
		/// <summary>
		/// Gets or sets the ship to address2.
		/// </summary>
		public string ShipToAddress2 { get; set; }
		#endregion ShipToAddress2

		#region ShipToAddressId
		/// <summary>
		/// Gets or sets the ship to address id.
		/// </summary>
		public Guid? ShipToAddressId { get; set; }
		#endregion ShipToAddressId

		#region ShipToCarrier
		/// <summary>
		/// Gets or sets the ship to carrier.
		/// </summary>
		public string ShipToCarrier { get; set; }
		#endregion ShipToCarrier

		#region ShipToCity
		/// <summary>
		/// Gets or sets the ship to city.
		/// </summary>
		public string ShipToCity { get; set; }
		#endregion ShipToCity

		#region ShipToCompany
		/// <summary>
		/// Gets or sets the ship to company.
		/// </summary>
		public string ShipToCompany { get; set; }
		#endregion ShipToCompany

		#region ShipToContact
		/// <summary>
		/// Gets or sets the ship to contact.
		/// </summary>
		public string ShipToContact { get; set; }
		#endregion ShipToContact

		#region ShipToCountry
		/// <summary>
		/// Gets or sets the ship to country.
		/// </summary>
		public string ShipToCountry { get; set; }
		#endregion ShipToCountry

		#region ShipToCustomerNumber
		private string _shipToCustomerNumber;
		/// <summary>
		/// Gets or sets the ship to customer number.
		/// </summary>
		public string ShipToCustomerNumber {
			get { return _shipToCustomerNumber; }
			set {
				_shipToCustomerNumber = value;
				NotifyChanged("ShipToCustomerNumber");
			}
		}
		#endregion ShipToCustomerNumber

		#region ShipToId
		/// <summary>
		/// Gets or sets the ship to id.
		/// </summary>
		public Guid ShipToId { get; set; }
		#endregion ShipToId

		#region ShipToOrderNumber
		/// <summary>
		/// Gets or sets the ship to order number.
		/// </summary>
		public string ShipToOrderNumber { get; set; }
		#endregion ShipToOrderNumber

		#region ShipToState
		/// <summary>
		/// Gets or sets the state of the ship to.
		/// </summary>
		/// <value>The state of the ship to.</value>
		public string ShipToState { get; set; }
		#endregion ShipToState

		#region ShipToZip
		/// <summary>
		/// Gets or sets the ship to zip.
		/// </summary>
		public string ShipToZip { get; set; }
		#endregion ShipToZip

		#region ShipViaUdlvId
		/// <summary>
		/// Gets or sets the ship via UDLV id.
		/// </summary>
		public Guid? ShipViaUdlvId { get; set; }
		#endregion ShipViaUdlvId

		#region TotalBalanceWeight
		/// <summary>
		/// Gets the total balance weight.
		/// </summary>
		public string TotalBalanceWeight {
			// The balance is order weight minus ship weight, so it goes negative when more has
			// shipped than was ordered. It is rounded to 4 places and then shown with 2. For
			// example 10.5 − 3.256 gives 7.244, shown as "7.24".
			get { return String.Format("{0:0.00}", Math.Round(TotalOrderWeight - TotalShipWeight, 4)); }
		}
		#endregion TotalBalanceWeight

		#region TotalManifestWeight
		/// <summary>
		/// Gets or sets the total manifest weight.
		/// </summary>
		public decimal TotalManifestWeight { get; set; }
		#endregion TotalManifestWeight

		#region TotalManifestWeightDisplay
		private string _totalManifestWeightDisplay;
		/// <summary>
		/// Gets the total manifest weight display.
		/// </summary>
		public string TotalManifestWeightDisplay {
			get { return String.Format("{0:0.00}", Math.Round(TotalManifestWeight, 4)); }
			set { _totalManifestWeightDisplay = value; }
		}
		#endregion TotalManifestWeightDisplay

		#region TotalMillWeight
		private decimal _totalMillWeight;
		/// <summary>
		/// Gets or sets the total mill weight.
		/// </summary>
		public decimal TotalMillWeight {
			get { return _totalMillWeight; }
			set {
				_totalMillWeight = value;
				NotifyChanged("TotalMillWeightDisplay");
			}
		}
		#endregion TotalMillWeight

		#region TotalMillWeightDisplay
		private string _totalMillWeightDisplay;
		/// <summary>
		/// Gets the total mill weight display.
		/// </summary>
		public string TotalMillWeightDisplay {
			get { return String.Format("{0:0.00}", Math.Round(TotalMillWeight, 4)); }
			set { _totalMillWeightDisplay = value; }
		}
		#endregion TotalMillWeightDisplay

		#region TotalOrderWeight
		/// <summary>
		/// Gets or sets the total order weight.
		/// </summary>
		public decimal TotalOrderWeight { get; set; }
		#endregion TotalOrderWeight

		#region TotalOrderWeightDisplay
		private string _totalOrderWeightDisplay;
		/// <summary>
		/// Gets the total order weight display.
		/// </summary>
		public string TotalOrderWeightDisplay {
			get { return String.Format("{0:0.00}", Math.Round(TotalOrderWeight, 4)); }
			set { _totalOrderWeightDisplay = value; }
		}
		#endregion TotalOrderWeightDisplay

		#region TotalPackGrossWeight
		private decimal _totalPackGrossWeight;
		/// <summary>
		/// Gets or sets the total pack gross weight.
		/// </summary>
		public decimal TotalPackGrossWeight {
			get { return _totalPackGrossWeight; }
			set {
				_totalPackGrossWeight = value;
				NotifyChanged("TotalPackGrossWeightDisplay");
			}
		}
		#endregion TotalPackGrossWeight

		#region TotalPackGrossWeightDisplay
		/// <summary>
		/// Gets the total pack gross weight display.
		/// </summary>
		public string TotalPackGrossWeightDisplay {
			get { return String.Format("{0:0.00}", Math.Round(TotalPackGrossWeight, 4)); }
		}
		#endregion TotalPackGrossWeightDisplay

		#region TotalPackNetWeightDisplay
		/// <summary>
		/// Gets the total pack net weight display.
		/// </summary>
		public string TotalPackNetWeightDisplay {
			// Net is worked out from the stored totals on each read. For example, gross 12.5 and
			// tare 2.25 show as "10.25".
			get { return String.Format("{0:0.00}", Math.Round(TotalPackGrossWeight - TotalPackTareWeight, 4)); }
		}
		#endregion TotalPackNetWeightDisplay

		#region TotalPackTareWeight
		private decimal _totalPackTareWeight;
		/// <summary>
		/// Gets or sets the total pack tare weight.
		/// </summary>
		public decimal TotalPackTareWeight {
			get { return _totalPackTareWeight; }
			set {
				_totalPackTareWeight = value;
				NotifyChanged("TotalPackTareWeightDisplay");
			}
		}
		#endregion TotalPackTareWeight

		#region TotalPackTareWeightDisplay
		/// <summary>
		/// Gets the total pack tare weight display.
		/// </summary>
		public string TotalPackTareWeightDisplay {
			get { return String.Format("{0:0.00}", Math.Round(TotalPackTareWeight, 4)); }
		}
		#endregion TotalPackTareWeightDisplay

		#region TotalPackUnits
		private int _totalPackUnits;
		/// <summary>
		/// Gets or sets the total pack units.
		/// </summary>
		public int TotalPackUnits {
			get { return _totalPackUnits; }
			set {
				_totalPackUnits = value;
				NotifyChanged("TotalPackUnits");
			}
		}
		#endregion TotalPackUnits

		#region TotalShipWeight
		private decimal _totalShipWeight;
		/// <summary>
		/// Gets or sets the total ship weight.
		/// </summary>
		public decimal TotalShipWeight {
			get { return _totalShipWeight; }
			set {
				_totalShipWeight = value;
				NotifyChanged("TotalShipWeightDisplay");
			}
		}
		#endregion TotalShipWeight

		#region TotalShipWeightDisplay
		private string _totalShipWeightDisplay;
		/// <summary>
		/// Gets the total ship weight display.
		/// </summary>
		public string TotalShipWeightDisplay {
			get { return String.Format("{0:0.00}", Math.Round(TotalShipWeight, 4)); }
			set { _totalShipWeightDisplay = value; }
		}
		#endregion TotalShipWeightDisplay

		#region TraderUdlvId
		/// <summary>
		/// Gets or sets the trader UDLV id.
		/// </summary>
		public Guid? TraderUdlvId { get; set; }
		#endregion TraderUdlvId

		#region UnitOfMeasure
		/// <summary>
		/// Gets or sets the unit of measure.
		/// </summary>
		public string UnitOfMeasure { get; set; }
		#endregion UnitOfMeasure

		#region UnitOfMeasureId
		/// <summary>
		/// Gets or sets the unit of measure id.
		/// </summary>
		public Guid UnitOfMeasureId { get; set; }
		#endregion UnitOfMeasureId

		#region VoidDate
		/// <summary>
		/// Gets the date the contract was voided
		/// </summary>
		/// <value>The void date.</value>
		public DateTime? VoidDate { get; set; }
		#endregion VoidDate

		#region VoidedByUserId

		/// <summary>
		/// Gets or sets the voided by userid.
		/// </summary>
		/// <value>The voided by user id.</value>
		public Guid? VoidedByUserId { get; set; }
		#endregion VoidedByUserId

		#region VoidReason
		/// <summary>
		/// Gets or sets the void reason.
		/// </summary>
		public VoidReasonDataModel VoidReason { get; set; }
		#endregion VoidReason

		#region YardId
		/// <summary>
		/// Gets or sets the yard id.
		/// </summary>
		public Guid YardId { get; set; }
		#endregion YardId

		#region YardList
		private List<YardListDataViewModel> _yardList = new List<YardListDataViewModel>();
		/// <summary>
		/// Gets or sets the yard list.
		/// </summary>
		public List<YardListDataViewModel> YardList {
			get { return _yardList; }
			set {
				_yardList = value;
				NotifyChanged("YardList");
			}
		}
		#endregion YardList

		#region InternationalExport
		/// <summary>
		/// Bill to company requires an international export
		/// </summary>
		public bool InternationalExport {
			get { return _internationalExport;  }
			set { 
				_internationalExport = value;
				NotifyChanged("InternationalExport"); 
			}
		}
		private bool _internationalExport;
		#endregion InternationalExport

		#endregion Properties
        
		#region Methods
		/// <summary>
		/// Calculates totals for the contract
		/// </summary>
		public void CalculateTotals() {
			try {
				// Each material's order weight is converted from that item's own unit into the
				// contract's UnitOfMeasure, like the conversions below and the save. Every unit
				// string must parse as a ConversionWeight name, or Enum.Parse throws and the whole
				// calculation stops in the catch block.
				TotalOrderWeight = ContractItems.Select(item => new { item, fromWeight = (ConversionWeight)Enum.Parse(typeof(ConversionWeight), item.UnitOfMeasure) })
					.Select(a => new { a.item, a.fromWeight, toWeight = (ConversionWeight)Enum.Parse(typeof(ConversionWeight), UnitOfMeasure) })
					 .Sum(a => UnitConverter.ConvertToUnit(a.item.OrderWeight, a.fromWeight, a.toWeight, false));

				// "Manifest" weight counts only item lines that are not void and belong to shipments
				// still Held (not yet shipped). Void lines are left out of every total.
				List<ShipmentItemDataModel> manifestItems = ShipmentsDataList.Where(shipments => shipments.ShipmentStatus == ShipmentStatus.Held).SelectMany(shipments => shipments.ShipmentItems.Where(item => item.ShipmentItemStatus != ShipmentItemStatus.Void)).ToList();
				// Only Closed (shipped) and Billed (invoiced) shipments count toward shipped weight
				// and mill weight. Other shipment statuses add nothing here.
				List<ShipmentItemDataModel> shippedItems = ShipmentsDataList.Where(shipments => shipments.ShipmentStatus == ShipmentStatus.Billed || shipments.ShipmentStatus == ShipmentStatus.Closed).SelectMany(shipments => shipments.ShipmentItems.Where(item => item.ShipmentItemStatus != ShipmentItemStatus.Void)).ToList();

				// This is parsed once and reused for every shipment and shipment item. An empty or
				// unknown contract unit throws and skips all the totals below.
				ConversionWeight contractUnit = (ConversionWeight)Enum.Parse(typeof(ConversionWeight), UnitOfMeasure);

				// The display weights are set on every shipment in the currently filtered list,
				// not only on shipped ones. They are recomputed from the raw item sums each time,
				// so repeated calls give the same result.
				foreach (ShipmentHeadDataModel ship in ShipmentsDataList) {
					ConversionWeight shipmentUnit = (ConversionWeight)Enum.Parse(typeof(ConversionWeight), ship.UnitOfMeasure);

					// Gross, tare and net are summed in the shipment's unit first and then
					// converted once. With a linear conversion this gives the same result as
					// converting each item.
					ship.GrossWeightDisplay = UnitConverter.ConvertToUnit(ship.ShipmentItems.Sum(s => s.TotalGrossWeight), shipmentUnit, contractUnit, false);
					ship.TareWeightDisplay = UnitConverter.ConvertToUnit(ship.ShipmentItems.Sum(s => s.TotalTareWeight), shipmentUnit, contractUnit, false);
					ship.NetWeightDisplay = UnitConverter.ConvertToUnit(ship.ShipmentItems.Sum(s => s.TotalNetWeight), shipmentUnit, contractUnit, false);
				}

				// DefaultMillNetWeight is recomputed from MillNetWeight in the item's unit, so
				// calling this again does not compound the conversion.
				foreach (ShipmentItemDataModel item in shippedItems) {
					ConversionWeight shipmentUnit = (ConversionWeight)Enum.Parse(typeof(ConversionWeight), item.UnitOfMeasure);
					// Get Default mill weight conversion
					item.DefaultMillNetWeight = UnitConverter.ConvertToUnit(item.MillNetWeight, shipmentUnit, contractUnit, false);
				}

				foreach (ShipmentItemDataModel item in manifestItems) {
					ConversionWeight shipmentUnit = (ConversionWeight)Enum.Parse(typeof(ConversionWeight), item.UnitOfMeasure);
					// Get Default mill weight conversion
					item.DefaultMillNetWeight = UnitConverter.ConvertToUnit(item.MillNetWeight, shipmentUnit, contractUnit, false);
				}

				// The totals sum TotalDefaultNetWeight, which is set outside this method, and
				// round to 4 places away from zero. For example 1.23455 becomes 1.2346.
				TotalManifestWeight = Math.Round(manifestItems.Sum(shipments => shipments.TotalDefaultNetWeight), 4, MidpointRounding.AwayFromZero);
				TotalShipWeight = Math.Round(shippedItems.Sum(shipments => shipments.TotalDefaultNetWeight), 4, MidpointRounding.AwayFromZero);
				TotalMillWeight = Math.Round(shippedItems.Sum(shipments => shipments.DefaultMillNetWeight), 4, MidpointRounding.AwayFromZero);



				// ToList iterates over a snapshot, so changes to PackListDataList made while the
				// weights are updated do not break the loop.
				foreach (PackListHeadDataModel packList in PackListDataList.ToList()) {
					List<PackListItemDataModel> items = packList.Items;
					foreach (PackListItemDataModel item in items) {
						// The target unit is the contract unit and the source unit is the pack's
						// own unit. Both are parsed again for each item.
						ConversionWeight toweight = (ConversionWeight)Enum.Parse(typeof(ConversionWeight), UnitOfMeasure);
						ConversionWeight fromweight = (ConversionWeight)Enum.Parse(typeof(ConversionWeight), item.PackInfo.UnitOfMeasure);
						// GrossWeight and TareWeight are overwritten in place and the pack then
						// takes the contract unit, so a second call leaves them as they are.
						item.PackInfo.GrossWeight = UnitConverter.ConvertToUnit(item.PackInfo.GrossWeight, fromweight, toweight, false);
						item.PackInfo.TareWeight = UnitConverter.ConvertToUnit(item.PackInfo.TareWeight, fromweight, toweight, false);
						item.PackInfo.UnitOfMeasure = UnitOfMeasure;
					}
					// The list totals are taken after the conversion, so they are in the contract
					// unit.
					packList.TotalGross = items.Sum(item => item.PackInfo.GrossWeight);
					packList.TotalTare = items.Sum(item => item.PackInfo.TareWeight);
					// Net is derived here from gross minus tare, not read from the items.
					packList.TotalNet = (packList.TotalGross - packList.TotalTare);
					// Units counts the pack rows, not a quantity field.
					packList.Units = items.Count;
					// The shipment is looked up only in the filtered ShipmentsDataList. A pack
					// list whose shipment is filtered out keeps its earlier ShipmentNumber and
					// date.
					var shipment = ShipmentsDataList.FirstOrDefault(ship => ship.PackListHeadId == packList.Id);
					if (shipment != null) {
						packList.ShipmentNumber = shipment.ShipmentNumber;
						// A null ship date shows as an empty string instead of throwing.
						packList.DateShippedDisplay = shipment.DateShipped == null ? "" : shipment.DateShipped.Value.ToShortDateString();
					}
				}

				TotalPackGrossWeight = Math.Round(PackListDataList.Sum(list => list.TotalGross), 4, MidpointRounding.AwayFromZero);
				TotalPackTareWeight = Math.Round(PackListDataList.Sum(list => list.TotalTare), 4, MidpointRounding.AwayFromZero);
				// The setters above raise change notices only for their own display properties.
				// The net and balance displays depend on several values, so they are raised
				// explicitly here.
				TotalPackUnits = PackListDataList.Sum(lists => lists.Units);
				NotifyChanged("TotalPackNetWeightDisplay");
				// Update the Balances
				NotifyChanged("TotalBalanceWeight");
				NotifyChanged("TotalManifestWeightDisplay");
			}
			catch (Exception ex) {
				// Any failure, such as an unparsable unit name, is logged and reported on the
				// status line. Totals already assigned before the failure stay in place, so the
				// figures can be partly updated.
				LoggingMediator.Log(ex, LogEventType.Error);
				Classes.Helpers.StatusMessageHelper.Show("An error occured while calculating contract totals."); ;
			}
		}

		/// <summary>
		/// Adds the material row.
		/// </summary>
		private void AddMaterial() {
			// Sequence is one-based and follows the row count, so it runs 1, 2, 3… only if rows
			// are never removed from the middle. New materials start at 100% recovery.
			var newContractItem = new ContractItemDataModel(this) { ContractHeadId = Id, Sequence = ContractItems.Count + 1, MaterialEditOn = true, IsMaterialPartialEditOn = true, RecoveryPercentage = 100 };
			ContractItems.Add(newContractItem);
			if (MaterialAddedHandler != null) MaterialAddedHandler.Invoke(this, new EventArgs());
		}

		/// <summary>
		/// Adds a row for notes.
		/// </summary>
		private void AddNote() {
			ContractNotes.Add(new ContractNotesDataModel(this) { ContractHeadId = Id });
		}

		/// <summary>
		/// Adds row for freight rates.
		/// </summary>
		private void AddRate() {
			// Sequence is numbered the same way as the material rows, as the count plus one.
			FreightRateList.Add(new FreightRateDataModel(this, null) { ContractHeadId = Id, Sequence = FreightRateList.Count + 1 });
		}


		/// <summary>
		/// Determines whether this contract can void.
		/// </summary>
		/// <returns>
		///   <c>true</c> if this instance can void; otherwise, <c>false</c>.
		/// </returns>
		private bool CanVoid() {
			// Can't void the contract if it has Shipments
			if (ShipmentsDataList.Any()) return false;
			// Can't void the contract if it has been invoiced
			if (Invoices.Any()) return false;
			// Can't void the contract if it has a predispatch
			return PackListDataList.Any() ? false : true;
		}


		/// <summary>
		/// Filters the invoices.
		/// </summary>
		public void FilterInvoices() {
			// Invoices is rebuilt from FullInvoiceList each time. FullInvoiceList must be filled
			// before the filter is set, or the view stays empty.
			Invoices.Clear();
			switch (InvoiceFilter) {
				case InvoiceFilters.Transferred:
					FullInvoiceList.Where(inv => inv.IsTransferred).ToList().ForEach(inv => Invoices.Add(inv));
					break;
				case InvoiceFilters.Untransferred:
					FullInvoiceList.Where(inv => !inv.IsTransferred).ToList().ForEach(inv => Invoices.Add(inv));
					break;
				default:
					// Any filter value other than Transferred or Untransferred shows every
					// invoice.
					FullInvoiceList.ForEach(inv => Invoices.Add(inv));
					break;
			}
		}

		/// <summary>
		/// Filters the shipments.
		/// </summary>
		/// <param name="filter">The filter.</param>
		/// <param name="type">The type.</param>
		private void FilterShipments(string filter, ShipmentFilterType type) {
			// With an empty filter nothing happens, so the list from the status filter stays.
			if (!String.IsNullOrEmpty(filter)) {
				List<ShipmentHeadDataModel> list;
				switch (type) {
					case ShipmentFilterType.Booking:
						// The match is a case-insensitive substring test. A null BookingNumber on
						// any shipment throws a NullReferenceException.
						list = ShipmentsDataList.Where(s => s.BookingNumber.ToLower().Contains(filter.ToLower())).ToList();
						break;
					case ShipmentFilterType.Shipment:
						// Numbers are matched as text, so a filter of "12" also matches 112 and
						// 1200.
						list = ShipmentsDataList.Where(s => s.InternalShipmentNumber.ToString().ToLower().Contains(filter.ToLower())).ToList();
						break;
					case ShipmentFilterType.Invoice:
						list = ShipmentsDataList.Where(s => s.InternalInvoiceNumber.ToString().ToLower().Contains(filter.ToLower())).ToList();
						break;
					case ShipmentFilterType.Container:
						list = ShipmentsDataList.Where(s => s.ContainerNumber.ToString().ToLower().Contains(filter.ToLower())).ToList();
						break;
					// An unlisted filter type keeps every shipment, although the collection is
					// still rebuilt.
					default:
						list = ShipmentsDataList.ToList();
						break;
				}
				ShipmentsDataList.Clear();
				// The setter already raises ShipmentsDataList, so the next notice repeats it.
				ShipmentsDataList = new ObservableCollection<ShipmentHeadDataModel>(list);
				NotifyChanged("ShipmentsDataList");
			}
		}

		/// <summary>
		/// Filters shipments.
		/// </summary>
		public void FilterShipments() {
			// Clear runs on the old collection before it is replaced. Anything still bound to the
			// old instance sees it empty.
			ShipmentsDataList.Clear();

			switch (ShipmentFilter) {
				case ShipmentFilters.Billed:
					// Billed means the shipment has an invoice head. Unbilled means that link is
					// null.
					ShipmentsDataList = new ObservableCollection<ShipmentHeadDataModel>(FullShipmentList.Where(ship => ship.InvoiceHeadId != null));
					break;
				case ShipmentFilters.Unbilled:
					ShipmentsDataList = new ObservableCollection<ShipmentHeadDataModel>(FullShipmentList.Where(ship => ship.InvoiceHeadId == null));
					break;
				default:
					ShipmentsDataList = new ObservableCollection<ShipmentHeadDataModel>(FullShipmentList);
					break;
			}

			// The text filter then narrows whatever the status filter left. A null or empty
			// ShipmentFilterString keeps the status-filtered list unchanged.
			FilterShipments(ShipmentFilterString, ShipmentFilterType);
		}

		/// <summary>
		/// Sets the all shipment billing.
		/// </summary>
		/// <param name="isToBeBilled">if set to <c>true</c> [is to be billed].</param>
		private void SetAllShipmentBilling(bool isToBeBilled) {
			// This walks ShipmentsDataList, which is the filtered view. It does not walk
			// FullShipmentList.
			foreach (ShipmentHeadDataModel shipment in ShipmentsDataList)
				if (shipment.BillEnabled)
					shipment.BillNow = isToBeBilled;
		}
		#endregion
	};
}
