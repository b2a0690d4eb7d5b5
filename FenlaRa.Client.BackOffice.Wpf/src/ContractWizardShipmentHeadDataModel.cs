/*
 * Holds the header of a shipment on a contract as a WPF view model, with weights, addresses,
 * booking and container details, and lock information. Several setters drive enable flags, and
 * each flag raises its own change notification. A ShipmentStatus of Open turns BillEnabled on, and
 * a non-null BookingId or ContainerId turns off the matching entry flag.
 * CalculateTotalShipmentCost sums the non-closed items in ShipmentItems into ExtendedAmount. The
 * constructor sets a closed status, so billing starts disabled, and no booking or container, so
 * both entries start enabled. It also creates an empty item list and stamps the lock fields with
 * the current time, machine name and user.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Models.Shipping;
using FenlaRa.Client.BackOffice.Wpf.Models.User;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf
{
    public class ContractWizardShipmentHeadDataModel : ViewModel
    {
        /// <summary>
        /// Backing field for ExtendedAmount; CalculateTotalShipmentCost writes it through the
        /// property so the change is raised.
        /// </summary>
        private decimal _shipmentInventoryCost;
        /// <summary>
        /// Setting this raises ExtendedAmount, so a binding to
        /// ExtendedAmount itself is told about the change.
        /// </summary>
        public decimal ExtendedAmount
        {
            get
            {
                return _shipmentInventoryCost;
            }
            set
            {
                _shipmentInventoryCost = value;
                NotifyChanged("ExtendedAmount");
            }
        }
        private bool _billEnabled;
        /// <summary>
        /// Normally driven by ShipmentStatus. It can also be set directly, but the next status
        /// assignment overwrites it.
        /// </summary>
        public bool BillEnabled
        {
            get
            {
                return _billEnabled;
            }
            set
            {
                _billEnabled = value;
                NotifyChanged("BillEnabled");
            }
        }
        public Guid Id { get; set; }
        public Guid? ShipFromId { get; set; }
        public Guid ContractHeadId { get; set; }
        public long? InvoiceNumber { get; set; }
        public Guid? InvoiceHeadId { get; set; }
        public decimal? InvoiceAmount { get; set; }
        public Guid BillToId { get; set; }
        public Guid ShipToId { get; set; }


        public Guid UnitOfMeasureId { get; set; }


        public Guid? CarrierId { get; set; }
        public Guid? FreightOnBoardUdlvId { get; set; }
        public Guid? FreightTermsUdlvId { get; set; }
        public Guid? ShipViaUdlvId { get; set; }
        public Guid? PackListHeadId { get; set; }
        public Guid CreatedByUserId { get; set; }
        public Guid? BillOfLadingNameUdlvId { get; set; }

        private long _shipmentNumber;
        /// <summary>
        /// Raises ShipmentNumber on every set, even when the value doesn't change.
        /// </summary>
        public long ShipmentNumber { get { return _shipmentNumber; } set { _shipmentNumber = value; NotifyChanged("ShipmentNumber"); } }

        private ShipmentStatus _shipmentStatus;
        /// <summary>
        /// Assigning recomputes BillEnabled: true only for Open, false for every other status. The
        /// status itself raises no notification; only BillEnabled does.
        /// </summary>
        public ShipmentStatus ShipmentStatus
        {
            get
            {
                return _shipmentStatus;
            }
            set
            {
                _shipmentStatus = value;
                BillEnabled = (_shipmentStatus == ShipmentStatus.Open) ? true : false;
            }
        }

        public DateTime DateCreated { get; set; }
        public DateTime? DateShipped { get; set; }

        /// <summary>
        /// Plain values with no notification, unlike GrossWeight, TareWeight and NetWeight below.
        /// Nothing here derives a net weight from gross and tare.
        /// </summary>
        public decimal ScaleGrossWeight { get; set; }
        public decimal ScaleTareWeight { get; set; }
        public decimal ScaleNetWeight { get; set; }

        private decimal _grossWeight;
        /// <summary>
        /// Each weight is stored as given, and NetWeight is not computed from GrossWeight minus
        /// TareWeight.
        /// </summary>
        public decimal GrossWeight { get { return _grossWeight; } set { { _grossWeight = value; NotifyChanged("GrossWeight"); } } }
        private decimal _tareWeight;
        public decimal TareWeight { get { return _tareWeight; } set { { _tareWeight = value; NotifyChanged("TareWeight"); } } }
        private decimal _netWeight;
        public decimal NetWeight { get { return _netWeight; } set { { _netWeight = value; NotifyChanged("NetWeight"); } } }

        /// <summary>
        /// Separate values from the notifying weights above; setting one side doesn't update the
        /// other.
        /// </summary>
        public decimal GrossWeightDisplay { get; set; }
        public decimal TareWeightDisplay { get; set; }
        public decimal NetWeightDisplay { get; set; }
        public decimal MillNetWeight { get; set; }

        private string _unitOfMeasure;
        public string UnitOfMeasure
        {
            get
            {
                return _unitOfMeasure;
            }
            set
            {
                _unitOfMeasure = value;
                NotifyChanged("UnitOfMeasure");
            }
        }
        public string OrderNumber { get; set; }
        public string DeliveryVehicleIdNumber { get; set; }
        public string DriverName { get; set; }

        private string _bookingNumber;
        public string BookingNumber
        {
            get
            {
                return _bookingNumber;
            }
            set
            {
                _bookingNumber = value;
                NotifyChanged("BookingNumber");
            }
        }
        public string SealNumber { get; set; }
        public string Description { get; set; }
        public bool BillNow { get; set; }
        /// <summary>
        /// Separate from ExtendedAmount, and CalculateTotalShipmentCost does not write it.
        /// </summary>
        public decimal TotalExtendedAmount { get; set; }
        public List<ShipmentItemDataModel> ShipmentItems { get; set; }
        public Guid YardId { get; set; }
        public string ShipToContact { get; set; }
        public string ShipToOrderNumber { get; set; }
        private ContractShipmentType _shipmentType;

        public ContractShipmentType ShipmentType
        {
            get
            {
                return _shipmentType;
            }
            set
            {
                _shipmentType = value;
                NotifyChanged("ShipmentType");
            }
        }
        /// <summary>
        /// Starts true, so booking entry is allowed before any booking id is set.
        /// </summary>
        private bool _bookingEntryEnabled = true;
        public bool BookingEntryEnabled
        {
            get
            {
                return _bookingEntryEnabled;
            }
            set
            {
                _bookingEntryEnabled = value;
                NotifyChanged("BookingEntryEnabled");
            }
        }

        private bool _containerEntryEnabled = true;
        public bool ContainerEntryEnabled
        {
            get
            {
                return _containerEntryEnabled;
            }
            set
            {
                _containerEntryEnabled = value;
                NotifyChanged("ContainerEntryEnabled");
            }
        }
        private Guid? _bookingId;
        /// <summary>
        /// Any booking id sets BookingEntryEnabled false, and null sets it true. The id itself
        /// raises no notification; only the flag does.
        /// </summary>
        public Guid? BookingId
        {
            get
            {
                return _bookingId;
            }
            set
            {
                _bookingId = value;
                BookingEntryEnabled = _bookingId.HasValue ? false : true;
            }
        }

        private Guid? _containerId;
        /// <summary>
        /// Any container id sets ContainerEntryEnabled false, and null sets it true; only the flag
        /// raises a notification.
        /// </summary>
        public Guid? ContainerId
        {
            get
            {
                return _containerId;
            }
            set
            {
                _containerId = value;
                ContainerEntryEnabled = _containerId.HasValue ? false : true;
            }
        }

        /// <summary>
        /// Adds the ExtendedAmount of each item whose status isn't Closed. For example, items of
        /// 100 (open), 50 (closed) and 25 (open) give 125. An empty list gives 0, and a null
        /// ShipmentItems makes Where throw ArgumentNullException. Item changes don't rerun this, so
        /// it must be called again after items change.
        /// </summary>
        public void CalculateTotalShipmentCost()
        {
            ExtendedAmount = ShipmentItems
                .Where(item => item.ShipmentItemStatus != ShipmentItemStatus.Closed)
                .Sum(item => item.ExtendedAmount);
        }
        string _carriercityStateZipDisplay;
        /// <summary>
        /// Rebuilt on each read by joining carrier city, state and zip with single spaces; null
        /// parts count as empty in the concatenation.
        /// </summary>
        public string CarrierCityStateZipDisplay
        {
            get
            {
                return CarrierCity + " " + CarrierState + " " + CarrierZip;
            }
            set
            {
                _carriercityStateZipDisplay = value;
            }
        }
        string _shipFromcityStateZipDisplay;
        /// <summary>
        /// Rebuilt on each read by joining the ship-from city, state and zip with single spaces;
        /// null parts count as empty.
        /// </summary>
        public string ShipFromCityStateZipDisplay
        {
            get
            {
                return ShipFromCity + " " + ShipFromState + " " + ShipFromZip;
            }
            set
            {
                _shipFromcityStateZipDisplay = value;
            }
        }

        public string ShipFromCustomerNumber { get; set; }
        public string ShipFromCompany { get; set; }
        public string ShipFromAddress1 { get; set; }
        public string ShipFromAddress2 { get; set; }
        public string ShipFromCountry { get; set; }
        public string CarrierCustomerNumber { get; set; }
        public string CarrierCompany { get; set; }
        public string CarrierAddress1 { get; set; }
        public string CarrierAddress2 { get; set; }
        public string CarrierCountry { get; set; }
        public string CarrierCity { get; set; }
        public string CarrierState { get; set; }
        public string CarrierZip { get; set; }
        public string ShipFromCity { get; set; }
        public string ShipFromState { get; set; }
        public string ShipFromZip { get; set; }

        /// <summary>
        /// Empty string when there is no ship date, otherwise the date in the current culture's
        /// short format. It is read-only and raises no notification when DateShipped changes.
        /// </summary>
        public string DateShippedDisplay
        {
            get
            {
                var returnDate = string.Empty;
                if (DateShipped.HasValue)
                {
                    returnDate = DateShipped.Value.ToShortDateString();
                }
                return returnDate;
            }
        }
        public DateTime? ShipmentLockedOn { get; set; }
        public string ShipmentLockedWorkstation { get; set; }
        public Guid? ShipmentLockedByUserId { get; set; }

        private string _containerNumber;
        public string ContainerNumber
        {
            get
            {
                return _containerNumber;
            }
            set
            {
                _containerNumber = value;
                NotifyChanged("ContainerNumber");
            }
        }

        /// <summary>
        /// Plain values, kept apart from the header GrossWeight, TareWeight and NetWeight.
        /// </summary>
        public decimal ShipmentItemsGrossWeight { get; set; }
        public decimal ShipmentItemsTareWeight { get; set; }
        public decimal ShipmentItemsNetWeight { get; set; }
        public string ShipmentItemsUnitOfMeasure { get; set; }

        public ContractWizardShipmentHeadDataModel()
        {
            // Each new shipment gets a fresh Id. ContractHeadId and CreatedByUserId stay
            // Guid.Empty until a caller assigns them.
            Id = Guid.NewGuid();
            ShipFromId = null;
            ContractHeadId = Guid.Empty;
            InvoiceHeadId = null;
            InvoiceAmount = null;
            BillToId = Guid.Empty;
            ShipToId = Guid.Empty;
            UnitOfMeasureId = Guid.Empty;
            CarrierId = null;
            FreightOnBoardUdlvId = null;
            FreightTermsUdlvId = null;
            ShipViaUdlvId = null;
            PackListHeadId = null;
            CreatedByUserId = Guid.Empty;
            ShipmentNumber = 0;
            // Closed goes through the status setter, so BillEnabled starts false.
            ShipmentStatus = ShipmentStatus.Closed;
            DateCreated = DateTime.Now;
            DateShipped = null;
            ScaleGrossWeight = 0;
            ScaleTareWeight = 0;
            ScaleNetWeight = 0;
            // Going through the notifying setters, these raise change events during construction.
            GrossWeight = 0;
            TareWeight = 0;
            NetWeight = 0;
            ShipmentItemsGrossWeight = 0;
            ShipmentItemsTareWeight = 0;
            ShipmentItemsNetWeight = 0;
            UnitOfMeasure = string.Empty;
            OrderNumber = string.Empty;
            DeliveryVehicleIdNumber = string.Empty;
            DriverName = string.Empty;
            BookingNumber = string.Empty;
            SealNumber = string.Empty;
            ContainerNumber = string.Empty;
            Description = string.Empty;
            TotalExtendedAmount = 0;
            ShipmentItems = new List<ShipmentItemDataModel>();
            YardId = YardOptions.YardId;

            ShipToContact = string.Empty;
            ShipToOrderNumber = string.Empty;
            ShipmentType = ContractShipmentType.Customer;
            BillOfLadingNameUdlvId = null;

            ShipFromCustomerNumber = string.Empty;
            ShipFromCompany = string.Empty;
            ShipFromAddress1 = string.Empty;
            ShipFromAddress2 = string.Empty;
            ShipFromCityStateZipDisplay = string.Empty;
            ShipFromCountry = string.Empty;
            CarrierCustomerNumber = string.Empty;
            CarrierCompany = string.Empty;
            CarrierAddress1 = string.Empty;
            CarrierAddress2 = string.Empty;
            // Assigning the display strings doesn't change what is read. Their getters still join
            // the carrier and ship-from city, state and zip, which stay null here, so each reads
            // as two spaces.
            CarrierCityStateZipDisplay = string.Empty;
            CarrierCountry = string.Empty;
            // The lock fields are stamped at creation with the local time, this machine's name and
            // the current user id.
            ShipmentLockedOn = DateTime.Now;
            ShipmentLockedWorkstation = System.Environment.MachineName;
            ShipmentLockedByUserId = FenlaRaPrincipal.CurrentUserId;
            // Null through the setters keeps both entry flags true and raises their notifications.
            BookingId = null;
            ContainerId = null;
        }
    }
}
