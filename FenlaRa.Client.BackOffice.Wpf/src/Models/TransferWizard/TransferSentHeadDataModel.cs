using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Buy;
using FenlaRa.Client.BackOffice.Wpf.Models.Customer;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.BackOffice.Wpf.Models.Shipping;
using FenlaRa.Client.BackOffice.Wpf.Models.User;
using FenlaRa.Client.BackOffice.Wpf.Models.VirtualKeyboard;
using FenlaRa.Service.Contracts.BackOffice;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes.Visitors;

namespace FenlaRa.Client.BackOffice.Wpf.Models.TransferWizard
{
    /// <summary>
    /// Holds information required For a general transfer
    /// </summary>
    public class TransferSentHeadDataModel : ViewModelLite, IViewModelExtended, IWeightConvertable, IVisitable<IWeightConversionVisitor>
    {
        private readonly bool _isBackOffice;

        public bool CanUnlockTransfer;
        public bool IsLoad;
        public Guid? LoadedTransferSentHeadId;

        /// <summary>
        /// Initializes a new instance of the <see cref="TransferSentHeadDataModel" /> class.
        /// </summary>
        /// <param name="backoffice">if set to <c>true</c> [backoffice].</param>
        public TransferSentHeadDataModel(bool backoffice = false)
        {
            // YardOptions and FenlaRaPrincipal must already be set up before this runs.
            DefaultUnitOfMeasure = YardOptions.DefaultScaleWeight.ToString();
            _isBackOffice = backoffice;
            Id = Guid.NewGuid();
            // Setting YardId to a non-empty value calls LoadInventory, so a service call happens
            // during construction.
            YardId = YardOptions.YardId;
            ToYardId = Guid.Empty;
            CreatedByUserId = FenlaRaPrincipal.CurrentUserId;
            CarrierId = null;
            DateCreated = DateTime.Now;
            TransferNumber = 0;
            DateShipped = null;
            DateDelivered = null;
            GrossWeight = 0;
            TareWeight = 0;
            NetWeight = 0;
            ItemGrossWeight = 0;
            ItemTareWeight = 0;
            ItemNetWeight = 0;
            UnitOfMeasure = YardOptions.DefaultScaleWeight.ToString();
            UnitOfMeasureId = YardOptions.DefaultUomId;
            DeliveryVehicleIdNumber = string.Empty;
            DriverName = string.Empty;
            Description = string.Empty;
            ShipmentType = ContractShipmentType.Loose;
            TransferStatus = TransferSentStatus.Active;
            VoidDate = null;
            VoidedByUserId = null;
            TransferPackListHeadId = null;
            FreightCharge = null;
            Items = new ObservableCollection<TransferSentItemDataModel>();
            // The handler is attached only to this first collection. A collection assigned later
            // through the Items setter gets no handler.
            Items.CollectionChanged += OnCollectionChanged;
            BillOfLadingNameUdlvId = null;
            // This assignment overrides the DefaultUomId set a few lines above. LoadUnits below
            // sets DefaultUomId again once the units have loaded.
            UnitOfMeasureId = System.Guid.Empty;
            BookingNumber = string.Empty;
            OrderNumber = string.Empty;
            IsSaved = false;
            InventoryTagPrintOption = InventoryTagPrintOptionType.None;
            IsFinished = false;
            AllowAdditionalMaterials = true;
            FactorFreightChargeInCost = false;
            AutoCreateFreight = false;
            TicketHeadId = null;
            DayExpectedDate = DateTime.Now;

            // The First calls throw if no text entry exists for the binding code, so the text
            // options must be loaded before any instance is created.
            CarrierCustomerSearchCommand = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.SCHEDULER_PARTNERFIELD).Text, false, a => GetCarrierCustomer());
            GrossWeightCmd =
                new ViewAction(
                    TextOptions.TextList.First(
                        t => t.BindingCodeEnum == TextBindingName.FRONT_COUNTER_PURCHASE_GrossWeight).Text, false,
                    a => GetScaleInput(ScaleStyle.Gross_Weight));
            TareWeightCmd =
                new ViewAction(
                    TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.FRONT_COUNTER_PURCHASE_Tare).
                        Text, false, a => GetScaleInput(ScaleStyle.Tare_Weight));
            GetFreightRateCmd = new ViewAction(
                TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.SHIPPING_Txt_FreightRate).Text, false, a => GetFreightRate());
            AddMaterialRowCommand =
                new ViewAction(
                    TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.COMMODITY_AddMaterial).Text,
                    icon: "CODE.Framework-Icon-Add", action: a => AddMaterial());
            // Units are loaded only when the list is still empty. The list is an instance field
            // created empty, so every new instance loads them.
            if (!CommodityUnitList.Any())
                LoadUnits();
        }

        /// <summary>
        /// Gets or sets the scale unit of measure identifier.
        /// </summary>
        /// <value>
        /// The scale unit of measure identifier.
        /// </value>
        public Guid? ScaleUnitOfMeasureId { get; set; }
        /// <summary>
        /// Gets or sets the scale unit of measure.
        /// </summary>
        /// <value>
        /// The scale unit of measure.
        /// </value>
        public string ScaleUnitOfMeasure { get; set; }
        /// <summary>
        /// Gets or sets the default unit of measure.
        /// </summary>
        /// <value>
        /// The default unit of measure.
        /// </value>
        public string DefaultUnitOfMeasure { get; set; }

        #region Void
        /// <summary>
        /// Gets or sets the reason for void.
        /// </summary>
        /// <value>
        /// The void reason.
        /// </value>
        public VoidReasonDataModel VoidReason { get; set; }

        #endregion

        /// <summary>
        /// The source yard can be edited only while no materials have been added.
        /// </summary>
        public bool FromYardEditEnabled
        {
            get { return Items.Count == 0; }
        }

        public bool IsCancel { get; set; }


        /// <summary>
        /// Gets the summary items.
        /// </summary>
        /// <value>
        /// The summary items.
        /// </value>
        public ObservableCollection<TransferSentItemDataModel> SummaryItems
        {
            get { return GroupedItems(); }
        }


        /// <summary>
        /// Gets or sets the expected date.
        /// </summary>
        /// <value>
        /// The expected date.
        /// </value>
        public DateTime ExpectedDate
        {
            get
            {
                var tm = DayExpectedDate;
                // With no time set, the current moment is returned and the chosen day is ignored.
                // Otherwise the day comes from DayExpectedDate and the time from TimeExpectedDate,
                // to the second.
                if(TimeExpectedDate == null)
                    return DateTime.Now;
                return new DateTime(tm.Year,tm.Month, tm.Day,TimeExpectedDate.Value.TimeOfDay.Hours,TimeExpectedDate.Value.TimeOfDay.Minutes,TimeExpectedDate.Value.TimeOfDay.Seconds);
            }
        }
        private DateTime _dayExpectedDate;
        /// <summary>
        /// Gets or sets the day expected date.
        /// </summary>
        /// <value>
        /// The day expected date.
        /// </value>
        public DateTime DayExpectedDate
        {
            get { return _dayExpectedDate; }
            set
            {
                _dayExpectedDate = value;
                var tm = _dayExpectedDate;
                // The first day that is set also fills the time with the current clock time, so
                // ExpectedDate has a time part.
                if (TimeExpectedDate == null)
                    TimeExpectedDate = new DateTime(tm.Year, tm.Month, tm.Day, DateTime.Now.TimeOfDay.Hours, DateTime.Now.TimeOfDay.Minutes, DateTime.Now.TimeOfDay.Seconds);

                NotifyChanged("ExpectedDate");
            }
        }
        private DateTime? _timeExpectedDate;
        /// <summary>
        /// Gets or sets the time expected date.
        /// </summary>
        /// <value>
        /// The time expected date.
        /// </value>
        public DateTime? TimeExpectedDate
        {
            get { return _timeExpectedDate; }
            set
            {
                _timeExpectedDate = value;
                // Setting null stores the value but raises no change notification.
                if (TimeExpectedDate == null)
                    return;

                NotifyChanged("TimeExpectedDate");
                NotifyChanged("ExpectedDate");
            }
        }
        /// <summary>
        /// Gets or sets the ticket head identifier.
        /// </summary>
        /// <value>
        /// The ticket head identifier.
        /// </value>
        public Guid? TicketHeadId { get; set; }

        private bool _allowAdditionalMaterials;
        /// <summary>
        /// Gets or sets a value indicating whether [allow additional materials].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [allow additional materials]; otherwise, <c>false</c>.
        /// </value>
        public bool AllowAdditionalMaterials
        {
            get { return _allowAdditionalMaterials; }
            set
            {
                _allowAdditionalMaterials = value;
                NotifyChanged("AllowAdditionalMaterials");
            }
        }

        private ObservableCollection<InventoryQuickListDataModel> _inventoryList;
        /// <summary>
        /// Gets the inventory list.
        /// </summary>
        /// <value>
        /// The inventory list.
        /// </value>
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
        /// Gets or sets the add material row command.
        /// </summary>
        /// <value>
        /// The add material row command.
        /// </value>
        public ViewAction AddMaterialRowCommand { get; set; }


        /// <summary>
        /// Gets the date display.
        /// </summary>
        /// <value>
        /// The date display.
        /// </value>
        public string DateDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.SCHEDULER_DATE).Text + ": " + DateCreated; } }

        /// <summary>
        /// Gets or sets the carrier customer search command.
        /// </summary>
        /// <value>
        /// The carrier customer search command.
        /// </value>
        public ViewAction CarrierCustomerSearchCommand { get; set; }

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
        /// Gets or sets the get freight rate command.
        /// </summary>
        /// <value>
        /// The get freight rate command.
        /// </value>
        public ViewAction GetFreightRateCmd { get; set; }
        /// <summary>
        /// Gets or sets the selected freight rate.
        /// </summary>
        /// <value>
        /// The selected freight rate.
        /// </value>
        public FreightRateDataModel SelectedFreightRate { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is finished.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is finished; otherwise, <c>false</c>.
        /// </value>
        public bool IsFinished { get; set; }
        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        public Guid Id { get; set; }
        private Guid _yardId;
        /// <summary>
        /// Gets or sets the yard identifier.
        /// </summary>
        /// <value>
        /// The yard identifier.
        /// </value>
        public Guid YardId
        {
            get { return _yardId; }
            set
            {
                _yardId = value;
                // An empty yard skips the inventory load.
                if (_yardId == Guid.Empty)
                    return;
                LoadInventory();
            }

        }

        private Guid _toYardId;
        /// <summary>
        /// Gets or sets to yard identifier.
        /// </summary>
        /// <value>
        /// To yard identifier.
        /// </value>
        public Guid ToYardId
        {
            get { return _toYardId; }
            set { _toYardId = value; NotifyChanged("ToYardId"); }
        }
        /// <summary>
        /// Gets or sets the created by user identifier.
        /// </summary>
        /// <value>
        /// The created by user identifier.
        /// </value>
        public Guid CreatedByUserId { get; set; }
        private DateTime _dateCreated;
        /// <summary>
        /// Gets or sets the date created.
        /// </summary>
        /// <value>
        /// The date created.
        /// </value>
        public DateTime DateCreated
        {
            get { return _dateCreated; }
            set
            {
                _dateCreated = value;
                 NotifyChanged("DateDisplay");
            }
        }
        private long _transferNumber;
        /// <summary>
        /// Gets or sets the transfer number.
        /// </summary>
        /// <value>
        /// The transfer number.
        /// </value>
        public long TransferNumber
        {
            get { return _transferNumber; }
            set
            {
                _transferNumber = value;
                NotifyChanged("TransferNumber");
            }
        }
        private decimal _grossWeight;
        /// <summary>
        /// Gets or sets the gross weight.
        /// </summary>
        /// <value>
        /// The gross weight.
        /// </value>
        public decimal GrossWeight
        {
            get { return _grossWeight; }
            set
            {
                _grossWeight = value;
                NotifyChanged("GrossWeight");
                // For a loose shipment the head weights also serve as the item weights, so each
                // head weight setter mirrors its value onto the matching Item weight.
                if (ShipmentType == ContractShipmentType.Loose)
                    ItemGrossWeight = _grossWeight;
            }
        }
        private decimal _tareWeight;
        /// <summary>
        /// Gets or sets the tare weight.
        /// </summary>
        /// <value>
        /// The tare weight.
        /// </value>
        public decimal TareWeight
        {
            get { return _tareWeight; }
            set
            {
                _tareWeight = value;
                NotifyChanged("TareWeight");
                if (ShipmentType == ContractShipmentType.Loose)
                    ItemTareWeight = _tareWeight;
            }
        }

        private decimal _netWeight;
        /// <summary>
        /// Gets or sets the net weight.
        /// </summary>
        /// <value>
        /// The net weight.
        /// </value>
        public decimal NetWeight
        {
            get { return _netWeight; }
            set
            {
                _netWeight = value;
                NotifyChanged("NetWeight");
                NotifyChanged("NetWeightDisplay");
                if (ShipmentType == ContractShipmentType.Loose)
                    ItemNetWeight = _netWeight;
            }
        }
        /// <summary>
        /// Gets the net weight display.
        /// </summary>
        /// <value>
        /// The net weight display.
        /// </value>
        public  string NetWeightDisplay
        {
            get { return NetWeight + " " + UnitOfMeasure; }
        }

        private string _unitOfMeasure;
        /// <summary>
        /// Gets or sets the unit of measure.
        /// </summary>
        /// <value>
        /// The unit of measure.
        /// </value>
        public string UnitOfMeasure
        {
            get { return _unitOfMeasure; }
            set
            {
                _unitOfMeasure = value;
                NotifyChanged("UnitOfMeasure");
            }
        }
        /// <summary>
        /// Gets or sets the delivery vehicle identifier number.
        /// </summary>
        /// <value>
        /// The delivery vehicle identifier number.
        /// </value>
        public string DeliveryVehicleIdNumber { get; set; }
        /// <summary>
        /// Gets or sets the name of the driver.
        /// </summary>
        /// <value>
        /// The name of the driver.
        /// </value>
        public string DriverName { get; set; }
        /// <summary>
        /// Gets the transfer header display.
        /// </summary>
        /// <value>
        /// The transfer header display.
        /// </value>
        public string TransferHeaderDisplay { get { return Description + "   # " + TransferNumber; } }
        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public string Description { get; set; }

        /// <summary>
        /// Gets a value indicating whether [shipment type change enabled].
        /// </summary>
        /// <value>
        /// <c>true</c> if [shipment type change enabled]; otherwise, <c>false</c>.
        /// </value>
        public bool ShipmentTypeChangeEnabled
        {
            get
            {
                if (Items == null)
                    return false;
                // The type can change only while the transfer is active, and only if there are no
                // items or the shipment is already loose.
                return TransferStatus == TransferSentStatus.Active && (!Items.Any() || ShipmentType == ContractShipmentType.Loose);
            }
        }
        private ContractShipmentType _shipmentType;
        /// <summary>
        /// Gets or sets the type of the shipment.
        /// </summary>
        /// <value>
        /// The type of the shipment.
        /// </value>
        public ContractShipmentType ShipmentType
        {
            // The getter reads the int backing field of ShipmentType2, not _shipmentType. Setting
            // ShipmentType2 alone therefore changes what ShipmentType returns.
            get { return (ContractShipmentType)_shipmentType2; }
            set
            {
                _shipmentType = value;
                // Both backing fields are written here, but ShipmentType2 raises no change
                // notification from this setter.
                _shipmentType2 = (int)value;
                // Command availability is recalculated only in back office mode.
                if (_isBackOffice)
                {
                    if (CarrierCustomerSearchCommand != null)
                        CarrierCustomerSearchCommand.InvalidateCanExecute();

                    if (GrossWeightCmd != null)
                        GrossWeightCmd.InvalidateCanExecute();

                    if (TareWeightCmd != null)
                        TareWeightCmd.InvalidateCanExecute();

                    if (GetFreightRateCmd != null)
                        GetFreightRateCmd.InvalidateCanExecute();

                    if (AddMaterialRowCommand != null)
                        AddMaterialRowCommand.InvalidateCanExecute();
                }

                NotifyChanged("ShipmentTypeChangeEnabled");
            }
        }

        private int _shipmentType2;
        /// <summary>
        /// Gets or sets the type of the shipment2.
        /// </summary>
        /// <value>
        /// The type of the shipment2.
        /// </value>
        [Required]
        public int ShipmentType2
        {
            get { return _shipmentType2; }
            set
            {
                //warn user that loose will clear out materials
                if (value == (int)ContractShipmentType.Loose && Items.Count > 1 && _isBackOffice)
                {
                    Classes.Helpers.MessageBoxHelper.Show("Changing the shipping type to loose will clear existing materials. Continue?",
                        TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.SHARED_TXT_WARNING).Text, MessageBoxButtons.YesNo,
                        MessageBoxImages.Info, x =>
                        {
                            if (x.ModelMessageBox.Result == MessageBoxResults.Yes)
                            {
                                Items.Clear();
                                _shipmentType2 = value;
                            }
                            // A No answer is notified too, so the picker goes back to the kept type.
                            NotifyChanged("ShipmentType2");
                            NotifyChanged("ShipmentType");
                            NotifyChanged("ShipmentTypeChangeEnabled");
                        }, 15, null, null, DispatcherPriority.ApplicationIdle);
                    return;
                }
                // When the warning is shown, the value is stored only on a Yes answer, which also
                // clears the items.
                _shipmentType2 = value;
                NotifyChanged("ShipmentType2");
                NotifyChanged("ShipmentType");
                NotifyChanged("ShipmentTypeChangeEnabled");
            }
        }
        private bool _carrierExist;
        /// <summary>
        /// Gets or sets a value indicating whether [carrier exist].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [carrier exist]; otherwise, <c>false</c>.
        /// </value>
        public bool CarrierExist
        {
            get { return _carrierExist; }
            set { _carrierExist = value; NotifyChanged("CarrierExist"); }
        }
        /// <summary>
        /// Gets or sets the transfer status.
        /// </summary>
        /// <value>
        /// The transfer status.
        /// </value>
        public TransferSentStatus TransferStatus { get; set; }
        /// <summary>
        /// Gets or sets the date shipped.
        /// </summary>
        /// <value>
        /// The date shipped.
        /// </value>
        public DateTime? DateShipped { get; set; }
        /// <summary>
        /// Gets the date shipped display.
        /// </summary>
        /// <value>
        /// The date shipped display.
        /// </value>
        public string DateShippedDisplay
        {
            get { return DateShipped != null ? DateShipped.Value.ToShortDateString() : ""; }
        }
        /// <summary>
        /// Gets the time shipped display.
        /// </summary>
        /// <value>
        /// The time shipped display.
        /// </value>
        public string TimeShippedDisplay
        {
            get { return DateShipped != null ? DateShipped.Value.ToShortTimeString() : ""; }
        }
        /// <summary>
        /// Gets or sets the date delivered.
        /// </summary>
        /// <value>
        /// The date delivered.
        /// </value>
        public DateTime? DateDelivered { get; set; }
        /// <summary>
        /// Gets or sets the void date.
        /// </summary>
        /// <value>
        /// The void date.
        /// </value>
        public DateTime? VoidDate { get; set; }
        /// <summary>
        /// Gets or sets the voided by user identifier.
        /// </summary>
        /// <value>
        /// The voided by user identifier.
        /// </value>
        public Guid? VoidedByUserId { get; set; }
        /// <summary>
        /// Gets or sets the transfer pack list head identifier.
        /// </summary>
        /// <value>
        /// The transfer pack list head identifier.
        /// </value>
        public Guid? TransferPackListHeadId { get; set; }
        private decimal? _freightCharge;
        /// <summary>
        /// Gets or sets the freight charge.
        /// </summary>
        /// <value>
        /// The freight charge.
        /// </value>
        public decimal? FreightCharge
        {
            get { return _freightCharge; }
            set { _freightCharge = value; NotifyChanged("FreightCharge"); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [factor freight charge in cost].
        /// </summary>
        /// <value>
        /// <c>true</c> if [factor freight charge in cost]; otherwise, <c>false</c>.
        /// </value>
        public bool FactorFreightChargeInCost { get; set; }

        /// <summary>
        /// Gets the item count.
        /// </summary>
        /// <value>
        /// The item count.
        /// </value>
        public int ItemCount
        {
            get { return Items.Count; }
        }
        private ObservableCollection<TransferSentItemDataModel> _items;
        /// <summary>
        /// Gets or sets the items.
        /// </summary>
        /// <value>
        /// The items.
        /// </value>
        public ObservableCollection<TransferSentItemDataModel> Items
        {
            get { return _items; }
            set
            {
                _items = value;
                NotifyChanged("ItemCount");
                NotifyChanged("Items");
                NotifyChanged("SummaryItems");
                NotifyChanged("FromYardEditEnabled");
                NotifyChanged("ShipmentTypeChangeEnabled");
            }
        }
        /// <summary>
        /// Gets or sets the commodity combo list.
        /// </summary>
        /// <value>
        /// The commodity combo list.
        /// </value>
        private ObservableCollection<UserDefinedComboListViewModel> _commodityUnitList = new ObservableCollection<UserDefinedComboListViewModel>();
        private UserDefinedComboListViewModel _selectedUnit;

        /// <summary>
        /// Gets or sets the selected unit.
        /// </summary>
        /// <value>
        /// The selected unit.
        /// </value>
        public UserDefinedComboListViewModel SelectedUnit
        {
            get { return _selectedUnit; }
            set
            {
                _selectedUnit = value;
                if (_selectedUnit == null)
                    return;

                UnitOfMeasureId = _selectedUnit.Id;
                UnitOfMeasure = _selectedUnit.CodeValue;
                NotifyChanged("SelectedUnit");
            }
        }
        private Guid _unitOfMeasureId;
        /// <summary>
        /// Gets or sets the unit of measure identifier.
        /// </summary>
        /// <value>
        /// The unit of measure identifier.
        /// </value>
        public Guid UnitOfMeasureId
        {
            get { return _unitOfMeasureId; }
            set
            {

                _unitOfMeasureId = value;
                // Keeps SelectedUnit in step with the id. The SelectedUnit setter writes
                // UnitOfMeasureId back, but the equal id check stops a loop. An id not found in
                // the list sets SelectedUnit to null, which returns early and leaves UnitOfMeasure
                // unchanged.
                if (_selectedUnit == null || (_selectedUnit.Id != _unitOfMeasureId))
                {
                    SelectedUnit = CommodityUnitList.FirstOrDefault(x => x.Id == _unitOfMeasureId);
                    NotifyChanged("SelectedUnit");
                }
            }
        }

        /// <summary>
        /// Gets or sets the bill of lading name udlv identifier.
        /// </summary>
        /// <value>
        /// The bill of lading name udlv identifier.
        /// </value>
        public Guid? BillOfLadingNameUdlvId { get; set; }

        private Guid? _carrierId;
        /// <summary>
        /// Gets or sets the carrier identifier.
        /// </summary>
        /// <value>
        /// The carrier identifier.
        /// </value>
        public Guid? CarrierId
        {
            get { return _carrierId; }
            set
            {
                _carrierId = value;
                
                // A null carrier id and an empty one both count as no carrier.
                if (!_carrierId.HasValue || _carrierId == Guid.Empty)
                    CarrierExist = false;
                else
                    CarrierExist = true;

                NotifyChanged("CarrierId");
            }
        }
        private string _carrierCustomerNumber;
        /// <summary>
        /// Gets or sets the carrier customer number.
        /// </summary>
        /// <value>
        /// The carrier customer number.
        /// </value>
        public string CarrierCustomerNumber
        {
            get { return _carrierCustomerNumber; }
            set
            {
                _carrierCustomerNumber = value;
                NotifyChanged("CarrierCustomerNumber");
            }
        }
        private string _carrierCompany;
        /// <summary>
        /// Gets or sets the name of the carrier company.
        /// </summary>
        /// <value>
        /// The name of the carrier company.
        /// </value>
        public string CarrierCompany
        {
            get { return _carrierCompany; }
            set
            {
                _carrierCompany = value;
                NotifyChanged("CarrierCompany");
            }
        }
        private string _carrierAddress1;
        /// <summary>
        /// Gets or sets the carrier address1.
        /// </summary>
        /// <value>
        /// The carrier address1.
        /// </value>
        public string CarrierAddress1
        {
            get { return _carrierAddress1; }
            set
            {
                _carrierAddress1 = value;
                NotifyChanged("CarrierAddress1");
                NotifyChanged("CarrierCityStateZipDisplay");
            }
        }
        private string _carrierAddress2;
        /// <summary>
        /// Gets or sets the carrier address2.
        /// </summary>
        /// <value>
        /// The carrier address2.
        /// </value>
        public string CarrierAddress2
        {
            get { return _carrierAddress2; }
            set
            {
                _carrierAddress2 = value;
                NotifyChanged("CarrierAddress2");
                NotifyChanged("CarrierCityStateZipDisplay");
            }
        }
        private string _carrierCountry;
        /// <summary>
        /// Gets or sets the carrier country.
        /// </summary>
        /// <value>
        /// The carrier country.
        /// </value>
        public string CarrierCountry
        {
            get { return _carrierCountry; }
            set
            {
                _carrierCountry = value;
                NotifyChanged("CarrierCountry");
                NotifyChanged("CarrierCityStateZipDisplay");
            }
        }
        private string _carrierCity;
        /// <summary>
        /// Gets or sets the carrier city.
        /// </summary>
        /// <value>
        /// The carrier city.
        /// </value>
        public string CarrierCity
        {
            get { return _carrierCity; }
            set
            {
                _carrierCity = value;
                NotifyChanged("CarrierCity");
                NotifyChanged("CarrierCityStateZipDisplay");
            }
        }
        private string _carrierState;
        /// <summary>
        /// Gets or sets the state of the carrier.
        /// </summary>
        /// <value>
        /// The state of the carrier.
        /// </value>
        public string CarrierState
        {
            get { return _carrierState; }
            set
            {
                _carrierState = value;
                NotifyChanged("CarrierState");
                NotifyChanged("CarrierCityStateZipDisplay");
            }
        }
        private string _carrierZip;
        /// <summary>
        /// Gets or sets the carrier zip.
        /// </summary>
        /// <value>
        /// The carrier zip.
        /// </value>
        public string CarrierZip
        {
            get { return _carrierZip; }
            set
            {
                _carrierZip = value;
                NotifyChanged("CarrierZip");
                NotifyChanged("CarrierCityStateZipDisplay");
            }
        }

        private string _carriercityStateZipDisplay;
        /// <summary>
        /// Gets or sets the carrier city state zip.
        /// </summary>
        /// <value>
        /// The carrier city state zip.
        /// </value>
        public string CarrierCityStateZipDisplay
        {
            // The display is always built from city, state and zip. The value written by the
            // setter is never read.
            get { return CarrierCity + " " + CarrierState + " " + CarrierZip; }
            set { _carriercityStateZipDisplay = value; }
        }
        private string _bookingNumber;
        /// <summary>
        /// Gets or sets the booking number.
        /// </summary>
        /// <value>
        /// The booking number.
        /// </value>
        public string BookingNumber
        {
            get { return _bookingNumber; }
            set { _bookingNumber = value; NotifyChanged("BookingNumber"); }
        }
        private string _orderNumber;
        /// <summary>
        /// Gets or sets the order number.
        /// </summary>
        /// <value>
        /// The order number.
        /// </value>
        public string OrderNumber
        {
            get { return _orderNumber; }
            set { _orderNumber = value; NotifyChanged("OrderNumber"); }
        }
        private string _billOfLading;
        /// <summary>
        /// Gets or sets the bill of lading.
        /// </summary>
        /// <value>
        /// The bill of lading.
        /// </value>
        public string BillOfLading
        {
            get { return _billOfLading; }
            set { _billOfLading = value; NotifyChanged("BillOfLading"); }
        }

        /// <summary>
        /// Gets or sets the bill of lading.
        /// </summary>
        /// <value>
        /// The bill of lading.
        /// </value>
        private UserDefinedComboListViewModel _selectedBillOfLading;
        public UserDefinedComboListViewModel SelectedBillOfLading
        {
            get { return _selectedBillOfLading; }
            set
            {
                _selectedBillOfLading = value;
                if (value != null)
                {
                    BillOfLadingNameUdlvId = value.Id;
                    BillOfLading = value.CodeValue;
                };
            }
        }

        private YardListDataViewModel _selectedToYard;
        /// <summary>
        /// Gets or sets the selected yard.
        /// </summary>
        /// <value>
        /// The selected yard.
        /// </value>
        public YardListDataViewModel SelectedToYard
        {
            get { return _selectedToYard; }
            set
            {
                _selectedToYard = value;
                if (_selectedToYard != null)
                {
                    // A null selection keeps the previous destination id and name.
                    ToYardId = _selectedToYard.Id;
                    DestinationYardName = _selectedToYard.Name;
                }
                NotifyChanged("SelectedToYard");
            }
        }


        private string _destinationYardName;
        /// <summary>
        /// Gets or sets the name of the destination yard.
        /// </summary>
        /// <value>
        /// The name of the destination yard.
        /// </value>
        public string DestinationYardName
        {
            get { return _destinationYardName; }
            set { _destinationYardName = value; NotifyChanged("DestinationYardName"); }
        }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is saved.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is saved; otherwise, <c>false</c>.
        /// </value>
        public bool IsSaved { get; set; }

        private InventoryTagPrintOptionType _inventoryTagPrintOption;
        /// <summary>
        /// Gets or sets the inventory tag print option.
        /// </summary>
        /// <value>
        /// The inventory tag print option.
        /// </value>
        public InventoryTagPrintOptionType InventoryTagPrintOption
        {
            get { return _inventoryTagPrintOption; }
            set
            {
                _inventoryTagPrintOption = value;
                 // The int mirror is updated without a notification. The int setter does not write
                 // back to the enum.
                 _inventoryTagPrintOption2 = (int)value;
            }
        }

        private int _inventoryTagPrintOption2;
        /// <summary>
        /// Gets or sets the inventory tag print option2.
        /// </summary>
        /// <value>
        /// The inventory tag print option2.
        /// </value>
        public int InventoryTagPrintOption2
        {
            get { return _inventoryTagPrintOption2; }
            set
            {
                _inventoryTagPrintOption2 = value;
                NotifyChanged("InventoryTagPrintOption2");
            }
        }

        private decimal _itemGrossWeight;
        /// <summary>
        /// Gets or sets the item gross weight.
        /// </summary>
        /// <value>
        /// The item gross weight.
        /// </value>
        public decimal ItemGrossWeight
        {
            get { return _itemGrossWeight; }
            set
            {
                _itemGrossWeight = value; NotifyChanged("ItemGrossWeight");
            }
        }
        private decimal _itemTareWeight;
        /// <summary>
        /// Gets or sets the item tare weight.
        /// </summary>
        /// <value>
        /// The item tare weight.
        /// </value>
        public decimal ItemTareWeight
        {
            get { return _itemTareWeight; }
            set
            {
                _itemTareWeight = value; NotifyChanged("ItemTareWeight");
            }
        }
        private decimal _itemNetWeight;
        /// <summary>
        /// Gets or sets the item net weight.
        /// </summary>
        /// <value>
        /// The item net weight.
        /// </value>
        public decimal ItemNetWeight
        {
            get { return _itemNetWeight; }
            set
            {
                _itemNetWeight = value; NotifyChanged("ItemNetWeight");
            }
        }

        /// <summary>
        /// Gets or sets the commodity unit list.
        /// </summary>
        /// <value>
        /// The commodity unit list.
        /// </value>
        public ObservableCollection<UserDefinedComboListViewModel> CommodityUnitList
        {
            get { return _commodityUnitList; }
            set { _commodityUnitList = value; }
        }
        /// <summary>
        /// Gets or sets a value indicating whether [automatic create freight].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [automatic create freight]; otherwise, <c>false</c>.
        /// </value>
        public bool AutoCreateFreight { get; set; }

        private string _internalTransferNumber;
        /// <summary>
        /// Gets or sets the internal transfer number.
        /// </summary>
        /// <value>
        /// The internal transfer number.
        /// </value>
        public string InternalTransferNumber
        {
            get { return _internalTransferNumber; }
            set
            {
                _internalTransferNumber = value;
                NotifyChanged("InternalTransferNumber");
            }
        }


        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Assigning Items to itself re-raises ItemCount, SummaryItems, FromYardEditEnabled and
            // ShipmentTypeChangeEnabled whenever an item is added or removed.
            Items = Items;
            NotifyChanged("Items");
        }
        private void UpdateItemWeight()
        {
            try
            {
                // Only loose shipments mirror the head weights onto an item, and only onto the
                // first item.
                if (ShipmentType != ContractShipmentType.Loose)
                    return;

                var item = Items.FirstOrDefault();
                if(item == null)
                    return;
                item.GrossWeight = GrossWeight;
                item.TareWeight = TareWeight;
                // The item net is recomputed from the item's own gross and tare, not copied from
                // the head net.
                item.NetWeight = item.GrossWeight - item.TareWeight;
            }
            catch (Exception ex)
            {
                CODE.Framework.Core.Utilities.LoggingMediator.Log(ex);
                // Errors here are logged and shown to the user, not rethrown, so the scale flow
                // continues.
                Classes.Helpers.MessageBoxHelper.Show(Classes.Helper.GetTextOptionsText(TextBindingName.SHARED_TXT_ERRORINCALCULATION));
            }
        }

        /// <summary>
        /// Gets the freight rate.
        /// </summary>
        private void GetFreightRate()
        {
            // Rates are requested with the source yard as the base yard, and both source and
            // destination in the yard list. With no carrier, the empty Guid returns an empty list
            // and the no rates message is shown.
            List<FreightRateInformation> list = LoadFreightRates(CarrierId ?? Guid.Empty, YardId, new List<Guid>() { YardId, ToYardId });
            if (list.Count == 0)
            {
                Classes.Helpers.MessageBoxHelper.Show(
                    FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.SHIPPING_FRT_MSG_NORATES));
                return;
            }
            // More than one rate opens a selection view, and the result arrives in
            // GetFreightRateResults. A single rate is applied directly.
            if (list.Count > 1)
            {
                var sink = new ViewResultEventSinks();
                sink.ViewClosed += GetFreightRateResults;

                Controller.Action("Shipping", "SelectRate", new { rates = list }, sink);
            }
            else
            {
                var rate = list.First().ConvertToType<FreightRateInformation, FreightRateDataModel>();
                SelectedFreightRate = rate;
                FreightCharge = SelectedFreightRate.Rate;
                StatusMessageHelper.Show(
                 FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.SHIPPING_FRT_MSG_RATESELECTED));
                return;
            }
        }
        /// <summary>
        /// Gets the freight rate results.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="ViewResultEventArgs" /> instance containing the event data.</param>
        private void GetFreightRateResults(object sender, ViewResultEventArgs args)
        {
            var selectedRateModel = args.ViewResult.Model as SelectFreightRateViewModel;
            // Closing the picker without a choice leaves the current rate and charge unchanged.
            if (selectedRateModel == null || selectedRateModel.SelectedRate == null)
                return;

            SelectedFreightRate = selectedRateModel.SelectedRate;
            FreightCharge = SelectedFreightRate.Rate;
        }
        /// <summary>
        /// Freights the rate service call.
        /// </summary>
        /// <param name="request">The request.</param>
        private static GetFreightRatesResponse GetFreightRates(GetFreightRatesRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetFreightRates(request)) as GetFreightRatesResponse;
            if (response == null)
            {
                //In the event we have receive null from the wcf, instantiate and populate the basic response values
                response = ServiceHelper.PopulateNullResponse<GetFreightRatesResponse>();
            }
            return response;
        }
        /// <summary>
        /// Loads the freight rates.
        /// </summary>
        /// <param name="carrierId">The carrier identifier.</param>
        private List<FenlaRa.Service.Contracts.BackOffice.FreightRateInformation> LoadFreightRates(Guid carrierId, Guid commodityYardId, List<Guid> associatedYardIdList)
        {
            var rates = new List<FenlaRa.Service.Contracts.BackOffice.FreightRateInformation>();
            if (carrierId == Guid.Empty)
                return rates;

            var BaseResponse = GetFreightRates(new GetFreightRatesRequest()
            {
                CarrierId = carrierId,
                BaseYardId = commodityYardId,
                YardIdList = associatedYardIdList
            });
            if (BaseResponse.Success)
                rates = BaseResponse.Rates;
            else
                StatusMessageHelper.Show(BaseResponse.FailureInformation);
            return rates;
        }

        /// <summary>
        /// Gets the carrier customer.
        /// </summary>
        private void GetCarrierCustomer()
        {
            var sinks = new ViewResultEventSinks();
            sinks.ViewClosed += GetCarrierCustomerResults;
            Controller.Action("Customer", "CustomerLookupActiveOnly", new { lookupType = Service.Contracts.BackOffice.ContactLookupType.Carrier }, sinks);
        }
        /// <summary>
        /// Gets the carrier customer results.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="ViewResultEventArgs" /> instance containing the event data.</param>
        private void GetCarrierCustomerResults(object sender, ViewResultEventArgs args)
        {
            var returnValue = args.ViewResult.Model as CustomerLookupViewModel;
            if (returnValue == null)
                return;

            //Reset freight
            if (returnValue.SelectedCustomer == null || returnValue.SelectedCustomer.Id != CarrierId)
            {
                SelectedFreightRate = null;
                FreightCharge = null;
            }
            //Check for empty
            if (returnValue.SelectedCustomer == null)
            {
                CarrierId = null;
                CarrierCustomerNumber = "";
                CarrierCompany = "";
                CarrierAddress1 = "";
                CarrierAddress2 = "";
                CarrierCity = "";
                CarrierState = "";
                CarrierZip = "";
                CarrierCountry = "";
                return;
            }
            //Update the object
            CarrierId = returnValue.SelectedCustomer.Id;
            CarrierCustomerNumber = returnValue.SelectedCustomer.CustomerNumber;
            // Falls back to first and last name when there is no company name.
            CarrierCompany = string.IsNullOrEmpty(returnValue.SelectedCustomer.Company)
                ? returnValue.SelectedCustomer.FirstName + " " + returnValue.SelectedCustomer.LastName
                : returnValue.SelectedCustomer.Company;
            CarrierAddress1 = returnValue.SelectedCustomer.Address1;
            CarrierAddress2 = returnValue.SelectedCustomer.Address2;
            CarrierCity = returnValue.SelectedCustomer.City;
            CarrierState = returnValue.SelectedCustomer.State;
            CarrierZip = returnValue.SelectedCustomer.Zip;
            CarrierCountry = returnValue.SelectedCustomer.Country;
            // Raises a change notification with no property named, so bindings refresh after all
            // the carrier fields change.
            NotifyChanged();
        }
        /// <summary>
        /// Gets the scale input.
        /// </summary>
        /// <param name="scaleStyle">The scaleStyle.</param>
        private void GetScaleInput(FenlaRa.Service.Contracts.BackOffice.ScaleStyle scaleStyle)
        {
            // With no scale configured, the user is notified and no reading is taken.
            if (ComputerSettings.ScaleDataList.Count == 0)
            {
                Controller.Notification(
                    TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.FRONT_COUNTER_PURCHASE_NoScale).Text.Replace("<br>", Environment.NewLine));
                return;
            }
            ScaleHelperViewModel.CallScale(new ScaleParameters()
            {
                ScaleStyle = scaleStyle,
                TicketData = new JpeggerCaptureDataModel()
                {
                    TicketNumber = TransferNumber,
                    NumberPrefix = "T",
                    CommodityName = Items.Any() ? Items.First().Description : "",
                    CompanyName = DestinationYardName ?? "",
                    Table = "Shipments",
                    BookingNumber = BookingNumber
                },
                GrossOrQuantityValue = GetScaleInputValue(scaleStyle),
                ReferenceData = new WeightReferenceDataModel()
                {
                    ReferenceType = WeightLogReferenceType.ShipmentHead,
                    ReferenceId = Id
                }
            }, ScaleCallback);
        }
        /// <summary>
        /// Scales the callback.
        /// </summary>
        /// <param name="viewModel">The view model.</param>
        private void ScaleCallback(IViewModelExtended viewModel)
        {
            var scaleView = viewModel as ScaleViewModel;
            if (scaleView == null)
                return;
            SetScaleInput(scaleView);
        }
        /// <summary>
        /// Gets the scale input value.
        /// </summary>
        /// <param name="scaleStyle">The scaleStyle.</param>
        private decimal GetScaleInputValue(FenlaRa.Service.Contracts.BackOffice.ScaleStyle scaleStyle)
        {
            // Any scale style other than gross or tare starts from zero.
            var value = 0m;
            switch (scaleStyle)
            {
                case FenlaRa.Service.Contracts.BackOffice.ScaleStyle.Gross_Weight:
                    value = GrossWeight;
                    break;
                case FenlaRa.Service.Contracts.BackOffice.ScaleStyle.Tare_Weight:
                    value = TareWeight;
                    break;
            }
            return value;
        }

        /// <summary>
        /// Sets the scale input.
        /// </summary>
        /// <param name="scaleViewModel">The scale view model.</param>
        private void SetScaleInput(ScaleViewModel scaleViewModel)
        {
            if (scaleViewModel.ScaleStyle == FenlaRa.Service.Contracts.BackOffice.ScaleStyle.Gross_Weight)
            {
                ScaleUnitOfMeasure = scaleViewModel.UnitsOfMeasure;
                ScaleUnitOfMeasureId = scaleViewModel.UnitsOfMeasureId;
                GrossWeight = scaleViewModel.TotalWeight;
            }
            if (scaleViewModel.ScaleStyle == FenlaRa.Service.Contracts.BackOffice.ScaleStyle.Tare_Weight)
            {
                ScaleUnitOfMeasure = scaleViewModel.UnitsOfMeasure;
                ScaleUnitOfMeasureId = scaleViewModel.UnitsOfMeasureId;
                TareWeight = scaleViewModel.TotalWeight;
            }
            // The net is first computed in the scale's unit. It is then recomputed after the
            // visitor converts gross and tare to the yard default unit.
            NetWeight = GrossWeight - TareWeight;

            // Converts from the unit the scale reported to the yard's default scale weight. The
            // result comes back through ConvertedGross and ConvertedTare, which the visitor sets
            // on this model.
            Accept(new WeightConversionVisitor(scaleViewModel.UnitsOfMeasure, YardOptions.DefaultScaleWeight.ToString()));
            // Writing GrossWeight again also copies the converted value to ItemGrossWeight when
            // the shipment is loose.
            GrossWeight = ConvertedGross;
            TareWeight = ConvertedTare;
            NetWeight = GrossWeight - TareWeight;

            // Item weights are pushed only after conversion, so the first item receives weights in
            // the default unit.
            UpdateItemWeight();

            // Freight is factored again after each scale reading. A share applied before is
            // removed first, so readings do not stack shares.
            UpdateFreightFactoredCost();
        }

        /// <summary>The cost each item was left at by the last freight factoring.</summary>
        private readonly Dictionary<TransferSentItemDataModel, decimal> _freightFactoredCosts = new Dictionary<TransferSentItemDataModel, decimal>();

        /// <summary>
        /// Updates the freight factored cost.
        /// </summary>
        public void UpdateFreightFactoredCost()
        {
            // Returns early when the factor option is off, no freight is set, the freight is zero,
            // or the head gross is zero. The zero gross check keeps the division below from
            // failing.
            if (!FactorFreightChargeInCost || !FreightCharge.HasValue || FreightCharge == 0 || GrossWeight == 0)
                return;

            foreach (var item in Items)
            {
                // The cost before freight is kept on the item before it is raised. A cost still
                // holding an earlier call's share goes back to its pre-freight value first, so
                // repeated calls do not stack the charge; a cost recalculated since has none.
                decimal factoredCost;
                if (_freightFactoredCosts.TryGetValue(item, out factoredCost) && item.Cost == factoredCost)
                    item.Cost = item.PreFreightChargeCost;
                item.PreFreightChargeCost = item.Cost;
                // UnitOfMeasure and each item's UnitOfMeasure must be names of ConversionWeight
                // values. Enum.Parse throws on any other text, including null or empty.
                var uom =
    (ConversionWeight)
        Enum.Parse(typeof(ConversionWeight), UnitOfMeasure);
                var itemUom =
    (ConversionWeight)
        Enum.Parse(typeof(ConversionWeight), item.UnitOfMeasure);

                // The item gross is converted into the head's unit so the ratio against
                // GrossWeight compares like with like.
                item.TempGrossWeight = UnitConverter.ConvertToUnit(item.GrossWeight, itemUom, uom);
                // Spreads the freight charge over items by their share of the head gross weight:
                // charge * (1 - (gross - itemGross) / gross) equals charge * itemGross / gross.
                // With a charge of 100, a head gross of 2000 and an item gross of 500, the item
                // cost rises by 25.
                item.Cost +=  FreightCharge.Value * (1 - ((GrossWeight - item.TempGrossWeight) / GrossWeight));
                _freightFactoredCosts[item] = item.Cost;
            }
        }

        /// <summary>
        /// Adds the material.
        /// </summary>
        private void AddMaterial()
        {
            // A loose shipment holds at most one item.
            if (ShipmentType == ContractShipmentType.Loose && Items.Count == 1)
                return;
            // Once saved, more materials are added only while additional materials are allowed.
            if (IsSaved && AllowAdditionalMaterials == false)
                return;
            // Each item gets its own copy of the unit list, so changes to one item's list do not
            // reach the head or other items.
            var units = new ObservableCollection<UserDefinedComboListViewModel>();
            CommodityUnitList.ToList().ForEach(units.Add);
            var item = new TransferSentItemDataModel(
    new TransferHeadToItemDataModel(YardId, Items, InventoryList))
            {
                TransferSentHeadId = Id,
                Sequence = Items.Count + 1,
                CommodityUnitList = units,
                EditInventoryVisibility = System.Windows.Visibility.Visible
            };

            
            Items.Add(item);
        }
        /// <summary>
        /// Gets the inventory list.
        /// </summary>
        /// <param name="request">The request.</param>
        private static GetInventoryListResponse GetInventoryList(GetInventoryListRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetInventoryList(request)) as GetInventoryListResponse;
            if (response == null)
            {
                //In the event we have receive null from the wcf, instantiate and populate the basic response values
                response = ServiceHelper.PopulateNullResponse<GetInventoryListResponse>();
            }
            return response;
        }
        /// <summary>
        /// Loads the inventory.
        /// </summary>
        private void LoadInventory()
        {
            var response = GetInventoryList(new GetInventoryListRequest()
            {
                ActiveOnly = true,
                Yards = new List<Guid>() {YardId}
            });
            if (response.Success)
            {
                // The list is replaced only on success. On failure the previous inventory stays in
                // place.
                InventoryList = new ObservableCollection<InventoryQuickListDataModel>();
                foreach (var inventory in response.InventoryItems)
                {
                    var model = new InventoryQuickListDataModel()
                    {
                        Id = inventory.Id,
                        InventoryName = inventory.PrintDescription,
                        YardId = inventory.YardId,
                        Code = inventory.Code,
                        CumulativeLoose = inventory.CumulativeLoose,
                        Price = inventory.Price,
                        PriceUnitOfMeasure = inventory.DefaultUnitOfMeasure,
                        DefaultUnitOfMeasure = inventory.DefaultUnitOfMeasure,
                        AverageCost = inventory.AverageCost,
                        TotalAvailable = inventory.TotalAvailable,
                        TotalOnHand = inventory.TotalOnHand,
                        TotalPacked = inventory.TotalPacked,
                        PriceUomId = inventory.PriceUomId,
                        TotalCost = inventory.TotalCost

                    };

                    InventoryList.Add(model);
                }
            }
            else
                MessageBoxHelper.ShowError(response.FailureInformation);
        }

        /// <summary>
        /// Gets the commodity combo lists.
        /// </summary>
        /// <param name="request">The request.</param>
        private static GetContractComboListsResponse GetContractComboLists(GetContractComboListsRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetContractComboLists(request)) as GetContractComboListsResponse;
            if (response == null)
            {
                //In the event we have receive null from the wcf, instantiate and populate the basic response values
                response = ServiceHelper.PopulateNullResponse<GetContractComboListsResponse>();
            }
            return response;
        }
        /// <summary>
        /// Loads the units.
        /// </summary>
        private void LoadUnits()
        {
            var response = GetContractComboLists(new GetContractComboListsRequest()
            {
                IncludeUnits = true
            });
            if (response.Success)
            {
                foreach (var comboList in response.CommodityUnits)
                {
                    CommodityUnitList.Add(new UserDefinedComboListViewModel()
                    {
                        Id = comboList.Id,
                        CodeValue = comboList.Code
                    });

                }
                // Reapplied after units load so that SelectedUnit can now be found in the filled
                // list.
                UnitOfMeasureId = YardOptions.DefaultUomId;
            }
            else
            {
                MessageBoxHelper.ShowError(response.FailureInformation);

            }
        }

        private ObservableCollection<TransferSentItemDataModel> GroupedItems()
        {
            // A loose shipment is shown ungrouped, and the same Items collection is returned.
            if (ShipmentType == ContractShipmentType.Loose)
                return Items;

            var objCol = new ObservableCollection<TransferSentItemDataModel>();

            // Items are grouped by InventoryId. Weights and cost are summed, and descriptive
            // fields are taken from the first item. For example, two items of one inventory with
            // costs 10.005 and 5 give Cost 15.005 and TotalCost "15.01".
            foreach (var item in (from i in Items
                                  group i by i.InventoryId
                                      into gp
                                      select new { gp.Key, InventoryCode = gp.First().InventoryCode, Description = gp.First().Description, Cost = gp.Sum(itm => itm.Cost), TotalCost = string.Format("{0:0.00}", Math.Round(gp.Sum(itm => itm.Cost), 2)), UnitOfMeasure = gp.First().UnitOfMeasure, UnitOfMeasureId = gp.First().UnitOfMeasureId, GrossWeight = gp.Sum(itm => itm.GrossWeight), TareWeight = gp.Sum(itm => itm.TareWeight), NetWeight = gp.Sum(itm => itm.NetWeight), AverageCost = gp.First().AverageCost, MarginCost = gp.First().MarginCost }).ToList())
            {
                var model = new TransferSentItemDataModel(null);
                Mapper.Map(item, model);
                // Self-assignment runs the NetWeight setter, so any side effects it has take place
                // after mapping.
                model.NetWeight = model.NetWeight;
                objCol.Add(model);
            }
            return objCol;
        }




        /// <summary>
        /// Gets or sets the converted gross.
        /// </summary>
        /// <value>
        /// The converted gross.
        /// </value>
        public decimal ConvertedGross
        {
            get { return _convertedGross; }
            set
            {
                _convertedGross = value;
                NotifyChanged("ConvertedGross");
            }
        }

        /// <summary>
        /// Gets or sets the converted tare.
        /// </summary>
        /// <value>
        /// The converted tare.
        /// </value>
        public decimal ConvertedTare
        {
            get { return _convertedTare; }
            set
            {
                _convertedTare = value;
                NotifyChanged("ConvertedTare");
            }
        }

        /// <summary>
        /// Gets or sets the converted net.
        /// </summary>
        /// <value>
        /// The converted net.
        /// </value>
        public decimal ConvertedNet
        {
            get { return _convertedNet; }
            set
            {
                _convertedNet = value;
                NotifyChanged("ConvertedNet");
            }
        }

        /// <summary>
        /// Gets or sets the converted unit of measure.
        /// </summary>
        /// <value>
        /// The converted unit of measure.
        /// </value>
        public string ConvertedUnitOfMeasure
        {
            get { return _convertedUnitOfMeasure; }
            set
            {
                _convertedUnitOfMeasure = value;
                NotifyChanged("ConvertedUnitOfMeasure");
            }
        }

        private string _convertedUnitOfMeasure;
        private decimal _convertedGross;
        private decimal _convertedTare;
        private decimal _convertedNet;

        public void Accept(IWeightConversionVisitor visitor)
        {
            visitor.Visit(this);
        }

        /// <summary>
        /// Passes the head's yard, items and inventory to a new item as one value. The collections
        /// inside are references, so the item sees later changes to them.
        /// </summary>
        public struct TransferHeadToItemDataModel
        {
            public ObservableCollection<InventoryQuickListDataModel> InventoryList;
            public ObservableCollection<TransferSentItemDataModel> Items;
            public Guid YardId;

            public TransferHeadToItemDataModel(Guid yardId, ObservableCollection<TransferSentItemDataModel> items, ObservableCollection<InventoryQuickListDataModel> inventoryList)
            {
                YardId = yardId;
                Items = items;
                InventoryList = inventoryList;
            }
        }

    }
}
