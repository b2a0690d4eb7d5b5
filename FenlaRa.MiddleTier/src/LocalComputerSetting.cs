/*
 * Holds one named bundle of workstation settings as a plain property bag. It covers device hookups
 * (cameras, fingerprint scanner, card encoder, cash and coin devices, signature pad, OCR scanner),
 * feature switches and warnings, and, for each printed document type, a report id, printer name,
 * copy count and print flag. Every property is an auto-property with no logic, so values are
 * stored exactly as assigned, with no range, format or consistency checks. Related rows are
 * reached through the virtual reference properties at the end, which are held apart from the raw
 * Guid columns and not derived from them.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class LocalComputerSetting
    {
        public System.Guid Id { get; set; }
        /// <summary>
        /// SettingsId is a required Guid, unlike the report and menu ids further down, which are
        /// Nullable&lt;Guid&gt; so that null can mean nothing is chosen.
        /// </summary>
        public System.Guid SettingsId { get; set; }
        /// <summary>
        /// Like every bool setting here, these start false on a new instance, so a freshly
        /// constructed object has every feature and warning off until values are assigned.
        /// </summary>
        public bool AllowBuyPictureAccess { get; set; }
        public bool AllowSellPictureAccess { get; set; }
        public bool AllowTagPictureAccess { get; set; }
        /// <summary>
        /// Program paths are plain strings with no existence or format check, and a new instance
        /// leaves them null, as it does every string property here.
        /// </summary>
        public string CaptureProgramPath { get; set; }
        public string ViewerProgramPath { get; set; }
        /// <summary>
        /// Each camera property stores a device name as a string, one per capture point; this class
        /// does not tell an empty or null name apart from a real one.
        /// </summary>
        public string DocumentCamera { get; set; }
        public string IdentificationCamera { get; set; }
        public string CameraPdf { get; set; }
        public string CloseTicketCamera { get; set; }
        public string PayTicketCamera { get; set; }
        public string CustomerFaceImageCamera { get; set; }
        public string FingerprintScanner { get; set; }
        /// <summary>
        /// FingerprintScannerInterface is an int code whose values are not defined in this class;
        /// the IP address and USB fields beside it are all kept whatever code is set, so the reader
        /// has to pick the ones that apply.
        /// </summary>
        public int FingerprintScannerInterface { get; set; }
        public string FingerprintScannerIpAddress { get; set; }
        public string FingerprintScannerUsbDirectory { get; set; }
        public string FingerprintScannerUsbCaptureProgramPath { get; set; }
        /// <summary>
        /// Capture at close and capture at pay are independent flags, so both, one or neither may
        /// be true.
        /// </summary>
        public bool FingerprintCaptureAtClose { get; set; }
        public bool FingerprintCaptureAtPay { get; set; }
        /// <summary>
        /// There is one DisplayLicenseOn flag per ticket step; each is read on its own and setting
        /// one leaves the others unchanged.
        /// </summary>
        public bool DisplayLicenseOnNewTicket { get; set; }
        public bool DisplayLicenseOnOpenHeld { get; set; }
        public bool DisplayLicenseOnOpenClosed { get; set; }
        public bool DisplayLicenseOnPayByNumber { get; set; }
        public bool DisplayLicenseOnPayByCustomer { get; set; }
        public bool DisplayLicenseOnPayOneTicket { get; set; }
        public bool DisplayLicenseOnChangeCustomer { get; set; }
        /// <summary>
        /// Null means no menu is assigned; the Menu and Menu1 references lower down are separate
        /// properties and do not change when these ids change.
        /// </summary>
        public Nullable<System.Guid> BuyMenuId { get; set; }
        public Nullable<System.Guid> InventoryMenuId { get; set; }
        public bool EnableScrapBuyFeature { get; set; }
        /// <summary>
        /// These ints hold codes or counts with no enum or bounds here; PopUpPricingDecimal and
        /// EditDetailsByDecimal, for example, accept any int including negatives, so validate
        /// before using them as digit counts.
        /// </summary>
        public int DefaultCommodityWeightMethod { get; set; }
        public int ReceiptDescriptionDisplaySource { get; set; }
        public int PopUpPricingDecimal { get; set; }
        public int EditDetailsByDecimal { get; set; }
        /// <summary>
        /// A whole number of minutes; zero or negative values are stored unchanged.
        /// </summary>
        public int ScreenTimeOutMinutes { get; set; }
        public bool EnableUserMenuFeature { get; set; }
        public bool EnableDispatchFeature { get; set; }
        public bool EnableShippingFeature { get; set; }
        /// <summary>
        /// ShippingAllowCreateInvoice is stored apart from EnableShippingFeature, so it can be true
        /// while shipping itself is off.
        /// </summary>
        public bool ShippingAllowCreateInvoice { get; set; }
        public bool EnableInventoryFeature { get; set; }
        public bool AllowPayTickets { get; set; }
        /// <summary>
        /// The Warn flags are separate from the Is...Required flags further down
        /// (IsTareWeightRequired, IsHoldDescriptionRequired), so warning and requiring can be set
        /// independently.
        /// </summary>
        public bool WarnNoTareWeight { get; set; }
        public bool WarnWeightChanged { get; set; }
        public bool WarnHeldTickets { get; set; }
        public bool CreateWeightOnlyTickets { get; set; }
        public bool HidePriceOnDisplay { get; set; }
        public bool PromptForIdentificationImage { get; set; }
        public bool AllowManualPriceEntry { get; set; }
        public bool CreateTicketsByWorkOrder { get; set; }
        public bool WarnNoDeliveryVehicle { get; set; }
        public bool DisplayHoldDescriptionScreen { get; set; }
        public bool WarnNoCertificate { get; set; }
        public bool Warn18Under { get; set; }
        /// <summary>
        /// These inventory options keep their values even when EnableInventoryFeature is false.
        /// </summary>
        public bool InventoryDisplayPrintDialog { get; set; }
        public bool InventoryAllowTagNumberChange { get; set; }
        public bool InventoryWarnNegativeInventory { get; set; }
        public bool InventoryPromptForSubstitutions { get; set; }
        public bool InventoryPromptForTicketNumbers { get; set; }
        public bool ShipmentWarnNoInventoryItem { get; set; }
        /// <summary>
        /// The OCR location fields are free text; OcrScannerAutoDetectState, further down, is a
        /// separate flag and does not clear or override OcrScannerState.
        /// </summary>
        public string OcrScannerCountry { get; set; }
        public string OcrScannerState { get; set; }
        public string OcrScannerRegion { get; set; }
        public bool OcrScannerEnabled { get; set; }
        /// <summary>
        /// Each network device has an attached or enabled flag, an IP address string and an int
        /// port, spread over three runs of properties; a port starts at 0 on a new instance and is
        /// stored like any other value.
        /// </summary>
        public bool CardEncoderAttached { get; set; }
        public bool EzCashEnabled { get; set; }
        public bool SignaturePadAttached { get; set; }
        public string CardEncoderIpAddress { get; set; }
        public string EzCashIpAddress { get; set; }
        public string SignaturePadIpAddress { get; set; }
        public int CardEncoderIpPort { get; set; }
        public int EzCashIpPort { get; set; }
        public int SignaturePadIpPort { get; set; }
        /// <summary>
        /// EncodeType is an int code not defined in this class.
        /// </summary>
        public int EncodeType { get; set; }
        /// <summary>
        /// EzCashDirectEnabled is separate from EzCashEnabled, and the signature pad close and pay
        /// flags are likewise separate from SignaturePadAttached.
        /// </summary>
        public bool EzCashDirectEnabled { get; set; }
        public bool SignaturePadCloseEnabled { get; set; }
        public bool SignaturePadPayEnabled { get; set; }
        /// <summary>
        /// Serial, port number and baud rate are ints taken as given, and nothing here checks that
        /// the baud rate is one a serial port supports.
        /// </summary>
        public bool CoinChangerAttached { get; set; }
        public int CoinChangerSerial { get; set; }
        public int CoinChangerPortNumber { get; set; }
        public int CoinChangerBaudRate { get; set; }
        public bool OcrScannerAutoDetectState { get; set; }
        /// <summary>
        /// From here each printed document follows one pattern: a nullable ReportId (null means
        /// none chosen), a printer name, an int copy count and an IsPrint flag, plus extras such as
        /// sorting, PDF, signature or two-section options. A copy count of 0 or below is stored as
        /// given.
        /// </summary>
        public Nullable<System.Guid> YardTicketReportId { get; set; }
        public string YardTicketPrinter { get; set; }
        public int YardTicketPrintCopies { get; set; }
        public bool YardTicketIsPrint { get; set; }
        public bool YardTicketAllowSort { get; set; }
        public Nullable<System.Guid> ScalePurchaseTicketReportId { get; set; }
        public string ScalePurchaseTicketPrinter { get; set; }
        public int ScalePurchaseTicketPrintCopies { get; set; }
        /// <summary>
        /// Line counts such as this and CashierReceiptPrintLines have no bounds check here.
        /// </summary>
        public int ScalePurchaseTicketLines { get; set; }
        public bool ScalePurchaseTicketIsPrint { get; set; }
        public bool ScalePurchaseTicketAllowPdf { get; set; }
        public bool ScalePurchaseTicketAllow2Sections { get; set; }
        public bool ScalePurchaseTicketPrintWithSignature { get; set; }
        public bool ScalePurchaseTicketAllowSort { get; set; }
        public bool ScalePurchaseTicketDialogBeforePrint { get; set; }
        public bool ScalePurchaseTicketAllowSkipOnPayTicket { get; set; }
        public Nullable<System.Guid> WeightOnlyTicketReportId { get; set; }
        public string WeightOnlyTicketPrinter { get; set; }
        public int WeightOnlyTicketPrintCopies { get; set; }
        public bool WeightOnlyTicketIsPrint { get; set; }
        public Nullable<System.Guid> PoliceTicketReportId { get; set; }
        public string PoliceTicketPrinter { get; set; }
        public int PoliceTicketPrintCopies { get; set; }
        public bool PoliceTicketIsPrint { get; set; }
        public bool PoliceTicketPrintWithSignature { get; set; }
        public bool PoliceTicketPrintIncludePicturePage { get; set; }
        public bool PoliceTicketPrintAllowSort { get; set; }
        public Nullable<System.Guid> CashierReceiptReportId { get; set; }
        public string CashierReceiptPrinter { get; set; }
        public int CashierReceiptPrintCopies { get; set; }
        public int CashierReceiptPrintLines { get; set; }
        public bool CashierReceiptIsPrint { get; set; }
        public bool CashierReceiptPrintWithPdf { get; set; }
        public bool CashierReceiptPrintWithSignature { get; set; }
        public bool CashierReceiptPrintWith2Sections { get; set; }
        public bool CashierReceiptAllowSort { get; set; }
        public Nullable<System.Guid> RemittanceAdviceReportId { get; set; }
        public string RemittanceAdvicePrinter { get; set; }
        public int RemittanceAdvicePrintCopies { get; set; }
        public bool RemittanceAdviceIsPrint { get; set; }
        public bool RemittanceAdvicePrintWithPdf { get; set; }
        public bool RemittanceAdvicePrintWithSignature { get; set; }
        public bool RemittanceAdviceAllowSort { get; set; }
        /// <summary>
        /// The naming breaks the pattern here: the id is AddRemoveCashReportId, while printer,
        /// copies and flag use the AddRemove prefix, so search for both when tracing this document.
        /// </summary>
        public Nullable<System.Guid> AddRemoveCashReportId { get; set; }
        public string AddRemovePrinter { get; set; }
        public int AddRemovePrintCopies { get; set; }
        public bool AddRemoveIsPrint { get; set; }
        public Nullable<System.Guid> InvoiceReportId { get; set; }
        public string InvoicePrinter { get; set; }
        public int InvoicePrintCopies { get; set; }
        public bool InvoiceIsPrint { get; set; }
        public bool InvoicePrintWithPdf { get; set; }
        public bool InvoicePrintWith2Sections { get; set; }
        public bool InvoicePrintAllowSort { get; set; }
        public Nullable<System.Guid> SalesOrderReportId { get; set; }
        public string SalesOrderPrinter { get; set; }
        public int SalesOrderPrintCopies { get; set; }
        public bool SalesOrderIsPrint { get; set; }
        public Nullable<System.Guid> HoldShipmentReportId { get; set; }
        public string HoldShipmentPrinter { get; set; }
        public int HoldShipmentPrintCopies { get; set; }
        public bool HoldShipmentIsPrint { get; set; }
        public Nullable<System.Guid> DeliveryTicketReportId { get; set; }
        public string DeliveryTicketPrinter { get; set; }
        public int DeliveryTicketPrintCopies { get; set; }
        public bool DeliveryTicketIsPrint { get; set; }
        public Nullable<System.Guid> PackingListReportId { get; set; }
        public string PackingListPrinter { get; set; }
        public int PackingListPrintCopies { get; set; }
        public bool PackingListIsPrint { get; set; }
        /// <summary>
        /// BillOfLadingIsPrint has no report id, printer or copy count of its own in this class.
        /// </summary>
        public bool BillOfLadingIsPrint { get; set; }
        public Nullable<System.Guid> SalesInvoiceReportId { get; set; }
        public string SalesInvoicePrinter { get; set; }
        public int SalesInvoicePrintCopies { get; set; }
        public bool SalesInvoiceIsPrint { get; set; }
        public Nullable<System.Guid> HoldTagReportId { get; set; }
        public string HoldTagPrinter { get; set; }
        public int HoldTagPrintCopies { get; set; }
        public bool HoldTagIsPrint { get; set; }
        public Nullable<System.Guid> InventoryTagReportId { get; set; }
        public string InventoryTagPrinter { get; set; }
        public int InventoryTagPrintCopies { get; set; }
        public bool InventoryTagIsPrint { get; set; }
        public Nullable<System.Guid> DispatchTripTicketReportId { get; set; }
        public string DispatchTripTicketPrinter { get; set; }
        public int DispatchTripTicketPrintCopies { get; set; }
        public bool DispatchTripTicketIsPrint { get; set; }
        /// <summary>
        /// This group mixes prefixes: DispatchWorkOrderTicketReportId and
        /// DispatchWorkOrderTicketPrinter, but DispatchWorkOrderPrintCopies and
        /// DispatchWorkOrderIsPrint.
        /// </summary>
        public Nullable<System.Guid> DispatchWorkOrderTicketReportId { get; set; }
        public string DispatchWorkOrderTicketPrinter { get; set; }
        public int DispatchWorkOrderPrintCopies { get; set; }
        public bool DispatchWorkOrderIsPrint { get; set; }
        public Nullable<System.Guid> DispatchAgreementReportId { get; set; }
        public string DispatchAgreementPrinter { get; set; }
        public int DispatchAgreementPrintCopies { get; set; }
        public bool DispatchAgreementIsPrint { get; set; }
        /// <summary>
        /// The VIN form group has no copy count property.
        /// </summary>
        public Nullable<System.Guid> VinFormReportId { get; set; }
        public string VinFormPrinter { get; set; }
        public bool VinFormIsPrint { get; set; }
        public bool VinFormIsPrintPdf { get; set; }
        public Nullable<System.Guid> ContainerTagReportId { get; set; }
        public bool ContainerTagIsPrint { get; set; }
        /// <summary>
        /// ContainerTagPrintOnHold is stored apart from ContainerTagIsPrint, and the two can be set
        /// in any combination.
        /// </summary>
        public bool ContainerTagPrintOnHold { get; set; }
        public string ContainerTagPrinter { get; set; }
        public int ContainerTagPrintCopies { get; set; }
        public bool EnableQuickTicket { get; set; }
        public bool EnableCashDrawer { get; set; }
        public bool IsCheckPrinting { get; set; }
        public bool MobilePicturesEnabled { get; set; }
        public string MobilePicturesCamera { get; set; }
        public string MobilePicturesDirectory { get; set; }
        public bool UseUserSeal { get; set; }
        public bool ReuseFingerprint { get; set; }
        public bool MobileSignatureEnabled { get; set; }
        /// <summary>
        /// SignatureAtClose and SignatureAtPay are independent of the signature pad flags above and
        /// of UsbSignatureEnabled.
        /// </summary>
        public bool SignatureAtClose { get; set; }
        public bool SignatureAtPay { get; set; }
        public string SignatureCamera { get; set; }
        public string SignaturePath { get; set; }
        public bool UsbSignatureEnabled { get; set; }
        public string UsbSignatureApplicationPath { get; set; }
        public bool WarnNoRewardTier { get; set; }
        public string FormPdfDirectory { get; set; }
        public bool DoesCashierCameraPause { get; set; }
        public bool IsHoldDescriptionRequired { get; set; }
        public bool IsTareWeightRequired { get; set; }
        public bool IsInputEnteredFromRightToLeft { get; set; }
        public bool FilterCustomerSearchByYard { get; set; }
        /// <summary>
        /// DefaultCustomerSearchFilter is an int code not defined in this class.
        /// </summary>
        public int DefaultCustomerSearchFilter { get; set; }
        public bool AllowManualSignature { get; set; }
        public bool AllowManualFingerprint { get; set; }
        public bool ShowWhatsNew { get; set; }
        /// <summary>
        /// A plain string, so any comparison with another version is left to the caller.
        /// </summary>
        public string WhatsNewVersion { get; set; }
        public bool AllowInventoryPackOverride { get; set; }
        public bool IsNotWarnNoLineItemDollarAmount { get; set; }
        public bool ChangePaytoWithCust { get; set; }
    
        /// <summary>
        /// There are twenty Report references, Report through Report19, with the menu and setting
        /// references placed among them. Nothing in this class ties a numbered property to a
        /// particular ReportId, and setting an id does not load or change any of them, so check how
        /// each one is mapped before relying on it. They are virtual, so a subclass can override
        /// them.
        /// </summary>
        public virtual Report Report { get; set; }
        public virtual Report Report1 { get; set; }
        public virtual Report Report2 { get; set; }
        public virtual Report Report3 { get; set; }
        public virtual Report Report4 { get; set; }
        public virtual Report Report5 { get; set; }
        public virtual Report Report6 { get; set; }
        public virtual Report Report7 { get; set; }
        public virtual Report Report8 { get; set; }
        public virtual Report Report9 { get; set; }
        /// <summary>
        /// The two Menu references match the two nullable menu ids above only in count; this class
        /// does not say which goes with which.
        /// </summary>
        public virtual Menu Menu { get; set; }
        public virtual Menu Menu1 { get; set; }
        public virtual Report Report10 { get; set; }
        public virtual Report Report11 { get; set; }
        public virtual Report Report12 { get; set; }
        public virtual Report Report13 { get; set; }
        public virtual Report Report14 { get; set; }
        public virtual Report Report15 { get; set; }
        public virtual Report Report16 { get; set; }
        public virtual Report Report17 { get; set; }
        /// <summary>
        /// Setting is held apart from SettingsId; assigning one does not change the other here.
        /// </summary>
        public virtual Setting Setting { get; set; }
        public virtual Report Report18 { get; set; }
        public virtual Report Report19 { get; set; }
    }
}
