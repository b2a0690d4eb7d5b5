using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// This class encapsulates the information for a given scale ticket report line.
    /// </summary>
    /// <remarks>
    /// Instances of this class are typically populated in the service layer and passed to the client so the client has the handle on a complete
    /// set of ticket information without requiring any additional trips to the service layer.
    /// </remarks>
    [DataContract]
    public class ReportScaleTicketInformation
    {
        #region Construction
        /// <summary>
        /// Default constructor, which sets initial values
        /// </summary>
        public ReportScaleTicketInformation()
        {
            // Every member is marked IsRequired, so DataContractSerializer rejects a message that
            // omits any of them; the defaults here only matter for objects built in code, because
            // deserialization skips this constructor.
            TicketItemId = Guid.Empty;
            // Strings start empty rather than null so report bindings and concatenation on an
            // unpopulated line do not have to guard against null.
            City = string.Empty;
            LocationCompanyName = string.Empty;
            CustomerAddress1 = string.Empty;
            CustomerAddress2 = string.Empty;
            CustomerCity = string.Empty;
            CustomerFirstName = string.Empty;
            CustomerLastName = string.Empty;
            CustomerNumber = string.Empty;
            CustomerState = string.Empty;
            CustomerZip = string.Empty;
            CustomerCompany = string.Empty;
            // DateClosed stays null until the ticket is closed; a null here is a valid, serialized
            // state, not a missing value.
            DateClosed = null;
            // DateCreated uses the local date at midnight, not the current time, so a line built
            // in code carries no time-of-day part until the service sets one.
            DateCreated = DateTime.Today;
            DeductDollarAmount = 0;
            DeductDollarAmountDescription = string.Empty;
            // DeductWeight is nullable but starts at zero, so a fresh line reads as no deduction
            // rather than an unknown one.
            DeductWeight = 0;
            DeductWeightDescription = string.Empty;
            Description = string.Empty;
            ExtendedAmount = 0;
            GrossWeight = 0;
            LicenseNumber = string.Empty;
            NetWeight = 0;
            OperatorFirstName = string.Empty;
            OperatorLastName = string.Empty;
            Phone = string.Empty;
            Price = 0;
            PrintDescription = string.Empty;
            Sequence = 0;
            TareWeight = 0;
            TicketNumber = 0;
            WeightUnitOfMeasure = string.Empty;
            UnitOfMeasure = string.Empty;
            YardAddress1 = string.Empty;
            YardAddress2 = string.Empty;
            YardName = string.Empty;
            YardState = string.Empty;
            YardCountry = string.Empty;
            Zip = string.Empty;
            VehicleDescription = string.Empty;
            // Both conversion factors start at zero, so any weight multiplied by them before the
            // service fills them in yields zero rather than a converted value.
            PoundConversionFactor = 0;
            NetTonConversionFactor = 0;
            TicketTotal = 0;
            PrintPrices = false;
            Quantity = 0;
            IsQuantityPurchase = false;
            ShowFreightTicketData = false;
            FreightPaid = 0;
            // FreightTicketNumber stays null when the line has no freight ticket; a number is only
            // present on freight-related lines.
            FreightTicketNumber = null;
            CommodityId = Guid.Empty;
            ContainerNumber = string.Empty;
            PurchaseOrderNumber = string.Empty;
            CarrierName = string.Empty;
            CarrierAddress1 = string.Empty;
            CarrierAddress2 = string.Empty;
            CarrierCity = string.Empty;
            CarrierFirstName = string.Empty;
            CarrierLastName = string.Empty;
            CarrierNumber = string.Empty;
            CarrierState = string.Empty;
            CarrierZip = string.Empty;
            IsFreightTicket = false;
            RelatedTicketCustomerName = string.Empty;
            RelatedTicketNumber = string.Empty;
            FederalIdNumber = string.Empty;
            Vin = string.Empty;
            VinMake = string.Empty;
            VinModel = string.Empty;
            VinColor = string.Empty;
            VinTitleNumber = string.Empty;
            VinTitleState = string.Empty;
            VinBodyStyle = string.Empty;
            // VinYear is an int and VehicleYear below is a string, so the two year fields cannot
            // be copied into each other without conversion.
            VinYear = 0;
            VinId = Guid.Empty;
            ShipToCountry = string.Empty;
            CurrencyCode = string.Empty;
            Source = string.Empty;
            TruckGrossWeight = 0;
            TruckTareWeight = 0;
            JobNumber = string.Empty;
            BolNumber = string.Empty;
            CustomerReferanceNumber = string.Empty;
            // CustomerShipDate is nullable and starts null, so callers must handle the
            // no-ship-date case.
            CustomerShipDate = null;
            SerialNumber = string.Empty;
            Notes = string.Empty;
            ScaleGrossWeight = 0;
            ScaleTareWeight = 0;
            DeductionId = Guid.Empty;
            // Tax1Name, Tax2Name, Tax1Amount and Tax2Amount get no default here, so the two names
            // stay null on a line built in code while the amounts are zero.
            ConditionalPrint = string.Empty;
            Tires = 0;
            VehiclePlate = string.Empty;
            VehicleBody = string.Empty;
            VehicleColor = string.Empty;
            VehicleYear = string.Empty;
            VehicleState = string.Empty;
            VehicleMake = string.Empty;
            VehicleModel = string.Empty;
            // CustomerId and PayToId each get a fresh random Guid, unlike the other ids, which
            // start empty; two lines built in code therefore never share a customer or pay-to id
            // unless one is set explicitly.
            CustomerId = Guid.NewGuid();
            PayToAddress1 = string.Empty;
            PayToAddress2 = string.Empty;
            PayToCity = string.Empty;
            PayToFirstName = string.Empty;
            PayToLastName = string.Empty;
            PayToNumber = string.Empty;
            PayToState = string.Empty;
            PayToZip = string.Empty;
            PayToCompany = string.Empty;
            // A new Guid here means a check for Guid.Empty will never detect an unset pay-to id on
            // an object built in code.
            PayToId = Guid.NewGuid();
            RewardPoints = 0;
            TotalPointsEarned = 0;
            TotalPointsUsed = 0;
            AwardBalance = 0;
            CommodityCode = string.Empty;
            // YardId starts empty, so Guid.Empty is the marker for a line not yet tied to a yard.
            YardId = Guid.Empty;
            WeighMasterLicense = string.Empty;

        }
        #endregion

        #region Data
        /// <summary>
        /// Gets or sets Ticket Item Id.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid TicketItemId { get; set; }

        /// <summary>
        /// Gets or sets the city.
        /// </summary>
        /// <value>
        /// The city.
        /// </value>
        [DataMember(IsRequired = true)]
        public string City { get; set; }

        /// <summary>
        /// Gets or sets the customer address1.
        /// </summary>
        /// <value>
        /// The customer address1.
        /// </value>
        [DataMember(IsRequired = true)]
        public string CustomerAddress1 { get; set; }

        /// <summary>
        /// Gets or sets the customer address2.
        /// </summary>
        /// <value>
        /// The customer address2.
        /// </value>
        [DataMember(IsRequired = true)]
        public string CustomerAddress2 { get; set; }

        /// <summary>
        /// Gets or sets the customer city.
        /// </summary>
        /// <value>
        /// The customer city.
        /// </value>
        [DataMember(IsRequired = true)]
        public string CustomerCity { get; set; }

        /// <summary>
        /// Gets or sets the customer first name.
        /// </summary>
        /// <value>
        /// The customer first name.
        /// </value>
        [DataMember(IsRequired = true)]
        public string CustomerFirstName { get; set; }

        /// <summary>
        /// Gets or sets the customer last name.
        /// </summary>
        /// <value>
        /// The customer last name.
        /// </value>
        [DataMember(IsRequired = true)]
        public string CustomerLastName { get; set; }

        /// <summary>
        /// Gets or sets the customer number.
        /// </summary>
        /// <value>
        /// The customer number.
        /// </value>
        [DataMember(IsRequired = true)]
        public string CustomerNumber { get; set; }

        /// <summary>
        /// Gets or sets the customer zip.
        /// </summary>
        /// <value>
        /// The customer zip.
        /// </value>
        [DataMember(IsRequired = true)]
        public string CustomerZip { get; set; }

        /// <summary>
        /// Gets or sets the date closed.
        /// </summary>
        /// <value>
        /// The date closed.
        /// </value>
        [DataMember(IsRequired = true)]
        public DateTime? DateClosed { get; set; }

        /// <summary>
        /// Gets or sets the date created.
        /// </summary>
        /// <value>
        /// The date created.
        /// </value>
        [DataMember(IsRequired = true)]
        public DateTime DateCreated { get; set; }

        /// <summary>
        /// Gets or sets the deduct dollar amount.
        /// </summary>
        /// <value>
        /// The deduct dollar amount.
        /// </value>
        [DataMember(IsRequired = true)]
        public decimal DeductDollarAmount { get; set; }

        /// <summary>
        /// Gets or sets the deduct dollar amount description.
        /// </summary>
        /// <value>
        /// The deduct dollar amount description.
        /// </value>
        [DataMember(IsRequired = true)]
        public string DeductDollarAmountDescription { get; set; }
        
        /// <summary>
        /// Gets or sets the deduct weight.
        /// </summary>
        /// <value>
        /// The deduct weight.
        /// </value>
        [DataMember(IsRequired = true)]
        public decimal? DeductWeight { get; set; }

        /// <summary>
        /// Gets or sets the deduct weight description.
        /// </summary>
        /// <value>
        /// The deduct weight description.
        /// </value>
        [DataMember(IsRequired = true)]
        public string DeductWeightDescription { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        [DataMember(IsRequired = true)]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the extended amount.
        /// </summary>
        /// <value>
        /// The extended amount.
        /// </value>
        [DataMember(IsRequired = true)]
        public decimal ExtendedAmount { get; set; }

        /// <summary>
        /// Gets or sets the gross weight.
        /// </summary>
        /// <value>
        /// The gross weight.
        /// </value>
        [DataMember(IsRequired = true)]
        public decimal GrossWeight { get; set; }

        /// <summary>
        /// Gets or sets the license number.
        /// </summary>
        /// <value>
        /// The license number.
        /// </value>
        [DataMember(IsRequired = true)]
        public string LicenseNumber { get; set; }

        /// <summary>
        /// Gets or sets the operator first name.
        /// </summary>
        /// <value>
        /// The operator first name.
        /// </value>
        [DataMember(IsRequired = true)]
        public string OperatorFirstName { get; set; }

        /// <summary>
        /// Gets or sets the operator last name.
        /// </summary>
        /// <value>
        /// The operator last name.
        /// </value>
        [DataMember(IsRequired = true)]
        public string OperatorLastName { get; set; }

        /// <summary>
        /// Gets or sets the phone.
        /// </summary>
        /// <value>
        /// The phone.
        /// </value>
        [DataMember(IsRequired = true)]
        public string Phone { get; set; }

        /// <summary>
        /// Gets or sets the price.
        /// </summary>
        /// <value>
        /// The price.
        /// </value>
        [DataMember(IsRequired = true)]
        public decimal Price { get; set; }

        /// <summary>
        /// Gets or sets the print description.
        /// </summary>
        /// <value>
        /// The print description.
        /// </value>
        [DataMember(IsRequired = true)]
        public string PrintDescription { get; set; }

        /// <summary>
        /// Gets or sets the sequence.
        /// </summary>
        /// <value>
        /// The sequence.
        /// </value>
        [DataMember(IsRequired = true)]
        public int Sequence { get; set; }

        /// <summary>
        /// Gets or sets the tare weight.
        /// </summary>
        /// <value>
        /// The tare weight.
        /// </value>
        [DataMember(IsRequired = true)]
        public decimal TareWeight { get; set; }

        /// <summary>
        /// Gets or sets the ticket number.
        /// </summary>
        /// <value>
        /// The ticket number.
        /// </value>
        [DataMember(IsRequired = true)]
        public long TicketNumber { get; set; }

        /// <summary>
        /// Gets or sets the unit of measure.
        /// </summary>
        /// <value>
        /// The unit of measure.
        /// </value>
        [DataMember(IsRequired = true)]
        public string UnitOfMeasure { get; set; }

        /// <summary>
        /// Gets or sets the yard address1.
        /// </summary>
        /// <value>
        /// The yard address1.
        /// </value>
        [DataMember(IsRequired = true)]
        public string YardAddress1 { get; set; }

        /// <summary>
        /// Gets or sets the yard address2.
        /// </summary>
        /// <value>
        /// The yard address2.
        /// </value>
        [DataMember(IsRequired = true)]
        public string YardAddress2 { get; set; }

        /// <summary>
        /// Gets or sets the name of the yard.
        /// </summary>
        /// <value>
        /// The name of the yard.
        /// </value>
        [DataMember(IsRequired = true)]
        public string YardName { get; set; }

        /// <summary>
        /// Gets or sets the state of the yard.
        /// </summary>
        /// <value>
        /// The state of the yard.
        /// </value>
        [DataMember(IsRequired = true)]
        public string YardState { get; set; }

        /// <summary>
        /// Gets or sets the zip.
        /// </summary>
        /// <value>
        /// The zip.
        /// </value>
        [DataMember(IsRequired = true)]
        public string Zip { get; set; }

        /// <summary>
        /// Gets or sets the customer state.
        /// </summary>
        /// <value>
        /// The customer state.
        /// </value>
        [DataMember(IsRequired = true)]
        public string CustomerState { get; set; }

        /// <summary>
        /// Gets or sets the customer company.
        /// </summary>
        /// <value>
        /// The customer company.
        /// </value>
        [DataMember(IsRequired = true)]
        public string CustomerCompany { get; set; }

        /// <summary>
        /// Gets or sets the vehicle description.
        /// </summary>
        /// <value>
        /// The vehicle description.
        /// </value>
        [DataMember(IsRequired = true)]
        public string VehicleDescription { get; set; }

        /// <summary>
        /// Gets or sets the pound conversion factor.
        /// </summary>
        /// <value>
        /// The pound conversion factor.
        /// </value>
        [DataMember(IsRequired = true)]
        public decimal PoundConversionFactor { get; set; }

        /// <summary>
        /// Gets or sets the net ton conversion factor.
        /// </summary>
        /// <value>
        /// The net ton conversion factor.
        /// </value>
        [DataMember(IsRequired = true)]
        public decimal NetTonConversionFactor { get; set; }

        /// <summary>
        /// Gets or sets the weight unit of measure.
        /// </summary>
        /// <value>
        /// The weight unit of measure.
        /// </value>
        [DataMember(IsRequired = true)]
        public string WeightUnitOfMeasure { get; set; }

        /// <summary>
        /// Gets or sets the ticket total.
        /// </summary>
        /// <value>
        /// The ticket total.
        /// </value>
        [DataMember(IsRequired = true)]
        public decimal TicketTotal { get; set; }

        /// <summary>
        /// Gets or sets the net weight.
        /// </summary>
        /// <value>
        /// The net weight.
        /// </value>
        [DataMember(IsRequired = true)]
        public decimal NetWeight { get; set; }

        /// <summary>
        /// Gets or sets the print prices.
        /// </summary>
        /// <value>
        /// The print prices.
        /// </value>
        [DataMember(IsRequired = true)]
        public bool PrintPrices { get; set; }

        /// <summary>
        /// Gets or sets the yard country.
        /// </summary>
        /// <value>
        /// The yard country.
        /// </value>
        [DataMember(IsRequired = true)]
        public string YardCountry { get; set; }

        /// <summary>
        /// Gets or sets the quantity.
        /// </summary>
        /// <value>
        /// The quantity.
        /// </value>
        [DataMember(IsRequired = true)]
        public decimal Quantity { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this is a quantity purchase.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IsQuantityPurchase { get; set; }

        /// <summary>
        /// Gets or sets the freight paid.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal FreightPaid { get; set; }


        /// <summary>
        /// Gets or sets a value indicating whether freight ticket data is shown.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool ShowFreightTicketData { get; set; }

        /// <summary>
        /// Gets or sets the commodity id.
        /// </summary>
        /// <value>
        /// The commodity id.
        /// </value>
        [DataMember(IsRequired = true)]
        public Guid CommodityId { get; set; }

        /// <summary>
        /// Gets or sets the freight ticket number.
        /// </summary>
        [DataMember(IsRequired = true)]
        public long? FreightTicketNumber { get; set; }

        /// <summary>
        /// Gets or sets the container number.
        /// </summary>
        /// <value>
        /// The container number.
        /// </value>
        [DataMember(IsRequired = true)]
        public string ContainerNumber { get; set; }

        /// <summary>
        /// Gets or sets the purchase order number.
        /// </summary>
        /// <value>
        /// The purchase order number.
        /// </value>
        [DataMember(IsRequired = true)]
        public string PurchaseOrderNumber { get; set; }

        /// <summary>
        /// Gets or sets the name of the carrier.
        /// </summary>
        /// <value>
        /// The name of the carrier.
        /// </value>
        [DataMember(IsRequired = true)]
        public string CarrierName { get; set; }

        /// <summary>
        /// Gets or sets the carrier address1.
        /// </summary>
        /// <value>
        /// The carrier address1.
        /// </value>
        [DataMember(IsRequired = true)]
        public string CarrierAddress1 { get; set; }

        /// <summary>
        /// Gets or sets the carrier address2.
        /// </summary>
        /// <value>
        /// The carrier address2.
        /// </value>
        [DataMember(IsRequired = true)]
        public string CarrierAddress2 { get; set; }

        /// <summary>
        /// Gets or sets the carrier city.
        /// </summary>
        /// <value>
        /// The carrier city.
        /// </value>
        [DataMember(IsRequired = true)]
        public string CarrierCity { get; set; }

        /// <summary>
        /// Gets or sets the carrier first name.
        /// </summary>
        /// <value>
        /// The carrier first name.
        /// </value>
        [DataMember(IsRequired = true)]
        public string CarrierFirstName { get; set; }

        /// <summary>
        /// Gets or sets the carrier last name.
        /// </summary>
        /// <value>
        /// The carrier last name.
        /// </value>
        [DataMember(IsRequired = true)]
        public string CarrierLastName { get; set; }

        /// <summary>
        /// Gets or sets the carrier number.
        /// </summary>
        /// <value>
        /// The carrier number.
        /// </value>
        [DataMember(IsRequired = true)]
        public string CarrierNumber { get; set; }

        /// <summary>
        /// Gets or sets the state of the carrier.
        /// </summary>
        /// <value>
        /// The state of the carrier.
        /// </value>
        [DataMember(IsRequired = true)]
        public string CarrierState { get; set; }

        /// <summary>
        /// Gets or sets the carrier zip.
        /// </summary>
        /// <value>
        /// The carrier zip.
        /// </value>
        [DataMember(IsRequired = true)]
        public string CarrierZip { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [is freight ticket].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [is freight ticket]; otherwise, <c>false</c>.
        /// </value>
        [DataMember(IsRequired = true)]
        public bool IsFreightTicket { get; set; }

        /// <summary>
        /// Gets or sets the customer name of the related ticket.
        /// </summary>
        /// <value>
        /// The customer name of the related ticket.
        /// </value>
        [DataMember(IsRequired = true)]
        public string RelatedTicketCustomerName { get; set; }

        /// <summary>
        /// Gets or sets the related ticket number.
        /// </summary>
        /// <value>
        /// The related ticket number.
        /// </value>
        [DataMember(IsRequired = true)]
        public string RelatedTicketNumber { get; set; }

        /// <summary>
        /// Gets or sets the federal id number.
        /// </summary>
        /// <value>
        /// The federal id number.
        /// </value>
        [DataMember(IsRequired = true)]
        public string FederalIdNumber { get; set; }

        /// <summary>
        /// Gets or sets the vin.
        /// </summary>
        /// <value>
        /// The vin.
        /// </value>
        [DataMember(IsRequired = true)]
        public string Vin { get; set; }

        /// <summary>
        /// Gets or sets the vin make.
        /// </summary>
        /// <value>
        /// The vin make.
        /// </value>
        [DataMember(IsRequired = true)]
        public string VinMake { get; set; }

        /// <summary>
        /// Gets or sets the vin model.
        /// </summary>
        /// <value>
        /// The vin model.
        /// </value>
        [DataMember(IsRequired = true)]
        public string VinModel { get; set; }

        /// <summary>
        /// Gets or sets the vin color.
        /// </summary>
        /// <value>
        /// The vin color.
        /// </value>
        [DataMember(IsRequired = true)]
        public string VinColor { get; set; }

        /// <summary>
        /// Gets or sets the vin title number.
        /// </summary>
        /// <value>
        /// The vin title number.
        /// </value>
        [DataMember(IsRequired = true)]
        public string VinTitleNumber { get; set; }

        /// <summary>
        /// Gets or sets the vin title state.
        /// </summary>
        /// <value>
        /// The vin title state.
        /// </value>
        [DataMember(IsRequired = true)]
        public string VinTitleState { get; set; }

        /// <summary>
        /// Gets or sets the vin body style.
        /// </summary>
        /// <value>
        /// The vin body style.
        /// </value>
        [DataMember(IsRequired = true)]
        public string VinBodyStyle { get; set; }

        /// <summary>
        /// Gets or sets the vin year.
        /// </summary>
        /// <value>
        /// The vin year.
        /// </value>
        [DataMember(IsRequired = true)]
        public int VinYear { get; set; }

        /// <summary>
        /// Gets or sets the vin id.
        /// </summary>
        /// <value>
        /// The vin id.
        /// </value>
        [DataMember(IsRequired = true)]
        public Guid VinId { get; set; }

        /// <summary>
        /// Gets or sets the ship to country.
        /// </summary>
        /// <value>
        /// The ship to country.
        /// </value>
        [DataMember(IsRequired = true)]
        public string ShipToCountry { get; set; }

        /// <summary>
        /// Gets or sets the currency code.
        /// </summary>
        /// <value>
        /// The currency code.
        /// </value>
        [DataMember(IsRequired = true)]
        public string CurrencyCode { get; set; }

        /// <summary>
        /// Gets or sets the source.
        /// </summary>
        /// <value>
        /// The source.
        /// </value>
        [DataMember(IsRequired = true)]
        public string Source { get; set; }

        /// <summary>
        /// Gets or sets the truck gross weight.
        /// </summary>
        /// <value>
        /// The truck gross weight.
        /// </value>
        [DataMember(IsRequired = true)]
        public decimal TruckGrossWeight { get; set; }

        /// <summary>
        /// Gets or sets the truck tare weight.
        /// </summary>
        /// <value>
        /// The truck tare weight.
        /// </value>
        [DataMember(IsRequired = true)]
        public decimal TruckTareWeight { get; set; }

        /// <summary>
        /// Gets or sets the job number.
        /// </summary>
        /// <value>
        /// The job number.
        /// </value>
        [DataMember(IsRequired = true)]
        public string JobNumber { get; set; }

        /// <summary>
        /// Gets or sets the bol number.
        /// </summary>
        /// <value>
        /// The bol number.
        /// </value>
        [DataMember(IsRequired = true)]
        public string BolNumber { get; set; }

        /// <summary>
        /// Gets or sets the customer referance number.
        /// </summary>
        /// <value>
        /// The customer referance number.
        /// </value>
        [DataMember(IsRequired = true)]
        public string CustomerReferanceNumber { get; set; }

        /// <summary>
        /// Gets or sets the customer ship date.
        /// </summary>
        /// <value>
        /// The customer ship date.
        /// </value>
        [DataMember(IsRequired = true)]
        public DateTime? CustomerShipDate { get; set; }

        /// <summary>
        /// Gets or sets the serial number.
        /// </summary>
        /// <value>
        /// The serial number.
        /// </value>
        [DataMember(IsRequired = true)]
        public string SerialNumber { get; set; }

        /// <summary>
        /// Gets or sets the notes.
        /// </summary>
        /// <value>
        /// The notes.
        /// </value>
        [DataMember(IsRequired = true)]
        public string Notes { get; set; }

        /// <summary>
        /// Gets or sets the tax1 name.
        /// </summary>
        /// <value>
        /// The tax1 name.
        /// </value>
        [DataMember(IsRequired = true)]
        public string Tax1Name { get; set; }

        /// <summary>
        /// Gets or sets the tax2 name.
        /// </summary>
        /// <value>
        /// The tax2 name.
        /// </value>
        [DataMember(IsRequired = true)]
        public string Tax2Name { get; set; }

        /// <summary>
        /// Gets or sets the tax1 amount.
        /// </summary>
        /// <value>
        /// The tax1 amount.
        /// </value>
        [DataMember(IsRequired = true)]
        public decimal Tax1Amount { get; set; }

        /// <summary>
        /// Gets or sets the tax2 amount.
        /// </summary>
        /// <value>
        /// The tax2 amount.
        /// </value>
        [DataMember(IsRequired = true)]
        public decimal Tax2Amount { get; set; }

        /// <summary>
        /// Gets or sets the scale gross weight.
        /// </summary>
        /// <value>
        /// The scale gross weight.
        /// </value>
        [DataMember(IsRequired = true)]
        public decimal ScaleGrossWeight { get; set; }

        /// <summary>
        /// Gets or sets the scale tare weight.
        /// </summary>
        /// <value>
        /// The scale tare weight.
        /// </value>
        [DataMember(IsRequired = true)]
        public decimal ScaleTareWeight { get; set; }

        /// <summary>
        /// Gets or sets the deduction id.
        /// </summary>
        /// <value>
        /// The deduction id.
        /// </value>
        [DataMember(IsRequired = true)]
        public Guid DeductionId { get; set; }

        /// <summary>
        /// Gets or sets the conditional print.
        /// </summary>
        /// <value>
        /// The conditional print.
        /// </value>
        [DataMember(IsRequired = true)]
        public string ConditionalPrint { get; set; }

        /// <summary>
        /// Gets or sets the tires.
        /// </summary>
        /// <value>
        /// The tires.
        /// </value>
        [DataMember(IsRequired = true)]
        public int Tires { get; set; }

        /// <summary>
        /// Gets or sets the vehicle plate.
        /// </summary>
        /// <value>
        /// The vehicle plate.
        /// </value>
        [DataMember(IsRequired = true)]
        public string VehiclePlate { get; set; }

        /// <summary>
        /// Gets or sets the vehicle color.
        /// </summary>
        /// <value>
        /// The vehicle color.
        /// </value>
        [DataMember(IsRequired = true)]
        public string VehicleColor { get; set; }

        /// <summary>
        /// Gets or sets the vehicle year.
        /// </summary>
        /// <value>
        /// The vehicle year.
        /// </value>
        [DataMember(IsRequired = true)]
        public string VehicleYear { get; set; }

        /// <summary>
        /// Gets or sets the state of the vehicle.
        /// </summary>
        /// <value>
        /// The state of the vehicle.
        /// </value>
        [DataMember(IsRequired = true)]
        public string VehicleState { get; set; }

        /// <summary>
        /// Gets or sets the vehicle make.
        /// </summary>
        /// <value>
        /// The vehicle make.
        /// </value>
        [DataMember(IsRequired = true)]
        public string VehicleMake { get; set; }

        /// <summary>
        /// Gets or sets the vehicle model.
        /// </summary>
        /// <value>
        /// The vehicle model.
        /// </value>
        [DataMember(IsRequired = true)]
        public string VehicleModel { get; set; }

        /// <summary>
        /// Gets or sets the vehicle body.
        /// </summary>
        /// <value>
        /// The vehicle body.
        /// </value>
        [DataMember(IsRequired = true)]
        public string VehicleBody { get; set; }


        /// <summary>
        /// Gets or sets the customer id.
        /// </summary>
        /// <value>
        /// The customer id.
        /// </value>
        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }


        /// <summary>
        /// Gets or sets the pay to address1.
        /// </summary>
        /// <value>
        /// The pay to address1.
        /// </value>
        [DataMember(IsRequired = true)]
        public string PayToAddress1 { get; set; }

        /// <summary>
        /// Gets or sets the pay to address2.
        /// </summary>
        /// <value>
        /// The pay to address2.
        /// </value>
        [DataMember(IsRequired =  true)]
        public string PayToAddress2 { get; set; }

        /// <summary>
        /// Gets or sets the pay to city.
        /// </summary>
        /// <value>
        /// The pay to city.
        /// </value>
        [DataMember(IsRequired = true)]
        public string PayToCity { get; set; }

        /// <summary>
        /// Gets or sets the pay to first name.
        /// </summary>
        /// <value>
        /// The pay to first name.
        /// </value>
        [DataMember(IsRequired = true)]
        public string PayToFirstName { get; set; }

        /// <summary>
        /// Gets or sets the pay to last name.
        /// </summary>
        /// <value>
        /// The pay to last name.
        /// </value>
        [DataMember(IsRequired = true)]
        public string PayToLastName { get; set; }

        /// <summary>
        /// Gets or sets the pay to number.
        /// </summary>
        /// <value>
        /// The pay to number.
        /// </value>
        [DataMember(IsRequired = true)]
        public string PayToNumber { get; set; }

        /// <summary>
        /// Gets or sets the pay to state.
        /// </summary>
        /// <value>
        /// The pay to state.
        /// </value>
        [DataMember(IsRequired = true)]
        public string PayToState { get; set; }

        /// <summary>
        /// Gets or sets the pay to zip.
        /// </summary>
        /// <value>
        /// The pay to zip.
        /// </value>
        [DataMember(IsRequired = true)]
        public string PayToZip { get; set; }

        /// <summary>
        /// Gets or sets the pay to company.
        /// </summary>
        /// <value>
        /// The pay to company.
        /// </value>
        [DataMember(IsRequired = true)]
        public string PayToCompany { get; set; }

        /// <summary>
        /// Gets or sets the pay to id.
        /// </summary>
        /// <value>
        /// The pay to id.
        /// </value>
        [DataMember(IsRequired = true)]
        public Guid PayToId { get; set; }
        
        /// <summary>
        /// Gets or sets the reward points.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal RewardPoints { get; set; }

        /// <summary>
        /// Gets or sets the total points earned.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal TotalPointsEarned { get; set; }

        /// <summary>
        /// Gets or sets the total points used.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal TotalPointsUsed { get; set; }


        /// <summary>
        /// Gets or sets the award balance.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal AwardBalance { get; set; }


        /// <summary>
        /// Gets or sets the commodity code.
        /// </summary>
        /// <value>
        /// The commodity code.
        /// </value>
        [DataMember(IsRequired = true)]
        public string CommodityCode { get; set; }

        /// <summary>
        /// Gets or sets the company name of the location.
        /// </summary>
        /// <value>
        /// The company name of the location.
        /// </value>
        [DataMember(IsRequired = true)]
        public string LocationCompanyName { get; set; }

        /// <summary>
        /// Gets or sets the yard id.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }


        /// <summary>
        /// Gets or sets the weigh master license.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string WeighMasterLicense { get; set; }

        #endregion
    }
}
