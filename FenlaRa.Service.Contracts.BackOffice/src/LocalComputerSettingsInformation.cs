/*
 * Carries one computer's local settings across a WCF service boundary as a flat set of flags,
 * ints, strings and optional Guid report ids, with no behaviour beyond its constructor. The
 * constructor gives most members a neutral starting value, so an object built in code can be
 * filled in field by field before it is sent. Every property is a required data member, so each
 * serialized message has to contain every element, and a receiver fails when one is missing.
 * Printing for each document type uses a repeated group of members: a nullable report id, a
 * printer name, usually a copy count, and an IsPrint flag. Most report name strings are declared
 * together near the end of the class rather than beside their groups.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    using System;
    using System.Collections.Generic;
    using System.ServiceModel;
    using System.Runtime.Serialization;
    using FenlaRa.MiddleTier;
    using FenlaRa.GeneralLedger.Objects;

    /// <summary>
    /// With no Order set on any DataMember, DataContractSerializer writes members alphabetically by
    /// name, so the declaration order and regions below do not change the wire format. The property
    /// names are the element names, so renaming one breaks any peer that still uses the old name.
    /// Because every member is IsRequired, adding a property means messages from senders that lack
    /// it are rejected on deserialization rather than given a default.
    /// </summary>
    [DataContract]
    public class LocalComputerSettingsInformation
    {
        #region Constructor...

        /// <summary>
        /// These defaults apply only to objects created with new. DataContractSerializer does not
        /// run constructors when it deserializes, so a received instance holds exactly what the
        /// message carried, including any nulls, and none of the values set here. Members not
        /// assigned here keep the language defaults: null for strings and false for bools. These
        /// include every ...ReportName string except RemittanceAdviceReportName, plus
        /// ContainerTagReportName, DoesCashierCameraPause, IsHoldDescriptionRequired,
        /// IsTareWeightRequired and AllowInventoryPackOverride.
        /// </summary>
        public LocalComputerSettingsInformation()
        {
            // Each construction draws a new random Guid, so two objects built in code never share
            // an Id. A copy made by constructing a new object and copying members gets a different
            // Id unless Id is copied explicitly.
            Id = Guid.NewGuid();
            // Unlike Id, no value is generated for SettingsId; it stays Guid.Empty until a caller
            // assigns one.
            SettingsId = Guid.Empty;
            EnableScrapBuyFeature = false;
            // A null Guid? still satisfies IsRequired. EmitDefaultValue is left at true, so the
            // serializer writes a nil element, and the receiver reads it back as null.
            BuyMenuId = null;
            InventoryMenuId = null;
            // No range is enforced on the int settings in this class. The setters accept any int,
            // including negative values, and serialization passes them through unchanged, so
            // callers own the meaning and limits of each number.
            DefaultCommodityWeightMethod = 0;
            ReceiptDescriptionDisplaySource = 0;
            PopUpPricingDecimal = 0;
            EditDetailsByDecimal = 0;
            ScreenTimeOutMinutes = 0;
            EnableUserMenuFeature = false;
            EnableDispatchFeature = false;
            EnableShippingFeature = false;
            // EnableQuickTicket is one of exactly three bools the constructor sets to true; the
            // others are ChangePaytoWithCust and ShowWhatsNew. Every other bool assigned here
            // starts false.
            EnableQuickTicket = true;
            ShippingAllowCreateInvoice = false;
            EnableInventoryFeature = false;

            // This run of Warn, Prompt and Allow flags is all switched off on a new object, so
            // each behaviour has to be turned on explicitly by whoever fills the settings.
            AllowPayTickets = false;
            WarnNoTareWeight = false;
            WarnWeightChanged = false;
            WarnHeldTickets = false;
            CreateWeightOnlyTickets = false;
            HidePriceOnDisplay = false;
            PromptForIdentificationImage = false;
            AllowManualPriceEntry = false;
            CreateTicketsByWorkOrder = false;
            WarnNoDeliveryVehicle = false;
            DisplayHoldDescriptionScreen = false;
            WarnNoCertificate = false;
            Warn18Under = false;
            InventoryDisplayPrintDialog = false;
            InventoryAllowTagNumberChange = false;
            InventoryWarnNegativeInventory = false;
            InventoryPromptForSubstitutions = false;
            InventoryPromptForTicketNumbers = false;
            WarnNoRewardTier = false;

            // Each device pairs an enable or attached flag with an address string and an int port.
            // The addresses start as string.Empty rather than null, so a freshly built object can
            // be read without null checks, though a deserialized one can still carry null.
            OcrScannerEnabled = false;
            CardEncoderAttached = false;
            EzCashEnabled = false;
            SignaturePadAttached = false;
            CardEncoderIpAddress = string.Empty;
            EzCashIpAddress = string.Empty;
            SignaturePadIpAddress = string.Empty;
            // Ports are plain ints starting at zero, and the class performs no check against the 0
            // to 65535 range of an IP port.
            CardEncoderIpPort = 0;
            EzCashIpPort = 0;
            SignaturePadIpPort = 0;
            EncodeType = 0;
            EzCashDirectEnabled = false;
            SignaturePadCloseEnabled = false;
            SignaturePadPayEnabled = false;
            CoinChangerAttached = false;
            // The coin changer keeps its serial, port number and baud rate as separate ints, all
            // zero on a new object, and has no address string, unlike the networked devices above.
            CoinChangerSerial = 0;
            CoinChangerPortNumber = 0;
            CoinChangerBaudRate = 0;
            // The OCR region, country and state strings start empty alongside OcrScannerAutoDetect
            // being false. The class stores all four side by side and does not make one depend on
            // another.
            OcrScannerRegion = string.Empty;
            OcrScannerCountry = string.Empty;
            OcrScannerState = string.Empty;
            OcrScannerAutoDetect = false;
            MobileSignatureEnabled = false;
            UsbSignatureEnabled = false;
            SignatureAtClose = false;
            SignatureAtPay = false;
            SignatureCamera = string.Empty;
            SignaturePath = string.Empty;
            UsbSignatureApplicationPath = string.Empty;
            AllowManualSignature = false;
            AllowManualFingerprint = false;
            IsNotWarnNoLineItemDollarAmount = false;
            // Because ChangePaytoWithCust defaults to true, code building a new object has this
            // option on unless it clears it, which is the opposite of the neighbouring flags.
            ChangePaytoWithCust = true;

            //Media settings...
            AllowBuyPictureAccess = false;
            // The three picture-access flags each start false. Camera names and program paths
            // below are strings that start empty, so an unconfigured camera shows up as an empty
            // name rather than null on new objects.
            AllowSellPictureAccess = false;
            AllowTagPictureAccess = false;
            CaptureProgramPath = string.Empty;
            ViewerProgramPath = string.Empty;
            DocumentCamera = string.Empty;
            IdentificationCamera = string.Empty;
            CustomerFaceImageCamera = string.Empty;
            CameraPdf = string.Empty;
            CloseTicketCamera = string.Empty;
            PayTicketCamera = string.Empty;

            //Fingerprint...
            FingerprintScanner = string.Empty;
            // The interface is an int selector that starts at zero. The IP address, USB directory
            // and USB capture program path are all kept at once, whatever that selector holds.
            FingerprintScannerInterface = 0;
            FingerprintScannerIpAddress = string.Empty;
            FingerprintScannerUsbDirectory = string.Empty;
            FingerprintScannerUsbCaptureProgramPath = string.Empty;
            // Capture at close and capture at pay are independent flags, so both, either or
            // neither can be set. ReuseFingerprint is set in this group but its property is
            // declared outside the fingerprint region.
            FingerprintCaptureAtClose = false;
            FingerprintCaptureAtPay = false;
            ReuseFingerprint = false;
            //Ends here...

            DisplayLicenseOnNewTicket = false;
            // These seven flags, one per ticket or pay action, are independent and all start
            // false, so no action is tied to another by this class.
            DisplayLicenseOnOpenHeld = false;
            DisplayLicenseOnOpenClosed = false;
            DisplayLicenseOnPayByNumber = false;
            DisplayLicenseOnPayByCustomer = false;
            DisplayLicenseOnPayOneTicket = false;
            DisplayLicenseOnChangeCustomer = false;

            //Mobile pictures
            MobilePicturesEnabled = false;
            // The mobile pictures camera and directory start empty and are stored whether or not
            // MobilePicturesEnabled is true.
            MobilePicturesCamera = string.Empty;
            MobilePicturesDirectory = string.Empty;

            UseUserSeal = false;
            // IsCheckPrinting and UseUserSeal are plain flags with no related printer or report
            // members in this class.
            IsCheckPrinting = false;

            //Yard ticket settings
            YardTicketReportId = null;
            // The print groups from here on start in the same state: report id null, printer name
            // empty, copy count zero where the group has one, and IsPrint false. The VIN form
            // group has no copy count, and most groups have no report name default.
            YardTicketPrinter = string.Empty;
            YardTicketPrintCopies = 0;
            YardTicketIsPrint = false;
            YardTicketAllowSort = false;

            //Scale purchase ticket settings..            
            ScalePurchaseTicketReportId = null;
            // The scale purchase ticket has the most extras of any print group: an int line count
            // and six flags beyond IsPrint. Its report name member is ScalePurchaseReportName,
            // without the word Ticket.
            ScalePurchaseTicketPrinter = string.Empty;
            ScalePurchaseTicketPrintCopies = 0;
            ScalePurchaseTicketLines = 0;
            ScalePurchaseTicketIsPrint = false;
            ScalePurchaseTicketAllowPdf = false;
            ScalePurchaseTicketAllow2Sections = false;
            ScalePurchaseTicketPrintWithSignature = false;
            ScalePurchaseTicketAllowSort = false;
            ScalePurchaseTicketDialogBeforePrint = false;
            // AllowSkipOnPayTicket is the only flag in any print group that names another action,
            // the pay ticket step. Like the rest, it starts false.
            ScalePurchaseTicketAllowSkipOnPayTicket = false;

            //Weight only ticket settings
            WeightOnlyTicketReportId = null;
            WeightOnlyTicketPrinter = string.Empty;
            // The weight only ticket group has just the four basic members and no extras.
            WeightOnlyTicketPrintCopies = 0;
            WeightOnlyTicketIsPrint = false;

            //Police ticket settings
            PoliceTicketReportId = null;
            PoliceTicketPrinter = string.Empty;
            // The police ticket group adds signature, picture page and sort flags, each starting
            // false.
            PoliceTicketPrintCopies = 0;
            PoliceTicketIsPrint = false;
            PoliceTicketPrintWithSignature = false;
            PoliceTicketPrintIncludePicturePage = false;
            PoliceTicketPrintAllowSort = false;

            //Cashier Receipt settings
            CashierReceiptReportId = null;
            // CashierReceiptPrintLines belongs to this group here, but its property is declared
            // later beside the VIN form members. Since member order does not affect serialization,
            // that placement changes nothing on the wire.
            CashierReceiptPrinter = string.Empty;
            CashierReceiptPrintCopies = 0;
            CashierReceiptIsPrint = false;
            CashierReceiptPrintWithPdf = false;
            CashierReceiptPrintWithSignature = false;
            CashierReceiptPrintWith2Sections = false;
            CashierReceiptAllowSort = false;
            CashierReceiptPrintLines = 0;

            //Remittance Advice Settings
            RemittanceAdviceReportId = null;
            // RemittanceAdviceReportName is the only ...ReportName string the constructor sets.
            // The other report names keep null on a new object, while every printer string starts
            // empty, so code reading names should expect null.
            RemittanceAdviceReportName = string.Empty;
            RemittanceAdvicePrinter = string.Empty;
            RemittanceAdvicePrintCopies = 0;
            RemittanceAdviceIsPrint = false;
            RemittanceAdvicePrintWithPdf = false;
            RemittanceAdvicePrintWithSignature = false;
            RemittanceAdviceAllowSort = false;

            //Add-Remove..
            AddRemoveCashReportId = null;
            // The id member is AddRemoveCashReportId while the matching name member is
            // AddRemoveReportName. Both spellings are part of the wire contract and must be kept
            // as they are.
            AddRemovePrinter = string.Empty;
            AddRemovePrintCopies = 0;
            AddRemoveIsPrint = false;

            //Invoice settings..
            InvoiceReportId = null;
            // The invoice group's name member is InvoiceSearchReportName, which does not share the
            // Invoice prefix pattern of the other invoice members.
            InvoicePrinter = string.Empty;
            InvoicePrintCopies = 0;
            InvoiceIsPrint = false;
            InvoicePrintWithPdf = false;
            InvoicePrintWith2Sections = false;
            InvoicePrintAllowSort = false;

            //Sales Order...
            SalesOrderReportId = null;
            SalesOrderPrinter = string.Empty;
            SalesOrderPrintCopies = 0;
            SalesOrderIsPrint = false;

            //Hold shipment...
            HoldShipmentReportId = null;
            // The hold shipment, delivery ticket, sales order and sales invoice groups each have
            // only the four basic members.
            HoldShipmentPrinter = string.Empty;
            HoldShipmentPrintCopies = 0;
            HoldShipmentIsPrint = false;

            //Delivery ticket...
            DeliveryTicketReportId = null;
            DeliveryTicketPrinter = string.Empty;
            DeliveryTicketPrintCopies = 0;
            DeliveryTicketIsPrint = false;

            //Packing List...
            PackingListReportId = null;
            PackingListPrinter = string.Empty;
            PackingListPrintCopies = 0;
            PackingListIsPrint = false;
            // BillOfLadingIsPrint sits with the packing list defaults but has no report id,
            // printer or copy count of its own in this class.
            BillOfLadingIsPrint = false;

            //Sales Invoice...
            SalesInvoiceReportId = null;
            SalesInvoicePrinter = string.Empty;
            SalesInvoicePrintCopies = 0;
            SalesInvoiceIsPrint = false;

            //Hold tag...
            HoldTagReportId = null;
            HoldTagPrinter = string.Empty;
            HoldTagPrintCopies = 0;
            HoldTagIsPrint = false;

            //Inventory tag...
            InventoryTagReportId = null;
            // The hold tag and inventory tag groups each have only the four basic members, with
            // names declared later.
            InventoryTagPrinter = string.Empty;
            InventoryTagPrintCopies = 0;
            InventoryTagIsPrint = false;

            //Container tag...
            ContainerTagReportId = null;
            ContainerTagPrinter = string.Empty;
            ContainerTagPrintCopies = 0;
            ContainerTagIsPrint = false;
            // ContainerTagPrintOnHold is the only extra in the container tag group. The container
            // tag report name is declared with its group and is not initialized, so it starts
            // null.
            ContainerTagPrintOnHold = false;

            //Dispatch trip ticket
            DispatchTripTicketReportId = null;
            // Each of the three dispatch groups has the four basic members, and each starts unset
            // like the others.
            DispatchTripTicketPrinter = string.Empty;
            DispatchTripTicketPrintCopies = 0;
            DispatchTripTicketIsPrint = false;

            //Dispatch Work Order Ticket
            DispatchWorkOrderTicketReportId = null;
            DispatchWorkOrderTicketPrinter = string.Empty;
            // The copy count and IsPrint member names here drop the word Ticket that the id and
            // printer names keep. The name member is DispatchWorkOrderReportName, and all are used
            // as written.
            DispatchWorkOrderPrintCopies = 0;
            DispatchWorkOrderIsPrint = false;

            //Agreement Order Ticket
            DispatchAgreementReportId = null;
            DispatchAgreementPrinter = string.Empty;
            DispatchAgreementPrintCopies = 0;
            DispatchAgreementIsPrint = false;

            //VIN form...
            VinFormReportId = null;
            // The VIN form group has two print flags, IsPrint and IsPrintPdf, a printer and an id,
            // but no copy count.
            VinFormIsPrint = false;
            VinFormIsPrintPdf = false;
            VinFormPrinter = string.Empty;

            // ShowWhatsNew starts true while WhatsNewVersion starts empty, so a new object has the
            // flag on with no version recorded.
            ShowWhatsNew = true;
            WhatsNewVersion = string.Empty;
            // ShipmentWarnNoInventoryItem follows the shipping settings but is a plain flag
            // starting false, like the other warnings.
            ShipmentWarnNoInventoryItem = false;

            // Form pdf IO directory
            FormPdfDirectory = string.Empty;
            // FormPdfDirectory starts empty, not null, and no path validation is done here.
            IsInputEnteredFromRightToLeft = false;
            // filter customer search by yard
            FilterCustomerSearchByYard = false;
            // The customer search filter is an int starting at zero. FilterCustomerSearchByYard is
            // a separate bool, and the class does not tie the two together.
            DefaultCustomerSearchFilter = 0;
        }

        #endregion

        #region Properties...

        #region Needs to be grouped...

        /// <summary>
        /// Required like every member. A received object keeps the sender's Id, since
        /// deserialization bypasses the Guid.NewGuid call in the constructor.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        /// <summary>
        /// Required even when it is Guid.Empty, because Guid is a value type and the element is
        /// always written.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid SettingsId { get; set; }

        /// <summary>
        /// Scrap buy, user menu, dispatch, inventory and shipping each have their own enable flag.
        /// The class does not require any one of them to be set for another to be set.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool EnableScrapBuyFeature { get; set; }
        /// <summary>
        /// Enable quick ticket feature
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool EnableQuickTicket { get; set; }

        /// <summary>
        /// On a Guid?, IsRequired demands only that the element be present, not that it hold a
        /// value. A nil element deserializes to null without error.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? BuyMenuId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? InventoryMenuId { get; set; }

        /// <summary>
        /// The int settings in this region start at zero on a new object and carry no enum type, so
        /// the allowed values live outside this class.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int DefaultCommodityWeightMethod { get; set; }

        [DataMember(IsRequired = true)]
        public int ReceiptDescriptionDisplaySource { get; set; }

        [DataMember(IsRequired = true)]
        public int PopUpPricingDecimal { get; set; }

        [DataMember(IsRequired = true)]
        public int EditDetailsByDecimal { get; set; }

        /// <summary>
        /// ScreenTimeOutMinutes is an int count of minutes starting at zero. Nothing here rejects
        /// zero or negative values.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int ScreenTimeOutMinutes { get; set; }

        [DataMember(IsRequired = true)]
        public bool EnableUserMenuFeature { get; set; }

        [DataMember(IsRequired = true)]
        public bool EnableDispatchFeature { get; set; }

        [DataMember(IsRequired = true)]
        public bool ShippingAllowCreateInvoice { get; set; }

        [DataMember(IsRequired = true)]
        public bool EnableInventoryFeature { get; set; }

        /// <summary>
        /// The warning and prompt flags that follow are stored independently. Setting one changes
        /// no other member, and each is serialized on its own.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool AllowPayTickets { get; set; }

        [DataMember(IsRequired = true)]
        public bool WarnNoTareWeight { get; set; }

        [DataMember(IsRequired = true)]
        public bool WarnWeightChanged { get; set; }

        [DataMember(IsRequired = true)]
        public bool WarnHeldTickets { get; set; }

        [DataMember(IsRequired = true)]
        public bool CreateWeightOnlyTickets { get; set; }

        [DataMember(IsRequired = true)]
        public bool HidePriceOnDisplay { get; set; }

        [DataMember(IsRequired = true)]
        public bool PromptForIdentificationImage { get; set; }

        [DataMember(IsRequired = true)]
        public bool AllowManualPriceEntry { get; set; }

        [DataMember(IsRequired = true)]
        public bool CreateTicketsByWorkOrder { get; set; }

        [DataMember(IsRequired = true)]
        public bool WarnNoDeliveryVehicle { get; set; }

        [DataMember(IsRequired = true)]
        public bool DisplayHoldDescriptionScreen { get; set; }

        [DataMember(IsRequired = true)]
        public bool WarnNoCertificate { get; set; }

        [DataMember(IsRequired = true)]
        public bool Warn18Under { get; set; }

        /// <summary>
        /// The five flags with the Inventory prefix are set together in the constructor, but they
        /// have no tie to EnableInventoryFeature inside this class.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool InventoryDisplayPrintDialog { get; set; }

        [DataMember(IsRequired = true)]
        public bool InventoryAllowTagNumberChange { get; set; }

        [DataMember(IsRequired = true)]
        public bool InventoryWarnNegativeInventory { get; set; }

        [DataMember(IsRequired = true)]
        public bool InventoryPromptForSubstitutions { get; set; }

        [DataMember(IsRequired = true)]
        public bool InventoryPromptForTicketNumbers { get; set; }
        /// <summary>
        /// Enable shipping feature.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool EnableShippingFeature { get; set; }

        #endregion

        /// <summary>
        /// Device settings in this region are declared in a different order from the constructor's
        /// assignments. Only the names matter to serialization, not the order.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool OcrScannerEnabled { get; set; }

        [DataMember(IsRequired = true)]
        public bool CardEncoderAttached { get; set; }

        [DataMember(IsRequired = true)]
        public bool EzCashEnabled { get; set; }

        [DataMember(IsRequired = true)]
        public bool SignaturePadAttached { get; set; }

        /// <summary>
        /// On a deserialized object these address strings may be null if the sender sent null. The
        /// string.Empty default applies only to objects built with new.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string CardEncoderIpAddress { get; set; }

        [DataMember(IsRequired = true)]
        public string EzCashIpAddress { get; set; }

        [DataMember(IsRequired = true)]
        public string SignaturePadIpAddress { get; set; }

        /// <summary>
        /// Each port pairs with the address string of the same device prefix. The class does not
        /// check that an address is present when a port is non-zero.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int CardEncoderIpPort { get; set; }

        [DataMember(IsRequired = true)]
        public int EzCashIpPort { get; set; }

        [DataMember(IsRequired = true)]
        public int SignaturePadIpPort { get; set; }

        [DataMember(IsRequired = true)]
        public int EncodeType { get; set; }

        [DataMember(IsRequired = true)]
        public bool EzCashDirectEnabled { get; set; }

        [DataMember(IsRequired = true)]
        public bool SignaturePadCloseEnabled { get; set; }

        [DataMember(IsRequired = true)]
        public bool SignaturePadPayEnabled { get; set; }

        [DataMember(IsRequired = true)]
        public bool CoinChangerAttached { get; set; }

        /// <summary>
        /// The coin changer values are three ints, all zero on a new object, and no range or
        /// baud-rate check is made here.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int CoinChangerSerial { get; set; }

        [DataMember(IsRequired = true)]
        public int CoinChangerPortNumber { get; set; }

        [DataMember(IsRequired = true)]
        public int CoinChangerBaudRate { get; set; }

        /// <summary>
        /// The OCR country, state and region strings start empty on new objects and are serialized
        /// even when empty.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string OcrScannerCountry { get; set; }

        [DataMember(IsRequired = true)]
        public string OcrScannerState { get; set; }

        [DataMember(IsRequired = true)]
        public bool OcrScannerAutoDetect { get; set; }

        [DataMember(IsRequired = true)]
        public string OcrScannerRegion { get; set; }

        #region Media settings...

        /// <summary>
        /// Buy, sell and tag picture access are three independent flags that start false. The
        /// capture and viewer program paths are strings stored alongside them.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool AllowBuyPictureAccess { get; set; }

        [DataMember(IsRequired = true)]
        public bool AllowSellPictureAccess { get; set; }

        [DataMember(IsRequired = true)]
        public string CaptureProgramPath { get; set; }

        [DataMember(IsRequired = true)]
        public bool AllowTagPictureAccess { get; set; }

        [DataMember(IsRequired = true)]
        public string ViewerProgramPath { get; set; }

        /// <summary>
        /// Each camera member is a free-form string that starts empty. The class does not check it
        /// against any list of devices.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string DocumentCamera { get; set; }

        [DataMember(IsRequired = true)]
        public string IdentificationCamera { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerFaceImageCamera { get; set; }

        [DataMember(IsRequired = true)]
        public string CameraPdf { get; set; }

        [DataMember(IsRequired = true)]
        public string CloseTicketCamera { get; set; }

        [DataMember(IsRequired = true)]
        public string PayTicketCamera { get; set; }

        #endregion

        #region Fingerprint scanner
        /// <summary>
        /// The fingerprint scanner name is a string that starts empty. The interface, IP address
        /// and USB members below are stored together whatever the interface value is.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string FingerprintScanner { get; set; }

        [DataMember(IsRequired = true)]
        public int FingerprintScannerInterface { get; set; }

        [DataMember(IsRequired = true)]
        public string FingerprintScannerIpAddress { get; set; }

        [DataMember(IsRequired = true)]
        public string FingerprintScannerUsbDirectory { get; set; }

        [DataMember(IsRequired = true)]
        public string FingerprintScannerUsbCaptureProgramPath { get; set; }

        /// <summary>
        /// The close and pay capture flags mirror SignatureAtClose and SignatureAtPay declared
        /// later, but the class does not link the two pairs.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool FingerprintCaptureAtClose { get; set; }

        [DataMember(IsRequired = true)]
        public bool FingerprintCaptureAtPay { get; set; }
        #endregion

        /// <summary>
        /// One flag per action, all starting false and all independent. Changing one leaves the
        /// other six as they are.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool DisplayLicenseOnNewTicket { get; set; }

        [DataMember(IsRequired = true)]
        public bool DisplayLicenseOnOpenHeld { get; set; }

        [DataMember(IsRequired = true)]
        public bool DisplayLicenseOnOpenClosed { get; set; }

        [DataMember(IsRequired = true)]
        public bool DisplayLicenseOnPayByNumber { get; set; }

        [DataMember(IsRequired = true)]
        public bool DisplayLicenseOnPayByCustomer { get; set; }

        [DataMember(IsRequired = true)]
        public bool DisplayLicenseOnPayOneTicket { get; set; }

        [DataMember(IsRequired = true)]
        public bool DisplayLicenseOnChangeCustomer { get; set; }

        /// <summary>
        /// The enable flag and the camera and directory strings are stored independently. An
        /// enabled flag with empty strings is a representable state.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool MobilePicturesEnabled { get; set; }

        [DataMember(IsRequired = true)]
        public string MobilePicturesCamera { get; set; }

        [DataMember(IsRequired = true)]
        public string MobilePicturesDirectory { get; set; }

        //Yard ticket settings...
        [DataMember(IsRequired = true)]
        public Guid? YardTicketReportId { get; set; }

        /// <summary>
        /// The yard ticket report id and printer here pair with YardTicketReportName declared
        /// later, which is not initialized and so starts null.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string YardTicketPrinter { get; set; }

        [DataMember(IsRequired = true)]
        public int YardTicketPrintCopies { get; set; }

        [DataMember(IsRequired = true)]
        public bool YardTicketIsPrint { get; set; }

        [DataMember(IsRequired = true)]
        public bool YardTicketAllowSort { get; set; }

        //Scale purchase ticket settings...
        [DataMember(IsRequired = true)]
        public Guid? ScalePurchaseTicketReportId { get; set; }

        [DataMember(IsRequired = true)]
        public string ScalePurchaseTicketPrinter { get; set; }

        [DataMember(IsRequired = true)]
        public int ScalePurchaseTicketPrintCopies { get; set; }

        /// <summary>
        /// The line count is an int starting at zero, with no range enforced here.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int ScalePurchaseTicketLines { get; set; }

        [DataMember(IsRequired = true)]
        public bool ScalePurchaseTicketIsPrint { get; set; }

        [DataMember(IsRequired = true)]
        public bool ScalePurchaseTicketAllowPdf { get; set; }

        [DataMember(IsRequired = true)]
        public bool ScalePurchaseTicketAllow2Sections { get; set; }

        [DataMember(IsRequired = true)]
        public bool ScalePurchaseTicketPrintWithSignature { get; set; }

        [DataMember(IsRequired = true)]
        public bool ScalePurchaseTicketAllowSort { get; set; }

        [DataMember(IsRequired = true)]
        public bool ScalePurchaseTicketDialogBeforePrint { get; set; }

        [DataMember(IsRequired = true)]
        public bool ScalePurchaseTicketAllowSkipOnPayTicket { get; set; }

        //Weight only ticket settings...
        [DataMember(IsRequired = true)]
        public Guid? WeightOnlyTicketReportId { get; set; }

        [DataMember(IsRequired = true)]
        public string WeightOnlyTicketPrinter { get; set; }

        [DataMember(IsRequired = true)]
        public int WeightOnlyTicketPrintCopies { get; set; }

        [DataMember(IsRequired = true)]
        public bool WeightOnlyTicketIsPrint { get; set; }

        //Police ticket settings...
        [DataMember(IsRequired = true)]
        public Guid? PoliceTicketReportId { get; set; }

        /// <summary>
        /// The police ticket printer string starts empty. Its report name, declared later, starts
        /// null.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string PoliceTicketPrinter { get; set; }

        [DataMember(IsRequired = true)]
        public int PoliceTicketPrintCopies { get; set; }

        [DataMember(IsRequired = true)]
        public bool PoliceTicketIsPrint { get; set; }

        [DataMember(IsRequired = true)]
        public bool PoliceTicketPrintWithSignature { get; set; }

        [DataMember(IsRequired = true)]
        public bool PoliceTicketPrintIncludePicturePage { get; set; }

        [DataMember(IsRequired = true)]
        public bool PoliceTicketPrintAllowSort { get; set; }

        //Cashier Receipt settings...
        [DataMember(IsRequired = true)]
        public Guid? CashierReceiptReportId { get; set; }

        /// <summary>
        /// The cashier receipt printer starts empty. Its line count and report name are declared
        /// further down.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string CashierReceiptPrinter { get; set; }

        [DataMember(IsRequired = true)]
        public int CashierReceiptPrintCopies { get; set; }

        [DataMember(IsRequired = true)]
        public bool CashierReceiptIsPrint { get; set; }

        [DataMember(IsRequired = true)]
        public bool CashierReceiptPrintWithPdf { get; set; }

        [DataMember(IsRequired = true)]
        public bool CashierReceiptPrintWithSignature { get; set; }

        [DataMember(IsRequired = true)]
        public bool CashierReceiptAllowSort { get; set; }

        [DataMember(IsRequired = true)]
        public bool CashierReceiptPrintWith2Sections { get; set; }

        /// <summary>
        /// The remittance advice id starts null and its report name starts empty, making this the
        /// only group whose name is never null on a new object.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? RemittanceAdviceReportId { get; set; }

        [DataMember(IsRequired = true)]
        public string RemittanceAdvicePrinter { get; set; }

        [DataMember(IsRequired = true)]
        public int RemittanceAdvicePrintCopies { get; set; }

        [DataMember(IsRequired = true)]
        public bool RemittanceAdviceIsPrint { get; set; }

        [DataMember(IsRequired = true)]
        public bool RemittanceAdvicePrintWithPdf { get; set; }

        [DataMember(IsRequired = true)]
        public bool RemittanceAdvicePrintWithSignature { get; set; }

        [DataMember(IsRequired = true)]
        public bool RemittanceAdviceAllowSort { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? AddRemoveCashReportId { get; set; }

        /// <summary>
        /// The add-remove printer, copies and IsPrint follow the standard pattern, while the id
        /// member carries the extra word Cash.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string AddRemovePrinter { get; set; }

        [DataMember(IsRequired = true)]
        public int AddRemovePrintCopies { get; set; }

        [DataMember(IsRequired = true)]
        public bool AddRemoveIsPrint { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? InvoiceReportId { get; set; }

        [DataMember(IsRequired = true)]
        public string InvoicePrinter { get; set; }

        [DataMember(IsRequired = true)]
        public int InvoicePrintCopies { get; set; }

        [DataMember(IsRequired = true)]
        public bool InvoiceIsPrint { get; set; }

        [DataMember(IsRequired = true)]
        public bool InvoicePrintWithPdf { get; set; }

        [DataMember(IsRequired = true)]
        public bool InvoicePrintWith2Sections { get; set; }

        [DataMember(IsRequired = true)]
        public bool InvoicePrintAllowSort { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? SalesOrderReportId { get; set; }

        [DataMember(IsRequired = true)]
        public string SalesOrderPrinter { get; set; }

        [DataMember(IsRequired = true)]
        public int SalesOrderPrintCopies { get; set; }

        [DataMember(IsRequired = true)]
        public bool SalesOrderIsPrint { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? HoldShipmentReportId { get; set; }

        [DataMember(IsRequired = true)]
        public string HoldShipmentPrinter { get; set; }

        [DataMember(IsRequired = true)]
        public int HoldShipmentPrintCopies { get; set; }

        [DataMember(IsRequired = true)]
        public bool HoldShipmentIsPrint { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? DeliveryTicketReportId { get; set; }

        [DataMember(IsRequired = true)]
        public string DeliveryTicketPrinter { get; set; }

        [DataMember(IsRequired = true)]
        public int DeliveryTicketPrintCopies { get; set; }

        [DataMember(IsRequired = true)]
        public bool DeliveryTicketIsPrint { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? PackingListReportId { get; set; }

        [DataMember(IsRequired = true)]
        public string PackingListPrinter { get; set; }

        [DataMember(IsRequired = true)]
        public int PackingListPrintCopies { get; set; }

        [DataMember(IsRequired = true)]
        public bool PackingListIsPrint { get; set; }

        /// <summary>
        /// BillOfLadingIsPrint is the only IsPrint flag without matching report id, printer and
        /// copy members in this class.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool BillOfLadingIsPrint { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? SalesInvoiceReportId { get; set; }

        [DataMember(IsRequired = true)]
        public string SalesInvoicePrinter { get; set; }

        [DataMember(IsRequired = true)]
        public int SalesInvoicePrintCopies { get; set; }

        [DataMember(IsRequired = true)]
        public bool SalesInvoiceIsPrint { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? HoldTagReportId { get; set; }

        [DataMember(IsRequired = true)]
        public string HoldTagPrinter { get; set; }

        [DataMember(IsRequired = true)]
        public int HoldTagPrintCopies { get; set; }

        [DataMember(IsRequired = true)]
        public bool HoldTagIsPrint { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? InventoryTagReportId { get; set; }

        [DataMember(IsRequired = true)]
        public string InventoryTagPrinter { get; set; }

        [DataMember(IsRequired = true)]
        public int InventoryTagPrintCopies { get; set; }

        [DataMember(IsRequired = true)]
        public bool InventoryTagIsPrint { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? DispatchTripTicketReportId { get; set; }

        [DataMember(IsRequired = true)]
        public string DispatchTripTicketPrinter { get; set; }

        [DataMember(IsRequired = true)]
        public int DispatchTripTicketPrintCopies { get; set; }

        [DataMember(IsRequired = true)]
        public bool DispatchTripTicketIsPrint { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? DispatchWorkOrderTicketReportId { get; set; }

        [DataMember(IsRequired = true)]
        public string DispatchWorkOrderTicketPrinter { get; set; }

        /// <summary>
        /// DispatchWorkOrderPrintCopies and DispatchWorkOrderIsPrint omit Ticket, unlike
        /// DispatchWorkOrderTicketReportId and DispatchWorkOrderTicketPrinter. Callers must use
        /// each name exactly as declared.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int DispatchWorkOrderPrintCopies { get; set; }

        [DataMember(IsRequired = true)]
        public bool DispatchWorkOrderIsPrint { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? DispatchAgreementReportId { get; set; }

        [DataMember(IsRequired = true)]
        public string DispatchAgreementPrinter { get; set; }

        [DataMember(IsRequired = true)]
        public int DispatchAgreementPrintCopies { get; set; }

        [DataMember(IsRequired = true)]
        public bool DispatchAgreementIsPrint { get; set; }

        /// <summary>
        /// Report name strings for most print groups are declared together here rather than beside
        /// their ids. Apart from RemittanceAdviceReportName, none is set by the constructor, so
        /// each starts null on a new object while still being required on the wire.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string RemittanceAdviceReportName { get; set; }

        [DataMember(IsRequired = true)]
        public string YardTicketReportName { get; set; }

        [DataMember(IsRequired = true)]
        public string WeightOnlyTicketReportName { get; set; }

        [DataMember(IsRequired = true)]
        public string PoliceTicketReportName { get; set; }

        [DataMember(IsRequired = true)]
        public string CashierReceiptReportName { get; set; }

        [DataMember(IsRequired = true)]
        public string AddRemoveReportName { get; set; }

        [DataMember(IsRequired = true)]
        public string InvoiceSearchReportName { get; set; }

        [DataMember(IsRequired = true)]
        public string SalesOrderReportName { get; set; }

        [DataMember(IsRequired = true)]
        public string HoldShipmentReportName { get; set; }

        [DataMember(IsRequired = true)]
        public string DeliveryTicketReportName { get; set; }

        [DataMember(IsRequired = true)]
        public string PackingListReportName { get; set; }

        [DataMember(IsRequired = true)]
        public string SalesInvoiceReportName { get; set; }

        [DataMember(IsRequired = true)]
        public string HoldTagReportName { get; set; }

        [DataMember(IsRequired = true)]
        public string InventoryTagReportName { get; set; }

        [DataMember(IsRequired = true)]
        public string DispatchTripTicketReportName { get; set; }

        [DataMember(IsRequired = true)]
        public string DispatchWorkOrderReportName { get; set; }

        [DataMember(IsRequired = true)]
        public string DispatchAgreementReportName { get; set; }

        [DataMember(IsRequired = true)]
        public string ScalePurchaseReportName { get; set; }

        [DataMember(IsRequired = true)]
        public string VinFormReportName { get; set; }

        /// <summary>
        /// CashierReceiptPrintLines belongs with the cashier receipt group even though it is
        /// declared here. It starts at zero.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int CashierReceiptPrintLines { get; set; }

        /// <summary>
        /// VinFormReportId, like the other report ids, starts null. The VIN form has two print
        /// flags and no copy count.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? VinFormReportId { get; set; }

        [DataMember(IsRequired = true)]
        public bool VinFormIsPrint { get; set; }

        [DataMember(IsRequired = true)]
        public bool VinFormIsPrintPdf { get; set; }

        [DataMember(IsRequired = true)]
        public string VinFormPrinter { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsCheckPrinting { get; set; }

        [DataMember(IsRequired = true)]
        public bool UseUserSeal { get; set; }

        /// <summary>
        /// ReuseFingerprint is set in the constructor's fingerprint block but declared here,
        /// outside the fingerprint region.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool ReuseFingerprint { get; set; }

        /// <summary>
        /// Signature settings: mobile and USB enable flags, close and pay triggers, a camera name
        /// and two path strings. Flags start false and strings start empty, and none depends on
        /// another in this class.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool MobileSignatureEnabled { get; set; }

        [DataMember(IsRequired = true)]
        public bool UsbSignatureEnabled { get; set; }

        [DataMember(IsRequired = true)]
        public bool SignatureAtClose { get; set; }

        [DataMember(IsRequired = true)]
        public bool SignatureAtPay { get; set; }

        /// <summary>
        /// SignatureCamera and the path strings start empty on new objects but may arrive null when
        /// deserialized.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string SignatureCamera { get; set; }

        [DataMember(IsRequired = true)]
        public string SignaturePath { get; set; }

        [DataMember(IsRequired = true)]
        public string UsbSignatureApplicationPath { get; set; }

        [DataMember(IsRequired = true)]
        public bool WarnNoRewardTier { get; set; }

        //Container tag...
        [DataMember(IsRequired = true)]
        public string ContainerTagPrinter { get; set; }

        /// <summary>
        /// The container tag printer starts empty and the copies start at zero. The report name
        /// below is the one container tag member left uninitialized.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int ContainerTagPrintCopies { get; set; }

        [DataMember(IsRequired = true)]
        public bool ContainerTagIsPrint { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? ContainerTagReportId { get; set; }

        [DataMember(IsRequired = true)]
        public string ContainerTagReportName { get; set; }

        /// <summary>
        /// Print container tag for hold ticket.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool ContainerTagPrintOnHold { get; set; }

        [DataMember(IsRequired = true)]
        public bool ShipmentWarnNoInventoryItem { get; set; }

        /// <summary>
        /// Form pdf IO directory.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string FormPdfDirectory { get; set; }
        
        /// <summary>
        /// DoesCashierCameraPause is not assigned in the constructor, so it relies on the bool
        /// default of false.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool DoesCashierCameraPause { get; set; }

        /// <summary>
        /// IsHoldDescriptionRequired is true or false.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IsHoldDescriptionRequired { get; set; }
        /// <summary>
        /// IsTareWeightRequired is also left to the bool default of false. It is a separate member
        /// from WarnNoTareWeight, and the class does not link the two.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IsTareWeightRequired { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsInputEnteredFromRightToLeft { get; set; }

        /// <summary>
        /// The int default of zero is set explicitly in the constructor, and no range is enforced
        /// here.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int DefaultCustomerSearchFilter { get; set; }

        [DataMember(IsRequired = true)]
        public bool FilterCustomerSearchByYard { get; set; }

        /// <summary>
        /// Manual signature and manual fingerprint are independent flags, both set to false in the
        /// constructor.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool AllowManualSignature { get; set; }

        [DataMember(IsRequired = true)]
        public bool AllowManualFingerprint { get; set; }

        /// <summary>
        /// ShowWhatsNew defaults true on new objects. WhatsNewVersion is a free-form string
        /// starting empty and is not parsed here.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool ShowWhatsNew { get; set; }

        [DataMember(IsRequired = true)]
        public string WhatsNewVersion { get; set; }

        /// <summary>
        /// AllowInventoryPackOverride is not assigned in the constructor, so a new object has it
        /// false by the language default.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool AllowInventoryPackOverride { get; set; }

        /// <summary>
        /// Unlike the Warn flags, this one is named in the negative. Its constructor default is
        /// false, and its sense must be kept as written when mapping it elsewhere.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IsNotWarnNoLineItemDollarAmount { get; set; }

        /// <summary>
        /// ChangePaytoWithCust is one of the three bools that default to true on a new object.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool ChangePaytoWithCust { get; set; }

        #endregion
    }
}
