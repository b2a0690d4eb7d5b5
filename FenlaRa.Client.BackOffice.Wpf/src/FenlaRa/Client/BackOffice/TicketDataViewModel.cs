/*
 * Holds the editable state of one ticket for WPF binding, using ViewModelLite's NotifyChanged and
 * SendAlert. Setters for the ticket Id and the customer, vehicle, trailer and transport IDs
 * compare the old and new value, and send a ValidationRequired alert only when it changes.
 * ValidateCommand sends the same alert on demand. The results come back through the result
 * collection and result type, which pick the background and foreground brushes from resources.
 * IsValidationVisible can only become true while that collection holds results, and Accept passes
 * the ticket to a validation visitor.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Models.TicketApproval;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.BackOffice.Wpf.Models.Validation.Model;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media;

namespace FenlaRa.Client.BackOffice
{
    /// <summary>
    /// Implements IVisitable so that a government-report validation visitor can be handed this
    /// ticket through Accept.
    /// </summary>
    public class TicketDataViewModel : ViewModelLite, IVisitable<IGovernmentReportValidationVisitor>
    {
        #region Private Fields
        /// <summary>
        /// These are backing fields for the properties that notify bindings. Those tied to
        /// validation are compared with the incoming value before they are overwritten.
        /// </summary>
        private Guid? _relatedWorkOrderId;
        private decimal _awardBalance;
        private string _company;
        private decimal _freightCost;
        private Guid _id;
        private long _ticketNumber;
        private GovernmentReportValidationResultType _governmentReportValidationResultType;
        private string _addressDisplay;
        private Guid? _currencyId;
        private ICollection<GovernmentReportValidationResultModel> _governmentReportValidationResultCollection;
        private Guid? _carrierId;
        private Guid _customerId;
        private Guid _trailerBodyId;
        private Guid _trailerId;
        private Guid _trailerMakeId;
        private Guid _trailerModelId;
        private Guid? _transportUdlvId;
        private Guid _vehicleBodyId;
        private Guid _vehicleColorId;
        private Guid _vehicleId;
        private Guid _vehicleMakeId;
        private Guid _vehicleModelId;
        private Guid _payToId;
        /// <summary>
        /// This can only hold true while the validation result collection contains at least one
        /// entry, because the setter enforces that.
        /// </summary>
        private bool _isValidationVisible;
        private bool _isValidating;
        #endregion        
        #region Constructors
        /// <summary>
        /// The assignments run through the property setters, so notifying setters fire during
        /// construction.
        /// </summary>
        public TicketDataViewModel()
        {
            // _id starts as Guid.Empty, so a new Guid differs from it. The Id setter therefore
            // sends a ValidationRequired alert while the ticket is still being built.
            Id = Guid.NewGuid();
            // The yard is taken from YardOptions.YardId when the ticket is created, not when it is
            // saved.
            YardId = YardOptions.YardId;
            VoidedByUserId = Guid.Empty;
            // Guid.Empty matches the default value of these backing fields. The validation-watched
            // setters below (VehicleId, TrailerId, CustomerId and the make, model, color and body
            // IDs) raise change notification here but send no ValidationRequired alert.
            VehicleId = Guid.Empty;
            TrailerId = Guid.Empty;
            CustomerId = Guid.Empty;
            UserId = Guid.Empty;
            PayToId = Guid.Empty;
            // The carrier is optional, so it starts as null rather than Guid.Empty. Its setter
            // only notifies.
            CarrierId = null;
            VehicleMakeId = Guid.Empty;
            VehicleModelId = Guid.Empty;
            VehicleColorId = Guid.Empty;
            VehicleBodyId = Guid.Empty;
            TrailerMakeId = Guid.Empty;
            TrailerModelId = Guid.Empty;
            TrailerBodyId = Guid.Empty;
            TruckScaleUsedId = Guid.Empty;
            FirstName = string.Empty;
            LastName = string.Empty;
            Description = string.Empty;
            ReceiptNumber = 0;
            TicketNumber = 0;
            // A new ticket begins in the Open status. DateClosed and VoidedDate stay null until
            // the ticket is closed or voided.
            TicketStatus = TicketHeaderStatus.Open;
            CameraName = string.Empty;
            DateCreated = DateTime.Now;
            IdNumber = string.Empty;
            FreightCost = 0;
            Company = string.Empty;
            CarrierCompany = string.Empty;
            PayToCompany = string.Empty;
            PayToFirstName = string.Empty;
            PayToLastName = string.Empty;
            PayToNumber = string.Empty;
            PayToNote = string.Empty;
            IdState = string.Empty;
            Source = string.Empty;
            // Null equals the default of the nullable backing field, so the setter's lifted
            // comparison sees no change and sends no alert.
            TransportUdlvId = null;
            VehicleMake = string.Empty;
            VehicleColor = string.Empty;
            VehicleBody = string.Empty;
            VehiclePlate = string.Empty;
            VehicleState = string.Empty;
            VehicleModel = string.Empty;
            VehicleYear = string.Empty;
            TrailerMake = string.Empty;
            TrailerModel = string.Empty;
            TrailerBody = string.Empty;
            TrailerPlate = string.Empty;
            TrailerState = string.Empty;
            TruckScaleUsed = string.Empty;
            CustomerNote = string.Empty;
            Passengers = 0;
            NumberOfCars = 0;
            Tires = 0;
            CustomerNumber = string.Empty;
            CarrierNumber = string.Empty;
            CarrierFirstName = string.Empty;
            CarrierLastName = string.Empty;
            Container = string.Empty;
            PurchaseOrderNumber = string.Empty;
            Contract = string.Empty;
            LegalOwner = false;
            // PrintPrices starts true, while LegalOwner and IsTruckPercent start false.
            PrintPrices = true;
            PayToNotes = string.Empty;
            CarrierNotes = string.Empty;            
            DateCreated = DateTime.Now;
            DateClosed = null;
            VoidedDate = null;
            GrossWeightManual = 0m;
            TareWeightManual = 0m;
            TruckGrossWeight = 0m;
            TruckTareWeight = 0m;
            TruckScaleGrossWeight = 0m;
            TruckScaleTareWeight = 0m;
            AwardBalance = 0m;
            AwardLevel = 0;
            TicketRewardTotal = 0m;
            NegativeReward = 0m;
            RelatedTicketHeadId = null;
            FreightTicketCost = 0m;
            // The freight, advance, shipment and transfer references start as null, and readers
            // must handle the null case.
            FreightTicket = null;
            FreightRateId = Guid.Empty;
            FreightDeductionCommodityId = Guid.Empty;     
            AdvanceTicket = null;
            Shipment = null;
            Transfer = null;            
            IsTruckPercent = false;
            CertificatesNeeded = null;        
            JobNumber = string.Empty;
            BolNumber = string.Empty;
            CustomerReferanceNumber = string.Empty;
            CustomerShipDate = null;
            AddressDisplay = null;
            Approvals = null;
            // The result collection starts empty rather than null. IsValidationVisible therefore
            // stays false until results are stored, and this assignment also notifies
            // ValidationResultBrush.
            GovernmentReportValidationResultCollection = new ObservableCollection<GovernmentReportValidationResultModel>();
            RelatedWorkOrderId = null;
            // The command ignores its parameter and runs no validation itself. It only sends the
            // same ValidationRequired alert that the ID setters send on a change.
            ValidateCommand = new ViewActionLite(o => 
            {
                SendAlert(AlertType.ValidationRequired);
            });
        }
        #endregion
        #region Public Properties
        public Guid? RelatedWorkOrderId
        {
            get { return _relatedWorkOrderId; }
            set
            {
                _relatedWorkOrderId = value;

                NotifyChanged("RelatedWorkOrderId");
            }
        }
        public ApprovalListTicketDataModel Approvals { get; set; }
        /// <summary>
        /// The setter notifies only "AwardBalanceDisplay", the text derived from this value. A
        /// binding to AwardBalance itself is not refreshed by this setter.
        /// </summary>
        public decimal AwardBalance
        {
            get
            {
                return _awardBalance;
            }
            set
            {
                _awardBalance = value;

                NotifyChanged("AwardBalanceDisplay");
            }
        }
        /// <summary>
        /// A balance of 12.50 gives "Award Balance: 12.50". Zero or a negative balance gives an
        /// empty string, which hides the label.
        /// </summary>
        public string AwardBalanceDisplay
        {
            get
            {
                return AwardBalance > 0 ? string.Format("Award Balance: {0}", AwardBalance) : string.Empty;
            }
        }
        public int AwardLevel { get; set; }
        public string CameraName { get; set; }
        public string CarrierCompany { get; set; }
        public string CarrierFirstName { get; set; }
        /// <summary>
        /// The carrier change is announced to bindings but, unlike the customer and vehicle IDs,
        /// does not ask for validation again.
        /// </summary>
        public Guid? CarrierId
        {
            get { return _carrierId; }
            set 
            { 
                _carrierId = value; 
                NotifyChanged("CarrierId"); 
            }
        }
        public string CarrierLastName { get; set; }
        public string CarrierNotes { get; set; }
        public string CarrierNumber { get; set; }
        public string Company
        {
            get { return _company; }
            set
            {
                _company = value;

                NotifyChanged("Company");
            }
        }
        public string Container { get; set; }
        public string Contract { get; set; }
        /// <summary>
        /// This is one of the IDs whose change makes the government report validation stale.
        /// </summary>
        public Guid CustomerId
        {
            get
            {
                return _customerId;
            }
            set
            {
                // The comparison must happen before the assignment, because afterwards the old
                // value is gone. Setting the same customer again therefore raises a notification
                // but no alert.
                bool notifyValidation = _customerId != value;

                _customerId = value;

                NotifyChanged("CustomerId");

                //If the customer changes, then the validation should be run again
                if (notifyValidation)
                    SendAlert(AlertType.ValidationRequired);
            }
        }
        public string CustomerNote { get; set; }
        public string CustomerNumber { get; set; }
        public DateTime? DateClosed { get; set; }
        public DateTime DateCreated { get; set; }
        public string Description { get; set; }
        public string FirstName { get; set; }
        /// <summary>
        /// The setter notifies bindings. FreightTicketCost and the freight rate IDs below are plain
        /// properties without notification.
        /// </summary>
        public decimal FreightCost
        {
            get { return _freightCost; }
            set
            {
                _freightCost = value;

                NotifyChanged("FreightCost");
            }
        }
        public RelatedTicketInformation FreightTicket { get; set; }
        public RelatedTicketInformation AdvanceTicket { get; set; }
        public Guid? AdvanceTicketHeadId { get; set; }
        public decimal FreightTicketCost { get; set; }
        public Guid? FreightRateId { get; set; }
        public Guid? FreightDeductionCommodityId { get; set; }
        public decimal GrossWeightManual { get; set; }
        public Guid Id
        {
            get
            {
                return _id;
            }
            set
            {
                // The new value is checked against the current one before the overwrite. A search
                // that loads the same ticket again therefore sends no ValidationRequired alert.
                var notifyValidation = _id != value;

                _id = value;

                NotifyChanged("Id");

                //If the id changes due to a search, then the validation should be run again
                if (notifyValidation)
                    SendAlert(AlertType.ValidationRequired);
            }
        }
        public string IdNumber { get; set; }
        public string IdState { get; set; }
        public decimal InitialCustomerAwardBalance { get; set; }
        public string LastName { get; set; }
        public bool LegalOwner { get; set; }
        public decimal NegativeReward { get; set; }
        public int NumberOfCars { get; set; }
        public int Passengers { get; set; }
        public string PayToCompany { get; set; }
        public string PayToFirstName { get; set; }
        /// <summary>
        /// The setter notifies bindings only. A pay-to change does not request validation, even
        /// though TicketDataComparer includes PayToId.
        /// </summary>
        public Guid PayToId
        {
            get { return _payToId; }
            set
            {
                _payToId = value; NotifyChanged("PayToId");
            }
        }
        public string PayToLastName { get; set; }
        public string PayToNote { get; set; }
        public string PayToNotes { get; set; }
        public string PayToNumber { get; set; }
        public bool PrintPrices { get; set; }
        public string PurchaseOrderNumber { get; set; }
        public long ReceiptNumber { get; set; }
        public Guid? RelatedTicketHeadId { get; set; }
        public Guid? RelatedPurchaseOrderId { get; set; }
        public ShipmentListInformation Shipment { get; set; }
        public string Source { get; set; }
        public decimal TareWeightManual { get; set; }
        /// <summary>
        /// The setter notifies bindings. ReceiptNumber is a separate plain property.
        /// </summary>
        public long TicketNumber
        {
            get
            {
                return _ticketNumber;
            }
            set
            {
                _ticketNumber = value;

                NotifyChanged("TicketNumber");
            }
        }
        public decimal TicketRewardTotal { get; set; }
        public TicketHeaderStatus TicketStatus { get; set; }        
        /// <summary>
        /// The value is formatted on every read as 12-hour time with an AM/PM designator, so a
        /// DateCreated of 14:05 shows as "02:05 PM". DateCreated raises no notification, so a
        /// binding here refreshes only when it reads the value again.
        /// </summary>
        public string TimeIn { get { return DateCreated.ToString("hh:mm tt"); } }
        public int Tires { get; set; }
        
        /// <summary>
        /// Address display value used to store the value until it can be sent to the database.
        /// </summary>
        public string AddressDisplay 
        {
            get { return _addressDisplay; }
            set
            {
                _addressDisplay = value;

                NotifyChanged("AddressDisplay");
            }
        }


        /// <summary>
        /// Customer address id from the customer address table. This is used in the working process of the ticket but will not be saved at the ticket level.
        /// Used by the customer address selection control and the other customer address save.
        /// </summary>
        public Guid? CustomerAddressId { get; set; }
        public string TrailerBody { get; set; }
        /// <summary>
        /// Same pattern as the other watched IDs: it compares, stores, notifies, then alerts only
        /// on a real change.
        /// </summary>
        public Guid TrailerBodyId
        {
            get
            {
                return _trailerBodyId;
            }
            set
            {
                // This is computed first so that the comparison still sees the previous trailer
                // body.
                bool notifyValidation = _trailerBodyId != value;

                _trailerBodyId = value;

                NotifyChanged("TrailerBodyId");

                //If the trailer body changes, then the validation should be run again
                if (notifyValidation)
                    SendAlert(AlertType.ValidationRequired);
            }
        }
        /// <summary>
        /// A trailer change invalidates earlier results in the same way.
        /// </summary>
        public Guid TrailerId
        {
            get
            {
                return _trailerId;
            }
            set
            {
                // The old value must be read before the assignment. Assigning the same trailer
                // again raises only the change notification.
                bool notifyValidation = _trailerId != value;

                _trailerId = value;

                NotifyChanged("TrailerId");

                //If the trailer change, then the validation should be run again
                if(notifyValidation)
                    SendAlert(AlertType.ValidationRequired);
            }
        }
        public string TrailerMake { get; set; }
        /// <summary>
        /// The trailer make is one of the vehicle details whose change makes validation stale.
        /// </summary>
        public Guid TrailerMakeId
        {
            get
            {
                return _trailerMakeId;
            }
            set
            {
                bool notifyValidation = _trailerMakeId != value;

                _trailerMakeId = value;

                NotifyChanged("TrailerMakeId");

                //If the trailer make changes, then the validation should be run again
                if (notifyValidation)
                    SendAlert(AlertType.ValidationRequired);
            }
        }
        public string TrailerModel { get; set; }
        /// <summary>
        /// The trailer model follows the same compare, notify, alert sequence.
        /// </summary>
        public Guid TrailerModelId
        {
            get
            {
                return _trailerModelId;
            }
            set
            {
                bool notifyValidation = _trailerModelId != value;

                _trailerModelId = value;

                NotifyChanged("TrailerModelId");

                //If the trailer model changes, then the validation should be run again
                if (notifyValidation)
                    SendAlert(AlertType.ValidationRequired);
            }
        }
        public string TrailerPlate { get; set; }
        public string TrailerState { get; set; }
        public TransferSentListInformation Transfer { get; set; }
        /// <summary>
        /// This ID is nullable, and its setter uses C#'s lifted comparison. Null replaced by null
        /// is no change, while null replaced by a value, or the reverse, counts as a change and
        /// sends the alert.
        /// </summary>
        public Guid? TransportUdlvId
        {
            get
            {
                return _transportUdlvId;
            }
            set
            {
                // When both sides have a value, the Guids are compared. When both are null, no
                // change is seen.
                bool notifyValidation = _transportUdlvId != value;

                _transportUdlvId = value;

                NotifyChanged("TransportUdlvId");

                //If the UDLV has changed, then the validation should be run again
                if (notifyValidation)
                    SendAlert(AlertType.ValidationRequired);
            }
        }
        public decimal TruckGrossWeight { get; set; }
        public decimal TruckScaleGrossWeight { get; set; }
        public decimal TruckScaleTareWeight { get; set; }
        public string TruckScaleUsed { get; set; }
        public Guid TruckScaleUsedId { get; set; }
        public decimal TruckTareWeight { get; set; }
        public bool UsePercent { get; set; }
        public Guid UserId { get; set; }
        public string VehicleBody { get; set; }
        /// <summary>
        /// The vehicle body is watched in the same way as the trailer body.
        /// </summary>
        public Guid VehicleBodyId
        {
            get 
            { 
                return _vehicleBodyId; 
            }
            set
            {
                bool notifyValidation = _vehicleBodyId != value;

                _vehicleBodyId = value;

                NotifyChanged("VehicleBodyId");

                //If the vechile body changes, then the validation should be run again
                if (notifyValidation)
                    SendAlert(AlertType.ValidationRequired);
            }
        }
        public string VehicleColor { get; set; }
        /// <summary>
        /// A vehicle color change also marks validation as needed again.
        /// </summary>
        public Guid VehicleColorId
        {
            get { return _vehicleColorId; }
            set
            {
                bool notifyValidation = _vehicleColorId != value;

                _vehicleColorId = value;

                NotifyChanged("VehicleColorId");

                //If the vehicle color changes, then the validation should be run again
                if (notifyValidation)
                    SendAlert(AlertType.ValidationRequired);
            }
        }
        /// <summary>
        /// Changing the vehicle itself sends the alert in the same way. No other vehicle detail is
        /// cleared or changed here.
        /// </summary>
        public Guid VehicleId
        {
            get { return _vehicleId; }
            set
            {
                bool notifyValidation = _vehicleId != value;

                _vehicleId = value;
                
                NotifyChanged("VehicleId");

                //If the vehicle changes, then the validation should be run again
                if (notifyValidation)
                    SendAlert(AlertType.ValidationRequired);
            }
        }
        public string VehicleMake { get; set; }
        /// <summary>
        /// The vehicle make is compared before it is stored, as with the other watched IDs.
        /// </summary>
        public Guid VehicleMakeId
        {
            get
            {
                return _vehicleMakeId;
            }
            set
            {
                bool notifyValidation = _vehicleMakeId != value;

                _vehicleMakeId = value;

                NotifyChanged("VehicleMakeId");

                //If the vehicle make changes, then the validation should be run again
                if (notifyValidation)
                    SendAlert(AlertType.ValidationRequired);
            }
        }
        public string VehicleModel { get; set; }
        /// <summary>
        /// The vehicle model follows the same pattern. Setting an equal Guid raises a notification
        /// but sends no alert.
        /// </summary>
        public Guid VehicleModelId
        {
            get
            {
                return _vehicleModelId;
            }
            set
            {
                bool notifyValidation = _vehicleModelId != value;

                _vehicleModelId = value;

                NotifyChanged("VehicleModelId");

                //If the vehicle model changes, then the validation should be run again
                if (notifyValidation)
                    SendAlert(AlertType.ValidationRequired);
            }
        }
        public bool RestrictItemsToPriceList { get; set; }
        public string VehiclePlate { get; set; }
        public string VehicleState { get; set; }
        public string VehicleYear { get; set; }
        public Guid VoidedByUserId { get; set; }
        public DateTime? VoidedDate { get; set; }
        public VoidReasonDataModel VoidReason { get; set; }
        public Guid YardId { get; set; }
        /// <summary>
        /// The setter notifies bindings only, and the constructor leaves the currency null.
        /// </summary>
        public Guid? CurrencyId
        {
            get { return _currencyId; }
            set 
            { 
                _currencyId = value; 
                NotifyChanged("CurrencyId"); 
            }
        }
        /// <summary>
        /// This is a plain flag with no notification. The constructor starts it false.
        /// </summary>
        public bool IsTruckPercent { get; set; }
        //A collection of certifications that are either required or have no record for the customer, commodity combinations
        public List<CertificateNeededInformation> CertificatesNeeded { get; set; }
        /// <summary>
        /// The validation results collection
        /// </summary>
        public ICollection<GovernmentReportValidationResultModel> GovernmentReportValidationResultCollection
        {
            get { return _governmentReportValidationResultCollection; }
            // Replacing the collection does not change GovernmentReportValidationResultType. The
            // two are set separately, and the brush colors follow the result type.
            set
            {
                _governmentReportValidationResultCollection = value;

                NotifyChanged("GovernmentReportValidationResultCollection");

                // The background brush is notified here, but the foreground brush is not; a change
                // to the result type notifies both.
                NotifyChanged("ValidationResultBrush");
            }
        }
        /// <summary>
        /// The government report validation result
        /// </summary>
        public GovernmentReportValidationResultType GovernmentReportValidationResultType
        {
            get { return _governmentReportValidationResultType; }
            // The setter notifies both brush properties so that bound views read them again. Each
            // brush is worked out from this value on read and is not cached.
            set
            {
                _governmentReportValidationResultType = value;

                NotifyChanged("GovernmentReportValidationResultType");
                NotifyChanged("ValidationResultBrush");
                NotifyChanged("ValidationResultForegroundBrush");
            }
        }
        /// <summary>
        /// Background brush for the background based on the value of the enumeration GovernmentReportValidationResultType
        /// </summary>
        public SolidColorBrush ValidationResultBrush
        {
            get
            {
                // Valid maps to the completed colors, Invalid to the error colors, and
                // InvalidButNotRequired to the warning colors. For example, Invalid looks up
                // "ErrorBackgroundColor".
                switch (GovernmentReportValidationResultType)
                {
                    case GovernmentReportValidationResultType.Valid:
                        // The `as` cast gives null when the resource is found but is not a
                        // SolidColorBrush, so the view then shows no brush.
                        return GetBrushFromResource("CompletedBackgroundColor") as SolidColorBrush;                        
                    case GovernmentReportValidationResultType.Invalid:
                        return GetBrushFromResource("ErrorBackgroundColor") as SolidColorBrush;                        
                    case GovernmentReportValidationResultType.InvalidButNotRequired:
                        return GetBrushFromResource("WarningBackgroundColor") as SolidColorBrush;                       
                    // Any other result type, such as one not yet set to a listed value, gets no
                    // background brush.
                    default:
                        return null;                        
                }
            }
        }
        /// <summary>
        /// Validation results foreground brush for the background based on the value of the enumeration GovernmentReportValidationResultType
        /// </summary>
        public SolidColorBrush ValidationResultForegroundBrush
        {
            get
            {
                // This uses the same mapping as the background brush, but with the foreground
                // resource names, so text color and background change together.
                switch (GovernmentReportValidationResultType)
                {
                    case GovernmentReportValidationResultType.Valid:
                        return GetBrushFromResource("CompletedForegroundColor") as SolidColorBrush;                        
                    case GovernmentReportValidationResultType.Invalid:
                        return GetBrushFromResource("ErrorForegroundColor") as SolidColorBrush;                        
                    case GovernmentReportValidationResultType.InvalidButNotRequired:
                        return GetBrushFromResource("WarningForegroundColor") as SolidColorBrush;                       
                    default:
                        // Unlisted result types get a null foreground brush.
                        return null;                        
                }
            }
        }
        /// <summary>
        /// Identifies if the validation has been viewed
        /// </summary>
        public bool IsValidationVisible
        {
            get
            {
                return _isValidationVisible;
            }
            set
            {
                // While there are no results, the request is ignored and the flag is forced to
                // false. No visibility alert is sent in that case.
                if (GovernmentReportValidationResultCollection == null ||
                    !GovernmentReportValidationResultCollection.Any())
                {
                    _isValidationVisible = false;
                }
                else
                {
                    // The value is stored as given, so true or false are both accepted once
                    // results exist.
                    _isValidationVisible = value;
                    // The alert carries this ticket as its argument. It is sent on every set while
                    // results exist, even when the value does not change.
                    SendAlert(AlertType.ValidationVisibilityChanged, this);
                }

                // The notification is sent in both branches, so a control that tried to set true
                // with no results reads back false.
                NotifyChanged("IsValidationVisible");
            }
        }
        /// <summary>
        /// Validation Command
        /// </summary>
        public ViewActionLite ValidateCommand { get; set; }
        /// <summary>
        /// Used to identify that the validation service is being used.
        /// If this is true, the validation button should show "Validating" and be disabled
        /// </summary>
        public bool IsValidating
        {
            get { return _isValidating; }
            set
            {
                // This is a plain notifying flag. Nothing in this class sets it during validation.
                _isValidating = value;

                NotifyChanged("IsValidating");
            }
        }

        /// <summary>
        /// Accepts the IGovernmentReportValidationVisitor and begins a Validation service request
        /// </summary>
        /// <param name="visitor">The validation visitor object</param>
        public void Accept(IGovernmentReportValidationVisitor visitor)
        {
            // This is double dispatch: the visitor's Visit overload for this ticket type does the
            // work. A null visitor throws a NullReferenceException here.
            visitor.Visit(this);
        }
        /// <summary>
        /// The job, bill-of-lading and customer reference numbers start as empty strings, while the
        /// ship date starts null.
        /// </summary>
        public string JobNumber { get; set; }
        public string BolNumber { get; set; }
        public string CustomerReferanceNumber { get; set; }
        public DateTime? CustomerShipDate { get; set; }
        #endregion  
    }
}
