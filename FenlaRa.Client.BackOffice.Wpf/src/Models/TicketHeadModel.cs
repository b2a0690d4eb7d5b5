/*
 * Holds the header of one ticket as bindable values, plus a collection of line items whose amounts
 * it totals on demand. Every property except Id and the two totals keeps its value in a private
 * field. When a new value differs from the stored one, the setter stores it and calls
 * NotifyChanged, inherited from ViewModelLite, with the property's own name. The constructor gives
 * a fresh Id, takes DateCreated from DateHelper, and seeds most text with empty strings, numbers
 * and flags with zero or false, and optional ids and dates with null. The two totals read
 * TicketItemModels on each access, so that collection has to be non-null whenever they are read.
 */
using FenlaRa.Service.Contracts.BackOffice;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using FenlaRa.Client.BackOffice.Wpf.Classes;

namespace FenlaRa.Client.BackOffice.Wpf.Models
{
    /// <summary>
    /// Each value is kept on its own: no setter here changes, checks or clears another property. A
    /// matching text field and id field, or a gross and tare weight, stay consistent only if the
    /// caller sets both.
    /// </summary>
    public class TicketHeadModel : ViewModelLite
    {
        /// <summary>
        /// Goes through the public setters rather than the fields, so each assignment passes the
        /// same equality guard that later edits do. Only assignments that differ from a field's
        /// default value actually store anything or call NotifyChanged.
        /// </summary>
        public TicketHeadModel()
        {
            // Id is a plain auto-property, so this is the only identity an instance has until a
            // caller assigns another. Two models built separately never share an Id unless one is
            // copied over.
            Id = Guid.NewGuid();
            // The Guid fields already hold Guid.Empty by default. These four setters and the one
            // below therefore return at the guard without storing or notifying, and the ids stay
            // at Guid.Empty.
            CustomerId = Guid.Empty;
            YardId = Guid.Empty;
            UserId = Guid.Empty;
            PayToId = Guid.Empty;
            CarrierId = Guid.Empty;
            // A nullable Guid field starts as null, and null == null is true under lifted
            // equality. So each of these assignments is a no-op that leaves the property null.
            VehicleMakeId = null;
            VehicleModelId = null;
            VehicleColorId = null;
            VehicleBodyId = null;
            TrailerMakeId = null;
            TrailerModelId = null;
            TrailerBodyId = null;
            TruckScaleUsedId = null;
            VoidedByUserId = null;
            HomeMenuId = null;

            // Zero equals the default for long and int, so TicketNumber and TicketStatus return
            // early here. The same holds for Passengers, NumberOfCars, Tires, ReceiptNumber and
            // AwardLevel further down.
            TicketNumber = 0;
            TicketStatus = 0;
            // A string field starts as null, and string.Empty is not equal to null. Each of these
            // text assignments therefore passes the guard, stores the empty string and calls
            // NotifyChanged once during construction.
            CameraName = string.Empty;
            Description = string.Empty;
            FirstName = string.Empty;
            LastName = string.Empty;
            IdState = string.Empty;
            IdNumber = string.Empty;
            // Decimal equality ignores scale, so 0.00m equals the field's default 0. The setter
            // returns before storing, which leaves the field at the default value rather than at a
            // value carrying two decimal places. The same applies to every other 0.00m below.
            FreightCost = 0.00m;
            Source = string.Empty;
            TransportUdlvId = null;
            VehicleColor = string.Empty;
            VehicleYear = string.Empty;
            VehicleMake = string.Empty;
            VehicleModel = string.Empty;
            VehicleBody = string.Empty;
            VehiclePlate = string.Empty;
            VehicleState = string.Empty;
            TrailerModel = string.Empty;
            TrailerBody = string.Empty;
            TrailerPlate = string.Empty;
            TrailerMake = string.Empty;
            TrailerState = string.Empty;
            Passengers = 0;
            NumberOfCars = 0;
            Tires = 0;
            Container = string.Empty;
            PurchaseOrderNumber = string.Empty;
            Contract = string.Empty;
            // False is already the default for these bool fields, so LegalOwner, PrintPrices and
            // UsePercent are left untouched and raise nothing.
            LegalOwner = false;
            PrintPrices = false;
            UsePercent = false;
            TruckGrossWeight = 0.00m;
            TruckTareWeight = 0.00m;
            TruckScaleUsed = string.Empty;
            // The only time-dependent value set here. DateClosed stays null until a caller sets
            // it, so a new model is created but not closed.
            DateCreated = DateHelper.Now();
            DateClosed = null;
            GrossWeightManual = 0.00m;
            TareWeightManual = 0.00m;
            VoidedDate = null;
            TruckScaleGrossWeight = 0.00m;
            TruckScaleTareWeight = 0.00m;
            RelatedTicketHeadId = null;
            RelatedWorkOrderId = null;
            CurrencyId = null;
            IsTruckPercent = false;
            JobNumber = string.Empty;
            BolNumber = string.Empty;
            CustomerReferanceNumber = string.Empty;
            CustomerShipDate = null;
            RelatedPurchaseOrderId = null;
            AdvanceTicketHeadId = null;
            CustomerAddressId = null;

            // Must run before anything reads ExtendedAmount or ExtendedAmountInAssignedCurrency.
            // Both call Sum on this collection, and Sum on a null source throws
            // ArgumentNullException. A new empty collection makes both totals start at 0.
            TicketItemModels = new ObservableCollection<TicketItemModel>();
            ReceiptNumber = 0;
            Company = string.Empty;
            PayToNumber = string.Empty;
            CustomerNote = string.Empty;
            // CustomerName is never assigned in this constructor, so it starts as null, unlike
            // CustomerNumber and most other text properties, which start as empty strings.
            CustomerNumber = string.Empty;
            CarrierNumber = string.Empty;
            CarrierNotes = string.Empty;
            AwardBalance = 0.00m;
            AwardLevel = 0;
            Operator = string.Empty;
            // Assigning null to a string field that is already null is a no-op, so
            // VoidedByOperator starts as null while Operator starts as an empty string. A null
            // check and an empty check give different answers for these two.
            VoidedByOperator = null;
            AwardedPoints = 0.00m;  
            ShipmentHeadId = null;
        }

        /// <summary>
        /// Backing fields for the notifying properties, one per property. Id has none because it is
        /// an auto-property, and the two totals have none because they are computed from
        /// TicketItemModels on each read.
        /// </summary>
        private Guid? _advanceTicketHeadId;
        private decimal _awardBalance;
        private decimal _awardedPoints;
        private int _awardLevel;
        private string _bolNumber;
        private string _cameraName;
        private Guid _carrierId;
        private string _carrierNotes;
        private string _carrierNumber;
        private string _company;
        private string _container;
        private string _contract;
        private Guid? _currencyId;
        private Guid? _customerAddressId;
        private Guid _customerId;
        private string _customerName;
        private string _customerNote;
        private string _customerNumber;
        private string _customerReferanceNumber;
        private DateTime? _customerShipDate;
        private DateTime? _dateClosed;
        private DateTime _dateCreated;
        private string _description;
        private string _firstName;
        private decimal _freightCost;
        private decimal _grossWeightManual;
        private Guid? _homeMenuId;
        private string _idNumber;
        private string _idState;
        private bool _isTruckPercent;
        private string _jobNumber;
        private string _lastName;
        private bool _legalOwner;
        private int _numberOfCars;
        private string _operator;
        private int _passengers;
        private Guid _payToId;
        private string _payToNumber;
        private bool _printPrices;
        private string _purchaseOrderNumber;
        private long _receiptNumber;
        private Guid? _relatedPurchaseOrderId;
        private Guid? _relatedTicketHeadId;
        private Guid? _relatedWorkOrderId;
        private Guid? _shipmentHeadId;
        private string _source;
        private decimal _tareWeightManual;
        /// <summary>
        /// The only field that holds other model objects rather than a single value. The items it
        /// refers to are shared with whoever else holds the same collection.
        /// </summary>
        private ObservableCollection<TicketItemModel> _ticketItemModels;
        private long _ticketNumber;
        private int _ticketStatus;
        private int _tires;
        private string _trailerBody;
        private Guid? _trailerBodyId;
        private string _trailerMake;
        private Guid? _trailerMakeId;
        private string _trailerModel;
        private Guid? _trailerModelId;
        private string _trailerPlate;
        private string _trailerState;
        private Guid? _transportUdlvId;
        private decimal _truckGrossWeight;
        private decimal _truckScaleGrossWeight;
        private decimal _truckScaleTareWeight;
        private string _truckScaleUsed;
        private Guid? _truckScaleUsedId;
        private decimal _truckTareWeight;
        private bool _usePercent;
        private Guid _userId;
        private string _vehicleBody;
        private Guid? _vehicleBodyId;
        private string _vehicleColor;
        private Guid? _vehicleColorId;
        private string _vehicleMake;
        private Guid? _vehicleMakeId;
        private string _vehicleModel;
        private Guid? _vehicleModelId;
        private string _vehiclePlate;
        private string _vehicleState;
        private string _vehicleYear;
        private string _voidedByOperator;
        private Guid? _voidedByUserId;
        private DateTime? _voidedDate;
        private Guid _yardId;

        /// <summary>
        /// Uses lifted equality on Guid?: two nulls compare equal, and null against any Guid
        /// compares unequal. Clearing a set value to null therefore stores it and notifies.
        /// </summary>
        public Guid? AdvanceTicketHeadId
        {
            get { return _advanceTicketHeadId; }
            set
            {
                // This guard is what keeps NotifyChanged from firing when a binding writes back
                // the value it just read. The same early return appears in every notifying setter
                // below.
                if (_advanceTicketHeadId == value) return;
                _advanceTicketHeadId = value;
                // The name is passed as a string literal, not taken from the property itself.
                // Renaming a property means changing this literal too, or the call will carry the
                // old name.
                NotifyChanged("AdvanceTicketHeadId");
            }
        }

        /// <summary>
        /// Because decimal == ignores trailing zeros, setting 5.00m after 5.0m returns early. The
        /// field keeps 5.0m, and no notification is raised.
        /// </summary>
        public decimal AwardBalance
        {
            get { return _awardBalance; }
            set
            {
                if (_awardBalance == value) return;
                _awardBalance = value;
                NotifyChanged("AwardBalance");
            }
        }

        public decimal AwardedPoints
        {
            get { return _awardedPoints; }
            set
            {
                if (_awardedPoints == value) return;
                _awardedPoints = value;
                NotifyChanged("AwardedPoints");
            }
        }

        /// <summary>
        /// Any int is accepted: this setter has no range or sign check.
        /// </summary>
        public int AwardLevel
        {
            get { return _awardLevel; }
            set
            {
                if (_awardLevel == value) return;
                _awardLevel = value;
                NotifyChanged("AwardLevel");
            }
        }

        /// <summary>
        /// String == is an ordinal, case-sensitive comparison. Changing "ab" to "AB" stores and
        /// notifies, and so does switching between null and an empty string. Reassigning identical
        /// text does neither. All string properties below follow this rule.
        /// </summary>
        public string BolNumber
        {
            get { return _bolNumber; }
            set
            {
                if (_bolNumber == value) return;
                _bolNumber = value;
                NotifyChanged("BolNumber");
            }
        }

        public string CameraName
        {
            get { return _cameraName; }
            set
            {
                if (_cameraName == value) return;
                _cameraName = value;
                NotifyChanged("CameraName");
            }
        }

        /// <summary>
        /// Non-nullable, so a carrier can't be cleared to null. Guid.Empty is the value the
        /// constructor leaves in place.
        /// </summary>
        public Guid CarrierId
        {
            get { return _carrierId; }
            set
            {
                if (_carrierId == value) return;
                _carrierId = value;
                NotifyChanged("CarrierId");
            }
        }
        public string CarrierNotes
        {
            get { return _carrierNotes; }
            set
            {
                if (_carrierNotes == value) return;
                _carrierNotes = value;
                NotifyChanged("CarrierNotes");
            }
        }

        public string CarrierNumber
        {
            get { return _carrierNumber; }
            set
            {
                if (_carrierNumber == value) return;
                _carrierNumber = value;
                NotifyChanged("CarrierNumber");
            }
        }

        public string Company
        {
            get { return _company; }
            set
            {
                if (_company == value) return;
                _company = value;
                NotifyChanged("Company");
            }
        }

        public string Container
        {
            get { return _container; }
            set
            {
                if (_container == value) return;
                _container = value;
                NotifyChanged("Container");
            }
        }

        public string Contract
        {
            get { return _contract; }
            set
            {
                if (_contract == value) return;
                _contract = value;
                NotifyChanged("Contract");
            }
        }

        public Guid? CurrencyId
        {
            get { return _currencyId; }
            set
            {
                if (_currencyId == value) return;
                _currencyId = value;
                NotifyChanged("CurrencyId");
            }
        }

        public Guid? CustomerAddressId
        {
            get { return _customerAddressId; }
            set
            {
                if (_customerAddressId == value) return;
                _customerAddressId = value;
                NotifyChanged("CustomerAddressId");
            }
        }

        /// <summary>
        /// Like CarrierId, non-nullable with Guid.Empty as its starting value. Nothing here checks
        /// that the id refers to an existing customer.
        /// </summary>
        public Guid CustomerId
        {
            get { return _customerId; }
            set
            {
                if (_customerId == value) return;
                _customerId = value;
                NotifyChanged("CustomerId");
            }
        }

        /// <summary>
        /// Starts as null because the constructor skips it. Bindings or code reading it before it
        /// is set get null, not an empty string.
        /// </summary>
        public string CustomerName
        {
            get { return _customerName; }
            set
            {
                if (_customerName == value) return;
                _customerName = value;
                NotifyChanged("CustomerName");
            }
        }

        public string CustomerNote
        {
            get { return _customerNote; }
            set
            {
                if (_customerNote == value) return;
                _customerNote = value;
                NotifyChanged("CustomerNote");
            }
        }

        public string CustomerNumber
        {
            get { return _customerNumber; }
            set
            {
                if (_customerNumber == value) return;
                _customerNumber = value;
                NotifyChanged("CustomerNumber");
            }
        }

        public string CustomerReferanceNumber
        {
            get { return _customerReferanceNumber; }
            set
            {
                if (_customerReferanceNumber == value) return;
                _customerReferanceNumber = value;
                NotifyChanged("CustomerReferanceNumber");
            }
        }

        /// <summary>
        /// DateTime equality compares ticks only and ignores Kind. A value that differs only in
        /// Kind counts as unchanged, so it is not stored and raises no notification.
        /// </summary>
        public DateTime? CustomerShipDate
        {
            get { return _customerShipDate; }
            set
            {
                if (_customerShipDate == value) return;
                _customerShipDate = value;
                NotifyChanged("CustomerShipDate");
            }
        }

        /// <summary>
        /// Nullable, so null and a set date compare unequal. Setting or clearing it always
        /// notifies, and nothing here updates TicketStatus to match.
        /// </summary>
        public DateTime? DateClosed
        {
            get { return _dateClosed; }
            set
            {
                if (_dateClosed == value) return;
                _dateClosed = value;
                NotifyChanged("DateClosed");
            }
        }

        /// <summary>
        /// Non-nullable, so it can't be cleared, only replaced. The Kind-insensitive comparison
        /// described for CustomerShipDate applies here as well.
        /// </summary>
        public DateTime DateCreated
        {
            get { return _dateCreated; }
            set
            {
                if (_dateCreated == value) return;
                _dateCreated = value;
                NotifyChanged("DateCreated");
            }
        }

        public string Description
        {
            get { return _description; }
            set
            {
                if (_description == value) return;
                _description = value;
                NotifyChanged("Description");
            }
        }

        /// <summary>
        /// Recomputed on every read by summing each item's ExtendedAmount. For example, items of
        /// 10.50 and 4.25 give 14.75, and an empty collection gives 0. Nothing in this class calls
        /// NotifyChanged("ExtendedAmount"). Item or collection changes therefore don't by
        /// themselves announce a new total from here.
        /// </summary>
        public decimal ExtendedAmount
        {
            get { return TicketItemModels.Sum(t => t.ExtendedAmount); }
        }

        /// <summary>
        /// A separate sum over each item's ExtendedAmountInAssignedCurrency. No currency conversion
        /// happens here, and CurrencyId is not consulted. Like ExtendedAmount, it throws if
        /// TicketItemModels has been set to null.
        /// </summary>
        public decimal ExtendedAmountInAssignedCurrency
        {
            get { return TicketItemModels.Sum(t => t.ExtendedAmountInAssignedCurrency); }
        }

        public string FirstName
        {
            get { return _firstName; }
            set
            {
                if (_firstName == value) return;
                _firstName = value;
                NotifyChanged("FirstName");
            }
        }

        public decimal FreightCost
        {
            get { return _freightCost; }
            set
            {
                if (_freightCost == value) return;
                _freightCost = value;
                NotifyChanged("FreightCost");
            }
        }

        public decimal GrossWeightManual
        {
            get { return _grossWeightManual; }
            set
            {
                if (_grossWeightManual == value) return;
                _grossWeightManual = value;
                NotifyChanged("GrossWeightManual");
            }
        }

        public Guid? HomeMenuId
        {
            get { return _homeMenuId; }
            set
            {
                if (_homeMenuId == value) return;
                _homeMenuId = value;
                NotifyChanged("HomeMenuId");
            }
        }

        /// <summary>
        /// Has no guard and no notification. Reassigning Id after the model is bound changes the
        /// value silently, unlike every other stored property.
        /// </summary>
        public Guid Id { get; set; }

        public string IdNumber
        {
            get { return _idNumber; }
            set
            {
                if (_idNumber == value) return;
                _idNumber = value;
                NotifyChanged("IdNumber");
            }
        }

        public string IdState
        {
            get { return _idState; }
            set
            {
                if (_idState == value) return;
                _idState = value;
                NotifyChanged("IdState");
            }
        }

        public bool IsTruckPercent
        {
            get { return _isTruckPercent; }
            set
            {
                if (_isTruckPercent == value) return;
                _isTruckPercent = value;
                NotifyChanged("IsTruckPercent");
            }
        }

        public string JobNumber
        {
            get { return _jobNumber; }
            set
            {
                if (_jobNumber == value) return;
                _jobNumber = value;
                NotifyChanged("JobNumber");
            }
        }

        public string LastName
        {
            get { return _lastName; }
            set
            {
                if (_lastName == value) return;
                _lastName = value;
                NotifyChanged("LastName");
            }
        }

        public bool LegalOwner
        {
            get { return _legalOwner; }
            set
            {
                if (_legalOwner == value) return;
                _legalOwner = value;
                NotifyChanged("LegalOwner");
            }
        }

        public int NumberOfCars
        {
            get { return _numberOfCars; }
            set
            {
                if (_numberOfCars == value) return;
                _numberOfCars = value;
                NotifyChanged("NumberOfCars");
            }
        }

        public string Operator
        {
            get { return _operator; }
            set
            {
                if (_operator == value) return;
                _operator = value;
                NotifyChanged("Operator");
            }
        }

        public int Passengers
        {
            get { return _passengers; }
            set
            {
                if (_passengers == value) return;
                _passengers = value;
                NotifyChanged("Passengers");
            }
        }

        public Guid PayToId
        {
            get { return _payToId; }
            set
            {
                if (_payToId == value) return;
                _payToId = value;
                NotifyChanged("PayToId");
            }
        }

        public string PayToNumber
        {
            get { return _payToNumber; }
            set
            {
                if (_payToNumber == value) return;
                _payToNumber = value;
                NotifyChanged("PayToNumber");
            }
        }

        /// <summary>
        /// The guard reads through the getter instead of the field. Since the getter only returns
        /// _printPrices, the result is the same as the other setters.
        /// </summary>
        public bool PrintPrices
        {
            get { return _printPrices; }
            set
            {
                if (PrintPrices == value) return;
                _printPrices = value;
                NotifyChanged("PrintPrices");
            }
        }

        public string PurchaseOrderNumber
        {
            get { return _purchaseOrderNumber; }
            set
            {
                if (_purchaseOrderNumber == value) return;
                _purchaseOrderNumber = value;
                NotifyChanged("PurchaseOrderNumber");
            }
        }

        /// <summary>
        /// A long, like TicketNumber. Zero is both the constructor's value and the field's default,
        /// so code reading 0 can't tell whether it was ever assigned.
        /// </summary>
        public long ReceiptNumber
        {
            get { return _receiptNumber; }
            set
            {
                if (_receiptNumber == value) return;
                _receiptNumber = value;
                NotifyChanged("ReceiptNumber");
            }
        }

        public Guid? RelatedPurchaseOrderId
        {
            get { return _relatedPurchaseOrderId; }
            set
            {
                if (_relatedPurchaseOrderId == value) return;
                _relatedPurchaseOrderId = value;
                NotifyChanged("RelatedPurchaseOrderId");
            }
        }

        public Guid? RelatedTicketHeadId
        {
            get { return _relatedTicketHeadId; }
            set
            {
                if (_relatedTicketHeadId == value) return;
                _relatedTicketHeadId = value;
                NotifyChanged("RelatedTicketHeadId");
            }
        }

        public Guid? RelatedWorkOrderId
        {
            get { return _relatedWorkOrderId; }
            set
            {
                if (_relatedWorkOrderId == value) return;
                _relatedWorkOrderId = value;
                NotifyChanged("RelatedWorkOrderId");
            }
        }

        public Guid? ShipmentHeadId
        {
            get { return _shipmentHeadId; }
            set
            {
                if (_shipmentHeadId == value) return;
                _shipmentHeadId = value;
                NotifyChanged("ShipmentHeadId");
            }
        }

        public string Source
        {
            get { return _source; }
            set
            {
                if (_source == value) return;
                _source = value;
                NotifyChanged("Source");
            }
        }

        public decimal TareWeightManual
        {
            get { return _tareWeightManual; }
            set
            {
                if (_tareWeightManual == value) return;
                _tareWeightManual = value;
                NotifyChanged("TareWeightManual");
            }
        }

        /// <summary>
        /// The guard compares references, so assigning a different collection with identical items
        /// still stores and notifies. Adding or removing items in the current collection never
        /// passes through this setter. Null is accepted here, after which both totals throw on
        /// read.
        /// </summary>
        public ObservableCollection<TicketItemModel> TicketItemModels
        {
            get { return _ticketItemModels; }
            set
            {
                if (_ticketItemModels == value) return;
                _ticketItemModels = value;
                NotifyChanged("TicketItemModels");
            }
        }

        /// <summary>
        /// Starts at 0 and is never generated here. Any value, including negative or duplicate
        /// numbers, is stored as given.
        /// </summary>
        public long TicketNumber
        {
            get { return _ticketNumber; }
            set
            {
                if (_ticketNumber == value) return;
                _ticketNumber = value;
                NotifyChanged("TicketNumber");
            }
        }

        /// <summary>
        /// Stored as a bare int with no range check. Setting it does not touch DateClosed,
        /// VoidedDate or any other status-related field.
        /// </summary>
        public int TicketStatus
        {
            get { return _ticketStatus; }
            set
            {
                if (_ticketStatus == value) return;
                _ticketStatus = value;
                NotifyChanged("TicketStatus");
            }
        }

        /// <summary>
        /// Accepts any int, negatives included, with no link to Passengers or NumberOfCars.
        /// </summary>
        public int Tires
        {
            get { return _tires; }
            set
            {
                if (_tires == value) return;
                _tires = value;
                NotifyChanged("Tires");
            }
        }

        public string TrailerBody
        {
            get { return _trailerBody; }
            set
            {
                if (_trailerBody == value) return;
                _trailerBody = value;
                NotifyChanged("TrailerBody");
            }
        }

        public Guid? TrailerBodyId
        {
            get { return _trailerBodyId; }
            set
            {
                if (_trailerBodyId == value) return;
                _trailerBodyId = value;
                NotifyChanged("TrailerBodyId");
            }
        }

        public string TrailerMake
        {
            get { return _trailerMake; }
            set
            {
                if (_trailerMake == value) return;
                _trailerMake = value;
                NotifyChanged("TrailerMake");
            }
        }

        public Guid? TrailerMakeId
        {
            get { return _trailerMakeId; }
            set
            {
                if (_trailerMakeId == value) return;
                _trailerMakeId = value;
                NotifyChanged("TrailerMakeId");
            }
        }

        public string TrailerModel
        {
            get { return _trailerModel; }
            set
            {
                if (_trailerModel == value) return;
                _trailerModel = value;
                NotifyChanged("TrailerModel");
            }
        }

        public Guid? TrailerModelId
        {
            get { return _trailerModelId; }
            set
            {
                if (_trailerModelId == value) return;
                _trailerModelId = value;
                NotifyChanged("TrailerModelId");
            }
        }

        public string TrailerPlate
        {
            get { return _trailerPlate; }
            set
            {
                if (_trailerPlate == value) return;
                _trailerPlate = value;
                NotifyChanged("TrailerPlate");
            }
        }

        public string TrailerState
        {
            get { return _trailerState; }
            set
            {
                if (_trailerState == value) return;
                _trailerState = value;
                NotifyChanged("TrailerState");
            }
        }

        public Guid? TransportUdlvId
        {
            get { return _transportUdlvId; }
            set
            {
                if (_transportUdlvId == value) return;
                _transportUdlvId = value;
                NotifyChanged("TransportUdlvId");
            }
        }

        /// <summary>
        /// The gross and tare weights are set independently. This class does not compute a net
        /// weight from them and accepts a gross below the tare.
        /// </summary>
        public decimal TruckGrossWeight
        {
            get { return _truckGrossWeight; }
            set
            {
                if (_truckGrossWeight == value) return;
                _truckGrossWeight = value;
                NotifyChanged("TruckGrossWeight");
            }
        }

        /// <summary>
        /// Kept apart from TruckGrossWeight and GrossWeightManual. None of the three is derived
        /// from another here, so each holds whatever its caller last assigned.
        /// </summary>
        public decimal TruckScaleGrossWeight
        {
            get { return _truckScaleGrossWeight; }
            set
            {
                if (_truckScaleGrossWeight == value) return;
                _truckScaleGrossWeight = value;
                NotifyChanged("TruckScaleGrossWeight");
            }
        }

        public decimal TruckScaleTareWeight
        {
            get { return _truckScaleTareWeight; }
            set
            {
                if (_truckScaleTareWeight == value) return;
                _truckScaleTareWeight = value;
                NotifyChanged("TruckScaleTareWeight");
            }
        }

        /// <summary>
        /// The scale name and TruckScaleUsedId are separate properties. Setting one leaves the
        /// other as it was, so they can disagree.
        /// </summary>
        public string TruckScaleUsed
        {
            get { return _truckScaleUsed; }
            set
            {
                if (_truckScaleUsed == value) return;
                _truckScaleUsed = value;
                NotifyChanged("TruckScaleUsed");
            }
        }

        /// <summary>
        /// Nullable, and null at construction. Clearing it does not clear TruckScaleUsed.
        /// </summary>
        public Guid? TruckScaleUsedId
        {
            get { return _truckScaleUsedId; }
            set
            {
                if (_truckScaleUsedId == value) return;
                _truckScaleUsedId = value;
                NotifyChanged("TruckScaleUsedId");
            }
        }

        public decimal TruckTareWeight
        {
            get { return _truckTareWeight; }
            set
            {
                if (_truckTareWeight == value) return;
                _truckTareWeight = value;
                NotifyChanged("TruckTareWeight");
            }
        }

        public bool UsePercent
        {
            get { return _usePercent; }
            set
            {
                if (_usePercent == value) return;
                _usePercent = value;
                NotifyChanged("UsePercent");
            }
        }

        public Guid UserId
        {
            get { return _userId; }
            set
            {
                if (_userId == value) return;
                _userId = value;
                NotifyChanged("UserId");
            }
        }

        /// <summary>
        /// Vehicle text values and their matching id properties are independent. For example,
        /// VehicleBody can hold text while VehicleBodyId stays null.
        /// </summary>
        public string VehicleBody
        {
            get { return _vehicleBody; }
            set
            {
                if (_vehicleBody == value) return;
                _vehicleBody = value;
                NotifyChanged("VehicleBody");
            }
        }

        public Guid? VehicleBodyId
        {
            get { return _vehicleBodyId; }
            set
            {
                if (_vehicleBodyId == value) return;
                _vehicleBodyId = value;
                NotifyChanged("VehicleBodyId");
            }
        }

        public string VehicleColor
        {
            get { return _vehicleColor; }
            set
            {
                if (_vehicleColor == value) return;
                _vehicleColor = value;
                NotifyChanged("VehicleColor");
            }
        }

        public Guid? VehicleColorId
        {
            get { return _vehicleColorId; }
            set
            {
                if (_vehicleColorId == value) return;
                _vehicleColorId = value;
                NotifyChanged("VehicleColorId");
            }
        }

        public string VehicleMake
        {
            get { return _vehicleMake; }
            set
            {
                if (_vehicleMake == value) return;
                _vehicleMake = value;
                NotifyChanged("VehicleMake");
            }
        }

        public Guid? VehicleMakeId
        {
            get { return _vehicleMakeId; }
            set
            {
                if (_vehicleMakeId == value) return;
                _vehicleMakeId = value;
                NotifyChanged("VehicleMakeId");
            }
        }

        public string VehicleModel
        {
            get { return _vehicleModel; }
            set
            {
                if (_vehicleModel == value) return;
                _vehicleModel = value;
                NotifyChanged("VehicleModel");
            }
        }

        public Guid? VehicleModelId
        {
            get { return _vehicleModelId; }
            set
            {
                if (_vehicleModelId == value) return;
                _vehicleModelId = value;
                NotifyChanged("VehicleModelId");
            }
        }

        public string VehiclePlate
        {
            get { return _vehiclePlate; }
            set
            {
                if (_vehiclePlate == value) return;
                _vehiclePlate = value;
                NotifyChanged("VehiclePlate");
            }
        }

        public string VehicleState
        {
            get { return _vehicleState; }
            set
            {
                if (_vehicleState == value) return;
                _vehicleState = value;
                NotifyChanged("VehicleState");
            }
        }

        /// <summary>
        /// Held as text, not as a number, so values are stored without parsing or range checks. An
        /// empty string, the constructor's value, is accepted.
        /// </summary>
        public string VehicleYear
        {
            get { return _vehicleYear; }
            set
            {
                if (_vehicleYear == value) return;
                _vehicleYear = value;
                NotifyChanged("VehicleYear");
            }
        }

        /// <summary>
        /// Set independently of VoidedByUserId and VoidedDate. Assigning it does not mark the
        /// ticket void or change TicketStatus.
        /// </summary>
        public string VoidedByOperator
        {
            get { return _voidedByOperator; }
            set
            {
                if (_voidedByOperator == value) return;
                _voidedByOperator = value;
                NotifyChanged("VoidedByOperator");
            }
        }

        public Guid? VoidedByUserId
        {
            get { return _voidedByUserId; }
            set
            {
                if (_voidedByUserId == value) return;
                _voidedByUserId = value;
                NotifyChanged("VoidedByUserId");
            }
        }

        /// <summary>
        /// Nullable and null at construction. Setting a date here, like setting the voiding user,
        /// leaves TicketStatus unchanged.
        /// </summary>
        public DateTime? VoidedDate
        {
            get { return _voidedDate; }
            set
            {
                if (_voidedDate == value) return;
                _voidedDate = value;
                NotifyChanged("VoidedDate");
            }
        }

        /// <summary>
        /// Non-nullable, with Guid.Empty left in place by the constructor. Assigning Guid.Empty
        /// later is accepted like any other value.
        /// </summary>
        public Guid YardId
        {
            get { return _yardId; }
            set
            {
                if (_yardId == value) return;
                _yardId = value;
                NotifyChanged("YardId");
            }
        }
    }
}
