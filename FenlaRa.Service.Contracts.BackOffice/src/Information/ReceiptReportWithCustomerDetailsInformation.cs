using System;
using System.Drawing;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information
{
    /// <summary>
    /// Flat report row that joins one ticket item with its ticket totals, the seller's identity and
    /// photo ID details, the delivery vehicle, the yard, payment and tax figures and captured
    /// images. There is no [DataContract] attribute on this class, so the [DataMember] flags on its
    /// properties only take effect if a serializer that honors them without the class attribute is
    /// used.
    /// </summary>
    public class ReceiptReportWithCustomerDetailsInformation
    {
        /// <summary>
        /// Every string starts empty rather than null so report bindings can concatenate or print
        /// fields without null checks. Date-of-birth, photo ID expiration and ship date start null
        /// to mean "not known", while the image and byte array fields start null to mean "not
        /// captured".
        /// </summary>
        public ReceiptReportWithCustomerDetailsInformation()
        {
            TicketItemId = Guid.Empty;
            AmountDue = 0.0m;
            TicketAmountDueTotal = 0.0m;
            AmountPaid = 0.0m;
            YardCity = string.Empty;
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
            // DateClosed and DateCreated default to midnight of today, while PaidDate below uses
            // DateHelper.Now(). A row that is never filled in from data therefore shows today's
            // date, not an empty date.
            DateClosed = DateTime.Today;
            DateCreated = DateTime.Today;
            // The deductions are nullable decimals, but they are set to zero instead of null, so a
            // row with no deduction reads as 0 rather than as missing.
            Decimal? nullableDecimal = 0;
            DeductDollarAmount = nullableDecimal;
            DeductDollarAmountDescription = String.Empty;
            nullableDecimal = 0;
            DeductWeight = nullableDecimal;
            DeductWeightDescription = String.Empty;
            Description = string.Empty;
            ExtendedAmount = 0.0m;
            GrossWeight = 0.0m;
            OperatorFirstName = string.Empty;
            OperatorLastName = string.Empty;
            PaidAmount = 0.0m;
            // PaidDate takes the current time from DateHelper, not DateTime.Today, so it carries a
            // time of day unlike the two dates above.
            PaidDate = DateHelper.Now();
            PaymentMethod = 0;
            PayToCompany = string.Empty;
            PayToCustomerName = string.Empty;
            PayToFirstName = string.Empty;
            PayToLastName = string.Empty;
            Phone = string.Empty;
            Price = 0.0m;
            PrintDescription = string.Empty;
            ReceiptNumber = string.Empty;
            Sequence = 0;
            TareWeight = 0.0m;
            NetWeight = 0.0m;
            TicketNumber = 0;
            UnitOfMeasure = string.Empty;
            ScaleUnit = string.Empty;
            YardAddress1 = string.Empty;
            YardAddress2 = string.Empty;
            YardName = string.Empty;
            YardState = string.Empty;
            Zip = string.Empty;
            CompanyLogo = null;
            CurrentYard = string.Empty;
            SignatureByteArray = null;
            Barcode = null;
            UserSeal = null;
            // CheckNumber is a string whose default is the text "0", not an empty string. Code
            // that tests for "no check" must compare against "0".
            CheckNumber = "0";
            TicketTotal = 0.0m;
            Quantity = 0.0m;
            IsQuantityPurchase = false;
            RoundAmount = 0.0m;
            RoundAction = 0;
            CashRemainderPaid = 0.0m;
            Tax1Name = string.Empty;
            Tax2Name = string.Empty;
            Tax1Amount = 0.0m;
            Tax2Amount = 0.0m;
            TicketTaxTotal = 0.0m;
            ThumbprintImage = null;
            DriversLicenseImage = null;
            FaceImage = null;
            Company = string.Empty;
            TotalPaidAmount = 0.0m;
            TotalTax1Amount = 0.0m;
            TotalTax2Amount = 0.0m;
            PurchaseOrderNumber = string.Empty;
            // A conversion factor of 1.0 leaves amounts unchanged when no currency conversion
            // applies. A default of 0 would zero out any amount multiplied by it.
            CurrencyConversionFactor = 1.0m;
            Contract = string.Empty;
            Container = string.Empty;
            // Guid.Empty stands for "no deduction" and "no commodity" here, so callers test
            // against Guid.Empty rather than null.
            DeductionId = Guid.Empty;
            CommodityId = Guid.Empty;
            ConditionalPrint = string.Empty;
            JobNumber = string.Empty;
            BolNumber = string.Empty;
            CustomerReferanceNumber = string.Empty;
            CustomerShipDate = null;
            CommodityCode = string.Empty;
            // PaymentMethodDisplay, SignatureImage, Signaturepath, ThumbprintByteArray,
            // SerialNumber and Notes are not set here and so start null.
            AwardBalance = 0;
        }

        /// <summary>
        /// Gets or sets the AmountDue.
        /// </summary>
        /// <value>
        /// The AmountDue.
        /// </value>
        [DataMember(IsRequired = true)]
        public decimal AmountDue { get; set; }


        /// <summary>
        /// Gets or sets the TicketAmountDueTotal.
        /// </summary>
        /// <value>
        /// The TicketAmountDueTotal.
        /// </value>
        [DataMember(IsRequired = true)]
        public decimal TicketAmountDueTotal { get; set; }

        /// <summary>
        /// Gets or sets the AmountPaid.
        /// </summary>
        /// <value>
        /// The AmountPaid.
        /// </value>
        [DataMember(IsRequired = true)]
        public decimal AmountPaid { get; set; }

        ///<summary>
        /// Barcode
        ///</summary>
        [DataMember(IsRequired = true)]
        public string Barcode { get; set; }

        /// <summary>
        /// Gets or sets the CashRemainderPaid.
        /// </summary>
        /// <value>
        /// The CashRemainderPaid.
        /// </value>
        [DataMember(IsRequired = true)]
        public decimal CashRemainderPaid { get; set; }

        /// <summary>
        /// Gets or sets the CheckNumber.
        /// </summary>
        /// <value>
        /// The CheckNumber.
        /// </value>
        [DataMember(IsRequired = true)]
        public string CheckNumber { get; set; }

        /// <summary>
        /// Gets or sets the YardCity.
        /// </summary>
        /// <value>
        /// The YardCity.
        /// </value>
        [DataMember(IsRequired = true)]
        public string YardCity { get; set; }

        /// <summary>
        /// Gets or sets the CompanyLogo.
        /// </summary>
        /// <value>
        /// The CompanyLogo.
        /// </value>
        [DataMember(IsRequired = true)]
        public byte[] CompanyLogo { get; set; }

        /// <summary>
        /// Gets or sets the CurrentYard.
        /// </summary>
        /// <value>
        /// The CurrentYard.
        /// </value>
        [DataMember(IsRequired = true)]
        public string CurrentYard { get; set; }

        /// <summary>
        /// Gets or sets the CustomerAddress1.
        /// </summary>
        /// <value>
        /// The CustomerAddress1.
        /// </value>
        [DataMember(IsRequired = true)]
        public string CustomerAddress1 { get; set; }

        /// <summary>
        /// Gets or sets the CustomerAddress2.
        /// </summary>
        /// <value>
        /// The CustomerAddress2.
        /// </value>
        [DataMember(IsRequired = true)]
        public string CustomerAddress2 { get; set; }

        /// <summary>
        /// Gets or sets the CustomerCity.
        /// </summary>
        /// <value>
        /// The CustomerCity.
        /// </value>
        [DataMember(IsRequired = true)]
        public string CustomerCity { get; set; }

        /// <summary>
        /// Gets or sets the CustomerDateOfBirth.
        /// </summary>
        /// <value>
        /// The CustomerDateOfBirth.
        /// </value>
        [DataMember(IsRequired = true)]
        public DateTime? CustomerDateOfBirth { get; set; }

        /// <summary>
        /// Gets or sets the CustomerEmployer.
        /// </summary>
        /// <value>
        /// The CustomerEmployer.
        /// </value>
        [DataMember(IsRequired = true)]
        public string CustomerEmployer { get; set; }

        /// <summary>
        /// Gets or sets the CustomerEyeColor.
        /// </summary>
        /// <value>
        /// The CustomerEyeColor.
        /// </value>
        [DataMember(IsRequired = true)]
        public string CustomerEyeColor { get; set; }

        /// <summary>
        /// Gets or sets the CustomerFirstName.
        /// </summary>
        /// <value>
        /// The CustomerFirstName.
        /// </value>
        [DataMember(IsRequired = true)]
        public string CustomerFirstName { get; set; }

        /// <summary>
        /// Gets or sets the CustomerHairColor.
        /// </summary>
        /// <value>
        /// The CustomerHairColor.
        /// </value>
        [DataMember(IsRequired = true)]
        public string CustomerHairColor { get; set; }

        /// <summary>
        /// Gets or sets the CustomerHeight.
        /// </summary>
        /// <value>
        /// The CustomerHeight.
        /// </value>
        [DataMember(IsRequired = true)]
        public string CustomerHeight { get; set; }

        /// <summary>
        /// Gets or sets the CustomerHomePhone.
        /// </summary>
        /// <value>
        /// The CustomerHomePhone.
        /// </value>
        [DataMember(IsRequired = true)]
        public string CustomerHomePhone { get; set; }

        /// <summary>
        /// Gets or sets the CustomerId.
        /// </summary>
        /// <value>
        /// The CustomerId.
        /// </value>
        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }

        /// <summary>
        /// Gets or sets the CustomerIdentifyingMarks.
        /// </summary>
        /// <value>
        /// The CustomerIdentifyingMarks.
        /// </value>
        [DataMember(IsRequired = true)]
        public string CustomerIdentifyingMarks { get; set; }

        /// <summary>
        /// Gets or sets the CustomerLastName.
        /// </summary>
        /// <value>
        /// The CustomerLastName.
        /// </value>
        [DataMember(IsRequired = true)]
        public string CustomerLastName { get; set; }

        /// <summary>
        /// Gets or sets the CustomerMiddleName.
        /// </summary>
        /// <value>
        /// The CustomerMiddleName.
        /// </value>
        [DataMember(IsRequired = true)]
        public string CustomerMiddleName { get; set; }

        /// <summary>
        /// Gets or sets the CustomerNumber.
        /// </summary>
        /// <value>
        /// The CustomerNumber.
        /// </value>
        [DataMember(IsRequired = true)]
        public string CustomerNumber { get; set; }

        /// <summary>
        /// Gets or sets the CustomerPhotoIdNumber.
        /// </summary>
        /// <value>
        /// The CustomerPhotoIdNumber.
        /// </value>
        [DataMember(IsRequired = true)]
        public string CustomerPhotoIdNumber { get; set; }

        /// <summary>
        /// Gets or sets the CustomerPhotoIdState.
        /// </summary>
        /// <value>
        /// The CustomerPhotoIdState.
        /// </value>
        [DataMember(IsRequired = true)]
        public string CustomerPhotoIdState { get; set; }

        /// <summary>
        /// Gets or sets the CustomerPhotoIdType.
        /// </summary>
        /// <value>
        /// The CustomerPhotoIdType.
        /// </value>
        [DataMember(IsRequired = true)]
        public string CustomerPhotoIdType { get; set; }

        /// <summary>
        /// Gets or sets the CustomerPhotoIdExpiration.
        /// </summary>
        /// <value>
        /// The CustomerPhotoIdExpiration.
        /// </value>
        [DataMember(IsRequired = true)]
        public DateTime? CustomerPhotoIdExpiration { get; set; }

        /// <summary>
        /// Gets or sets the CustomerRace.
        /// </summary>
        /// <value>
        /// The CustomerRace.
        /// </value>
        [DataMember(IsRequired = true)]
        public string CustomerRace { get; set; }

        /// <summary>
        /// Gets or sets the CustomerSex.
        /// </summary>
        /// <value>
        /// The CustomerSex.
        /// </value>
        [DataMember(IsRequired = true)]
        public string CustomerSex { get; set; }

        /// <summary>
        /// Gets or sets the CustomerState.
        /// </summary>
        /// <value>
        /// The CustomerState.
        /// </value>
        [DataMember(IsRequired = true)]
        public string CustomerState { get; set; }

        /// <summary>
        /// Gets or sets the CustomerWeight.
        /// </summary>
        /// <value>
        /// The CustomerWeight.
        /// </value>
        [DataMember(IsRequired = true)]
        public string CustomerWeight { get; set; }

        /// <summary>
        /// Gets or sets the CustomerWorkPhone.
        /// </summary>
        /// <value>
        /// The CustomerWorkPhone.
        /// </value>
        [DataMember(IsRequired = true)]
        public string CustomerWorkPhone { get; set; }

        /// <summary>
        /// Gets or sets the CustomerZip.
        /// </summary>
        /// <value>
        /// The CustomerZip.
        /// </value>
        [DataMember(IsRequired = true)]
        public string CustomerZip { get; set; }

        /// <summary>
        /// Gets or sets the DateClosed.
        /// </summary>
        /// <value>
        /// The DateClosed.
        /// </value>
        [DataMember(IsRequired = true)]
        public DateTime? DateClosed { get; set; }

        /// <summary>
        /// Gets or sets the DateCreated.
        /// </summary>
        /// <value>
        /// The DateCreated.
        /// </value>
        [DataMember(IsRequired = true)]
        public DateTime? DateCreated { get; set; }

        /// <summary>
        /// Gets or sets the deduct dollar amount.
        /// </summary>
        /// <value>
        /// The deduct dollar amount.
        /// </value>
        [DataMember(IsRequired = true)]
        public decimal? DeductDollarAmount { get; set; }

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
        /// Gets or sets the DeliveryTrailor.
        /// </summary>
        /// <value>
        /// The DeliveryTrailor.
        /// </value>
        [DataMember(IsRequired = true)]
        public string DeliveryTrailor { get; set; }

        /// <summary>
        /// Gets or sets the DeliveryVehicleBodyStyle.
        /// </summary>
        /// <value>
        /// The DeliveryVehicleBodyStyle.
        /// </value>
        [DataMember(IsRequired = true)]
        public string DeliveryVehicleBodyStyle { get; set; }

        /// <summary>
        /// Gets or sets the DeliveryVehicleColor.
        /// </summary>
        /// <value>
        /// The DeliveryVehicleColor.
        /// </value>
        [DataMember(IsRequired = true)]
        public string DeliveryVehicleColor { get; set; }

        /// <summary>
        /// Gets or sets the DeliveryVehicleMake.
        /// </summary>
        /// <value>
        /// The DeliveryVehicleMake.
        /// </value>
        [DataMember(IsRequired = true)]
        public string DeliveryVehicleMake { get; set; }

        /// <summary>
        /// Gets or sets the DeliveryVehicleModel.
        /// </summary>
        /// <value>
        /// The DeliveryVehicleModel.
        /// </value>
        [DataMember(IsRequired = true)]
        public string DeliveryVehicleModel { get; set; }

        /// <summary>
        /// Gets or sets the DeliveryVehicleTag.
        /// </summary>
        /// <value>
        /// The DeliveryVehicleTag.
        /// </value>
        [DataMember(IsRequired = true)]
        public string DeliveryVehicleTag { get; set; }

        /// <summary>
        /// Gets or sets the Description.
        /// </summary>
        /// <value>
        /// The Description.
        /// </value>
        [DataMember(IsRequired = true)]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the DriversLicenseImage.
        /// </summary>
        /// <value>
        /// The DriversLicenseImage.
        /// </value>
        [DataMember(IsRequired = true)]
        public byte[] DriversLicenseImage { get; set; }

        /// <summary>
        /// Gets or sets the ExtendedAmount.
        /// </summary>
        /// <value>
        /// The ExtendedAmount.
        /// </value>
        [DataMember(IsRequired = true)]
        public decimal ExtendedAmount { get; set; }

        /// <summary>
        /// Gets or sets the FaceImage.
        /// </summary>
        /// <value>
        /// The FaceImage.
        /// </value>
        [DataMember(IsRequired = true)]
        public byte[] FaceImage { get; set; }

        /// <summary>
        /// Gets or sets the GrossWeight.
        /// </summary>
        /// <value>
        /// The GrossWeight.
        /// </value>
        [DataMember(IsRequired = true)]
        public decimal GrossWeight { get; set; }

        /// <summary>
        /// Gets or sets the IsQuantityPurchase.
        /// </summary>
        /// <value>
        /// The IsQuantityPurchase.
        /// </value>
        [DataMember(IsRequired = true)]
        public bool IsQuantityPurchase { get; set; }

        /// <summary>
        /// Gets or sets the NetWeight.
        /// </summary>
        /// <value>
        /// The NetWeight.
        /// </value>
        [DataMember(IsRequired = true)]
        public decimal NetWeight { get; set; }

        /// <summary>
        /// Gets or sets the OperatorFirstName.
        /// </summary>
        /// <value>
        /// The OperatorFirstName.
        /// </value>
        [DataMember(IsRequired = true)]
        public string OperatorFirstName { get; set; }

        /// <summary>
        /// Gets or sets the OperatorLastName.
        /// </summary>
        /// <value>
        /// The OperatorLastName.
        /// </value>
        [DataMember(IsRequired = true)]
        public string OperatorLastName { get; set; }

        /// <summary>
        /// Gets or sets the PaidAmount.
        /// </summary>
        /// <value>
        /// The PaidAmount.
        /// </value>
        [DataMember(IsRequired = true)]
        public decimal PaidAmount { get; set; }

        /// <summary>
        /// Gets or sets the PaidDate.
        /// </summary>
        /// <value>
        /// The PaidDate.
        /// </value>
        [DataMember(IsRequired = true)]
        public DateTime? PaidDate { get; set; }

        /// <summary>
        /// Gets or sets the PaymentMethod.
        /// </summary>
        /// <value>
        /// The PaymentMethod.
        /// </value>
        [DataMember(IsRequired = true)]
        public int PaymentMethod { get; set; }

        /// <summary>
        /// Gets or sets the PaymentMethodDisplay.
        /// </summary>
        /// <value>
        /// The PaymentMethodDisplay.
        /// </value>
        [DataMember(IsRequired = true)]
        public string PaymentMethodDisplay { get; set; }

        /// <summary>
        /// Gets or sets the PayToCompany.
        /// </summary>
        /// <value>
        /// The PayToCompany.
        /// </value>
        [DataMember(IsRequired = true)]
        public string PayToCompany { get; set; }

        /// <summary>
        /// Gets or sets the PayToCustomerName.
        /// </summary>
        /// <value>
        /// The PayToCustomerName.
        /// </value>
        [DataMember(IsRequired = true)]
        public string PayToCustomerName { get; set; }

        /// <summary>
        /// Gets or sets the PayToFirstName.
        /// </summary>
        /// <value>
        /// The PayToFirstName.
        /// </value>
        [DataMember(IsRequired = true)]
        public string PayToFirstName { get; set; }

        /// <summary>
        /// Gets or sets the PayToLastName.
        /// </summary>
        /// <value>
        /// The PayToLastName.
        /// </value>
        [DataMember(IsRequired = true)]
        public string PayToLastName { get; set; }

        /// <summary>
        /// Gets or sets the Phone.
        /// </summary>
        /// <value>
        /// The Phone.
        /// </value>
        [DataMember(IsRequired = true)]
        public string Phone { get; set; }

        /// <summary>
        /// Gets or sets the Price.
        /// </summary>
        /// <value>
        /// The Price.
        /// </value>
        [DataMember(IsRequired = true)]
        public decimal Price { get; set; }

        /// <summary>
        /// Gets or sets the PrintDescription.
        /// </summary>
        /// <value>
        /// The PrintDescription.
        /// </value>
        [DataMember(IsRequired = true)]
        public string PrintDescription { get; set; }

        /// <summary>
        /// Gets or sets the Quantity.
        /// </summary>
        /// <value>
        /// The Quantity.
        /// </value>
        [DataMember(IsRequired = true)]
        public decimal Quantity { get; set; }

        /// <summary>
        /// Gets or sets the ReceiptNumber.
        /// </summary>
        /// <value>
        /// The ReceiptNumber.
        /// </value>
        [DataMember(IsRequired = true)]
        public string ReceiptNumber { get; set; }

        /// <summary>
        /// Gets or sets the RoundAction.
        /// </summary>
        /// <value>
        /// The RoundAction.
        /// </value>
        [DataMember(IsRequired = true)]
        public int RoundAction { get; set; }

        /// <summary>
        /// Gets or sets the RoundAmount.
        /// </summary>
        /// <value>
        /// The RoundAmount.
        /// </value>
        [DataMember(IsRequired = true)]
        public decimal RoundAmount { get; set; }

        /// <summary>
        /// Gets or sets the ScaleUnit.
        /// </summary>
        /// <value>
        /// The ScaleUnit.
        /// </value>
        [DataMember(IsRequired = true)]
        public string ScaleUnit { get; set; }

        /// <summary>
        /// Gets or sets the Sequence.
        /// </summary>
        /// <value>
        /// The Sequence.
        /// </value>
        [DataMember(IsRequired = true)]
        public int Sequence { get; set; }

        /// <summary>
        /// Gets or sets the SignatureByteArray.
        /// </summary>
        /// <value>
        /// The SignatureByteArray.
        /// </value>
        [DataMember(IsRequired = true)]
        public byte[] SignatureByteArray { get; set; }

        /// <summary>
        /// Gets or sets the SignatureImage.
        /// </summary>
        /// <value>
        /// The SignatureImage.
        /// </value>
        [DataMember(IsRequired = true)]
        public Image SignatureImage { get; set; }

        /// <summary>
        /// Gets or sets the Signaturepath.
        /// </summary>
        /// <value>
        /// The Signaturepath.
        /// </value>
        [DataMember(IsRequired = true)]
        public string Signaturepath { get; set; }

        /// <summary>
        /// Gets or sets the TareWeight.
        /// </summary>
        /// <value>
        /// The TareWeight.
        /// </value>
        [DataMember(IsRequired = true)]
        public decimal TareWeight { get; set; }

        /// <summary>
        /// Gets or sets the Tax1Amount.
        /// </summary>
        /// <value>
        /// The Tax1Amount.
        /// </value>
        [DataMember(IsRequired = true)]
        public decimal Tax1Amount { get; set; }

        /// <summary>
        /// Gets or sets the Tax1Name.
        /// </summary>
        /// <value>
        /// The Tax1Name.
        /// </value>
        [DataMember(IsRequired = true)]
        public string Tax1Name { get; set; }

        /// <summary>
        /// Gets or sets the Tax2Amount.
        /// </summary>
        /// <value>
        /// The Tax2Amount.
        /// </value>
        [DataMember(IsRequired = true)]
        public decimal Tax2Amount { get; set; }

        /// <summary>
        /// Gets or sets the TicketTaxTotal.
        /// </summary>
        /// <value>
        /// The TicketTaxTotal.
        /// </value>
        [DataMember(IsRequired = true)]
        public decimal TicketTaxTotal { get; set; }

        /// <summary>
        /// Gets or sets the Tax2Name.
        /// </summary>
        /// <value>
        /// The Tax2Name.
        /// </value>
        [DataMember(IsRequired = true)]
        public string Tax2Name { get; set; }

        /// <summary>
        /// Gets or sets the ThumbprintByteArray.
        /// </summary>
        /// <value>
        /// The ThumbprintByteArray.
        /// </value>
        [DataMember(IsRequired = true)]
        public byte[] ThumbprintByteArray { get; set; }

        /// <summary>
        /// Gets or sets the ThumbprintImage.
        /// </summary>
        /// <value>
        /// The ThumbprintImage.
        /// </value>
        [DataMember(IsRequired = true)]
        public Image ThumbprintImage { get; set; }

        /// <summary>
        /// Gets or sets the TicketItemId.
        /// </summary>
        /// <value>
        /// The TicketItemId.
        /// </value>
        [DataMember(IsRequired = true)]
        public Guid TicketItemId { get; set; }

        /// <summary>
        /// Gets or sets the TicketNumber.
        /// </summary>
        /// <value>
        /// The TicketNumber.
        /// </value>
        [DataMember(IsRequired = true)]
        public long TicketNumber { get; set; }

        /// <summary>
        /// Gets or sets the TicketTotal.
        /// </summary>
        /// <value>
        /// The TicketTotal.
        /// </value>
        [DataMember(IsRequired = true)]
        public decimal TicketTotal { get; set; }

        /// <summary>
        /// Gets or sets the UnitOfMeasure.
        /// </summary>
        /// <value>
        /// The UnitOfMeasure.
        /// </value>
        [DataMember(IsRequired = true)]
        public string UnitOfMeasure { get; set; }

        /// <summary>
        /// Gets or sets the UserSeal.
        /// </summary>
        /// <value>
        /// The UserSeal.
        /// </value>
        [DataMember(IsRequired = true)]
        public byte[] UserSeal { get; set; }

        /// <summary>
        /// Gets or sets the YardAddress1.
        /// </summary>
        /// <value>
        /// The YardAddress1.
        /// </value>
        [DataMember(IsRequired = true)]
        public string YardAddress1 { get; set; }

        /// <summary>
        /// Gets or sets the YardAddress2.
        /// </summary>
        /// <value>
        /// The YardAddress2.
        /// </value>
        [DataMember(IsRequired = true)]
        public string YardAddress2 { get; set; }

        /// <summary>
        /// Gets or sets the YardName.
        /// </summary>
        /// <value>
        /// The YardName.
        /// </value>
        [DataMember(IsRequired = true)]
        public string YardName { get; set; }

        /// <summary>
        /// Gets or sets the YardState.
        /// </summary>
        /// <value>
        /// The YardState.
        /// </value>
        [DataMember(IsRequired = true)]
        public string YardState { get; set; }

        /// <summary>
        /// Gets or sets the Zip.
        /// </summary>
        /// <value>
        /// The Zip.
        /// </value>
        [DataMember(IsRequired = true)]
        public string Zip { get; set; }

        /// <summary>
        /// Gets or sets the Company.
        /// </summary>
        /// <value>
        /// The Company.
        /// </value>
        [DataMember(IsRequired = true)]
        public string Company { get; set; }

        /// <summary>
        /// Gets or sets the TotalPaidAmount.
        /// </summary>
        /// <value>
        /// The TotalPaidAmount.
        /// </value>
        [DataMember(IsRequired = true)]
        public decimal TotalPaidAmount { get; set; }

        /// <summary>
        /// Gets or sets the TotalTax1Amount.
        /// </summary>
        /// <value>
        /// The TotalTax1Amount.
        /// </value>
        [DataMember(IsRequired = true)]
        public decimal TotalTax1Amount { get; set; }

        /// <summary>
        /// Gets or sets the TotalTax2Amount.
        /// </summary>
        /// <value>
        /// The TotalTax2Amount.
        /// </value>
        [DataMember(IsRequired = true)]
        public decimal TotalTax2Amount { get; set; }

        /// <summary>
        /// Gets or sets the currency conversion factor.
        /// </summary>
        /// <value>
        /// The currency conversion factor.
        /// </value>
        [DataMember(IsRequired = true)]
        public decimal CurrencyConversionFactor { get; set; }

        /// <summary>
        /// Gets or sets the purchase order number.
        /// </summary>
        /// <value>
        /// The purchase order number.
        /// </value>
        [DataMember(IsRequired = true)]
        public string PurchaseOrderNumber { get; set; }

        /// <summary>
        /// Gets or sets the contract.
        /// </summary>
        /// <value>
        /// The contract.
        /// </value>
        [DataMember(IsRequired = true)]
        public string Contract { get; set; }

        /// <summary>
        /// Gets or sets the container.
        /// </summary>
        /// <value>
        /// The container.
        /// </value>
        [DataMember(IsRequired = true)]
        public string Container { get; set; }

        /// <summary>
        /// Gets or sets the commodity deduct id.
        /// </summary>
        /// <value>
        /// The deduction id.
        /// </value>
        [DataMember(IsRequired = true)]
        public Guid DeductionId { get; set; }

        /// <summary>
        /// Gets or sets the commodity serial.
        /// </summary>
        /// <value>
        /// The commodity serial.
        /// </value>
        [DataMember(IsRequired = true)]
        public string SerialNumber { get; set; }

        /// <summary>
        /// Gets or sets the commodity notes.
        /// </summary>
        /// <value>
        /// The commodity notes.
        /// </value>
        [DataMember(IsRequired = true)]
        public string Notes { get; set; }

        /// <summary>
        /// Gets or sets the commodity id.
        /// </summary>
        /// <value>
        /// The commodity id.
        /// </value>
        [DataMember(IsRequired = true)]
        public Guid CommodityId { get; set; }

        /// <summary>
        /// Gets or sets the conditional print.
        /// </summary>
        /// <value>
        /// The conditional print.
        /// </value>
        [DataMember(IsRequired = true)]
        public string ConditionalPrint { get; set; }

        /// <summary>
        /// Gets or sets the job number.
        /// </summary>
        /// <value>
        /// The job number.
        /// </value>
        [DataMember(IsRequired = true)]
        public string JobNumber { get; set; }

        /// <summary>
        /// Gets or sets the BOL number.
        /// </summary>
        /// <value>
        /// The BOL number.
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
        /// Gets or sets the commodity code.
        /// </summary>
        /// <value>
        /// The commodity code.
        /// </value>
        [DataMember(IsRequired = true)]
        public string CommodityCode { get; set; }

        /// <summary>
        /// Gets or sets the Award Balance.
        /// </summary>
        /// <value>
        /// The award balance.
        /// </value>
        [DataMember(IsRequired = true)]
        public decimal AwardBalance { get; set; }
    }
}
