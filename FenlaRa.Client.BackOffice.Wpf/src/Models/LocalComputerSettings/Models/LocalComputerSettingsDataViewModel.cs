/*
 * Holds one workstation's local settings as a bindable view model. It covers feature switches,
 * device connections, camera and signature choices, and, for most printed documents, a report id,
 * printer, copy count and auto-print flag. The constructor gives every setting a starting value
 * and points every document printer at the local default print queue. Some setters only store a
 * value, while others also call the base ViewModel's NotifyChanged. A few keep related members in
 * step: the coin changer type with its serial and USB flags, the fingerprint interface with its IP
 * and USB flags, OCR auto-detect with its inverse, picture access with AllowCamera, and each
 * camera selection with its stored name and visibility. Because these linked setters read other
 * properties, the order of assignments matters, as the constructor's sequence shows.
 */
using System;
using System.Printing;
using System.Windows;
using System.Windows.Markup;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.LocalComputerSettings.Models
{
// ReSharper disable once ClassWithVirtualMembersNeverInherited.Global
    public class LocalComputerSettingsDataViewModel : ViewModel
    {
        /// <summary>
        /// Defaults describe a workstation with every feature and device off, every document set to
        /// print one copy and not print automatically, and no report selected.
        /// </summary>
        public LocalComputerSettingsDataViewModel()
        {
            // Each new instance gets a fresh Id. SettingsId stays empty until it is assigned from
            // stored settings.
            Id = Guid.NewGuid();
            SettingsId = Guid.Empty;
            // This goes through the notifying setter rather than the backing field, so the
            // setter's NotifyChanged call also runs during construction. The same holds for every
            // other notifying property assigned in this constructor.
            EnableScrapBuyFeature = false;
            // Null means no menu is chosen. Both ids are nullable, so "none" is kept apart from
            // every real Guid, including Guid.Empty.
            BuyMenuId = null;
            InventoryMenuId = null;


            // Both enum settings get explicit starting values rather than relying on the enum's
            // zero value.
            DefaultCommodityWeightMethod = DefaultCommodityWeight.PerItem;
            ReceiptDescriptionDisplaySource = ReceiptDescription.DisplayReceiptDescription;
            // This is the number of decimals shown in pop-up pricing; 2 means values like 1.25.
            PopUpPricingDecimal = 2;
            EditDetailsByDecimal = 0;
            // Zero is the starting value for the screen timeout in minutes.
            ScreenTimeOutMinutes = 0;
            EnableUserMenuFeature = false;
            EnableDispatchFeature = false;
            EnableShippingFeature = false;
            ShippingAllowCreateInvoice = false;
            EnableInventoryFeature = false;
            EnableQuickTicket = false;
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
            ShipmentWarnNoInventoryItem = false;
            // Because of the negative name, this false default leaves the missing line-item dollar
            // amount warning in effect. Only setting it to true turns that warning off.
            IsNotWarnNoLineItemDollarAmount = false;
            // This is the only behavior flag that defaults to true.
            ChangePaytoWithCust = true;
            // The device flags from here to SignaturePadAttached use notifying setters. Assigning
            // them false still raises a notification for each one.
            OcrScannerEnabled = false;
            CardEncoderAttached = false;
            EzCashEnabled = false;
            SignaturePadAttached = false;
            // Addresses start as empty strings and ports start at 0, so code that reads them gets
            // empty text and zero rather than null. Nothing in this class checks their format or
            // range.
            CardEncoderIpAddress = string.Empty;
            SignaturePadIpAddress = string.Empty;
            CardEncoderIpPort = 0;
            EzCashIpPort = 0;
            SignaturePadIpPort = 0;
            EncodeType = EncodeTypes.Direct;
            EzCashDirectEnabled = false;
            SignaturePadCloseEnabled = false;
            SignaturePadPayEnabled = false;
            CoinChangerAttached = false;
            // This runs the CoinChangerSerial setter. Because the value is Serial, the setter sets
            // IsCoinChangerSerial to true. After construction IsCoinChangerSerial is therefore
            // true and IsCoinChangerUsb is still false, with no further assignment needed.
            CoinChangerSerial = CoinChangerType.Serial;
            EzCashIpAddress = string.Empty;
            // A port number and baud rate of 0 are starting values only. Nothing here checks or
            // limits them.
            CoinChangerPortNumber = 0;
            CoinChangerBaudRate = 0;

            OcrScannerRegion = string.Empty;
            OcrScannerCountry = string.Empty;
            OcrScannerState = string.Empty;
            // Passing false through this setter also writes true into _notOcrScannerAutoDetect.
            // After construction NotOcrScannerAutoDetect reads true even though it is never
            // assigned directly.
            OcrScannerAutoDetect = false;

            // With both of these false, the derived SignatureEnabled reads false once the
            // constructor finishes.
            MobileSignatureEnabled = false;
            UsbSignatureEnabled = false;
            SignatureAtClose = false;
            SignatureAtPay = false;
            // SignatureCamera starts empty. SignatureCameraVisibility is not assigned anywhere in
            // this constructor, so it keeps the Visibility enum's default value, Visible, while
            // most camera visibilities below start Hidden.
            SignatureCamera = string.Empty;
            SignaturePath = string.Empty;
            UsbSignatureApplicationPath = string.Empty;

            // Both assignments go through notifying setters. AllowManualFingerprint is unrelated
            // to the fingerprint scanner interface settings further down.
            AllowManualSignature = false;
            AllowManualFingerprint = false;

            // These three assignments run the linked picture-access setters in order. Buy off
            // writes AllowCameraBuy false, and because sell and tag still hold their field
            // defaults of false, AllowCamera is set false. Sell off and tag off then each find the
            // other two flags off and set AllowCamera false again, so AllowCamera ends false.
            AllowBuyPictureAccess = false;
            AllowSellPictureAccess = false;
            AllowTagPictureAccess = false;
            CaptureProgramPath = string.Empty;
            ViewerProgramPath = string.Empty;
            // ViewerProgramPathDisplay starts empty here. The other display paths,
            // UsbSignatureApplicationPathDisplay and
            // FingerprintScannerUsbCaptureProgramPathDisplay, are not assigned in this constructor
            // and start null.
            ViewerProgramPathDisplay = string.Empty;

            // Only the stored camera names start empty. The Selected...Camera objects are never
            // assigned here, so each of them starts null until a selection is made.
            DocumentCamera = string.Empty;
            IdentificationCamera = string.Empty;
            CameraPdf = string.Empty;
            CloseTicketCamera = string.Empty;
            CustomerFaceImageCamera = string.Empty;
            PayTicketCamera = string.Empty;

            FingerprintScanner = string.Empty;
            // This runs the interface setter, which sets FingerprintScannerIp to true.
            // FingerprintScannerUsb keeps its field default of false. That setter only ever turns
            // one flag on and never sets either flag to false.
            FingerprintScannerInterface = FingerprintScannerType.IP;
            FingerprintScannerIpAddress = string.Empty;
            FingerprintScannerUsbDirectory = string.Empty;
            FingerprintScannerUsbCaptureProgramPath = string.Empty;
            FingerprintCaptureAtClose = false;
            FingerprintCaptureAtPay = false;

            // The license display flags are plain auto-properties, so assigning them raises no
            // change notification.
            DisplayLicenseOnNewTicket = false;
            DisplayLicenseOnOpenHeld = false;
            DisplayLicenseOnOpenClosed = false;
            DisplayLicenseOnPayByNumber = false;
            DisplayLicenseOnPayByCustomer = false;
            DisplayLicenseOnPayOneTicket = false;
            DisplayLicenseOnChangeCustomer = false;

            // These five camera rows start Hidden and each becomes Visible when a non-null camera
            // is selected. CustomerFaceImageCameraVisibility and
            // FingerprintScannerCameraVisibility are not assigned here, so they keep the enum
            // default, Visible.
            DocumentCameraVisibility = Visibility.Hidden;
            PdfCameraVisibility = Visibility.Hidden;
            IdentificationCameraVisibility = Visibility.Hidden;
            PayTicketCameraVisibility = Visibility.Hidden;
            CloseTicketCameraVisibility = Visibility.Hidden;


            MobilePicturesEnabled = false;
            MobilePicturesCamera = string.Empty;
            MobilePicturesDirectory = string.Empty;
            // MobileCameraVisibility starts Hidden. SelectedMobilePicturesCamera never changes it,
            // so only a direct assignment makes it visible.
            MobileCameraVisibility = Visibility.Hidden;


            UseUserSeal = false;

            // Every document printer below starts as the FullName of the local default print
            // queue, read once here, so building this object always queries the print system.
            var printServer = LocalPrintServer.GetDefaultPrintQueue();
            // A null report id means no report is selected. The matching report display names are
            // not assigned here, so they also start null.
            YardTicketReportId = null;
            // The same queue name is copied into each document printer property, so every document
            // starts on one printer until it is changed. The property assignments themselves don't
            // query the print system again.
            YardTicketPrinter = printServer.FullName;
            // Every document that has a copy count starts at one copy.
            YardTicketPrintCopies = 1;
            YardTicketIsPrint = false;
            YardTicketAllowSort = false;


            ScalePurchaseTicketReportId = null;
            ScalePurchaseTicketPrinter = printServer.FullName;
            ScalePurchaseTicketPrintCopies = 1;
            // Zero is the starting line count for scale purchase tickets and for cashier receipts
            // below.
            ScalePurchaseTicketLines = 0;
            ScalePurchaseTicketIsPrint = false;
            ScalePurchaseTicketAllowPdf = false;
            ScalePurchaseTicketAllow2Sections = false;
            ScalePurchaseTicketPrintWithSignature = false;
            ScalePurchaseTicketAllowSort = false;
            ScalePurchaseTicketDialogBeforePrint = false;
            ScalePurchaseTicketAllowSkipOnPayTicket = false;

            WeightOnlyTicketReportId = null;
            WeightOnlyTicketPrinter = printServer.FullName;
            WeightOnlyTicketPrintCopies = 1;
            WeightOnlyTicketIsPrint = false;

            // The police ticket block is set up like the yard ticket block, but it adds signature
            // and picture-page options that start off.
            PoliceTicketReportId = null;
            PoliceTicketPrinter = printServer.FullName;
            PoliceTicketPrintCopies = 1;
            PoliceTicketIsPrint = false;
            PoliceTicketPrintWithSignature = false;
            PoliceTicketPrintIncludePicturePage = false;
            PoliceTicketPrintAllowSort = false;

            // The sort flag is assigned before the report id here, unlike the other blocks. These
            // are independent plain properties, so this order has no effect.
            CashierReceiptAllowSort = false;
            CashierReceiptReportId = null;
            CashierReceiptPrinter = printServer.FullName;
            CashierReceiptPrintCopies = 1;
            CashierReceiptIsPrint = false;
            CashierReceiptPrintWithPdf = false;
            CashierReceiptPrintWithSignature = false;
            CashierReceiptPrintWith2Sections = false;
            CashierReceiptPrintLines = 0;

            RemittanceAdviceReportId = null;
            RemittanceAdvicePrinter = printServer.FullName;
            RemittanceAdvicePrintCopies = 1;
            RemittanceAdviceIsPrint = false;
            RemittanceAdvicePrintWithPdf = false;
            RemittanceAdvicePrintWithSignature = false;
            RemittanceAdviceAllowSort = false;

            // The report id of this block is named AddRemoveCash, while its printer, copies, flag
            // and report name use AddRemove without "Cash".
            AddRemoveCashReportId = null;
            AddRemovePrinter = printServer.FullName;
            AddRemovePrintCopies = 1;
            AddRemoveIsPrint = false;
            

            InvoiceReportId = null;
            InvoicePrinter = printServer.FullName;
            InvoicePrintCopies = 1;
            InvoiceIsPrint = false;
            InvoicePrintWithPdf = false;
            InvoicePrintWith2Sections = false;
            InvoicePrintAllowSort = false;

            SalesOrderReportId = null;
            SalesOrderPrinter = printServer.FullName;
            SalesOrderPrintCopies = 1;
            SalesOrderIsPrint = false;

            HoldShipmentReportId = null;
            HoldShipmentPrinter = printServer.FullName;
            HoldShipmentPrintCopies = 1;
            HoldShipmentIsPrint = false;

            DeliveryTicketReportId = null;
            DeliveryTicketPrinter = printServer.FullName;
            DeliveryTicketPrintCopies = 1;
            DeliveryTicketIsPrint = false;

            PackingListReportId = null;
            PackingListPrinter = printServer.FullName;
            PackingListPrintCopies = 1;
            PackingListIsPrint = false;
            BillOfLadingIsPrint = false;

            SalesInvoiceReportId = null;
            SalesInvoicePrinter = printServer.FullName;
            SalesInvoicePrintCopies = 1;
            SalesInvoiceIsPrint = false;

            HoldTagReportId = null;
            HoldTagPrinter = printServer.FullName;
            HoldTagPrintCopies = 1;
            HoldTagIsPrint = false;

            InventoryTagReportId = null;
            InventoryTagPrinter = printServer.FullName;
            InventoryTagPrintCopies = 1;
            InventoryTagIsPrint = false;

            ContainerTagReportId = null;
            ContainerTagPrinter = printServer.FullName;
            ContainerTagPrintCopies = 1;
            ContainerTagIsPrint = false;
            ContainerTagPrintOnHold = false;

            DispatchTripTicketReportId = null;
            DispatchTripTicketPrinter = printServer.FullName;
            DispatchTripTicketPrintCopies = 1;
            DispatchTripTicketIsPrint = false;

            // In this block the report id and printer names include "Ticket", but the copies and
            // IsPrint names do not.
            DispatchWorkOrderTicketReportId = null;
            DispatchWorkOrderTicketPrinter = printServer.FullName;
            DispatchWorkOrderPrintCopies = 1;
            DispatchWorkOrderIsPrint = false;

            DispatchAgreementReportId = null;
            DispatchAgreementPrinter = printServer.FullName;
            DispatchAgreementPrintCopies = 1;
            DispatchAgreementIsPrint = false;

            // The VIN form has a PDF flag of its own, separate from VinFormIsPrint, and it has no
            // copy count.
            VinFormReportId = null;
            VinFormIsPrint = false;
            VinFormIsPrintPdf = false;
            VinFormPrinter = printServer.FullName;
            FormPdfDirectory = string.Empty;

            // This starts false, so input is entered left to right by default.
            IsInputEnteredFromRightToLeft = false;

            FilterCustomerSearchByYard = false;
            // Customer search starts by name or business name and isn't limited to the yard.
            DefaultCustomerSearchFilter = CustomerSearchFilter.ByNameOrBusinessName;
        }

        //----------------------

        public Guid Id { get; set; }
        public Guid SettingsId { get; set; }


        /// <summary>
        /// These Loaded* members are public fields, not properties. They raise no change
        /// notifications and are not set in the constructor, so they start false.
        /// </summary>
        public bool LoadedEnableScrapBuy;
        /// <summary>
        /// This raises a change notification, unlike the plain auto-properties around it, so bound
        /// menus and views update when the feature is toggled.
        /// </summary>
        public bool EnableScrapBuyFeature
        {
            get { return _enableScrapBuyFeature; }

            set
            {
                _enableScrapBuyFeature = value;
                NotifyChanged("EnableScrapBuyFeature");
            }
        }

        /// <summary>
        /// From here on, the settings that are plain auto-properties raise no change notification.
        /// A view bound to one of them won't see a change made in code after the binding reads it.
        /// </summary>
        public Guid? BuyMenuId { get; set; }
        public Guid? InventoryMenuId { get; set; }
        public DefaultCommodityWeight DefaultCommodityWeightMethod { get; set; }
        public ReceiptDescription ReceiptDescriptionDisplaySource { get; set; }
        /// <summary>
        /// Nothing here limits the decimal counts or the timeout, so a negative or very large value
        /// is stored exactly as given.
        /// </summary>
        public int PopUpPricingDecimal { get; set; }
        public int EditDetailsByDecimal { get; set; }
        public int ScreenTimeOutMinutes { get; set; }
        public bool EnableUserMenuFeature { get; set; }
        /// <summary>
        /// This is a plain field with no change notification, like LoadedEnableScrapBuy.
        /// </summary>
        public bool LoadedEnableUserMenu;
        public bool LoadedEnableInventoryMenu;

        public bool EnableDispatchFeature { get; set; }

        /// <summary>
        /// Like EnableScrapBuyFeature, this setter raises a change notification so bound views
        /// update when the feature is toggled. EnableDispatchFeature above does not.
        /// </summary>
        public bool EnableShippingFeature
        {
            get { return _enableShippingFeature; }

            set
            {
                _enableShippingFeature = value;
                NotifyChanged("EnableShippingFeature");
            }
        }

        public bool LoadedEnableShippingMenu;

        public bool ShippingAllowCreateInvoice { get; set; }

        /// <summary>
        /// This setter notifies like the scrap-buy and shipping switches. The matching
        /// LoadedEnableInventoryMenu field is separate and is not changed by it.
        /// </summary>
        public bool EnableInventoryFeature
        {
            get { return _enableInventoryFeature; }

            set
            {
                _enableInventoryFeature = value;
                NotifyChanged("EnableInventoryFeature");
            }
        }

        public bool EnableQuickTicket { get; set; }
        public bool AllowPayTickets { get; set; }
        public bool WarnNoTareWeight { get; set; }
        public bool WarnWeightChanged { get; set; }
        public bool WarnHeldTickets { get; set; }
        public bool CreateWeightOnlyTickets { get; set; }
        public bool HidePriceOnDisplay { get; set; }
        public bool PromptForIdentificationImage { get; set; }
        public bool AllowManualPriceEntry { get; set; }
        public bool CreateTicketsByWorkOrder { get; set; }
        public bool WarnNoDeliveryVehicle { get; set; }

        private bool _displayHoldDescriptionScreen;
        /// <summary>
        /// This flag is independent of IsHoldDescriptionRequired further down. Setting one never
        /// changes the other.
        /// </summary>
        public bool DisplayHoldDescriptionScreen
        {
            get
            {
                return _displayHoldDescriptionScreen;
            }
            set
            {
                _displayHoldDescriptionScreen = value;
                NotifyChanged("DisplayHoldDescriptionScreen");
            }
        }

        public bool WarnNoCertificate { get; set; }
        public bool Warn18Under { get; set; }
        public bool InventoryDisplayPrintDialog { get; set; }
        public bool InventoryAllowTagNumberChange { get; set; }
        public bool InventoryWarnNegativeInventory { get; set; }
        public bool InventoryPromptForSubstitutions { get; set; }
        public bool InventoryPromptForTicketNumbers { get; set; }
        public bool WarnNoRewardTier { get; set; }
        public bool ShipmentWarnNoInventoryItem { get; set; }
        /// <summary>
        /// The negative name means that true turns the missing line-item dollar amount warning off.
        /// </summary>
        public bool IsNotWarnNoLineItemDollarAmount { get; set; }
        public bool ChangePaytoWithCust { get; set; }
        /// <summary>
        /// Turning the scanner on or off doesn't touch the region, country, state or auto-detect
        /// settings. Those keep their values either way.
        /// </summary>
        public bool OcrScannerEnabled
        {
            get { return _ocrScannerEnabled; }
            set
            {
                _ocrScannerEnabled = value;
                NotifyChanged("OcrScannerEnabled");
            }
        }

        /// <summary>
        /// IsCoinChangerSerial's setter reads this flag. Changing the flag afterwards doesn't
        /// re-evaluate IsSerial, which only changes when IsCoinChangerSerial is set to true.
        /// </summary>
        public bool CardEncoderAttached
        {
            get { return _cardencoder; }
            set
            {
                _cardencoder = value;
                NotifyChanged("CardEncoderAttached");
            }
        }

        public bool EzCashEnabled
        {
            get { return _ezcash; }
            set
            {
                _ezcash = value;
                NotifyChanged("EzCashEnabled");
            }
        }

        public bool SignaturePadAttached
        {
            get { return _signpad; }
            set
            {
                _signpad = value;
                NotifyChanged("SignaturePadAttached");
            }
        }

        /// <summary>
        /// These connection values are plain properties with no validation. They keep their values
        /// when the matching device flag is turned off.
        /// </summary>
        public string CardEncoderIpAddress { get; set; }
        public string SignaturePadIpAddress { get; set; }
        public int CardEncoderIpPort { get; set; }
        public int EzCashIpPort { get; set; }
        public int SignaturePadIpPort { get; set; }
        /// <summary>
        /// The encoder defaults to Direct in the constructor.
        /// </summary>
        public EncodeTypes EncodeType { get; set; }
        public bool EzCashDirectEnabled { get; set; }
        public bool SignaturePadCloseEnabled { get; set; }
        public bool SignaturePadPayEnabled { get; set; }
        /// <summary>
        /// Attaching or detaching the coin changer doesn't change its type or the serial and USB
        /// flags.
        /// </summary>
        public bool CoinChangerAttached
        {
            get { return _coinchanger; }
            set
            {
                _coinchanger = value;
                NotifyChanged("CoinChangerAttached");
            }
        }

        /// <summary>
        /// Selecting Serial sets IsCoinChangerSerial and any other value sets IsCoinChangerUsb.
        /// Each of those also writes the backing enum directly, so they don't call back into this
        /// setter.
        /// </summary>
        public CoinChangerType CoinChangerSerial
        {
            get { return _coinChangerSerial; }
            set
            {
                // The backing field is written before the flag setters run, so their own direct
                // writes to this field come last.
                _coinChangerSerial = value;
                // Both branches only ever set a flag to true; neither assigns false to the
                // opposite flag.
                if (value == CoinChangerType.Serial)
                {
                    // IsCoinChangerSerial's setter writes Serial into the backing field again and
                    // may also set IsSerial. Its notification is raised before the
                    // CoinChangerSerial notification below.
                    IsCoinChangerSerial = true;
                }
                else
                {
                    // IsCoinChangerUsb's setter writes CoinChangerType.USB into the backing field,
                    // so after this branch the getter returns USB.
                    IsCoinChangerUsb = true;
                }
                NotifyChanged("CoinChangerSerial");
            }
        }

        public string EzCashIpAddress { get; set; }
        public int CoinChangerPortNumber { get; set; }
        public int CoinChangerBaudRate { get; set; }
        /// <summary>
        /// Region and country notify on change, but OcrScannerState below is a plain auto-property
        /// and does not.
        /// </summary>
        public string OcrScannerRegion
        {
            get { return _ocrScannerRegion; }
            set
            {
                _ocrScannerRegion = value;
                NotifyChanged("OcrScannerRegion");
            }
        }

        public string OcrScannerCountry
        {
            get { return _ocrScannerCountry; }
            set
            {
                _ocrScannerCountry = value;
                NotifyChanged("OcrScannerCountry");
            }
        }

        public string OcrScannerState { get; set; }

        /// <summary>
        /// This keeps NotOcrScannerAutoDetect as the inverse for binding and raises change
        /// notifications for both properties.
        /// </summary>
        public bool OcrScannerAutoDetect
        {
            get { return _ocrScannerAutoDetect; }
            set
            {
                _ocrScannerAutoDetect = value;
                // The backing field is written directly so the inverse changes without a second
                // trip through the NotOcrScannerAutoDetect setter.
                _notOcrScannerAutoDetect = !value;
                // Both notifications are raised after both backing fields are written, so a
                // handler for either name already sees the new pair of values.
                NotifyChanged("OcrScannerAutoDetect");
                NotifyChanged("NotOcrScannerAutoDetect");
            }
        }

        //----------------------

        public bool MobileSignatureEnabled
        {
            get { return _mobileSignatureEnabled; }
            set
            {
                _mobileSignatureEnabled = value;
                
                // SignatureEnabled depends on this flag, so its change is announced here as well.
                NotifyChanged("SignatureEnabled");
                // SignatureEnabled is announced before MobileSignatureEnabled. Both backing fields
                // are already written by then, so a view that re-reads the derived value gets the
                // new result.
                NotifyChanged("MobileSignatureEnabled");
            }
        }

        public bool UsbSignatureEnabled
        {
            get { return _usbSignatureEnabled; }
            set
            {
                // The backing field must be written before SignatureEnabled is announced, or a
                // view re-reading it would still get the old result.
                _usbSignatureEnabled = value;
                NotifyChanged("SignatureEnabled");
                NotifyChanged("UsbSignatureEnabled");
            }
        }

        /// <summary>
        /// This is derived from the two signature flags, so it has no setter. The setters of those
        /// flags raise "SignatureEnabled" so bound views re-read it.
        /// </summary>
        public bool SignatureEnabled { get { return UsbSignatureEnabled || MobileSignatureEnabled; } }

        public bool SignatureAtClose
        {
            // SignatureAtClose and SignatureAtPay are separate from SignaturePadCloseEnabled and
            // SignaturePadPayEnabled. No setter here links them.
            get { return _signatureAtClose; }
            set
            {
                _signatureAtClose = value;
                NotifyChanged("SignatureAtClose");
            }
        }

        public bool SignatureAtPay
        {
            get { return _signatureAtPay; }
            set
            {
                _signatureAtPay = value;
                NotifyChanged("SignatureAtPay");
            }
        }

        public string SignatureCamera
        {
            get { return _signatureCamera; }
            set
            {
                _signatureCamera = value;

                NotifyChanged("SignatureCamera");
            }
        }

        /// <summary>
        /// This is a plain auto-property that the constructor never assigns, so it starts Visible,
        /// the Visibility enum's default.
        /// </summary>
        public Visibility SignatureCameraVisibility { get; set; }

        /// <summary>
        /// A null selection keeps the previous SignatureCamera text and visibility. A non-null
        /// camera is stored as its ToString() text and makes the camera row visible.
        /// </summary>
        public CameraDataViewModel SelectedSignatureCamera
        {
            get { return _selectedSignatureCamera; }
            set
            {
                _selectedSignatureCamera = value;
                if (value != null)
                {
                    // This goes through SignatureCamera's setter, so a SignatureCamera
                    // notification is raised before the SelectedSignatureCamera one.
                    SignatureCamera = value.ToString();
                    // SignatureCameraVisibility is a plain property, so this visibility change is
                    // not announced on its own.
                    SignatureCameraVisibility = Visibility.Visible;
                }
                NotifyChanged("SelectedSignatureCamera");
            }
        }

        private bool _allowManualSignature;
        public bool AllowManualSignature
        {
            get { return _allowManualSignature; }
            set
            {
                _allowManualSignature = value;
                NotifyChanged("AllowManualSignature");
            }
        }

        private bool _allowManualFingerprint;
        public bool AllowManualFingerprint
        {
            get
            {
                return _allowManualFingerprint;
            }
            set
            {
                _allowManualFingerprint = value;
                NotifyChanged("AllowManualFingerprint");
            }
        }

        public string SignaturePath
        {
            get { return _signaturePath; }
            set
            {
                _signaturePath = value;
                NotifyChanged("SignaturePath");
            }
        }

        public string UsbSignatureApplicationPath
        {
            get { return _usbSignatureApplicationPath; }
            set
            {
                _usbSignatureApplicationPath = value;
                NotifyChanged("UsbSignatureApplicationPath");
            }
        }

        

        /// <summary>
        /// These are the stores for sell and tag picture access. Buy access has no field of its
        /// own; it lives in _allowCameraBuy.
        /// </summary>
        private bool _sellPix;
        private bool _tagPix;

        //----------------------

        public bool AllowCamera
        {
            // Assigning AllowCamera directly changes none of the three picture-access flags.
            get { return _allowCamera; }
            set
            {
                _allowCamera = value;
                NotifyChanged("AllowCamera");
            }
        }

        /// <summary>
        /// Turning this on also turns on AllowCamera. Turning it off here doesn't clear
        /// AllowCamera; AllowBuyPictureAccess handles that case.
        /// </summary>
        public bool AllowCameraBuy
        {
            get { return _allowCameraBuy; }
            set
            {
                _allowCameraBuy = value;
                // Only the true case touches AllowCamera here, so turning buy access off through
                // this property leaves AllowCamera as it was.
                if (value) AllowCamera = true;
                NotifyChanged("AllowCameraBuy");
            }
        }

        /// <summary>
        /// This is stored in AllowCameraBuy. Turning it off clears AllowCamera only when sell and
        /// tag access are also off. For example, with buy on, sell off and tag on, turning buy off
        /// leaves AllowCamera true.
        /// </summary>
        public bool AllowBuyPictureAccess
        {
            // The getter and setter both use AllowCameraBuy, so the two properties always read the
            // same value. Only the "AllowCameraBuy" notification is raised, never one named for
            // this property.
            get { return AllowCameraBuy; }
            set
            {
                // Turning buy on runs AllowCameraBuy's setter, which sets AllowCamera true there.
                // The check below only acts when the new value is off.
                AllowCameraBuy = value;
                // For example, with sell off and tag off, turning buy off makes all three false,
                // so AllowCamera is cleared.
                if (!AllowSellPictureAccess && !AllowTagPictureAccess && !value)
                    AllowCamera = false;
            }
        }

        /// <summary>
        /// On sets AllowCamera. Off clears AllowCamera only if tag and buy access are both off.
        /// </summary>
        public bool AllowSellPictureAccess
        {
            get { return _sellPix; }
            set
            {
                // This setter raises no notification under its own name. Only the AllowCamera
                // notification is raised, and only when AllowCamera is assigned.
                _sellPix = value;
                if (value) AllowCamera = true;
                else if (!AllowTagPictureAccess && !AllowBuyPictureAccess) AllowCamera = false;
            }
        }

        /// <summary>
        /// On sets AllowCamera. Off clears AllowCamera only if sell and buy access are both off.
        /// </summary>
        public bool AllowTagPictureAccess
        {
            get { return _tagPix; }
            set
            {
                // The check in the next lines reads AllowBuyPictureAccess, which returns
                // AllowCameraBuy. With sell on and buy off, turning tag off leaves AllowCamera
                // true.
                _tagPix = value;
                if (value) AllowCamera = true;
                else if (!AllowSellPictureAccess && !AllowBuyPictureAccess) AllowCamera = false;
            }
        }
        /// <summary>
        /// The program paths are plain properties. Nothing here keeps ViewerProgramPath and
        /// ViewerProgramPathDisplay in step.
        /// </summary>
        public string CaptureProgramPath { get; set; }
        public string ViewerProgramPath { get; set; }

        private string _viewerProgramPathDisplay;
        public string ViewerProgramPathDisplay
        {
            get { return _viewerProgramPathDisplay; }
            set
            {
                _viewerProgramPathDisplay = value;
                NotifyChanged("ViewerProgramPathDisplay");
            }
        }

        /// <summary>
        /// These camera names are plain properties. They are written by the matching
        /// Selected...Camera setters as the selected camera's ToString() text.
        /// </summary>
        public string DocumentCamera { get; set; }
        public string IdentificationCamera { get; set; }
        public string CameraPdf { get; set; }
        public string CloseTicketCamera { get; set; }
        public string CustomerFaceImageCamera { get; set; }
        public string PayTicketCamera { get; set; }

        /// <summary>
        /// As with the other camera selections, null leaves DocumentCamera and its visibility
        /// unchanged. The stored value is the camera's ToString() text.
        /// </summary>
        public CameraDataViewModel SelectedDocumentCamera
        {
            get { return _selectedDocumentCamera; }
            set
            {
                _selectedDocumentCamera = value;
                if (value != null)
                {
                    // DocumentCamera is a plain property, so no notification is raised for the
                    // name itself. Only SelectedDocumentCamera is announced.
                    DocumentCamera = value.ToString();
                    DocumentCameraVisibility = Visibility.Visible;
                }
                NotifyChanged("SelectedDocumentCamera");
            }
        }

        /// <summary>
        /// Null leaves IdentificationCamera and its visibility unchanged.
        /// </summary>
        public CameraDataViewModel SelectedIdentificationCamera
        {
            get { return _selectedIdentificationCamera; }
            set
            {
                _selectedIdentificationCamera = value;
                if (value != null)
                {
                    IdentificationCamera = value.ToString();
                    IdentificationCameraVisibility = Visibility.Visible;
                }
                NotifyChanged("SelectedIdentificationCamera");
            }
        }

        /// <summary>
        /// Null leaves CameraPdf and its visibility unchanged.
        /// </summary>
        public CameraDataViewModel SelectedPdfCamera
        {
            get { return _selectedPdfCamera; }
            set
            {
                _selectedPdfCamera = value;
                if (value != null)
                {
                    CameraPdf = value.ToString();
                    PdfCameraVisibility = Visibility.Visible;
                }
                NotifyChanged("SelectedPdfCamera");
            }
        }

        /// <summary>
        /// Null leaves CloseTicketCamera and its visibility unchanged.
        /// </summary>
        public CameraDataViewModel SelectedCloseTicketCamera
        {
            get { return _selectedCloseTicketCamera; }
            set
            {
                _selectedCloseTicketCamera = value;
                if (value != null)
                {
                    CloseTicketCamera = value.ToString();
                    CloseTicketCameraVisibility = Visibility.Visible;
                }
                NotifyChanged("SelectedCloseTicketCamera");
            }
        }

        /// <summary>
        /// Null leaves CustomerFaceImageCamera and its visibility unchanged. That visibility isn't
        /// set in the constructor, so it starts at the enum default.
        /// </summary>
        public CameraDataViewModel SelectedCustomerFaceImageCamera
        {
            get { return _selectedCustomerFaceImageCamera; }
            set
            {
                _selectedCustomerFaceImageCamera = value;
                if (value != null)
                {
                    CustomerFaceImageCamera = value.ToString();
                    // CustomerFaceImageCameraVisibility already reads Visible by default, so this
                    // assignment changes nothing unless other code has set it to another value
                    // first.
                    CustomerFaceImageCameraVisibility = Visibility.Visible;
                }
                NotifyChanged("SelectedCustomerFaceImageCamera");
            }
        }

        /// <summary>
        /// Null leaves PayTicketCamera and its visibility unchanged.
        /// </summary>
        public CameraDataViewModel SelectedPayTicketCamera
        {
            get { return _selectedPayTicketCamera; }
            set
            {
                _selectedPayTicketCamera = value;
                if (value != null)
                {
                    PayTicketCamera = value.ToString();
                    PayTicketCameraVisibility = Visibility.Visible;
                }
                NotifyChanged("SelectedPayTicketCamera");
            }
        }

        /// <summary>
        /// The fingerprint scanner selection is stored in FingerprintScanner as the camera's
        /// ToString() text. Null leaves it unchanged.
        /// </summary>
        public CameraDataViewModel SelectedFingerprintScannerCamera
        {
            get { return _selectedFingerprintScannerCamera; }
            set
            {
                _selectedFingerprintScannerCamera = value;
                if (value != null)
                {
                    // FingerprintScanner is a plain property, so, unlike SignatureCamera, no
                    // notification is raised for the stored name.
                    FingerprintScanner = value.ToString();
                    FingerprintScannerCameraVisibility = Visibility.Visible;
                }
                NotifyChanged("SelectedFingerprintScannerCamera");
            }
        }

        /// <summary>
        /// This holds the selected scanner's ToString() text and starts empty. The interface type
        /// is kept separately in FingerprintScannerInterface.
        /// </summary>
        public string FingerprintScanner { get; set; }
        /// <summary>
        /// Choosing IpAddress sets FingerprintScannerIp and any other value sets
        /// FingerprintScannerUsb. Those setters push the enum back into the backing field.
        /// </summary>
        public FingerprintScannerType FingerprintScannerInterface
        {
            get { return _fingerprintScannerInterface; }
            set
            {
                _fingerprintScannerInterface = value;
                if (value == FingerprintScannerType.IP)
                {
                    // FingerprintScannerIp's setter writes IP into the backing field again and
                    // raises its own notification before the interface notification below.
                    FingerprintScannerIp = true;
                }
                else
                {
                    // FingerprintScannerUsb's setter writes USB into the backing field, so any
                    // value other than IP reads back as USB afterwards.
                    FingerprintScannerUsb = true;
                }

                NotifyChanged("FingerprintScannerInterface");
            }
        }

        /// <summary>
        /// This writes _fingerprintScannerInterface directly instead of going through
        /// FingerprintScannerInterface. That avoids re-entering this setter, and it also means no
        /// change notification is raised for the interface.
        /// </summary>
        public bool FingerprintScannerIp
        {
            get { return _fingerprintscannerip; }
            set
            {
                _fingerprintscannerip = value;
                // Setting the flag to false leaves the interface enum as it was.
                if (value)
                {
                    _fingerprintScannerInterface = FingerprintScannerType.IP;
                }

                NotifyChanged("FingerprintScannerIp");
            }
        }

        /// <summary>
        /// The IP address is a plain string with no format check, and it starts empty.
        /// </summary>
        public string FingerprintScannerIpAddress { get; set; }

        /// <summary>
        /// Like FingerprintScannerIp, this writes the interface enum directly and raises no
        /// notification for FingerprintScannerInterface.
        /// </summary>
        public bool FingerprintScannerUsb
        {
            get { return _fingerprintscannerusb; }
            set
            {
                _fingerprintscannerusb = value;
                // As with the IP flag, setting false leaves the interface enum unchanged.
                if (value)
                {
                    _fingerprintScannerInterface = FingerprintScannerType.USB;
                }

                NotifyChanged("FingerprintScannerUsb");
            }
        }

        private string _fingerprintScannerUsbDirectory;
        public string FingerprintScannerUsbDirectory
        {
            get { return _fingerprintScannerUsbDirectory; }
            set
            {
                _fingerprintScannerUsbDirectory = value;
                NotifyChanged("FingerprintScannerUsbDirectory");
            }
        }

        /// <summary>
        /// The capture program path is plain and starts empty. Its display counterpart below
        /// notifies and starts null.
        /// </summary>
        public string FingerprintScannerUsbCaptureProgramPath { get; set; }

        private string _fingerprintScannerUsbCaptureProgramPathDisplay;
        public string FingerprintScannerUsbCaptureProgramPathDisplay
        {
            get
            {
                return _fingerprintScannerUsbCaptureProgramPathDisplay;
            }
            set
            {
                _fingerprintScannerUsbCaptureProgramPathDisplay = value;
                NotifyChanged("FingerprintScannerUsbCaptureProgramPathDisplay");
            }
        }

        /// <summary>
        /// Fingerprint capture timing is independent of the signature timing flags and of
        /// ReuseFingerprint.
        /// </summary>
        public bool FingerprintCaptureAtClose { get; set; }
        public bool FingerprintCaptureAtPay { get; set; }
        public bool DisplayLicenseOnNewTicket { get; set; }
        public bool DisplayLicenseOnOpenHeld { get; set; }
        public bool DisplayLicenseOnOpenClosed { get; set; }
        public bool DisplayLicenseOnPayByNumber { get; set; }
        public bool DisplayLicenseOnPayByCustomer { get; set; }
        public bool DisplayLicenseOnPayOneTicket { get; set; }
        public bool DisplayLicenseOnChangeCustomer { get; set; }

        /// <summary>
        /// These visibility values are plain auto-properties and raise no change notification.
        /// Bound views only see changes that happen before binding or on a later refresh.
        /// </summary>
        public Visibility DocumentCameraVisibility { get; set; }
        public Visibility PdfCameraVisibility { get; set; }
        public Visibility IdentificationCameraVisibility { get; set; }
        public Visibility CustomerFaceImageCameraVisibility { get; set; }
        public Visibility PayTicketCameraVisibility { get; set; }
        public Visibility CloseTicketCameraVisibility { get; set; }
        public Visibility FingerprintScannerCameraVisibility { get; set; }
        

        /// <summary>
        /// Turning mobile pictures on or off doesn't change the mobile camera, directory or
        /// visibility.
        /// </summary>
        public bool MobilePicturesEnabled
        {
            get { return _mobilePicturesEnabled; }
            set
            {
                _mobilePicturesEnabled = value;
                NotifyChanged("MobilePicturesEnabled");
            }
        }

        /// <summary>
        /// This starts empty and only changes when it is assigned directly, since the selection
        /// setter never writes it.
        /// </summary>
        public string MobilePicturesCamera { get; set; }

        /// <summary>
        /// Unlike the other camera selections, this doesn't copy the selection into
        /// MobilePicturesCamera or change MobileCameraVisibility.
        /// </summary>
        public CameraDataViewModel SelectedMobilePicturesCamera
        {
            get { return _selectedMobilePicturesCamera; }
            set
            {
                _selectedMobilePicturesCamera = value;
                NotifyChanged("SelectedMobilePicturesCamera");
            }
        }
        
        public string MobilePicturesDirectory
        {
            get { return _mobilePicturesDirectory; }
            set
            {
                _mobilePicturesDirectory = value;
                NotifyChanged("MobilePicturesDirectory");
            }
        }
        /// <summary>
        /// This is a plain auto-property that starts Hidden and is never changed elsewhere in this
        /// class.
        /// </summary>
        public Visibility MobileCameraVisibility { get; set; }

        //----------------------

        public bool UseUserSeal { get; set; }

        //----------------------

        public Guid? YardTicketReportId { get; set; }

        private string _yardTicketPrinter;
        /// <summary>
        /// Of all the document printers, only this one raises a change notification. Every other
        /// document's printer is a plain auto-property.
        /// </summary>
        public string YardTicketPrinter
        {
            get { return _yardTicketPrinter; }
            set
            {
                _yardTicketPrinter = value;
                NotifyChanged("YardTicketPrinter");
            }
        }
        /// <summary>
        /// Copy counts default to 1 for every document. Nothing here checks that they stay
        /// positive.
        /// </summary>
        public int YardTicketPrintCopies { get; set; }
        private bool _yardTicketIsPrint;
        /// <summary>
        /// Each document's IsPrint flag raises a change notification, except BillOfLadingIsPrint.
        /// </summary>
        public bool YardTicketIsPrint
        {
            get { return _yardTicketIsPrint; }
            set
            {
                _yardTicketIsPrint = value;
                NotifyChanged("YardTicketIsPrint");
            }
        }
        private string _yardTicketReportName;
        /// <summary>
        /// Report names are for display only and are not set in the constructor, so they start null
        /// while the report ids start null too.
        /// </summary>
        public string YardTicketReportName
        {
            get { return _yardTicketReportName; }
            set
            {
                _yardTicketReportName = value;
                NotifyChanged("YardTicketReportName");
            }
        }
        /// <summary>
        /// This sort flag starts false and is a plain auto-property.
        /// </summary>
        public bool YardTicketAllowSort { get; set; }

        //----------------------

        public Guid? ScalePurchaseTicketReportId { get; set; }

        /// <summary>
        /// The report name drops the "Ticket" that the id and the other properties of this block
        /// carry.
        /// </summary>
        private string _scalePurchaseReportName;
        public string ScalePurchaseReportName
        {
            get { return _scalePurchaseReportName; }
            set
            {
                _scalePurchaseReportName = value;
                NotifyChanged("ScalePurchaseReportName");
            }
        }
        public string ScalePurchaseTicketPrinter { get; set; }
        public int ScalePurchaseTicketPrintCopies { get; set; }
        /// <summary>
        /// The line count is a plain integer with no range check, and it starts at zero.
        /// </summary>
        public int ScalePurchaseTicketLines { get; set; }
        private bool _scalePurchaseTicketIsPrint;
        public bool ScalePurchaseTicketIsPrint
        {
            get { return _scalePurchaseTicketIsPrint; }
            set
            {
                _scalePurchaseTicketIsPrint = value;
                NotifyChanged("ScalePurchaseTicketIsPrint");
            }
        }
        /// <summary>
        /// The remaining scale purchase options are independent plain flags, and all of them start
        /// false.
        /// </summary>
        public bool ScalePurchaseTicketAllowPdf { get; set; }
        public bool ScalePurchaseTicketAllow2Sections { get; set; }
        public bool ScalePurchaseTicketPrintWithSignature { get; set; }
        public bool ScalePurchaseTicketAllowSort { get; set; }
        public bool ScalePurchaseTicketDialogBeforePrint { get; set; }
        public bool ScalePurchaseTicketAllowSkipOnPayTicket { get; set; }

        //----------------------

        public Guid? WeightOnlyTicketReportId { get; set; }

        private string _weightOnlyTicketReportName;
        public string WeightOnlyTicketReportName
        {
            get { return _weightOnlyTicketReportName; }
            set
            {
                _weightOnlyTicketReportName = value;
                NotifyChanged("WeightOnlyTicketReportName");
            }
        }
        /// <summary>
        /// Like most document printers, this one starts as the default queue name and raises no
        /// notification.
        /// </summary>
        public string WeightOnlyTicketPrinter { get; set; }
        public int WeightOnlyTicketPrintCopies { get; set; }
        private bool _weightOnlyTicketIsPrint;
        public bool WeightOnlyTicketIsPrint
        {
            get { return _weightOnlyTicketIsPrint; }
            set
            {
                _weightOnlyTicketIsPrint = value;
                NotifyChanged("WeightOnlyTicketIsPrint");
            }
        }

        //----------------------

        public Guid? PoliceTicketReportId { get; set; }

        private string _policeTicketReportName;
        public string PoliceTicketReportName
        {
            get { return _policeTicketReportName; }
            set
            {
                _policeTicketReportName = value;
                NotifyChanged("PoliceTicketReportName");
            }
        }

        public string PoliceTicketPrinter { get; set; }
        public int PoliceTicketPrintCopies { get; set; }
        /// <summary>
        /// For police tickets the sort flag is named PrintAllowSort rather than AllowSort.
        /// </summary>
        public bool PoliceTicketPrintAllowSort { get; set; }
        private bool _policeTicketIsPrint;
        public bool PoliceTicketIsPrint
        {
            get { return _policeTicketIsPrint; }
            set
            {
                _policeTicketIsPrint = value;
                NotifyChanged("PoliceTicketIsPrint");
            }
        }
        public bool PoliceTicketPrintWithSignature { get; set; }
        public bool PoliceTicketPrintIncludePicturePage { get; set; }

        //----------------------

        public bool CashierReceiptAllowSort { get; set; }
        /// <summary>
        /// A null id means no cashier receipt report is selected.
        /// </summary>
        public Guid? CashierReceiptReportId { get; set; }

        private string _cashierReceiptReportName;
        public string CashierReceiptReportName
        {
            get { return _cashierReceiptReportName; }
            set
            {
                _cashierReceiptReportName = value;
                NotifyChanged("CashierReceiptReportName");
            }
        }
        public string CashierReceiptPrinter { get; set; }
        public int CashierReceiptPrintCopies { get; set; }
        private bool _cashierReceiptIsPrint;
        public bool CashierReceiptIsPrint
        {
            get { return _cashierReceiptIsPrint; }
            set
            {
                _cashierReceiptIsPrint = value;
                NotifyChanged("CashierReceiptIsPrint");
            }
        }
        public bool CashierReceiptPrintWithPdf { get; set; }
        public bool CashierReceiptPrintWithSignature { get; set; }
        public bool CashierReceiptPrintWith2Sections { get; set; }
        /// <summary>
        /// This is named PrintLines here, while the scale purchase block uses Lines for its count.
        /// </summary>
        public int CashierReceiptPrintLines { get; set; }
        /// <summary>
        /// This is not set in the constructor, so it starts false.
        /// </summary>
        public bool CashierReceiptSendPdfToJpegger { get; set; }
        


        //----------------------

        public Guid? RemittanceAdviceReportId { get; set; }

        private string _remittanceAdviceReportName;
        public string RemittanceAdviceReportName
        {
            get { return _remittanceAdviceReportName; }
            set
            {
                _remittanceAdviceReportName = value;
                NotifyChanged("RemittanceAdviceReportName");
            }
        }
        /// <summary>
        /// The remittance advice printer starts as the default queue name and is a plain
        /// auto-property.
        /// </summary>
        public string RemittanceAdvicePrinter { get; set; }
        public int RemittanceAdvicePrintCopies { get; set; }
        private bool _remittanceAdviceIsPrint;
        public bool RemittanceAdviceIsPrint
        {
            get { return _remittanceAdviceIsPrint; }
            set
            {
                _remittanceAdviceIsPrint = value;
                NotifyChanged("RemittanceAdviceIsPrint");
            }
        }
        public bool RemittanceAdvicePrintWithPdf { get; set; }

        public bool RemittanceAdvicePrintWithSignature { get; set; }

        public bool RemittanceAdviceAllowSort { get; set; }

        //----------------------

        public Guid? AddRemoveCashReportId { get; set; }
        /// <summary>
        /// The printer and copies of this block use the AddRemove prefix, while the report id adds
        /// "Cash".
        /// </summary>
        public string AddRemovePrinter { get; set; }
        public int AddRemovePrintCopies { get; set; }
        private bool _addRemoveIsPrint;
        public bool AddRemoveIsPrint
        {
            get { return _addRemoveIsPrint; }
            set
            {
                _addRemoveIsPrint = value;
                NotifyChanged("AddRemoveIsPrint");
            }
        }

        private string _addRemoveReportName;
        public string AddRemoveReportName
        {
            get { return _addRemoveReportName; }
            set
            {
                _addRemoveReportName = value;
                NotifyChanged("AddRemoveReportName");
            }
        }

        //----------------------

        public Guid? InvoiceReportId { get; set; }

        private string _invoiceSearchReportName;
        /// <summary>
        /// This display name belongs to InvoiceReportId despite the "Search" in its name.
        /// </summary>
        public string InvoiceSearchReportName
        {
            get { return _invoiceSearchReportName; }
            set
            {
                _invoiceSearchReportName = value;
                NotifyChanged("InvoiceSearchReportName");
            }
        }

        public string InvoicePrinter { get; set; }
        public int InvoicePrintCopies { get; set; }
        private bool _invoiceIsPrint;
        public bool InvoiceIsPrint
        {
            get { return _invoiceIsPrint; }
            // This compact setter behaves like the multi-line ones: it stores the value and then
            // notifies.
            set { _invoiceIsPrint = value; NotifyChanged("InvoiceIsPrint"); }
        }
        /// <summary>
        /// The invoice options are independent plain flags that all start false.
        /// </summary>
        public bool InvoicePrintWithPdf { get; set; }
        public bool InvoicePrintWith2Sections { get; set; }
        public bool InvoicePrintAllowSort { get; set; }

        //----------------------

        public Guid? SalesOrderReportId { get; set; }

        private string _salesOrderReportName;
        public string SalesOrderReportName
        {
            get { return _salesOrderReportName; }
            set
            {
                _salesOrderReportName = value;
                NotifyChanged("SalesOrderReportName");
            }
        }

        /// <summary>
        /// The sales order block has only a report, printer, copy count and print flag.
        /// </summary>
        public string SalesOrderPrinter { get; set; }
        public int SalesOrderPrintCopies { get; set; }
        private bool _salesOrderIsPrint;
        public bool SalesOrderIsPrint
        {
            get { return _salesOrderIsPrint; }
            set
            {
                _salesOrderIsPrint = value;
                NotifyChanged("SalesOrderIsPrint");
            }
        }

        //----------------------

        public Guid? HoldShipmentReportId { get; set; }

        private string _holdShipmentReportName;
        public string HoldShipmentReportName
        {
            get { return _holdShipmentReportName; }
            set
            {
                _holdShipmentReportName = value;
                NotifyChanged("HoldShipmentReportName");
            }
        }

        /// <summary>
        /// The hold shipment printer starts as the default queue name and raises no notification.
        /// </summary>
        public string HoldShipmentPrinter { get; set; }
        public int HoldShipmentPrintCopies { get; set; }
        private bool _holdShipmentIsPrint;
        public bool HoldShipmentIsPrint
        {
            get { return _holdShipmentIsPrint; }
            set
            {
                _holdShipmentIsPrint = value;
                NotifyChanged("HoldShipmentIsPrint");
            }
        }

        //----------------------

        public Guid? DeliveryTicketReportId { get; set; }

        private string _deliveryTicketReportName;
        public string DeliveryTicketReportName
        {
            get { return _deliveryTicketReportName; }
            set
            {
                _deliveryTicketReportName = value;
                NotifyChanged("DeliveryTicketReportName");
            }
        }

        /// <summary>
        /// The delivery ticket block follows the same pattern as the sales order block.
        /// </summary>
        public string DeliveryTicketPrinter { get; set; }
        public int DeliveryTicketPrintCopies { get; set; }
        private bool _deliveryTicketIsPrint;
        public bool DeliveryTicketIsPrint
        {
            get { return _deliveryTicketIsPrint; }
            set
            {
                _deliveryTicketIsPrint = value;
                NotifyChanged("DeliveryTicketIsPrint");
            }
        }

        //----------------------

        public Guid? PackingListReportId { get; set; }

        private string _packingListReportName;
        public string PackingListReportName
        {
            get { return _packingListReportName; }
            set
            {
                _packingListReportName = value;
                NotifyChanged("PackingListReportName");
            }
        }

        /// <summary>
        /// The packing list printer and copies are plain auto-properties, while PackingListIsPrint
        /// notifies.
        /// </summary>
        public string PackingListPrinter { get; set; }
        public int PackingListPrintCopies { get; set; }
        private bool _packingListIsPrint;
        public bool PackingListIsPrint
        {
            get { return _packingListIsPrint; }
            set
            {
                _packingListIsPrint = value;
                NotifyChanged("PackingListIsPrint");
            }
        }

        /// <summary>
        /// This flag has no report, printer or copies of its own; it sits with the packing list
        /// settings.
        /// </summary>
        public bool BillOfLadingIsPrint { get; set; }

        //----------------------

        public Guid? SalesInvoiceReportId { get; set; }

        private string _salesInvoiceReportName;
        public string SalesInvoiceReportName
        {
            get { return _salesInvoiceReportName; }
            set
            {
                _salesInvoiceReportName = value;
                NotifyChanged("SalesInvoiceReportName");
            }
        }

        /// <summary>
        /// The sales invoice block is separate from the invoice block above, with its own report
        /// id, printer and flags.
        /// </summary>
        public string SalesInvoicePrinter { get; set; }
        public int SalesInvoicePrintCopies { get; set; }
        private bool _salesInvoiceIsPrint;
        public bool SalesInvoiceIsPrint
        {
            get { return _salesInvoiceIsPrint; }
            set
            {
                _salesInvoiceIsPrint = value;
                NotifyChanged("SalesInvoiceIsPrint");
            }
        }

        //----------------------

        public Guid? HoldTagReportId { get; set; }

        private string _holdTagReportName;
        public string HoldTagReportName
        {
            get { return _holdTagReportName; }
            set
            {
                _holdTagReportName = value;
                NotifyChanged("HoldTagReportName");
            }
        }

        /// <summary>
        /// The hold tag printer starts as the default queue name.
        /// </summary>
        public string HoldTagPrinter { get; set; }
        public int HoldTagPrintCopies { get; set; }
        private bool _holdTagIsPrint;
        public bool HoldTagIsPrint
        {
            get { return _holdTagIsPrint; }
            set
            {
                _holdTagIsPrint = value;
                NotifyChanged("HoldTagIsPrint");
            }
        }

        //----------------------

        public Guid? InventoryTagReportId { get; set; }

        private string _inventoryTagReportName;
        public string InventoryTagReportName
        {
            get { return _inventoryTagReportName; }
            set
            {
                _inventoryTagReportName = value;
                NotifyChanged("InventoryTagReportName");
            }
        }

        /// <summary>
        /// The inventory tag block has no options beyond report, printer, copies and the print
        /// flag.
        /// </summary>
        public string InventoryTagPrinter { get; set; }
        public int InventoryTagPrintCopies { get; set; }
        private bool _inventoryTagIsPrint;
        public bool InventoryTagIsPrint
        {
            get { return _inventoryTagIsPrint; }
            set
            {
                _inventoryTagIsPrint = value;
                NotifyChanged("InventoryTagIsPrint");
            }
        }

        //----------------------

        public Guid? ContainerTagReportId { get; set; }

        private string _containerTagReportName;
        public string ContainerTagReportName
        {
            get { return _containerTagReportName; }
            set
            {
                _containerTagReportName = value;
                NotifyChanged("ContainerTagReportName");
            }
        }

        public string ContainerTagPrinter { get; set; }
        public int ContainerTagPrintCopies { get; set; }
        private bool _containerTagIsPrint;
        public bool ContainerTagIsPrint
        {
            get { return _containerTagIsPrint; }
            set
            {
                _containerTagIsPrint = value;
                NotifyChanged("ContainerTagIsPrint");
            }
        }
        /// <summary>
        /// This extra container tag flag is a plain auto-property that starts false.
        /// </summary>
        public bool ContainerTagPrintOnHold { get; set; }

        //----------------------

        public Guid? DispatchTripTicketReportId { get; set; }

        private string _dispatchTripTicketReportName;
        public string DispatchTripTicketReportName
        {
            get { return _dispatchTripTicketReportName; }
            set
            {
                _dispatchTripTicketReportName = value;
                NotifyChanged("DispatchTripTicketReportName");
            }
        }

        public string DispatchTripTicketPrinter { get; set; }

        public int DispatchTripTicketPrintCopies { get; set; }

        private bool _dispatchTripTicketIsPrint;
        public bool DispatchTripTicketIsPrint
        {
            get { return _dispatchTripTicketIsPrint; }
            set
            {
                _dispatchTripTicketIsPrint = value;
                NotifyChanged("DispatchTripTicketIsPrint");
            }
        }

        //----------------------

        public Guid? DispatchWorkOrderTicketReportId { get; set; }

        /// <summary>
        /// The report name drops the "Ticket" that DispatchWorkOrderTicketReportId and
        /// DispatchWorkOrderTicketPrinter use.
        /// </summary>
        private string _dispatchWorkOrderReportName;
        public string DispatchWorkOrderReportName
        {
            get { return _dispatchWorkOrderReportName; }
            set
            {
                _dispatchWorkOrderReportName = value;
                NotifyChanged("DispatchWorkOrderReportName");
            }
        }

        public string DispatchWorkOrderTicketPrinter { get; set; }

        public int DispatchWorkOrderPrintCopies { get; set; }

        private bool _dispatchWorkOrderIsPrint;
        public bool DispatchWorkOrderIsPrint
        {
            get { return _dispatchWorkOrderIsPrint; }
            set
            {
                _dispatchWorkOrderIsPrint = value;
                NotifyChanged("DispatchWorkOrderIsPrint");
            }
        }

        //----------------------

        public Guid? DispatchAgreementReportId { get; set; }

        private string _dispatchAgreementReportName;
        public string DispatchAgreementReportName
        {
            get { return _dispatchAgreementReportName; }
            set
            {
                _dispatchAgreementReportName = value;
                NotifyChanged("DispatchAgreementReportName");
            }
        }

        /// <summary>
        /// The dispatch agreement printer starts as the default queue name.
        /// </summary>
        public string DispatchAgreementPrinter { get; set; }

        public int DispatchAgreementPrintCopies { get; set; }

        private bool _dispatchAgreementIsPrint;
        public bool DispatchAgreementIsPrint
        {
            get { return _dispatchAgreementIsPrint; }
            set
            {
                _dispatchAgreementIsPrint = value;
                NotifyChanged("DispatchAgreementIsPrint");
            }
        }

        //----------------------

        public Guid? VinFormReportId { get; set; }

        private string _vinFormReportName;
        public string VinFormReportName
        {
            get { return _vinFormReportName; }
            set
            {
                _vinFormReportName = value;
                NotifyChanged("VinFormReportName");
            }
        }

        /// <summary>
        /// The VIN form has a printer but no copies setting.
        /// </summary>
        public string VinFormPrinter { get; set; }

        /// <summary>
        /// The PDF flag is a plain auto-property, while VinFormIsPrint below notifies.
        /// </summary>
        public bool VinFormIsPrintPdf { get; set; }

        private bool _vinFormIsPrint;
        public bool VinFormIsPrint
        {
            get { return _vinFormIsPrint; }
            set
            {
                _vinFormIsPrint = value;
                NotifyChanged("VinFormIsPrint");
            }
        }

        //----------------------

        private string _formPdfDirectory;
        /// <summary>
        /// This starts as an empty string in the constructor.
        /// </summary>
        public string FormPdfDirectory
        {
            get
            {
                return _formPdfDirectory;
            }
            set
            {
                _formPdfDirectory = value;
                NotifyChanged("FormPdfDirectory");
            }
        }

        //----------------------

        public bool ReuseFingerprint { get; set; }

        
        /// <summary>
        /// These backing fields serve the notifying properties above. Some linked setters write a
        /// field directly so that a second setter is not entered, for example
        /// _notOcrScannerAutoDetect, _coinChangerSerial and _fingerprintScannerInterface.
        /// </summary>
        private bool _notOcrScannerAutoDetect;
        private bool _ocrScannerAutoDetect;
        private string _ocrScannerCountry;
        private bool _ocrScannerEnabled;
        private string _ocrScannerRegion;
        private string _mobilePicturesDirectory;
        private bool _mobilePicturesEnabled;
        private bool _mobileSignatureEnabled;
        private bool _usbSignatureEnabled;
        private bool _signatureAtClose;
        private bool _signatureAtPay;
        private string _signatureCamera;
        private string _signaturePath;
        private string _usbSignatureApplicationPath;
        /// <summary>
        /// This starts null because the constructor assigns UsbSignatureApplicationPath but not its
        /// display counterpart.
        /// </summary>
        private string _usbSignatureApplicationPathDisplay;
        private bool _doesCashierCameraPause;
        private bool _cardencoder;
        private bool _ezcash;
        private bool _signpad;
        private bool _coinchanger;
        /// <summary>
        /// Three setters write this field: CoinChangerSerial, IsCoinChangerSerial and
        /// IsCoinChangerUsb.
        /// </summary>
        private CoinChangerType _coinChangerSerial;
        private bool _isCoinChangerSerial;
        private bool _isCoinChangerUsb;
        private bool _enableInventoryFeature;
        private bool _enableShippingFeature;
        private bool _enableScrapBuyFeature;
        /// <summary>
        /// Three setters write this field: FingerprintScannerInterface, FingerprintScannerIp and
        /// FingerprintScannerUsb.
        /// </summary>
        private FingerprintScannerType _fingerprintScannerInterface;
        private bool _allowCamera;
        /// <summary>
        /// This is the shared store for both AllowCameraBuy and AllowBuyPictureAccess.
        /// </summary>
        private bool _allowCameraBuy;
        private bool _isCheckPrinting;
        /// <summary>
        /// The selected camera fields start null, and each getter returns null until a camera is
        /// assigned.
        /// </summary>
        private CameraDataViewModel _selectedCloseTicketCamera;
        private CameraDataViewModel _selectedCustomerFaceImageCamera;
        private CameraDataViewModel _selectedDocumentCamera;
        private CameraDataViewModel _selectedFingerprintScannerCamera;
        private CameraDataViewModel _selectedIdentificationCamera;
        private CameraDataViewModel _selectedMobilePicturesCamera;
        private CameraDataViewModel _selectedPayTicketCamera;
        private CameraDataViewModel _selectedPdfCamera;
        private CameraDataViewModel _selectedSignatureCamera;

        /// <summary>
        /// Setting this directly changes only this flag; OcrScannerAutoDetect is not updated from
        /// it.
        /// </summary>
        public bool NotOcrScannerAutoDetect
        {
            get
            {
                return _notOcrScannerAutoDetect;
            }
            set
            {
                _notOcrScannerAutoDetect = value;
                NotifyChanged("NotOcrScannerAutoDetect");
            }
        }

        /// <summary>
        /// This starts null and is independent of UsbSignatureApplicationPath.
        /// </summary>
        public string UsbSignatureApplicationPathDisplay
        {
            get
            {
                return _usbSignatureApplicationPathDisplay;
            }
            set
            {
                _usbSignatureApplicationPathDisplay = value;
                NotifyChanged("UsbSignatureApplicationPathDisplay");
            }
        }

        /// <summary>
        /// This flag is not set in the constructor, so it starts false.
        /// </summary>
        public bool DoesCashierCameraPause
        {
            get
            {
                return _doesCashierCameraPause;
            }
            set
            {
                _doesCashierCameraPause = value;
                NotifyChanged("DoesCashierCameraPause");
            }
        }

        /// <summary>
        /// When true, this pins the coin changer type to Serial and also sets IsSerial, but only if
        /// a card encoder is attached at that moment. In the constructor CardEncoderAttached is set
        /// to false before CoinChangerSerial, so IsSerial stays false there.
        /// </summary>
        public bool IsCoinChangerSerial
        {
            get { return _isCoinChangerSerial; }
            set
            {
                _isCoinChangerSerial = value;
                if (value)
                {
                    _coinChangerSerial = CoinChangerType.Serial;
                    // This depends on CardEncoderAttached being set first. If the coin changer
                    // type is set before the encoder flag, IsSerial isn't raised here.
                    if (CardEncoderAttached)
                    {
                        // This goes through IsSerial's notifying setter. Nothing in this class
                        // sets IsSerial back to false.
                        IsSerial = true;
                    }
                }
                NotifyChanged("IsCoinChangerSerial");
            }
        }

        public bool IsCoinChangerUsb
        {
            get { return _isCoinChangerUsb; }
            set
            {
                _isCoinChangerUsb = value;
                // Only true writes USB. Setting false leaves the type as it was and doesn't touch
                // IsCoinChangerSerial.
                if (value)
                {
                    // Writing the field directly keeps CoinChangerSerial's setter from running,
                    // which would set this flag again. No CoinChangerSerial notification is raised
                    // from here.
                    _coinChangerSerial = CoinChangerType.USB;
                }
                NotifyChanged("IsCoinChangerUsb");
            }
        }

        /// <summary>
        /// IsSerial starts false. It changes only through its own setter or through
        /// IsCoinChangerSerial when a card encoder is attached.
        /// </summary>
        private bool _isSerial;
        public bool IsSerial
        {
            get { return _isSerial; }
            set
            {
                _isSerial = value;
                NotifyChanged("IsSerial");
            }
        }

        /// <summary>
        /// This is not set in the constructor, so it starts false.
        /// </summary>
        public bool IsCheckPrinting
        {
            get { return _isCheckPrinting; }
            set
            {
                _isCheckPrinting = value;
                NotifyChanged("IsCheckPrinting");
            }
        }

        /// <summary>
        /// This is not set in the constructor, so it starts false.
        /// </summary>
        public bool EnableCashDrawer { get; set; }

        /// <summary>
        /// Both flags start false. The constructor's interface assignment then turns the IP flag
        /// on.
        /// </summary>
        private bool _fingerprintscannerip;
        private bool _fingerprintscannerusb;
        private bool _isHoldDescriptionRequired;
        /// <summary>
        /// This requirement flag starts false and is independent of DisplayHoldDescriptionScreen.
        /// </summary>
        public bool IsHoldDescriptionRequired
        {
            get
            {
                return _isHoldDescriptionRequired;
            }
            set
            {
                _isHoldDescriptionRequired = value;
                NotifyChanged("IsHoldDescriptionRequired");
            }
        }
        private bool _isTareWeightRequired;
        /// <summary>
        /// This requirement flag starts false and is independent of WarnNoTareWeight.
        /// </summary>
        public bool IsTareWeightRequired
        {
            get
            {
                return _isTareWeightRequired;
            }
            set
            {
                _isTareWeightRequired = value;
                NotifyChanged("IsTareWeightRequired");
            }
        }

        private bool _isInputEnteredFromRightToLeft;
        public bool IsInputEnteredFromRightToLeft
        {
            get
            {
                return _isInputEnteredFromRightToLeft;
            }
            set
            {
                // The value is stored as given and then announced, with no link to any other
                // setting.
                _isInputEnteredFromRightToLeft = value;
                NotifyChanged("IsInputEnteredFromRightToLeft");
            }
        }

        /// <summary>
        /// This plain flag is set false in the constructor and raises no notification.
        /// </summary>
        public bool FilterCustomerSearchByYard { get; set; }

        /// <summary>
        /// This plain enum property starts as ByNameOrBusinessName and raises no notification when
        /// changed.
        /// </summary>
        public CustomerSearchFilter DefaultCustomerSearchFilter { get; set; }
    }
}
