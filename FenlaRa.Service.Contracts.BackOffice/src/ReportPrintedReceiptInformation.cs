/*
 * Carries one flattened receipt line as a WCF-style data contract, with customer, pay-to, yard,
 * carrier, vehicle, ticket, weight, tax and payment values side by side, plus raw image and
 * signature bytes. The constructor seeds most members with neutral values: empty strings, zero
 * amounts, Guid.Empty identifiers and a few null dates. A receipt layout reading a freshly built
 * instance therefore finds blanks instead of nulls for most text. Every serialized member is
 * marked IsRequired. PaymentMethodDisplay is the one computed property: it turns the stored
 * PaymentMethod number into an enum name and is kept out of the contract.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// A helper class used to flatten the
    /// Ticket, Ticket Item, Location, and Company data
    /// used to print receipts
    /// </summary>
    [DataContract]
    [KnownType(typeof(Bitmap))]
    public class ReportPrintedReceiptInformation
    {
        /// <summary>
        /// These defaults apply only to instances built in code. DataContractSerializer does not
        /// run constructors when it deserializes, so an instance read from a message holds exactly
        /// what the message carried. A member sent as nil arrives as null even where this
        /// constructor would have put an empty string.
        /// </summary>
        public ReportPrintedReceiptInformation()
        {
            // Identifiers start as Guid.Empty rather than a fresh Guid, so an unset key is the
            // same value on every instance.
            TicketItemId = Guid.Empty; 
            AmountDue = 0M; 
            TicketAmountDueTotal = 0M; 
            AmountPaid = 0M; 
            City = string.Empty; 
            LocationCompanyName = string.Empty; 
            CustomerCompany = string.Empty; 
            CustomerName = string.Empty;
            CustomerId = Guid.Empty;
            CustomerAddress1 = string.Empty; 
            CustomerAddress2 = string.Empty; 
            CustomerCity = string.Empty; 
            CustomerNumber = string.Empty; 
            CustomerState = string.Empty; 
            CustomerZip = string.Empty; 
            CustomerFirstName = string.Empty; 
            CustomerMiddleName = string.Empty; 
            CustomerLastName = string.Empty; 
            // Nullable dates left at null let a layout tell an absent date apart from a real one,
            // which a non-nullable DateTime cannot do.
            CustomerDateOfBirth = null; 
            CustomerHomePhone = string.Empty; 
            CustomerWorkPhone = string.Empty; 
            CustomerEmployer = string.Empty; 
            CustomerPhotoIdNumber = string.Empty; 
            CustomerPhotoIdType = string.Empty;
            CustomerPhotoIdState = string.Empty; 
            CustomerPhotoIdExpiration = null; 
            CustomerRace = string.Empty; 
            CustomerSex = string.Empty; 
            CustomerHeight = string.Empty; 
            CustomerWeight = string.Empty; 
            CustomerEyeColor = string.Empty; 
            CustomerHairColor = string.Empty; 
            CustomerIdentifyingMarks = string.Empty; 
            DeliveryVehicleMake = string.Empty; 
            DeliveryVehicleModel = string.Empty; 
            DeliveryVehicleBodyStyle = string.Empty; 
            DeliveryVehicleColor = string.Empty; 
            DeliveryVehicleTag = string.Empty; 
            DeliveryTrailor = string.Empty; 
            // DateTime.Today is midnight of the current local date, so these two carry no time of
            // day until overwritten. DateClosed is nullable but still starts with a value here,
            // not null.
            DateClosed = DateTime.Today;
            DateCreated = DateTime.Today;
            DeductDollarAmount = 0M; 
            DeductDollarAmountDescription = string.Empty; 
            DeductWeight = 0M; 
            DeductWeightDescription = string.Empty; 
            Description = string.Empty; 
            ExtendedAmount = 0M; 
            GrossWeight = 0M; 
            LicenseNumber = string.Empty; 
            NetWeight = 0M; 
            OperatorFirstName = string.Empty; 
            OperatorLastName = string.Empty; 
            PaidAmount = 0M; 
            // PaidDate and DueDate (further down) take their default from DateHelper.Now(), not
            // DateTime.Today. Changing that helper shifts both defaults.
            PaidDate = DateHelper.Now(); 
            // PaymentMethodDisplay reads this number, so the default text shown for a new instance
            // is whatever the PaymentMethod enum yields for 0.
            PaymentMethod = 0; 
            PaymentMethodName = string.Empty; 
            // PayMethodDeduction is a decimal? and is a different member from the non-nullable
            // PaymentMethodDeduction set further down. Both start at zero and must be filled
            // separately.
            PayMethodDeduction = 0M; 
            PayToCompany = string.Empty; 
            PayToCustomerName = string.Empty; 
            PayToFirstName = string.Empty; 
            PayToLastName = string.Empty; 
            Phone = string.Empty; 
            Price = 0M; 
            PrintDescription = string.Empty;
            ReceiptNumber = string.Empty;
            Sequence = 0; 
            TareWeight = 0M; 
            TicketNumber = 0; 
            UnitOfMeasure = string.Empty; 
            ScaleUnit = string.Empty; 
            YardAddress1 = string.Empty; 
            YardAddress2 = string.Empty; 
            YardName = string.Empty; 
            YardCity = string.Empty; 
            YardState = string.Empty; 
            Zip = string.Empty; 
            TicketTotal = 0M;
            Quantity = 0M;
            IsQuantityPurchase = false;
            RoundAmount = 0M;
            RoundAction = 0;
            RoundActionName = string.Empty;
            CashRemainderPaid = 0M;
            Tax1Name = string.Empty;
            Tax2Name = string.Empty;
            Tax1Amount = 0M;
            Tax2Amount = 0M;
            // Freight data starts switched off with no freight ticket number (null), so a new
            // instance shows nothing freight-related until both are set.
            ShowFreightTicketData = false;
            FreightPaid = 0M;
            TicketHeadId = Guid.Empty;
            FreightTicketNumber = null; 
            FederalIdNumber = string.Empty; 
            Vin = string.Empty; 
            VinMake = string.Empty; 
            VinModel = string.Empty; 
            VinColor = string.Empty; 
            VinTitleNumber = string.Empty; 
            VinTitleState = string.Empty; 
            VinBodyStyle = string.Empty; 
            // VinYear is an int, so an unknown year is 0, not null.
            VinYear = 0; 
            VinId = Guid.Empty; 
            VehicleDescription = string.Empty; 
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
            JobNumber = string.Empty; 
            BolNumber = string.Empty; 
            CustomerReferanceNumber = string.Empty; 
            CustomerShipDate = null; 
            // InvoiceNumber is long? and starts null; TicketNumber is a plain long and starts at
            // 0.
            InvoiceNumber = null; 
            DueDate = DateHelper.Now(); 
            DeductionId = Guid.Empty; 
            ScaleGrossWeight = 0M; 
            ScaleTareWeight = 0M;
            ConditionalPrint = string.Empty; 
            PayToAddress1 = string.Empty; 
            PayToAddress2 = string.Empty; 
            PayToCity = string.Empty; 
            PayToCustomerNumber = string.Empty; 
            PayToState = string.Empty; 
            PayToZip = string.Empty;
            AwardBalance = 0M;
            CommodityCode = string.Empty; 
            LicenseState = string.Empty; 
            PaymentMethodDeduction = 0M; 
            Notes = string.Empty;
            YardId = Guid.Empty;
            WeighMasterLicense =  string.Empty;
            ScaleUserFirstName = string.Empty;
            ScaleUserLastName = string.Empty;
            PreviousAmountPaid = 0M;
            AccountsPaybaleCashierId = Guid.Empty;
            PointsAwarded = 0M;
            CheckNumber = 0;
            // Logo, signature, seal and identity image bytes start null, not as empty arrays, so
            // readers must check for null before measuring length.
            CompanyLogo = null;
            CurrentYard = string.Empty;
            SignatureByteArray = null;
            // Barcode is one of the few strings seeded with null rather than string.Empty. Code
            // that assumes every text member is non-null will meet null here.
            Barcode = null;
            UserSeal = null;
            TicketTaxTotal = 0M;
            // ThumbprintImage starts null. Its byte-array counterpart ThumbprintByteArray is not
            // assigned at all, so it is also null.
            ThumbprintImage = null;
            DriversLicenseImage = null;
            FaceImage = null;
            Company = string.Empty;
            TotalPaidAmount = 0M;
            TotalTax1Amount = 0M;
            TotalTax2Amount = 0M;
            // CurrencyConversionFactor is the only numeric member seeded with something other than
            // zero: it starts at 1.
            CurrencyConversionFactor = 1M;
            Contract = string.Empty;
            // After this last assignment, SerialNumber, ThumbprintByteArray and the four nullable
            // Vin*Id members are left at their language defaults, which is null for all of them.
            Container = string.Empty;
        }

        /// <summary>
        /// IsRequired = true makes DataContractSerializer throw a SerializationException when a
        /// message lacks this element, and the same holds for every member below. With no Name or
        /// Order given, each element is named after its property and written in alphabetical order.
        /// Renaming a property therefore changes the wire format.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal AmountPaid { get; set; }

        [DataMember(IsRequired = true)]
        public decimal TicketAmountDueTotal { get; set; }

        [DataMember(IsRequired = true)]
        public string City { get; set; }

        /// <summary>
        /// CustomerId is a non-nullable Guid, so a customer-less line carries Guid.Empty rather
        /// than null.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerAddress1 { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerAddress2 { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerCity { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerState { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerZip { get; set; }

        /// <summary>
        /// Nullable here, so a message may send nil for the date of birth. The element itself must
        /// still be present because of IsRequired.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime? CustomerDateOfBirth { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerEmployer { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerEyeColor { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerFirstName { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerHairColor { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerHeight { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerHomePhone { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerIdentifyingMarks { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerLastName { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerMiddleName { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerPhotoIdNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerPhotoIdState { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerPhotoIdType { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? CustomerPhotoIdExpiration { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerRace { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerSex { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerWeight { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerWorkPhone { get; set; }

        /// <summary>
        /// The deduction members come in pairs: a numeric amount plus a free-text description, one
        /// pair for dollars and one for weight.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal DeductDollarAmount { get; set; }

        [DataMember(IsRequired = true)]
        public string DeductDollarAmountDescription { get; set; }

        [DataMember(IsRequired = true)]
        public decimal DeductWeight { get; set; }

        [DataMember(IsRequired = true)]
        public string DeductWeightDescription { get; set; }

        [DataMember(IsRequired = true)]
        public string Description { get; set; }

        [DataMember(IsRequired = true)]
        public decimal ExtendedAmount { get; set; }

        [DataMember(IsRequired = true)]
        public decimal GrossWeight { get; set; }

        [DataMember(IsRequired = true)]
        public string LicenseNumber { get; set; }

        [DataMember(IsRequired = true)]
        public decimal PaidAmount { get; set; }

        /// <summary>
        /// PaidDate is nullable even though the constructor seeds it with a value, so only
        /// deserialized or explicitly cleared instances hold null.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime? PaidDate { get; set; }

        /// <summary>
        /// PaymentMethod is sent as a plain int. The readable name is produced locally by
        /// PaymentMethodDisplay, not carried in the message.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int PaymentMethod { get; set; }

        [DataMember(IsRequired = true)]
        public string PaymentMethodName { get; set; }

        [DataMember(IsRequired = true)]
        public string PayToCompany { get; set; }

        [DataMember(IsRequired = true)]
        public string PayToCustomerName { get; set; }

        [DataMember(IsRequired = true)]
        public string PayToFirstName { get; set; }

        [DataMember(IsRequired = true)]
        public string PayToLastName { get; set; }

        [DataMember(IsRequired = true)]
        public string Phone { get; set; }

        [DataMember(IsRequired = true)]
        public decimal Price { get; set; }

        [DataMember(IsRequired = true)]
        public string PrintDescription { get; set; }

        [DataMember(IsRequired = true)]
        public string ReceiptNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string YardCity { get; set; }

        [DataMember(IsRequired = true)]
        public string YardState { get; set; }

        [DataMember(IsRequired = true)]
        public decimal TareWeight { get; set; }

        /// <summary>
        /// TicketNumber is a long, while FreightTicketNumber and InvoiceNumber are long?. Only the
        /// latter two can express "none".
        /// </summary>
        [DataMember(IsRequired = true)]
        public long TicketNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string UnitOfMeasure { get; set; }

        [DataMember(IsRequired = true)]
        public string YardAddress1 { get; set; }

        [DataMember(IsRequired = true)]
        public string YardAddress2 { get; set; }

        [DataMember(IsRequired = true)]
        public string YardName { get; set; }

        [DataMember(IsRequired = true)]
        public string Zip { get; set; }

        /// <summary>
        /// PaymentMethodDisplay has no DataMember attribute, so it is never serialized. A receiver
        /// gets the text by evaluating the getter against its own copy of PaymentMethod.
        /// </summary>
        public string PaymentMethodDisplay
        {
            get
            {
                // Casting an int to an enum never throws. A number with no matching member formats
                // as its digits, so PaymentMethod 99 with no member valued 99 displays "99".
                return ((BackOffice.PaymentMethod)PaymentMethod).ToString();
            }
            set
            {
                _paymentMethodDisplay = value;
            }
        }
        private string _paymentMethodDisplay;

        /// <summary>
        /// Nullable, unlike PaymentMethodDeduction. A message may carry nil here while the other
        /// deduction member must hold a number.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal? PayMethodDeduction { get; set; }

        [DataMember(IsRequired = true)]
        public int Sequence { get; set; }

        [DataMember(IsRequired = true)]
        public string OperatorFirstName { get; set; }

        [DataMember(IsRequired = true)]
        public string OperatorLastName { get; set; }

        /// <summary>
        /// DateCreated cannot be null, while DateClosed can. A deserialized open ticket may send
        /// nil for the closing date but must always send a creation date.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime DateCreated { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? DateClosed { get; set; }

        [DataMember(IsRequired = true)]
        public decimal AmountDue { get; set; }

        [DataMember(IsRequired = true)]
        public string ScaleUnit { get; set; }

        [DataMember(IsRequired = true)]
        public decimal TicketTotal { get; set; }

        [DataMember(IsRequired = true)]
        public Guid TicketItemId { get; set; }

        [DataMember(IsRequired = true)]
        public decimal NetWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal Quantity { get; set; }

        /// <summary>
        /// IsQuantityPurchase sits beside Quantity and the weight members. Both counts and weights
        /// travel on every line, whichever one applies.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IsQuantityPurchase { get; set; }

        [DataMember(IsRequired = true)]
        public decimal RoundAmount { get; set; }

        [DataMember(IsRequired = true)]
        public int RoundAction { get; set; }

        [DataMember(IsRequired = true)]
        public string RoundActionName { get; set; }

        [DataMember(IsRequired = true)]
        public decimal CashRemainderPaid { get; set; }

        [DataMember(IsRequired = true)]
        public string Tax1Name { get; set; }

        [DataMember(IsRequired = true)]
        public string Tax2Name { get; set; }

        [DataMember(IsRequired = true)]
        public decimal Tax1Amount { get; set; }

        [DataMember(IsRequired = true)]
        public decimal Tax2Amount { get; set; }

        /// <summary>
        /// FreightTicketNumber stays null unless freight data is supplied, and
        /// ShowFreightTicketData is a separate flag set independently of it.
        /// </summary>
        [DataMember(IsRequired = true)]
        public long? FreightTicketNumber { get; set; }

        [DataMember(IsRequired = true)]
        public Guid TicketHeadId { get; set; }

        [DataMember(IsRequired = true)]
        public decimal FreightPaid { get; set; }

        [DataMember(IsRequired = true)]
        public bool ShowFreightTicketData { get; set; }

        [DataMember(IsRequired = true)]
        public string FederalIdNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string Vin { get; set; }

        [DataMember(IsRequired = true)]
        public string VinMake { get; set; }

        [DataMember(IsRequired = true)]
        public string VinModel { get; set; }

        [DataMember(IsRequired = true)]
        public string VinColor { get; set; }

        [DataMember(IsRequired = true)]
        public string VinTitleNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string VinTitleState { get; set; }

        [DataMember(IsRequired = true)]
        public string VinBodyStyle { get; set; }

        /// <summary>
        /// VinYear defaults to 0 from the constructor, so a layout printing it unconditionally
        /// shows 0 for a line with no vehicle.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int VinYear { get; set; }

        [DataMember(IsRequired = true)]
        public Guid VinId { get; set; }

        [DataMember(IsRequired = true)]
        public string VehicleDescription { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CommodityId { get; set; }

        [DataMember(IsRequired = true)]
        public string ContainerNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string PurchaseOrderNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string CarrierName { get; set; }

        [DataMember(IsRequired = true)]
        public string CarrierAddress1 { get; set; }

        [DataMember(IsRequired = true)]
        public string CarrierAddress2 { get; set; }

        [DataMember(IsRequired = true)]
        public string CarrierCity { get; set; }

        [DataMember(IsRequired = true)]
        public string CarrierFirstName { get; set; }

        [DataMember(IsRequired = true)]
        public string CarrierLastName { get; set; }

        [DataMember(IsRequired = true)]
        public string CarrierNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string CarrierState { get; set; }

        [DataMember(IsRequired = true)]
        public string CarrierZip { get; set; }

        /// <summary>
        /// The four nullable Vin*Id members are not touched by the constructor. They start null,
        /// unlike VinId, which starts as Guid.Empty.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? VinColorId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? VinBodyId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? VinMakeId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? VinModelId { get; set; }

        [DataMember(IsRequired = true)]
        public string JobNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string BolNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerReferanceNumber { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? CustomerShipDate { get; set; }

        [DataMember(IsRequired = true)]
        public string DeliveryTrailor { get; set; }

        [DataMember(IsRequired = true)]
        public string DeliveryVehicleBodyStyle { get; set; }

        [DataMember(IsRequired = true)]
        public string DeliveryVehicleColor { get; set; }

        [DataMember(IsRequired = true)]
        public string DeliveryVehicleMake { get; set; }

        [DataMember(IsRequired = true)]
        public string DeliveryVehicleModel { get; set; }

        [DataMember(IsRequired = true)]
        public string DeliveryVehicleTag { get; set; }

        /// <summary>
        /// SerialNumber is not seeded in the constructor, so it starts null even though
        /// neighbouring strings start empty.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string SerialNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string Notes { get; set; }

        [DataMember(IsRequired = true)]
        public long? InvoiceNumber { get; set; }

        /// <summary>
        /// byte[] members are written as base64 text in the serialized message, so large logos and
        /// images inflate the message by roughly a third.
        /// </summary>
        [DataMember(IsRequired = true)]
        public byte[] CompanyLogo { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? DueDate { get; set; }

        [DataMember(IsRequired = true)]
        public Guid DeductionId { get; set; }

        [DataMember(IsRequired = true)]
        public decimal ScaleGrossWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal ScaleTareWeight { get; set; }

        [DataMember(IsRequired = true)]
        public string ConditionalPrint { get; set; }

        [DataMember(IsRequired = true)]
        public string PayToAddress1 { get; set; }

        [DataMember(IsRequired = true)]
        public string PayToAddress2 { get; set; }

        [DataMember(IsRequired = true)]
        public string PayToCity { get; set; }

        [DataMember(IsRequired = true)]
        public string PayToCustomerNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string PayToState { get; set; }

        [DataMember(IsRequired = true)]
        public string PayToZip { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerCompany { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerName { get; set; }

        [DataMember(IsRequired = true)]
        public decimal AwardBalance { get; set; }

        [DataMember(IsRequired = true)]
        public string CommodityCode { get; set; }

        [DataMember(IsRequired = true)]
        public string LocationCompanyName { get; set; }

        [DataMember(IsRequired = true)]
        public string LicenseState { get; set; }

        /// <summary>
        /// PaymentMethodDeduction is a separate non-nullable member from PayMethodDeduction.
        /// Writers that set one do not update the other.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal PaymentMethodDeduction { get; set; }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        [DataMember(IsRequired = true)]
        public string WeighMasterLicense { get; set; }

        [DataMember(IsRequired = true)]
        public string ScaleUserFirstName { get; set; }

        [DataMember(IsRequired = true)]
        public string ScaleUserLastName { get; set; }

        [DataMember(IsRequired = true)]
        public decimal PreviousAmountPaid { get; set; }

        [DataMember(IsRequired = true)]
        public Guid AccountsPaybaleCashierId { get; set; }

        [DataMember(IsRequired = true)]
        public decimal PointsAwarded { get; set; }

        [DataMember(IsRequired = true)]
        public int CheckNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string CurrentYard { get; set; }

        /// <summary>
        /// Signature, seal and image bytes are raw arrays with no format marker, so readers must
        /// agree on the encoding out of band.
        /// </summary>
        [DataMember(IsRequired = true)]
        public byte[] SignatureByteArray { get; set; }

        [DataMember(IsRequired = true)]
        public string Barcode { get; set; }

        [DataMember(IsRequired = true)]
        public byte[] UserSeal { get; set; }

        [DataMember(IsRequired = true)]
        public decimal TicketTaxTotal { get; set; }

        /// <summary>
        /// ThumbprintByteArray and ThumbprintImage hold the same kind of data in two shapes.
        /// Neither is derived from the other here, so both must be filled if both are read.
        /// </summary>
        [DataMember(IsRequired = true)]
        public byte[] ThumbprintByteArray { get; set; }

        /// <summary>
        /// Image is abstract, so the object stored here is a subclass. The class-level
        /// KnownType(typeof(Bitmap)) lets the serializer accept a Bitmap in this slot; any other
        /// Image subclass would need its own KnownType entry.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Image ThumbprintImage { get; set; }

        [DataMember(IsRequired = true)]
        public byte[] DriversLicenseImage { get; set; }

        [DataMember(IsRequired = true)]
        public byte[] FaceImage { get; set; }

        [DataMember(IsRequired = true)]
        public string Company { get; set; }

        /// <summary>
        /// The Total* members sit beside the per-line PaidAmount, Tax1Amount and Tax2Amount. Both
        /// levels travel on every flattened line and are set independently.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal TotalPaidAmount { get; set; }

        [DataMember(IsRequired = true)]
        public decimal TotalTax1Amount { get; set; }

        [DataMember(IsRequired = true)]
        public decimal TotalTax2Amount { get; set; }

        /// <summary>
        /// Starts at 1 from the constructor. A deserialized instance takes whatever the message
        /// sends, including 0.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal CurrencyConversionFactor { get; set; }

        [DataMember(IsRequired = true)]
        public string Contract { get; set; }

        /// <summary>
        /// Container is a separate string from ContainerNumber, and both are seeded with
        /// string.Empty.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Container { get; set; }
    }
}
