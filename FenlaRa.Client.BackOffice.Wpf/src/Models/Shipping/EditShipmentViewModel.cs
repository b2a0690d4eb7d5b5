/*
 * Holds the editable state of one shipment for a WPF screen: carrier, ship-from, booking and
 * container details, dates and weights, with change notifications for bound controls. Each of the
 * three constructors calls InitializeData first, then LoadRolePermissions, then loads the
 * contract. For a new shipment it then fetches the next number; for an existing one it loads the
 * combo lists for that shipment. Several values are derived rather than stored: net weight,
 * balance weight and the combined date-and-time values. Some display getters write private
 * converted weights that other getters read, so the order in which the view reads them matters.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Interop;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Models.Customer;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
  public partial class EditShipmentViewModel : IdentifiableViewModel, IViewModelExtended
  {
    /// <summary>
    /// Booking and container entry start enabled; setting a non-null BookingId or ContainerId turns
    /// them off.
    /// </summary>
    private bool _bookingEntryEnabled = true;
    private bool _containerEntryEnabled = true;
    /// <summary>
    /// Hidden rather than Collapsed, so the ship-from edit area keeps its layout space while
    /// invisible.
    /// </summary>
    private Visibility _shipFromEditVisibility = Visibility.Hidden;

    /// <summary>
    /// Only the second constructor assigns this; the other two leave it false. Because it is
    /// assigned after LoadRolePermissions, that call always sees false.
    /// </summary>
    private readonly bool _isViewOnly;

    #region Constructor 

    /// <summary>
    /// Guid.Empty for shipmentId means a new shipment: a number is fetched and IsNewShipment is
    /// set. Any other id loads the combo lists for that shipment instead. A supplied booking fixes
    /// the booking id and number and locks booking entry.
    /// </summary>
    public EditShipmentViewModel(Guid shipmentId, Guid contractId, bool isAddShipment = false, decimal tareWeight = 0,
                                 UserDefinedListValueInformation booking = null, ContractShipmentType? stype = null,
                                 Guid? dispatchWorkOrderId = null)
    {
      InitializeData();
      TareWeight = tareWeight;
      IsAddShipment = isAddShipment;

      // Only this constructor records a dispatch work order; the other two leave the field null.
      _dispatchWorkOrderId = dispatchWorkOrderId;
      LoadRolePermissions();
      LoadContractData(contractId);
      // The contract is loaded before this branch, so both GetNextNumber and LoadComboLists run
      // with contract data already in place.
      if (shipmentId == Guid.Empty)
      {
        GetNextNumber();
        IsNewShipment = true;
      }
      else
      {
        LoadComboLists(shipmentId);
      }
      if (booking != null)
      {
        BookingId = booking.Id;
        BookingNumber = booking.CodeValue;
        BookingEntryEnabled = false;
      }
      if (stype != null)
      {
        // Applied only when a type is passed; otherwise ShipmentType keeps whatever the earlier
        // loading steps set.
        ShipmentType = (ContractShipmentType) stype;
      }
      // Runs OnClose whenever the view-model's Closed event fires; each constructor wires this as
      // its last step.
      Closed += (sender, args) => OnClose();
    }

    /// <summary>
    /// For opening an existing shipment when no contract id is at hand: the contract is found from
    /// the shipment id, then the combo lists are loaded.
    /// </summary>
    public EditShipmentViewModel(Guid shipmentId, bool isViewOnly = false)
    {
      InitializeData();
      LoadRolePermissions();
      _isViewOnly = isViewOnly;
      LoadContractDataFromShipmentId(shipmentId);
      LoadComboLists(shipmentId);
      Closed += (sender, args) => OnClose();
    }

    /// <summary>
    /// Always creates a new shipment. Items are loaded only for Containerized, and only from the
    /// first id in itemIds. For example, three ids with Containerized load the first id with the
    /// given loose and tare weights and ignore the other two. For any other type itemIds is never
    /// read, but a null itemIds with Containerized makes Any throw.
    /// </summary>
    public EditShipmentViewModel(Guid contractId, ContractShipmentType stype, List<Guid> itemIds,
                                 decimal shipmentLooseWeight,
                                 decimal shipmentTareWeight)
    {
      InitializeData();
      LoadRolePermissions();
      LoadContractData(contractId);
      GetNextNumber();
      IsNewShipment = true;
      ShipmentType = stype;
      if (stype == ContractShipmentType.Containerized && itemIds.Any())
      {
        Guid contracItemId = itemIds.First();
        LoadContractItems(contracItemId, shipmentLooseWeight, shipmentTareWeight);
      }

      Closed += (sender, args) => OnClose();
    }

    #endregion

    #region Properties

    #region Public

    private bool _canUnlockShipment;

    /// <summary>
    /// OrderWeightDisplay uses this field to pick the matching entry in OrderWeights.
    /// </summary>
    public Guid ContractItemId;

    /// <summary>
    /// Visible when ShipmentType2 is zero or the shipment is containerized. This is the exact
    /// opposite of the case in which MaterialButtonText shows "Pack List". It raises no change
    /// notification of its own.
    /// </summary>
    public Visibility BalanceVisibility
    {
      get
      {
        return ShipmentType2 == 0 || ShipmentType == ContractShipmentType.Containerized
                 ? Visibility.Visible
                 : Visibility.Collapsed;
      }
    }

    public decimal BalanceWeight { get; set; }

    /// <summary>
    /// Reading this also writes BalanceWeight. The result uses ConvertedOrderWeight, which is set
    /// only when OrderWeightDisplay is read, so reading this first uses a stale converted order
    /// weight. If OrderWeight is zero, the balance is 0.00.
    /// </summary>
    public string BalanceWeightDisplay
    {
      get
      {
        BalanceWeight = 0;
        if (!OrderWeight.Equals(0m))
        {
          // Example: converted order 1000, converted shipped 400, gross 500 and tare 200 give net
          // 300, so the balance is 1000 - 400 - 300 = 300.00.
          BalanceWeight = ConvertedOrderWeight - ConvertedShippedWeight - NetWeight;
        }
        // Two decimals, formatted with the current culture.
        return string.Format("{0:0.00}", BalanceWeight);
      }
    }

    public bool BillNow { get; set; }

    public string BillOfLadingDisplay
    {
      // Label texts like this one are fetched on every get and never send change notifications.
      get { return Helper.GetTextOptionsText(TextBindingName.ShippingBillOfLading); }
    }

    public Guid BillToId { get; set; }

    public bool BookingEntryEnabled
    {
      get { return _bookingEntryEnabled; }
      set
      {
        _bookingEntryEnabled = value;
        NotifyChanged("BookingEntryEnabled");
      }
    }

    /// <summary>
    /// A null id re-enables booking entry and any value disables it. Only BookingEntryEnabled is
    /// notified, not BookingId.
    /// </summary>
    public Guid? BookingId
    {
      get { return _bookingId; }
      set
      {
        _bookingId = value;
        BookingEntryEnabled = _bookingId == null;
      }
    }

    public string BookingNumber
    {
      get { return _bookingNumber; }
      set
      {
        _bookingNumber = value;
        NotifyChanged("BookingNumber");
      }
    }

    public Guid? ContractId { get; set; }
    

    public Guid? ContractMaterialId { get; set; }

    public string CustomerDisplay
    {
      get { return Helper.GetTextOptionsText(TextBindingName.Customer); }
    }

    public string CustomerNumberDisplay
    {
      get { return Helper.GetTextOptionsText(TextBindingName.CustomerNumber); }
    }

    public DateTime DateCreated { get; set; }

    public string DateCreatedDisplay
    {
      get { return DateCreated.ToShortDateString(); }
    }


    public string DateInDisplay
    {
      get { return Helper.GetTextOptionsText(TextBindingName.ShipmentDateIn); }
    }

    public string DateOutDisplay
    {
      get { return Helper.GetTextOptionsText(TextBindingName.ShipmentDateOut); }
    }



    public bool AutoCreateFreight { get; set; }

    public string DeliveryDateDisplay
    {
      get { return Helper.GetTextOptionsText(TextBindingName.ShipmentDeliveryDate); }
    }

    public string DeliveryTimeDisplay
    {
      get { return Helper.GetTextOptionsText(TextBindingName.ShipmentDeliveryTime); }
    }

    public string DeliveryVehicleIdNumber { get; set; }

    public string Description { get; set; }

    public string DispatchDisplay
    {
      // Adds ": " after the label text so the view can place a value right after it.
      get { return Helper.GetTextOptionsText(TextBindingName.Dispatch) + ": "; }
    }

    public string DriverDisplay
    {
      get { return Helper.GetTextOptionsText(TextBindingName.Driver); }
    }

    public string DriverName { get; set; }

    public bool EnabledView
    {
      get { return _enabledView; }
      set
      {
        _enabledView = value;
        NotifyChanged("EnabledView");
      }
    }

    public Visibility FetchVisibility
    {
      // Follows the yard option on each read; Hidden keeps the fetch control's layout space.
      get { return YardOptions.JpeggerUseFetch ? Visibility.Visible : Visibility.Hidden; }
    }


    public string FreightOnBoardDisplay
    {
      get { return Helper.GetTextOptionsText(TextBindingName.ShippingFreightOnBoard); }
    }

    public ObservableCollection<UserDefinedComboListViewModel> FreightOnBoardList { get; set; }
    public Guid? FreightOnBoardUdlvId { get; set; }

    public string FreightTermsDisplay
    {
      get { return Helper.GetTextOptionsText(TextBindingName.FreightTerms); }
    }

    public ObservableCollection<UserDefinedComboListViewModel> FreightTermsList { get; set; }
    public Guid? FreightTermsUdlvId { get; set; }

    /// <summary>
    /// Every set refreshes the scale and ship weights, but the shown code sends no GrossWeight
    /// notification.
    /// </summary>
    public decimal GrossWeight
    {
      get { return _grossWeight; }
      set
      {
        _grossWeight = value;
        UpdateScaleWeights();
        UpdateShipWeights();
      }
    }


    public string GrossWeightDisplay
    {
      get { return Helper.GetTextOptionsText(TextBindingName.ShipmentGrossWeight); }
    }

    public Guid Id { get; set; }

    public string InternalShipmentNumber { get; set; }
    /// <summary>
    /// Changing the invoice link re-evaluates all actions, since state such as CanClose depends on
    /// whether an invoice exists.
    /// </summary>
    public Guid? InvoiceHeadId
    {
      get { return _invoiceHeadId; }
      set
      {
        _invoiceHeadId = value;
        InvalidateAllActions();
      }
    }

    public bool InvoiceOnMillOn { get; set; }

    public bool IsAddShipment { get; set; }

    public bool IsNewShipment { get; set; }
    public bool JpeggerFetchSent { get; set; }

    public decimal LoosePrice { get; set; }

    public List<EnumsForBinding<ContractShipmentType>> ContractShipmentTypeList { get; private set; }

    /// <summary>
    /// Takes the date from DayManifest and the hours, minutes and seconds from TimeManifest;
    /// milliseconds are dropped. If either part is null the result is null. For example, any day
    /// combined with a time of 14:30:15 gives that day at 14:30:15.
    /// </summary>
    public DateTime? ManifestDate
    {
      get
      {
        return DayManifest != null && TimeManifest != null
                 ? new DateTime(DayManifest.Value.Year, DayManifest.Value.Month, DayManifest.Value.Day,
                                TimeManifest.Value.TimeOfDay.Hours, TimeManifest.Value.TimeOfDay.Minutes, TimeManifest.Value.TimeOfDay.Seconds)
                 : null;

      }
    }

    /// <summary>
    /// Only non-empty values are copied to ShipmentMaterialDisplay, so clearing Material leaves the
    /// previous display text in place.
    /// </summary>
    public string Material
    {
      get { return _material; }
      set
      {
        _material = value;
        if (!string.IsNullOrEmpty(_material))
        {
          ShipmentMaterialDisplay = _material;
        }

        NotifyChanged("Material");
      }
    }


    public decimal MaxShipmentWeight { get; set; }
    public decimal MillNetWeight { get; set; }
    public string MillTicket { get; set; }

    public decimal MinShipmentWeight { get; set; }

    public string NetWeightDisplay
    {
      get { return Helper.GetTextOptionsText(TextBindingName.ShipmentNetWeight); }
    }

    /// <summary>
    /// CanClose reads this, but setting it notifies only NotInvoiceView itself.
    /// </summary>
    public bool NotInvoiceView
    {
      get { return _notInvoiceView; }

      set
      {
        _notInvoiceView = value;
        NotifyChanged("NotInvoiceView");
      }
    }


    public string OrderNumber { get; set; }

    public string OrderNumberDisplay
    {
      get { return Helper.GetTextOptionsText(TextBindingName.ShipmentOrderNumber); }
    }

    public decimal OrderWeight { get; set; }

    /// <summary>
    /// Resets ConvertedOrderWeight, finds the OrderWeights entry for ContractItemId, and converts
    /// OrderWeight from that entry's unit into UnitOfMeasure. If no entry matches, it shows 0.00. A
    /// null OrderWeights makes FirstOrDefault throw.
    /// </summary>
    public string OrderWeightDisplay
    {
      get
      {

        ConvertedOrderWeight = 0;
        // The matched entry supplies only the source unit; the amount converted is this
        // view-model's OrderWeight.
        var itemWeight = OrderWeights.FirstOrDefault(i => i.ContractItemId == ContractItemId);
        if (itemWeight != null)
        {
          
          ConvertedOrderWeight = UnitConverter.ConvertToUnit(OrderWeight, itemWeight.UnitOfMeasure, UnitOfMeasure, false);
        }
        return string.Format("{0:0.00}", ConvertedOrderWeight);
      }
    }

    public List<OrderWeightInformation> OrderWeights { get; set; }

    public Guid? PackListHeadId { get; set; }
    public long? PackListNumber { get; set; }

    public List<FreightRateInformation> Rates { get; set; }

    public decimal ScaleGrossWeight { get; set; }

    /// <summary>
    /// Formats GrossWeight, not ScaleGrossWeight; the net and tare displays below likewise format
    /// NetWeight and TareWeight.
    /// </summary>
    public string ScaleGrossWeightDisplay
    {
      get { return string.Format("{0:0.00}", GrossWeight); }
    }

    /// <summary>
    /// Computed only from the two Scale values and independent of GrossWeight and TareWeight.
    /// </summary>
    public decimal ScaleNetWeight
    {
      get { return ScaleGrossWeight - ScaleTareWeight; }
    }

    public string ScaleNetWeightDisplay
    {
      get { return string.Format("{0:0.00}", NetWeight); }
    }

    public decimal ScaleTareWeight { get; set; }

    public string ScaleTareWeightDisplay
    {
      get { return string.Format("{0:0.00}", TareWeight); }
    }

    public string ScaleWeightDisplay
    {
      get { return Helper.GetTextOptionsText(TextBindingName.ShipmentScaleWeight); }
    }

    public string SealDisplay
    {
      get { return Helper.GetTextOptionsText(TextBindingName.Seal); }
    }

    public string SealNumber { get; set; }


    public string ShipFromCompany { get; set; }

    public string ShipFromDisplay
    {
      get { return Helper.GetTextOptionsText(TextBindingName.ShipFrom); }
    }

    public Visibility ShipFromEditVisibility
    {
      get { return _shipFromEditVisibility; }
      set
      {
        _shipFromEditVisibility = value;
        NotifyChanged("ShipFromEditVisibility");
      }
    }

    /// <summary>
    /// A null id calls DefaultShipFromToYard. The EditShipFromVisibility notification is sent
    /// afterwards, so the view reads ShipFromId as it stands once that default has run.
    /// </summary>
    public Guid? ShipFromId
    {
      get { return _shipFromId; }
      set
      {
        _shipFromId = value;
        if (_shipFromId == null)
          DefaultShipFromToYard();
        NotifyChanged("EditShipFromVisibility");
      }
    }

    /// <summary>
    /// Collapsed when there is no ship-from id, so the edit control takes no space.
    /// </summary>
    public Visibility EditShipFromVisibility
    {
      get { return ShipFromId == null ? Visibility.Collapsed : Visibility.Visible; }
    }


    public ObservableCollection<CustomerAddressDataViewModel> AddressList { get; set; }

    public ObservableCollection<UserDefinedComboListViewModel> BillOfLadingList { get; set; }
    public Guid? BillOfLadingNameUdlvId { get
    {
      return _billOfLadingNameUdlvId;
    }
      set
      {
        _billOfLadingNameUdlvId = value;
        NotifyChanged("BillOfLadingNameUdlvId");
      }
    }
    public Guid? BillOfLadingTypeId { get; set; }

    /// <summary>
    /// Closing requires all three: no invoice, a status other than Shipped, and NotInvoiceView set.
    /// </summary>
    public bool CanClose
    {
      get { return (InvoiceHeadId == null) && ShipmentStatus != ShipmentStatus.Shipped && NotInvoiceView; }
    }

    public string CarrierAddress1 { get; set; }
    /// <summary>
    /// The setter notifies only CarrierAddress2Visibility, which is computed from this value.
    /// </summary>
    public string CarrierAddress2
    {
      get { return _carrierAddress2; }
      set { _carrierAddress2 = value; NotifyChanged("CarrierAddress2Visibility"); }
    }

    public Visibility CarrierAddress2Visibility
    {
      get
      {
        return !string.IsNullOrEmpty(CarrierAddress2) ? Visibility.Visible : Visibility.Collapsed;
      }
    }
    public Guid? CarrierAddressId { get; set; }


    public string CarrierCity { get; set; }

    /// <summary>
    /// The getter always rebuilds the text from the three parts, joined by single spaces. A null
    /// part becomes empty, so city "Austin", null state and zip "78701" give "Austin  78701".
    /// </summary>
    public string CarrierCityStateZipDisplay
    {
      get
      {
        return CarrierCity + " " + CarrierState + " " + CarrierZip;
      }
      set { _carriercityStateZipDisplay = value; }
    }

    public string CarrierCompany { get; set; }
    public string CarrierCountry { get; set; }

    public string CarrierCustomerNumber { get; set; }

    public string CarrierDisplay
    {
      get { return Helper.GetTextOptionsText(TextBindingName.ShippingCarrier) + ":"; }
    }

    /// <summary>
    /// Freight rates are loaded only for a non-null, non-empty id. Clearing the carrier keeps the
    /// previously loaded Rates, and no notification is sent.
    /// </summary>
    public Guid? CarrierId
    {
      get { return _carrierId; }
      set
      {
        _carrierId = value;
        if ((_carrierId == Guid.Empty) || (_carrierId == null))
          return;
        LoadFreightRates();
      }
    }


    public string CarrierState { get; set; }
    public string CarrierZip { get; set; }

    public string CityDisplay
    {
      get { return Helper.GetTextOptionsText(TextBindingName.City); }
    }

    /// <summary>
    /// Joins the three label texts, not address values.
    /// </summary>
    public string CityStateZipDisplay
    {
      get { return CityDisplay + " " + StateDisplay + " " + ZipDisplay; }
    }

    public string CompanyDisplay
    {
      get { return Helper.GetTextOptionsText(TextBindingName.Company); }
    }

    public string ContactDisplay
    {
      get { return Helper.GetTextOptionsText(TextBindingName.Contact); }
    }

    public bool ContainerEntryEnabled
    {
      get { return _containerEntryEnabled; }
      set
      {
        _containerEntryEnabled = value;
        NotifyChanged("ContainerEntryEnabled");
      }
    }

    /// <summary>
    /// Same pattern as BookingId: a null id re-enables container entry and any value locks it.
    /// </summary>
    public Guid? ContainerId
    {
      get { return _containerId; }
      set
      {
        _containerId = value;
        ContainerEntryEnabled = _containerId == null;
      }
    }

    public string ContainerNumber
    {
      get { return _containerNumber; }
      set
      {
        _containerNumber = value;
        NotifyChanged("ContainerNumber");
      }
    }

    public ViewAction ContainerSearchCommand { get; set; }

    public ContainerStatus? ContainerStatus { get; set; }

    public string ContractDescription { get; set; }

    public string ContractDescriptionDisplay
    {
      get { return Helper.GetTextOptionsText(TextBindingName.ContractDescription); }
    }

    public Guid? ContractHeadId { get; set; }
  

   

    public long ContractNumber { get; set; }


    /// <summary>
    /// Written by OrderWeightDisplay and read by BalanceWeightDisplay; both weights are in
    /// UnitOfMeasure units.
    /// </summary>
    private decimal ConvertedOrderWeight { get; set; }
    private decimal ConvertedShippedWeight { get; set; }



    public string CountryDisplay
    {
      get { return Helper.GetTextOptionsText(TextBindingName.Country); }
    }
    public Guid CreatedByUserId { get; set; }

    /// <summary>
    /// Built like ManifestDate, from DayDelivered and TimeDelivered.
    /// </summary>
    public DateTime? DateDelivered
    {
      get
      {
        return DayDelivered != null && TimeDelivered != null
                 ? new DateTime(DayDelivered.Value.Year, DayDelivered.Value.Month, DayDelivered.Value.Day,
                                TimeDelivered.Value.TimeOfDay.Hours, TimeDelivered.Value.TimeOfDay.Minutes,
                                TimeDelivered.Value.TimeOfDay.Seconds)
                 : null;
      }
    }

    public DateTime? DateShipped
    {
      get
      {
        return DayShipped != null && TimeShipped != null
                 ? new DateTime(DayShipped.Value.Year, DayShipped.Value.Month, DayShipped.Value.Day,
                                TimeShipped.Value.TimeOfDay.Hours, TimeShipped.Value.TimeOfDay.Minutes,
                                TimeShipped.Value.TimeOfDay.Seconds)
                 : null;
      }
    }

    /// <summary>
    /// Empty when either the day or the time of shipment is missing.
    /// </summary>
    public string DateShippedDisplay
    {
      get {
        return DateShipped.HasValue ? DateShipped.Value.ToShortDateString() : "";
      }
    }

    /// <summary>
    /// Setting null stores it and returns without any notification. When no delivery time exists
    /// yet, the current local clock time is put on the chosen day; for example, with the clock at
    /// 09:05:30, TimeDelivered becomes that day at 09:05:30. An existing time is kept.
    /// </summary>
    public DateTime? DayDelivered
    {
      get { return _dayDelivered; }
      set
      {
        _dayDelivered = value;
        if (_dayDelivered == null) return;
        var day = (DateTime)_dayDelivered;
        if (TimeDelivered == null)
        {
          var now = DateTime.Now;
          var time = new DateTime(now.Year,now.Month,now.Day,DateTime.Now.TimeOfDay.Hours,DateTime.Now.TimeOfDay.Minutes, DateTime.Now.TimeOfDay.Seconds );
          TimeDelivered = new DateTime(day.Year, day.Month, day.Day,
                                time.TimeOfDay.Hours, time.TimeOfDay.Minutes,
                                time.TimeOfDay.Seconds);
        }

        // The combined DateDelivered depends on the day, so both are notified.
        NotifyChanged("DateDelivered");
        NotifyChanged("DayDelivered");
      }
    }

    /// <summary>
    /// Same defaulting as DayDelivered, applied to TimeManifest, with ManifestDate notified.
    /// </summary>
    public DateTime? DayManifest
    {
      get { return _dayManifest; }
      set
      {
        _dayManifest = value;
        if (_dayManifest == null) return;
        var day = (DateTime)_dayManifest;
        if (TimeManifest == null)
        {
          var now = DateTime.Now;
          var time = new DateTime(now.Year, now.Month, now.Day, DateTime.Now.TimeOfDay.Hours, DateTime.Now.TimeOfDay.Minutes, DateTime.Now.TimeOfDay.Seconds);
          TimeManifest = new DateTime(day.Year, day.Month, day.Day,
                                time.TimeOfDay.Hours, time.TimeOfDay.Minutes,
                                time.TimeOfDay.Seconds);
        }
        NotifyChanged("ManifestDate");
        NotifyChanged("DayManifest");
      }
    }

    /// <summary>
    /// Same defaulting as DayDelivered, applied to TimeShipped, with DateShipped notified.
    /// </summary>
    public DateTime? DayShipped
    {
      get { return _dayShipped; }
      set
      {
        _dayShipped = value;
        if (_dayShipped == null) return;
        var day = (DateTime) _dayShipped;
        if (TimeShipped == null)
        {
          var now = DateTime.Now;
          var time = new DateTime(now.Year,now.Month,now.Day,DateTime.Now.TimeOfDay.Hours,DateTime.Now.TimeOfDay.Minutes, DateTime.Now.TimeOfDay.Seconds );
          TimeShipped = new DateTime(day.Year, day.Month, day.Day,
                                time.TimeOfDay.Hours, time.TimeOfDay.Minutes,
                                time.TimeOfDay.Seconds);
        }

        NotifyChanged("DateShipped");
        NotifyChanged("DayShipped");
      }
    }

    public ViewAction FetchCmd { get; set; }

    /// <summary>
    /// "Pack List" exactly when the balance is collapsed, that is for a non-containerized shipment
    /// with a non-zero ShipmentType2.
    /// </summary>
    public string MaterialButtonText
    {
      get
      {
        if (ShipmentType != ContractShipmentType.Containerized && ShipmentType2 != 0)
        {
          return "Pack List";
        }
        else
        {
          return "Material";
        }
      }
    }

    public ViewAction MaterialLookupCommand { get; set; }

    /// <summary>
    /// Becomes negative if tare exceeds gross, and that value flows into BalanceWeightDisplay.
    /// </summary>
    public decimal NetWeight
    {
      get { return GrossWeight - TareWeight; }
    }


    public ViewAction HoldCmd { get; set; }

    public Guid? RelatedWorkOrderId
    {
      get { return _relatedWorkOrderId; }
      set { _relatedWorkOrderId = value; NotifyChanged("RelatedWorkOrderId"); }
    }
    public string RelatedWorkOrderNumber
    {
      get { return _relatedWorkOrderNumber; }
      set { _relatedWorkOrderNumber = value; NotifyChanged("RelatedWorkOrderNumber"); }
    }

    public ViewAction ReprintCmd { get; set; }

    /// <summary>
    /// Hidden rather than Collapsed, so the reprint control keeps its layout space.
    /// </summary>
    public Visibility ReprintVisibility
    {
      get
      {
        //Reprint for anything saved or shipped
        return ((ShipmentStatus == ShipmentStatus.Saved) || (ShipmentStatus == ShipmentStatus.Shipped) ? Visibility.Visible : Visibility.Hidden);
      }
    }

    public string ShipFromAddress1 { get; set; }
    public string ShipFromAddress2 { get; set; }

    public string ShipFromCity { get; set; }

    /// <summary>
    /// Built the same way as CarrierCityStateZipDisplay, from the ship-from parts.
    /// </summary>
    public string ShipFromCityStateZipDisplay
    {
      get
      {
        return ShipFromCity + " " + ShipFromState + " " + ShipFromZip;
      }
      set { _shipfromcityStateZipDisplay = value; }
    }

    public string ShipFromCountry { get; set; }

    public string ShipFromCustomerNumber { get; set; }

    public string ShipFromState { get; set; }
    public string ShipFromZip { get; set; }


    private Guid? _bookingId;
    private string _bookingNumber;


    private string _material;
    private bool _notInvoiceView;
    private string _shiptocityStateZipDisplay;
    private string _carrierAddress2;
    private string _carriercityStateZipDisplay;
    private Guid? _carrierId;
    private Guid? _shipFromId;
    private string _shipfromcityStateZipDisplay;
    private DateTime? _dayDelivered;
    private DateTime? _dayManifest;
    private DateTime? _dayShipped;
    /// <summary>
    /// Set only by the first constructor; the other two leave it null.
    /// </summary>
    private Guid? _dispatchWorkOrderId;
    private bool _enabledView;
    private Guid? _invoiceHeadId;



    private Guid? _relatedWorkOrderId;
    private string _relatedWorkOrderNumber;
    private decimal _grossWeight;
    private Guid? _containerId;
    private string _containerNumber;
    private bool _isSaved;
    private string _contractItemUnitOfMeasure;



    private Guid _contractItemUnitOfMeasureId;
    private Guid? _billOfLadingNameUdlvId;

    /// <summary>
    /// Adds " #" after the booking label text.
    /// </summary>
    public string BookingNumberDisplay
    {
      get { return Helper.GetTextOptionsText(TextBindingName.ABookingWord) + " #"; }
    }

    public string ContainerNumberDisplay
    {
      get { return Helper.GetTextOptionsText(TextBindingName.ACustomersContainerWord); }
    }

    #endregion // Public

    #region Private

    private List<UserDefinedComboListViewModel> _unitList;

    private int _shipmentType2;

    private bool _canEditShipFrom;
    private DateTime? _dateDelivered;
    private DateTime? _dateShipped;
    private Guid? _freightOnBoardUdlvId;
    private Guid? _freightTermsUdlvId;
    private Guid? _intialPackingListId;
    private ShippingContactType _lookupType;
    private DateTime? _manifestDate;
    private string _shipmentMaterialDisplay;
    private long _shipmentNumber;
    private ShipmentStatus _shipmentStatus;
    private ContractShipmentType _shipmentType;
    private string _shipToAddress2;
    private Guid? _shipViaUdlvId;
    private decimal _tareWeight;
    private DateTime? _timeDelivered;
    private DateTime? _timeManifest;
    private DateTime? _timeShipped;
    private string _unitOfMeasure;

    #endregion

    #endregion

    #region Events

    /// <summary>
    /// Command slots that the view binds to; they carry no logic here and stay null until assigned.
    /// </summary>
    public ViewAction BookingSearchCommand { get; set; }

    public ViewAction CarrierAddressSearchCommand { get; set; }

    public ViewAction CarrierCustomerSearchCommand { get; set; }

    public ViewAction CloseCmd { get; set; }

    public ViewAction EditCarrierCustomerCommand { get; set; }

    public ViewAction EditShipFromCustomerCommand { get; set; }

    public ViewAction EditShipToCustomerCommand { get; set; }

    public ViewAction GrossWeightCmd { get; set; }

    public ViewAction PackListLookupCommand { get; set; }



    public ViewAction ShipFromCustomerSearchCommand { get; set; }

    public ViewAction ShipFromInfoCommand { get; set; }
    #endregion
  }
}
