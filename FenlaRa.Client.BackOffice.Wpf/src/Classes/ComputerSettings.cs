using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;

using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Buy;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    /// <summary>
    /// Static client settings class
    /// </summary>
    public static class ComputerSettings
    {
        #region PrintSpoolEventArgs
        /// <summary>
        /// List of form settings for printing. Not an actual client setting, but fetched from the local computer settings data contract.
        /// </summary>
        public static List<FormSettingsInformation> PrintSettingsList { get; set; }
        #endregion PrintSpoolEventArgs

        #region BuyActive
        /// <summary>
        /// If true, then a buy is in progress and this station is busy
        /// </summary>
        public static bool BuyActive { get; set; }
        #endregion BuyActive

        #region Base Settings
        /// <summary>
        /// Returns the settings id for this station, which should be unique in the database
        /// </summary>
        public static Guid Id { get; set; }

        /// <summary>
        /// Returns the id of the settings set which is based on the station operation type.
        /// So, for example, the settings id could be one of the Cash Machine Settings or one of
        /// the Other Settings. Each individual station can override the settings with their own
        /// settings set, but they must follow the basic rules as defined in the LocalComputerSettings.
        /// </summary>
        public static Guid SettingsId { get; set; }
        #endregion Base Settings

        #region Buy Settings
        /// <summary>
        /// If true, this station will display buy feature drop down menus on the menu bar. This setting
        /// only changes how the menu bar is presented to the user.  Menu access for any given user is 
        /// based on the settings in the user's group.
        /// </summary>
        public static bool EnableScrapBuyFeature { get; set; }

        /// <summary>
        /// Contains the menu id of the Buy Menu.
        /// </summary>
        public static Guid? BuyMenuId { get; set; }

        /// <summary>
        /// Contains the menu id of the Inventory Menu.
        /// </summary>
        public static Guid? InventoryMenuId { get; set; }

        /// <summary>
        /// Returns the default weight method
        /// 0 = pounds
        /// 1 = ounces
        /// 2 = kilograms
        /// 3 = grams
        /// </summary>
        public static int DefaultCommodityWeightMethod { get; set; }

        /// <summary>
        /// Returns the receipt description display source
        /// 0 = Reward - Display the description from the reward provider
        /// 1 = Category shopping cart - Display the description from the category shopping cart
        /// </summary>
        public static int ReceiptDescriptionDisplaySource { get; set; }

        /// <summary>
        /// Returns the pop up pricing decimal.
        /// A Pop Up Pricing Decimal of 2 uses X.XX ($ and , excluded), 
        /// a 1 uses X.X, a 0 uses X format for $ in text boxes.
        /// For example, a pricing of $99.995 would be warped to 100.00 for Decimal of 2,
        /// 100.0 for a Decimal of 1, and 100 for a Decimal of 0. 
        /// Changing the value will affect which Line Item and Price Change functions to use.
        /// </summary>
        public static int PopUpPricingDecimal { get; set; }
        
        /// <summary>
        /// Returns the edit details by decimal.
        /// A EditDetailsByDecimal of 2 uses X.XX (comma is excluded), 
        /// a 1 uses X.X, a 0 uses X format for weights in text boxes.
        /// For example, a weight of 999.995 would be warped to 1,000.00 for Decimal of 2,
        /// 1,000 for a Decimal of 1, and 1,000 for a Decimal of 0. 
        /// The field must be set to 1 for the metric settings to operate.
        /// </summary>
        public static int EditDetailsByDecimal { get; set; }

        /// <summary>
        /// Contains the screen timeout in minutes
        /// </summary>
        public static int ScreenTimeOutMinutes { get; set; }
        #endregion Buy Settings

        #region Other Settings
        /// <summary>
        /// If true, this station will display user menu feature drop down menus on the menu bar. This setting
        /// only changes how the menu bar is presented to the user.  Menu access for any given user is 
        /// based on the settings in the user's group.
        /// </summary>
        public static bool EnableUserMenuFeature { get; set; }

        /// <summary>
        /// If true, the dispatch workflows are enabled.
        /// </summary>
        public static bool EnableDispatchFeature { get; set; }

        /// <summary>
        /// If true, shipping workflows are enabled.
        /// </summary>
        public static bool EnableShippingFeature { get; set; }

        /// <summary>
        /// If true, the user is enabled to click the Quick Ticket button.  If the user does not have any
        /// scale, then this button is not allowed.  Quick Ticket creates a ticket with clicks from the user
        /// and requires no typing if the ticket default subsection has a quick ticket price method.
        /// </summary>
        public static bool EnableQuickTicket { get; set; }

        /// <summary>
        /// If true, an invoice will be created when a shipment is closed.
        /// </summary>
        public static bool ShippingAllowCreateInvoice { get; set; }
        #endregion Other Settings

        #region Inventory Settings
        /// <summary>
        /// If true, the Inventory station will display inventory feature drop down menus on the menu bar. 
        /// This setting only changes how the menu bar is presented to the user.  
        /// Menu access for any given user is based on the settings in the user's group.
        /// </summary>
        public static bool EnableInventoryFeature { get; set; } 
        #endregion Inventory Settings
     
        #region Yard Settings
        /// <summary>
        /// If true, a cashier can pay for tickets that are closed only and not paid yet.
        /// </summary>
        public static bool AllowPayTickets { get; set; }

        /// <summary>
        /// If true, a yard will receive a warning to input a tare weight
        /// once a scale changes from gross to net weight.
        /// </summary>
        public static bool WarnNoTareWeight { get; set; }

        /// <summary>
        /// If true, then a warning asks if the user wants to refresh the scale weight
        /// every time a customer is selected for a new ticket.
        /// </summary>
        public static bool WarnWeightChanged { get; set; }

        /// <summary>
        /// If true, a warning will occur if there are held tickets the same day as the
        /// user clicks the New Ticket button.
        /// </summary>
        public static bool WarnHeldTickets { get; set; }

        /// <summary>
        /// If true, the user can take agreed price commodities from the standard inventory if
        /// the customer inventory item indicates the item can be overriden.
        /// </summary>
        public static bool AllowInventoryPackOverride { get; set; }

        /// <summary>
        /// If true, tickets can be created with a vehicle tare weight only.  No commodity
        /// details need to be entered to complete a transaction.  This allows creation of central
        /// tickets at exchanges that will later be updated by another location.
        /// </summary>
        public static bool CreateWeightOnlyTickets { get; set; }

        /// <summary>
        /// If true, then the front end pricing grid will show quantity only and not dollar
        /// amounts and totals.  This is mostly for the pay by check screen where customers 
        /// do not see totals until they receive confirmation of their check order.
        /// </summary>
        public static bool HidePriceOnDisplay { get; set; }

        /// <summary>
        /// If true, then the customer identification image button is not beeping red before
        /// the user saves the information.  This image will be required in the future based
        /// on new legislation happening in Taiwan.
        /// </summary>
        public static bool PromptForIdentificationImage { get; set; }

        /// <summary>
        /// If true, then manual pricing will be on for default commodities.
        /// </summary>
        public static bool AllowManualPriceEntry { get; set; }
         
        /// <summary>
        /// If true, then tickets will be created with a prefix that makes it an 
        /// overpack ticket.
        /// </summary>
        public static bool CreateTicketsByWorkOrder { get; set; }

        /// <summary>
        /// If true, then a warning will be displayed that it is not a good idea to
        /// create a fixed day route without a vehicle selected.  This will make it
        /// difficult to modify the delivery days after creation.
        /// </summary>
        public static bool WarnNoDeliveryVehicle { get; set; }

        /// <summary>
        /// If true, then the hold description screen will pop up when user click the 
        /// Hold Ticket button to allow the user to enter a description.
        /// </summary>
        public static bool DisplayHoldDescriptionScreen { get; set; }

        /// <summary>
        /// If true, then a warning will occur the scrap certificate is missing or expired.
        /// </summary>
        public static bool WarnNoCertificate { get; set; }

        /// <summary>
        /// If true, then a warning will occur when the user selects an inventory subsection
        /// of a vehicle transaction with a project over 18 months. This setting is for legacy
        /// clients using the older Taiwan constitution.  This will be changed.
        /// </summary>
        public static bool Warn18Under { get; set; }

        /// <summary>
        /// If true, then print will happen to the inventory display print settings.
        /// </summary>
        public static bool InventoryDisplayPrintDialog { get; set; }

        /// <summary>
        /// If true, then the user can override the default tag number that is calculated
        /// by the server when creating an inventory tag. 
        /// NOT USED
        /// </summary>
        public static bool InventoryAllowTagNumberChange { get; set; }

        /// <summary>
        /// NOT USED - Using the finance parameter instead
        /// </summary>
        public static bool InventoryWarnNegativeInventory { get; set; }

        /// <summary>
        /// NOT USED
        /// </summary>
        public static bool InventoryPromptForSubstitutions { get; set; }

        /// <summary>
        /// NOT USED
        /// </summary>
        public static bool InventoryPromptForTicketNumbers { get; set; }

        /// <summary>
        /// If true, a warning is given when no reward tier is found.
        /// </summary>
        public static bool WarnNoRewardTier { get; set; }

        /// <summary>
        /// If true, then line item dollar amount warnings are not displayed.
        /// </summary>
        public static bool IsNotWarnNoLineItemDollarAmount { get; set; }

        /// <summary>
        /// If true, then prompting to change payTo to the Customer information.
        /// </summary>
        public static bool ChangePaytoWithCust { get; set; }
        #endregion Yard Settings

        #region Attached Hardware Settings
        /// <summary>
        /// If true the OCR scanner is attached.
        /// </summary>
        public static bool OcrScannerEnabled { get; set; }

        /// <summary>
        /// Returns true if the card encoder is attached.
        /// </summary>
        public static bool CardEncoderAttached { get; set; }

        /// <summary>
        /// Returns true if the ezcash payment terminal is attached.
        /// </summary>
        public static bool EzCashEnabled { get; set; }

        /// <summary>
        /// Returns true if the signature pad is attached.
        /// </summary>
        public static bool SignaturePadAttached { get; set; }

        /// <summary>
        /// Returns the card encoder ip address.
        /// </summary>
        public static string CardEncoderIpAddress { get; set; }
        
        /// <summary>
        /// Contains the ez cash terminal ip address.
        /// </summary>
        public static string EzCashIpAddress { get; set; }

        /// <summary>
        /// Returns the ip address of the signature pad.
        /// </summary>
        public static string SignaturePadIpAddress { get; set; }

        /// <summary>
        /// Returns the ip port of the card encoder.
        /// </summary>
        public static int CardEncoderIpPort { get; set; }

        /// <summary>
        /// Returns the ip port of the ez cash terminal.
        /// </summary>
        public static int EzCashIpPort { get; set; }

        /// <summary>
        /// Returns the ip port of the signature pad.
        /// </summary>
        public static int SignaturePadIpPort { get; set; }

        /// <summary>
        /// Returns the Encode type that depends on the card encoder model.
        /// </summary>
        public static int EncodeType { get; set; }

        /// <summary>
        /// Returns true if the ez cash terminal is connected for payment.
        /// </summary>
        public static bool EzCashDirectEnabled { get; set; }                

        /// <summary>
        /// Returns true if the signature pad close is enabled.
        /// </summary>
        public static bool SignaturePadCloseEnabled { get; set; }

        /// <summary>
        /// Returns true if the signature pad is enabled to pay.
        /// </summary>
        public static bool SignaturePadPayEnabled { get; set; }

        /// <summary>
        /// Returns true if the coin changer is attached.
        /// </summary>
        public static bool CoinChangerAttached { get; set; }

        /// <summary>
        /// Returns the Connection Type for use of the coin changer
        /// </summary>
        public static int CoinChangerSerial { get; set; }

        /// <summary>
        /// Returns the port number for use of the coin changer
        /// </summary>
        public static int CoinChangerPortNumber { get; set; }

        /// <summary>
        /// Returns the baud rate for use of the coin changer
        /// </summary>
        public static int CoinChangerBaudRate { get; set; }

        /// <summary>
        /// Returns the OCR scanner selected country
        /// </summary>
        public static string OcrScannerCountry { get; set; }

        /// <summary>
        /// Returns the OCR scanner selected state or province
        /// </summary>
        public static string OcrScannerState { get; set; }

        /// <summary>
        /// Returns the OCR scanner tries to detected the country,state or provence in using scanner flag setting
        /// </summary>
        public static bool OcrScannerAutoDetect { get; set; }

        /// <summary>
        /// Returns the OCR scanner selected state or province
        /// </summary>
        public static string OcrScannerRegion { get; set; }
        #endregion Attached Hardware Settings
       
        #region Signature Settings
        /// <summary>
        /// If true, mobile signature is enabled.
        /// </summary>
        public static bool MobileSignatureEnabled { get; set; }

        /// <summary>
        /// If true, usb signature is enabled.
        /// </summary>
        public static bool UsbSignatureEnabled { get; set; }

        /// <summary>
        /// If true, the signature function is enabled at ticket close.
        /// </summary>
        public static bool SignatureAtClose { get; set; }

        /// <summary>
        /// If true, the signature is to be enabled at pay.
        /// </summary>
        public static bool SignatureAtPay { get; set; }

        /// <summary>
        /// Returns the signature camera.
        /// </summary>
        public static string SignatureCamera { get; set; }

        /// <summary>
        /// Contains the signature path.
        /// </summary>
        public static string SignaturePath { get; set; }

        /// <summary>
        /// Returns the usb signature application path.
        /// </summary>
        public static string UsbSignatureApplicationPath { get; set; }

        /// <summary>
        /// If true, then the user can manually enter a signature.
        /// </summary>
        public static bool AllowManualSignature { get; set; }
        #endregion Signature Settings

        #region Picture  Settings

        /// <summary>
        /// If true, then buyers can view stored pictures from the buying centers.
        /// </summary>
        public static bool AllowBuyPictureAccess { get; set; }

        /// <summary>
        /// If true, then sellers can view stored pictures from the selling centers.
        /// </summary>
        public static bool AllowSellPictureAccess { get; set; }

        /// <summary>
        /// If true, then sellers can view stored pictures from the tag centers.
        /// </summary>
        public static bool AllowTagPictureAccess { get; set; }

        /// <summary>
        /// Contains the ViewerProgramPath where the client gets the pictures for the seller or buyer transactions.
        /// </summary>        
        public static string ViewerProgramPath { get; set; }

        /// <summary>
        /// Returns the document camera.
        /// </summary>
        public static string DocumentCamera { get; set; }

        /// <summary>
        /// Returns the identification camera.
        /// </summary>
        public static string IdentificationCamera { get; set; }

        /// <summary>
        /// Returns the customer face image camera.
        /// </summary>
        public static string CustomerFaceImageCamera { get; set; }

        /// <summary>
        /// NOT USED
        /// </summary>
        public static string CameraPdf { get; set; }

        /// <summary>
        /// Returns the camera to take the closing ticket image or pdf.
        /// </summary>
        public static string CloseTicketCamera { get; set; }

        /// <summary>
        /// Returns the ticket images captured at the pay screen.
        /// </summary> 
        public static string PayTicketCamera { get; set; }
        #endregion Picture Settings

        #region Fingerprint Settings
        /// <summary>
        /// Returns the id of the fingerprint scanner being used.
        /// </summary>
        public static string FingerprintScanner { get; set; }

        /// <summary>
        /// Returns the interface type of the fingerprint scanner.
        /// </summary>
        public static int FingerprintScannerInterface { get; set; }

        /// <summary>
        /// Contains the ip address of the fingerprint scanner.
        /// </summary>
        public static string FingerprintScannerIpAddress { get; set; }

        /// <summary>
        /// Contains the usb directory of the fingerprint scanner.
        /// </summary>
        public static string FingerprintScannerUsbDirectory { get; set; }

        /// <summary>
        /// Returns the path where the signature executable is located.
        /// </summary>
        public static string FingerprintScannerUsbCaptureProgramPath { get; set; }

        /// <summary>
        /// If true, then the fingerprint will be captured at closing the ticket.
        /// </summary>
        public static bool FingerprintCaptureAtClose { get; set; }

        /// <summary>
        /// If true, then the fingerprint will be captured at paying the transaction.
        /// </summary>
        public static bool FingerprintCaptureAtPay { get; set; }        

        /// <summary>
        /// If true, then the user can manually enter a fingerprint.
        /// </summary>
        public static bool AllowManualFingerprint { get; set; }

        /// <summary>
        /// If true, then the same fingerprint can be used for multiple sellers.
        /// </summary>
        public static bool ReuseFingerprint { get; set; }
        #endregion Fingerprints Settings

        #region Drivers License Settings
        /// <summary>
        /// If true, the default identification camera will pop up automatically to scan the drivers license
        /// as soon as the buy screen is launched.
        /// </summary>
        public static bool DisplayLicenseOnNewTicket { get; set; }

        /// <summary>
        /// If true, the default identification camera will pop up automatically to scan the drivers license
        /// as soon as the buy screen is launched to open a held ticket.
        /// </summary>
        public static bool DisplayLicenseOnOpenHeld { get; set; }

        /// <summary>
        /// If true, the default identification camera will pop up automatically to scan the drivers license
        /// as soon as the buy screen is launched to open a closed ticket.
        /// </summary>
        public static bool DisplayLicenseOnOpenClosed { get; set; }

        /// <summary>
        /// If true, the default identification camera will pop up automatically to scan the drivers license
        /// as soon as the buy screen is launched to pay a ticket by number.
        /// </summary>
        public static bool DisplayLicenseOnPayByNumber { get; set; }

        /// <summary>
        /// If true, the default identification camera will pop up automatically to scan the drivers license
        /// as soon as the buy screen is launched to pay a ticket by customer.
        /// </summary>
        public static bool DisplayLicenseOnPayByCustomer { get; set; }

        /// <summary>
        /// If true, the default identification camera will pop up automatically to scan the drivers license
        /// as soon as the buy screen is launched to pay one ticket.
        /// </summary>
        public static bool DisplayLicenseOnPayOneTicket { get; set; }

        /// <summary>
        /// If true, the default identification camera will pop up automatically to scan the drivers license
        /// as soon as the buy screen is launched to change the ticket customer.
        /// </summary>
        public static bool DisplayLicenseOnChangeCustomer { get; set; }
        #endregion Drivers License Settings

        #region Mobile Picture Settings
        /// <summary>
        /// Returns true if the mobile picture is enabled.
        /// </summary>
        public static bool MobilePicturesEnabled { get; set; }

        /// <summary>
        /// Returns the camera attached to the computer.
        /// </summary>
        public static string MobilePicturesCamera { get; set; }

        /// <summary>
        /// Returns the mobile picture directory on the computer where the picture will be saved at.
        /// </summary>
        public static string MobilePicturesDirectory { get; set; }
        #endregion ClosingSignature Settings

        #region ScaleData Settings
        /// <summary>
        /// Contains the scales
        /// </summary>

        public static List<AttachedScaleListData> ScaleDataList { get; set; }
        #endregion ScaleData Settings

        #region Check List
        /// <summary>
        /// Contains the account printers.
        /// </summary>
        public static List<CheckAccountPrinterSettingInformation> CheckPrinterList { get; set; }

        /// <summary>
        /// Contains the bill of lading.
        /// </summary>
        public static List<LocalComputerSettingsBillOfLadingInformation> BillOfLadingList { get; set; }
        #endregion Check List

        #region Print Settings
        /// <summary>
        /// Returns true if the user has a seal or signature stored on their profile.
        /// </summary>
        public static bool UseUserSeal { get; set; }
        /// <summary>
        /// True if you say the station is checkPrinting
        /// </summary>
        public static bool IsCheckPrinting { get; set; }

        /// <summary>
        /// contains the yard ticket report id.
        /// </summary>
        public static Guid? YardTicketReportId { get; set; }

        /// <summary>
        /// contains the yard ticket printer
        /// </summary>
        public static string YardTicketPrinter { get; set; }
        
        /// <summary>
        /// contains the yard ticket print copies
        /// </summary>
        public static int YardTicketPrintCopies { get; set; }

        /// <summary>
        /// Returns true if the yard ticket is printed
        /// </summary>
        public static bool YardTicketIsPrint { get; set; }
        
        /// <summary>
        /// Returns true if the sort allowed on the yard ticket report.
        /// </summary>
        public static bool YardTicketAllowSort { get; set; }

        /// <summary>
        /// contains the scale purchase ticket report id.
        /// </summary>
        public static Guid? ScalePurchaseTicketReportId { get; set; }

        /// <summary>
        /// contains the scale purchase ticket printer
        /// </summary>
        public static string ScalePurchaseTicketPrinter { get; set; }

        /// <summary>
        /// contains the scale purchase ticket print copies
        /// </summary>
        public static int ScalePurchaseTicketPrintCopies { get; set; }

        /// <summary>
        /// contains the scale lines
        /// </summary>
        public static int ScalePurchaseTicketLines { get; set; }

        /// <summary>
        /// returns true if the scale purchase ticket is printed
        /// </summary>
        public static bool ScalePurchaseTicketIsPrint { get; set; }

        /// <summary>
        /// returns true if the scale purchase ticket allowed in pdf.
        /// </summary>
        public static bool ScalePurchaseTicketAllowPdf { get; set; }

        /// <summary>
        /// returns true is the scale purchase ticket will be printed with two sections
        /// </summary>
        public static bool ScalePurchaseTicketAllow2Sections { get; set; }

        /// <summary>
        /// returns true if the scale purchase ticket will be printed with signature
        /// </summary>
        public static bool ScalePurchaseTicketPrintWithSignature { get; set; }

        /// <summary>
        /// returns true if the sore is allowed of the yard ticket report
        /// </summary>
        public static bool ScalePurchaseTicketAllowSort { get; set; }

        /// <summary>
        /// returns true if the dialog is loaded before the scale purchase ticket is printed
        /// </summary>
        public static bool ScalePurchaseTicketDialogBeforePrint { get; set; }

        /// <summary>
        /// returns true if the scale purchase ticket will be skipped on the pay ticket 
        /// </summary>
        public static bool ScalePurchaseTicketAllowSkipOnPayTicket { get; set; }
        
        /// <summary>
        /// contains the weight only ticket report id.
        /// </summary>
        public static Guid? WeightOnlyTicketReportId { get; set; }

        /// <summary>
        /// contains the weight only ticket printer
        /// </summary>
        public static string WeightOnlyTicketPrinter { get; set; }

        /// <summary>
        /// contains the weight only ticket print copies
        /// </summary>
        public static int WeightOnlyTicketPrintCopies { get; set; }

        /// <summary>
        /// returns true if the weight only ticket is printed
        /// </summary>
        public static bool WeightOnlyTicketIsPrint { get; set; }
   
        /// <summary>
        /// returns true if pong it printed with a Pdf.
        /// </summary>
        public static bool WeightOnlyTicketAllowPdf { get; set; }

        /// <summary>
        /// contains the police ticket report id
        /// </summary>
        public static Guid? PoliceTicketReportId { get; set; }

        /// <summary>
        /// contains the police ticket printer
        /// </summary>
        public static string PoliceTicketPrinter { get; set; }

        /// <summary>
        /// contains the police ticket print copies
        /// </summary>
        public static int PoliceTicketPrintCopies { get; set; }

        /// <summary>
        /// returns true if the police ticket is printed
        /// </summary>
        public static bool PoliceTicketIsPrint { get; set; }

        /// <summary>
        /// returns true if the police ticket is printed with signature
        /// </summary>
        public static bool PoliceTicketPrintWithSignature { get; set; }

        /// <summary>
        /// returns true if the police ticket is printed include the picture page.
        /// </summary>
        public static bool PoliceTicketPrintIncludePicturePage { get; set; }

        /// <summary>
        /// returns true if the police ticket is printed allowed to sort.
        /// </summary>
        public static bool PoliceTicketPrintAllowSort { get; set; }

        /// <summary>
        /// contains the yard ticket report id.
        /// </summary>
        public static Guid? CashierReceiptReportId { get; set; }

        /// <summary>
        /// contains the yard ticket printer
        /// </summary>
        public static string CashierReceiptPrinter { get; set; }
        
        /// <summary>
        /// contains the yard ticket print copies
        /// </summary>
        public static int CashierReceiptPrintCopies { get; set; }

        /// <summary>
        /// returns true if the yard ticket report id is printed.
        /// </summary>
        public static bool CashierReceiptIsPrint { get; set; }
        
        /// <summary>
        /// returns true if the cashier receipt report is printed in pdf format. 
        /// </summary>
        public static bool CashierReceiptPrintWithPdf { get; set; }
        
        /// <summary>
        /// returns true if the cashier receipt report is printed withe signature on the report. 
        /// </summary>
        public static bool CashierReceiptPrintWithSignature { get; set; }

        /// <summary>
        /// Returns true if the cash receipt is printed in two sections
        /// </summary>
        public static bool CashierReceiptTwoSections { get; set; }

        /// <summary>
        /// Returns true if cash receipt report is printed sorted.
        /// </summary>
        public static bool CashierReceiptAllowSort { get; set; }

        /// <summary>
        /// Contains the checkPrinter, that has to be set for every client with check account drawer.
        /// </summary>

        public static string CheckReportPrinter { get; set; }
        /// <summary>
        /// returns the remittance advice report id.
        /// </summary> 
        public static Guid? RemittanceAdviceReportId { get; set; }

        /// <summary>
        /// contains the remittance advice printer
        /// </summary>
        public static string RemittanceAdvicePrinter { get; set; }

        /// <summary>
        /// contains the remittance advice number of print copies
        /// </summary>
        public static int RemittanceAdvicePrintCopies { get; set; }

        /// <summary>
        /// returns true if the remittance advice is printed.
        /// </summary>
        public static bool RemittanceAdviceIsPrint { get; set; }

        /// <summary>
        /// returns true if the remittance advice report is printed in pdf format.
        /// </summary>
        public static bool RemittanceAdvicePrintWithPdf { get; set; }

        /// <summary>
        /// returns true if the remittance advice is printed with a signature.
        /// </summary>
        public static bool RemittanceAdvicePrintWithSignature { get; set; }

        /// <summary>
        /// returns true if the remittance advice report is sorted.
        /// </summary>
        public static bool RemittanceAdviceAllowSort { get; set; }

        /// <summary>
        /// Returns the add remove cash report id
        /// </summary>
        public static Guid? AddRemoveCashReportId { get; set; }

        /// <summary>
        /// Returns the add remove cash printer
        /// </summary>
        public static string AddRemovePrinter { get; set; }

        /// <summary>
        /// Returns the add remove cash printer copies
        /// </summary>
        public static int AddRemovePrintCopies { get; set; }

        /// <summary>
        /// Returns true if the add remove cash report is printed
        /// </summary>
        public static bool AddRemoveIsPrint { get; set; }

        /// <summary>
        /// Contains the yard ticket report id
        /// </summary>
        public static Guid? InvoiceReportId { get; set; }

        /// <summary>
        /// Contains the yard ticket report printer
        /// </summary>
        public static string InvoicePrinter { get; set; }

        /// <summary>
        /// contains the yard ticket print copies
        /// </summary>
        public static int InvoicePrintCopies { get; set; }

        /// <summary>
        /// Returns true if the report invoice report is printed
        /// </summary>
        public static bool InvoiceIsPrint { get; set; }

        /// <summary>
        /// Returns true if the invoice report is printed using pdf
        /// </summary>
        public static bool InvoicePrintWithPdf { get; set; }

        /// <summary>
        /// Returns true if the invoice report is printed using two sections
        /// </summary>
        public static bool InvoicePrintWith2Sections { get; set; }

        /// <summary>
        /// Returns true if the invoice report is printed sorted
        /// </summary>
        public static bool InvoicePrintAllowSort { get; set; }

        /// <summary>
        /// Contains the sales order report id.
        /// </summary>
        public static Guid? SalesOrderReportId { get; set; }

        /// <summary>
        /// Contains the sales order printer
        /// </summary>
        public static string SalesOrderPrinter { get; set; }

        /// <summary>
        /// contains the number of sales order print copies
        /// </summary>
        public static int SalesOrderPrintCopies { get; set; }

        /// <summary>
        /// Returns true if the sales order is printed.
        /// </summary>
        public static bool SalesOrderIsPrint { get; set; }

        /// <summary>
        /// Contains the hold shipment report id.
        /// </summary>
        public static Guid? HoldShipmentReportId { get; set; }

        /// <summary>
        /// Contains the hold shipment printer
        /// </summary>
        public static string HoldShipmentPrinter { get; set; }

        /// <summary>
        /// contains the number of hold shipment print copies
        /// </summary>
        public static int HoldShipmentPrintCopies { get; set; }

        /// <summary>
        /// Returns true if the hold shipment is printed.
        /// </summary>
        public static bool HoldShipmentIsPrint { get; set; }

        /// <summary>
        /// Contains the delivery ticket report id.
        /// </summary>
        public static Guid? DeliveryTicketReportId { get; set; }

        /// <summary>
        /// Contains the delivery ticket printer
        /// </summary>
        public static string DeliveryTicketPrinter { get; set; }

        /// <summary>
        /// contains the number of delivery ticket print copies
        /// </summary>
        public static int DeliveryTicketPrintCopies { get; set; }

        /// <summary>
        /// Returns true if the delivery ticket is printed.
        /// </summary>
        public static bool DeliveryTicketIsPrint { get; set; }

        /// <summary>
        /// NOT USED
        /// </summary>
        public static bool DeliveryTicketPdfToJpegger { get; set; }

        /// <summary>
        /// Contains the packing list report id.
        /// </summary>
        public static Guid? PackingListReportId { get; set; }

        /// <summary>
        /// Contains the packing list printer
        /// </summary>
        public static string PackingListPrinter { get; set; }

        /// <summary>
        /// contains the number of packing list print copies
        /// </summary>
        public static int PackingListPrintCopies { get; set; }

        /// <summary>
        /// Returns true if the packing list is printed.
        /// </summary>
        public static bool PackingListIsPrint { get; set; }

        /// <summary>
        /// NOT USED
        /// </summary>
        public static bool PackingListPdfToJpegger { get; set; }

        /// <summary>
        /// Returns true if the bill of lading is printed.
        /// </summary>
        public static bool BillOfLadingIsPrint { get; set; }

        /// <summary>
        /// Returns the sales invoice report id
        /// </summary>
        public static Guid? SalesInvoiceReportId { get; set; }

        /// <summary>
        /// Returns the sales invoice printer
        /// </summary>
        public static string SalesInvoicePrinter { get; set; }

        /// <summary>
        /// Returns the sales invoice print copies.
        /// </summary>
        public static int SalesInvoicePrintCopies { get; set; }

        /// <summary>
        /// NOT USED
        /// </summary>
        public static bool SalesInvoicePdfToJpegger { get; set; }

        /// <summary>
        /// Returns true if the sales invoice report is printed
        /// </summary>
        public static bool SalesInvoiceIsPrint { get; set; }

        /// <summary>
        /// Contains the hold tag report id.
        /// </summary>
        public static Guid? HoldTagReportId { get; set; }

        /// <summary>
        /// Contains the hold tag printer
        /// </summary>
        public static string HoldTagPrinter { get; set; }

        /// <summary>
        /// contains the number of hold tag print copies
        /// </summary>
        public static int HoldTagPrintCopies { get; set; }

        /// <summary>
        /// Returns true if the hold tag is printed.
        /// </summary>
        public static bool HoldTagIsPrint { get; set; }

        /// <summary>
        /// Contains the inventory tag report id.
        /// </summary>
        public static Guid? InventoryTagReportId { get; set; }

        /// <summary>
        /// Contains the inventory tag printer
        /// </summary>
        public static string InventoryTagPrinter { get; set; }

        /// <summary>
        /// contains the number of inventory tag print copies
        /// </summary>
        public static int InventoryTagPrintCopies { get; set; }

        /// <summary>
        /// Returns true if the inventory tag is printed.
        /// </summary>
        public static bool InventoryTagIsPrint { get; set; }

        /// <summary>
        /// NOT USED
        /// </summary>
        public static bool InventoryTagPrintWithDialog { get; set; }

        /// <summary>
        /// Contains the container tag report id.
        /// </summary>
        public static Guid? ContainerTagReportId { get; set; }

        /// <summary>
        /// Contains the container tag printer
        /// </summary>
        public static string ContainerTagPrinter { get; set; }

        /// <summary>
        /// contains the number of container tag print copies
        /// </summary>
        public static int ContainerTagPrintCopies { get; set; }

        /// <summary>
        /// Returns true if the container tag is printed.
        /// </summary>
        public static bool ContainerTagIsPrint { get; set; }

        /// <summary>
        /// NOT USED
        /// </summary>
        public static bool ContainerTagPrintOnHold { get; set; }

        /// <summary>
        /// Contains the Dispatch Trip Ticket report id.
        /// </summary>
        public static Guid? DispatchTripTicketReportId { get; set; }

        /// <summary>
        /// Contains the Dispatch Trip Ticket printer
        /// </summary>
        public static string DispatchTripTicketPrinter { get; set; }

        /// <summary>
        /// contains the number of Dispatch Trip Ticket print copies
        /// </summary>
        public static int DispatchTripPrintCopies { get; set; }

        /// <summary>
        /// Returns true if the Dispatch Trip Ticket is printed.
        /// </summary>
        public static bool DispatchTripTicketIsPrint { get; set; }

        /// <summary>
        /// Contains the Dispatch Work Order Ticket report id.
        /// </summary>
        public static Guid? DispatchWorkOrderTicketReportId { get; set; }

        /// <summary>
        /// Contains the Dispatch Work Order Ticket printer
        /// </summary>
        public static string DispatchWorkOrderTicketPrinter { get; set; }

        /// <summary>
        /// contains the number of Dispatch Work Order Ticket print copies
        /// </summary>
        public static int DispatchWordOrderTicketPrintCopies { get; set; }

        /// <summary>
        /// Returns true if the Dispatch Work Order Ticket is printed.
        /// </summary>
        public static bool DispatchWorkOrderTicketIsPrint { get; set; }

        /// <summary>
        /// Contains the Dispatch Agreement report id.
        /// </summary>
        public static Guid? DispatchAgreementReportId { get; set; }

        /// <summary>
        /// Contains the Dispatch Agreement printer
        /// </summary>
        public static string DispatchAgreementPrinter { get; set; }

        /// <summary>
        /// contains the number of Dispatch Agreement print copies
        /// </summary>
        public static int DispatchAgreementPrintCopies { get; set; }

        /// <summary>
        /// Returns true if the Dispatch Agreement is printed.
        /// </summary>
        public static bool DispatchAgreementIsPrint { get; set; }
        
        /// <summary>
        /// Contains the remittance advice report name
        /// </summary>
        public static string RemittanceAdviceReportName { get; set; }

        /// <summary>
        /// Contains the yard ticket report name
        /// </summary>
        public static string YardTicketReportName { get; set; }

        /// <summary>
        /// Contains the weight only ticket report name
        /// </summary>
        public static string WeightOnlyTicketReportName { get; set; }

        /// <summary>
        /// Contains the police ticket report name
        /// </summary>
        public static string PoliceTicketReportName { get; set; }

        /// <summary>
        /// Contains the cashier receipt report name
        /// </summary>
        public static string CashierReceiptReportName { get; set; }

        /// <summary>
        /// Contains the add remove report name
        /// </summary>
        public static string AddRemoveReportName { get; set; }

        /// <summary>
        /// Contains the invoice report name
        /// </summary>
        public static string InvoiceSearchReportName { get; set; }

        /// <summary>
        /// Contains the sales order report name
        /// </summary>
        public static string SalesOrderReportName { get; set; }

        /// <summary>
        /// Contains the hold shipment report name
        /// </summary>
        public static string HoldShipmentReportName { get; set; }

        /// <summary>
        /// Contains the delivery ticket report name
        /// </summary>
        public static string DeliveryTicketReportName { get; set; }

        /// <summary>
        /// Contains the packing list report name
        /// </summary>
        public static string PackingListReportName { get; set; }

        /// <summary>
        /// Contains the sales invoice report name
        /// </summary>
        public static string SalesInvoiceReportName { get; set; }

        /// <summary>
        /// Contains the hold tag report name
        /// </summary>
        public static string HoldTagReportName { get; set; }

        /// <summary>
        /// Contains the inventory tag report name
        /// </summary>
        public static string InventoryTagReportName { get; set; }

        /// <summary>
        /// Contains the dispatch trip ticket report name
        /// </summary>
        public static string DispatchTripTicketReportName { get; set; }

        /// <summary>
        /// Contains the dispatch work order report name
        /// </summary>
        public static string DispatchWorkOrderReportName { get; set; }

        /// <summary>
        /// Contains the dispatch agreement report name
        /// </summary>
        public static string DispatchAgreementReportName { get; set; }

        /// <summary>
        /// Contains the scale purchase report name
        /// </summary>
        public static string ScalePurchaseReportName { get; set; }

        /// <summary>
        /// Contains the vin form report id.
        /// </summary>
        public static Guid? VinFormReportId { get; set; }

        /// <summary>
        /// Contains the vin form report name
        /// </summary>
        public static string VinFormReportName { get; set; }

        /// <summary>
        /// Retruns true if the vin form report is printed
        /// </summary>
        public static bool VinFormIsPrint { get; set; }

        /// <summary>
        /// Returns true if the vin form report is printed to pdf
        /// </summary>
        public static bool VinFormIsPrintPdf { get; set; }

        /// <summary>
        /// Contains the vin form report printer
        /// </summary>
        public static string VinFormPrinter { get; set; }

        /// <summary>
        /// contains the number of vin form print copies
        /// </summary>
        public static int VinFormPrintCopies { get; set; }

        /// <summary>
        /// NOT USED
        /// </summary>
        public static bool VinFormPrintPdf { get; set; }

        /// <summary>
        /// Contains the mailing label report name
        /// </summary>
        public static string MailingLabelReportName { get; set; }

        /// <summary>
        /// contains the number of mailing label print copies
        /// </summary>
        public static int MailingLabelPrintCopies { get; set; }

        /// <summary>
        /// Contains the mailing label report id.
        /// </summary>
        public static Guid? MailingLabelRepordId { get; set; }

        /// <summary>
        /// Contains the mailing label printer
        /// </summary>
        public static string MailingLabelPrinter { get; set; }

        /// <summary>
        /// Returns true if the Dispatch Container Tag is printed.
        /// </summary>
        public static bool DispatchContainerTagIsPrint { get; set; }

        /// <summary>
        /// Contains the dispatch container tag report name
        /// </summary>
        public static string DispatchContainerTagReportName { get; set; }

        /// <summary>
        /// contains the number of Dispatch Container Tag print copies
        /// </summary>
        public static int DispatchContainerTagPrintCopies { get; set; }

        /// <summary>
        /// Contains the Dispatch Container Tag report id.
        /// </summary>
        public static Guid? DispatchContainerTagRepordId { get; set; }

        /// <summary>
        /// Contains the Dispatch Container Tag printer
        /// </summary>
        public static string DispatchContainerTagPrinter { get; set; }

        /// <summary>
        /// NOT USED
        /// </summary>
        public static bool ShipmentWarnNoInventoryItem { get; set; }

        /// <summary>
        /// Contains the directory for form pdf saves.
        /// </summary>
        public static string FormPdfDirectory { get; set; }

        /// <summary>
        /// If true, then the cashier camera pauses.
        /// </summary>
        public static bool DoesCashierCameraPause { get; set; }

        /// <summary>
        /// Contains the constant static local computer setting for holding tickets, description is required.
        /// </summary>
        public static bool IsHoldDescriptionRequired { get; set; }

        /// <summary>
        /// Contains the constant static local computer setting for tare weight, tare weight is required.
        /// </summary>
        public static bool IsTareWeightRequired { get; set; }       

        /// <summary>
        /// Contains if input in numeric boxes is entered from right to left.
        /// </summary>
        public static bool IsInputEnteredFromRightToLeft { get; set; }



        /// <summary>
        /// If true, then list results are filtered by default yard.
        /// </summary>
        public static bool FilterCustomerSearchByYard { get; set; }

        /// <summary>
        /// Returns a value indicating how the customer query executes human searches
        /// 0 = "starts with"
        /// 1 = "contains"
        /// 2 = "ends with"
        /// 3 = "is exactly"
        /// 4 = "Do Not Search"
        /// </summary>
        public static CustomerSearchFilter DefaultCustomerSearchFilter { get; set; }
        #endregion Print Settings
        
        #region Whats New
        /// <summary>
        /// If true, the whats new window will automatically open after login
        /// </summary>
        public static bool ShowWhatsNew { get; set; }

        /// <summary>
        /// The key corresponding to the what's new information to show
        /// New in 4_9
        /// </summary>
        public static string WhatsNewVersion { get; set; }
        #endregion Whats New

        #region Printing
        /// <summary>
        /// Sets the clear checks report id.
        /// </summary>
        public static Guid? ClearChecksReportId { get; set; }
        #endregion Printing

        #region Methods
        /// <summary>
        /// Initializes all settings to their defaults.
        /// </summary>
        private static void Initialize()
        {
            // Guid.Empty here means no settings have been loaded yet.
            Id = Guid.Empty;
            SettingsId = Guid.Empty;

            EnableScrapBuyFeature = false;
            BuyMenuId = null;
            InventoryMenuId = null;
            DefaultCommodityWeightMethod = 0;
            ReceiptDescriptionDisplaySource = 0;
            PopUpPricingDecimal = 0;
            EditDetailsByDecimal = 0;
            
            ScreenTimeOutMinutes = 0;

            EnableUserMenuFeature = false;
            EnableDispatchFeature = false;
            EnableShippingFeature = false;
            EnableQuickTicket = false;
            ShippingAllowCreateInvoice = false;

            EnableInventoryFeature = false;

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
            
            OcrScannerEnabled = false;
            CardEncoderAttached = false;
            EzCashEnabled = false;
            SignaturePadAttached = false;
            CardEncoderIpAddress = string.Empty;
            EzCashIpAddress = string.Empty;
            SignaturePadIpAddress = string.Empty;
            CardEncoderIpPort = 0;
            EzCashIpPort = 0;
            SignaturePadIpPort = 0;
            EncodeType = 0;
            EzCashDirectEnabled = false;
            SignaturePadCloseEnabled = false;
            SignaturePadPayEnabled = false;
            CoinChangerAttached = false;
            CoinChangerSerial = 0;
            CoinChangerPortNumber = 0;
            CoinChangerBaudRate = 0;
            OcrScannerRegion = string.Empty;
            OcrScannerCountry = string.Empty;
            OcrScannerState = string.Empty;
            OcrScannerAutoDetect = false;

            IsNotWarnNoLineItemDollarAmount = false;

            // Unlike most switches, this one defaults to true. The pay-to prompt is on until the
            // server says otherwise.
            ChangePaytoWithCust = true;

            AllowBuyPictureAccess = false;
            AllowSellPictureAccess = false;
            AllowTagPictureAccess = false;
            ViewerProgramPath = string.Empty;
            DocumentCamera = string.Empty;
            IdentificationCamera = string.Empty;
            CameraPdf = string.Empty;
            CloseTicketCamera = string.Empty;
            PayTicketCamera = string.Empty;
            FingerprintScanner = string.Empty;
            FingerprintScannerInterface = 0;
            FingerprintScannerIpAddress = string.Empty;
            FingerprintScannerUsbDirectory = string.Empty;
            FingerprintScannerUsbCaptureProgramPath = string.Empty;
            FingerprintCaptureAtClose = false;
            FingerprintCaptureAtPay = false;
            ReuseFingerprint = false;

            DisplayLicenseOnNewTicket = false;
            DisplayLicenseOnOpenHeld = false;
            DisplayLicenseOnOpenClosed = false;
            DisplayLicenseOnPayByNumber = false;
            DisplayLicenseOnPayByCustomer = false;
            DisplayLicenseOnPayOneTicket = false;
            DisplayLicenseOnChangeCustomer = false;

            MobilePicturesEnabled = false;
            MobilePicturesCamera = string.Empty;
            MobilePicturesDirectory = string.Empty;
            // A fresh list is made on every load. Code holding the earlier list keeps its old
            // scales.
            ScaleDataList = new List<AttachedScaleListData>();

            // Both lists start empty so each load fills them only from its own response.
            CheckPrinterList = new List<CheckAccountPrinterSettingInformation>();
            BillOfLadingList = new List<LocalComputerSettingsBillOfLadingInformation>();

            MobileSignatureEnabled = false;
            UsbSignatureEnabled = false;
            SignatureAtClose = false;
            SignatureAtPay = false;
            SignatureCamera = string.Empty;
            SignaturePath = string.Empty;
            UsbSignatureApplicationPath = string.Empty;
            UseUserSeal = false;
            IsCheckPrinting = false;

            YardTicketReportId = null;
            YardTicketPrinter = string.Empty;
            YardTicketPrintCopies = 0;
            YardTicketIsPrint = false;
            YardTicketAllowSort = false;

            ScalePurchaseTicketReportId = null;
            ScalePurchaseTicketPrinter = string.Empty;
            ScalePurchaseTicketPrintCopies = 0;
            ScalePurchaseTicketLines = 0;
            ScalePurchaseTicketIsPrint = false;
            ScalePurchaseTicketAllowPdf = false;
            ScalePurchaseTicketAllow2Sections = false;
            ScalePurchaseTicketPrintWithSignature = false;
            ScalePurchaseTicketAllowSort = false;
            ScalePurchaseTicketDialogBeforePrint = false;
            ScalePurchaseTicketAllowSkipOnPayTicket = false;

            WeightOnlyTicketReportId = null;
            WeightOnlyTicketPrinter = string.Empty;
            WeightOnlyTicketPrintCopies = 0;
            WeightOnlyTicketIsPrint = false;
            WeightOnlyTicketAllowPdf = false;

            PoliceTicketReportId = null;
            PoliceTicketPrinter = string.Empty;
            PoliceTicketPrintCopies = 0;
            PoliceTicketIsPrint = false;
            PoliceTicketPrintWithSignature = false;
            PoliceTicketPrintIncludePicturePage = false;
            PoliceTicketPrintAllowSort = false;

            CashierReceiptReportId = null;
            CashierReceiptPrinter = string.Empty;
            CashierReceiptPrintCopies = 0;
            CashierReceiptIsPrint = false;
            CashierReceiptPrintWithPdf = false;
            CashierReceiptPrintWithSignature = false;
            CashierReceiptTwoSections = false;
            CashierReceiptAllowSort = false;

            RemittanceAdviceReportId = null;
            RemittanceAdvicePrinter = string.Empty;
            RemittanceAdvicePrintCopies = 0;
            RemittanceAdviceIsPrint = false;
            RemittanceAdvicePrintWithPdf = false;
            RemittanceAdvicePrintWithSignature = false;
            RemittanceAdviceAllowSort = false;

            AddRemoveCashReportId = null;
            AddRemovePrinter = string.Empty;
            AddRemovePrintCopies = 0;
            AddRemoveIsPrint = false;

            InvoiceReportId = null;
            InvoicePrinter = string.Empty;
            InvoicePrintCopies = 0;
            InvoiceIsPrint = false;
            InvoicePrintWithPdf = false;
            InvoicePrintWith2Sections = false;
            InvoicePrintAllowSort = false;

            SalesOrderReportId = null;
            SalesOrderPrinter = string.Empty;
            SalesOrderPrintCopies = 0;
            SalesOrderIsPrint = false;

            HoldShipmentReportId = null;
            HoldShipmentPrinter = string.Empty;
            HoldShipmentPrintCopies = 0;
            HoldShipmentIsPrint = false;

            DeliveryTicketReportId = null;
            DeliveryTicketPrinter = string.Empty;
            DeliveryTicketPrintCopies = 0;
            DeliveryTicketIsPrint = false;
            DeliveryTicketPdfToJpegger = false;

            PackingListReportId = null;
            PackingListPrinter = string.Empty;
            PackingListPrintCopies = 0;
            PackingListIsPrint = false;
            PackingListPdfToJpegger = false;

            // Bill of lading printing defaults to true. No form case in UpdateStaticPrintSettings
            // changes it.
            BillOfLadingIsPrint = true;

            SalesInvoiceReportId = null;
            SalesInvoicePrinter = string.Empty;
            SalesInvoicePrintCopies = 0;
            SalesInvoiceIsPrint = false;
            SalesInvoicePdfToJpegger = false;

            HoldTagReportId = null;
            HoldTagPrinter = string.Empty;
            HoldTagPrintCopies = 0;
            HoldTagIsPrint = false;

            InventoryTagReportId = null;
            InventoryTagPrinter = string.Empty;
            InventoryTagPrintCopies = 0;
            InventoryTagIsPrint = false;

            DispatchTripTicketReportId = null;
            DispatchTripTicketPrinter = string.Empty;
            DispatchTripPrintCopies = 0;
            DispatchTripTicketIsPrint = false;

            DispatchWorkOrderTicketReportId = null;
            DispatchWorkOrderTicketPrinter = string.Empty;
            DispatchWordOrderTicketPrintCopies = 0;
            DispatchWorkOrderTicketIsPrint = false;

            DispatchAgreementReportId = null;
            DispatchAgreementPrinter = string.Empty;
            DispatchAgreementPrintCopies = 0;
            DispatchAgreementIsPrint = false;
            
            RemittanceAdviceReportName = string.Empty;
            YardTicketReportName = string.Empty;
            WeightOnlyTicketReportName = string.Empty;
            PoliceTicketReportName = string.Empty;
            CashierReceiptReportName = string.Empty;
            AddRemoveReportName = string.Empty;
            InvoiceSearchReportName = string.Empty;
            SalesOrderReportName = string.Empty;
            HoldShipmentReportName = string.Empty;
            DeliveryTicketReportName = string.Empty;
            PackingListReportName = string.Empty;
            SalesInvoiceReportName = string.Empty;
            HoldTagReportName = string.Empty;
            InventoryTagReportName = string.Empty;
            DispatchTripTicketReportName = string.Empty;
            DispatchWorkOrderReportName = string.Empty;
            DispatchAgreementReportName = string.Empty;
            ScalePurchaseReportName = string.Empty;

            VinFormReportName = string.Empty;
            VinFormReportId = null;
            VinFormIsPrint = false;
            VinFormIsPrintPdf = false;
            VinFormPrinter = string.Empty;

            MailingLabelRepordId = null;
            MailingLabelReportName = string.Empty;
            MailingLabelPrintCopies = 0;

            // The what's new window is on by default until the server value is loaded.
            ShowWhatsNew = true;
            WhatsNewVersion = string.Empty;

            // An empty list, not null, so callers can enumerate it before any load.
            PrintSettingsList = new List<FormSettingsInformation>();
            FormPdfDirectory = string.Empty;
        }

       /// <summary>
        /// Attempts to get the local computer settings data contract from the server.
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        private static GetLocalComputerSettingsWithScaleDataResponse GetLocalComputerSettingsWithScaleData(GetLocalComputerSettingsWithScaleDataRequest request)
        {
            // The result is cast with "as", so any other type or a null becomes null. In that case
            // a populated null response stands in, and callers can always test Success without a
            // null check.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetLocalComputerSettingsWithScaleData(request)) as GetLocalComputerSettingsWithScaleDataResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetLocalComputerSettingsWithScaleDataResponse>();
            return response;
        }

        /// <summary>
        /// Loads this object with settings from the server every time it is invoked.
        /// </summary>
        /// <param name="reloadHome"></param>
        public static void LoadSettings(bool reloadHome = false)
        {
            //Always initialize if LoadSettings is called
            Initialize();

            // A station with no settings id in the registry sends Guid.Empty. What the server
            // returns for that id is decided there.
            var id = RegistryHelper.GetClientRegistry().SettingsId ?? Guid.Empty;
            // ActiveScalesOnly is true, so only active scales end up in ScaleDataList.
            var response = GetLocalComputerSettingsWithScaleData(new GetLocalComputerSettingsWithScaleDataRequest
            {
                SettingsId = id,
                ActiveScalesOnly = true
            });

            // Every assignment below happens only on success. On failure the values set by
            // Initialize stay in place.
            if (response.Success)
            {
                // Id keeps Guid.Empty until a load succeeds, so Guid.Empty tells you no settings
                // were read.
                Id = response.LocalComputerSettings.Id;
                SettingsId = response.LocalComputerSettings.SettingsId;

                EnableScrapBuyFeature = response.LocalComputerSettings.EnableScrapBuyFeature;
                BuyMenuId = response.LocalComputerSettings.BuyMenuId;
                InventoryMenuId = response.LocalComputerSettings.InventoryMenuId;
                DefaultCommodityWeightMethod = response.LocalComputerSettings.DefaultCommodityWeightMethod;
                ReceiptDescriptionDisplaySource = response.LocalComputerSettings.ReceiptDescriptionDisplaySource;
                PopUpPricingDecimal = response.LocalComputerSettings.PopUpPricingDecimal;
                EditDetailsByDecimal = response.LocalComputerSettings.EditDetailsByDecimal;
                ScreenTimeOutMinutes = response.LocalComputerSettings.ScreenTimeOutMinutes;
                EnableQuickTicket = response.LocalComputerSettings.EnableQuickTicket;

                EnableUserMenuFeature = response.LocalComputerSettings.EnableUserMenuFeature;
                EnableDispatchFeature = response.LocalComputerSettings.EnableDispatchFeature;
                ShippingAllowCreateInvoice = response.LocalComputerSettings.ShippingAllowCreateInvoice;

                EnableInventoryFeature = response.LocalComputerSettings.EnableInventoryFeature;

                AllowPayTickets = response.LocalComputerSettings.AllowPayTickets;
                WarnNoTareWeight = response.LocalComputerSettings.WarnNoTareWeight;
                WarnWeightChanged = response.LocalComputerSettings.WarnWeightChanged;
                WarnHeldTickets = response.LocalComputerSettings.WarnHeldTickets;
                AllowInventoryPackOverride = response.LocalComputerSettings.AllowInventoryPackOverride;
                CreateWeightOnlyTickets = response.LocalComputerSettings.CreateWeightOnlyTickets;
                HidePriceOnDisplay = response.LocalComputerSettings.HidePriceOnDisplay;
                PromptForIdentificationImage = response.LocalComputerSettings.PromptForIdentificationImage;
                AllowManualPriceEntry = response.LocalComputerSettings.AllowManualPriceEntry;
                CreateTicketsByWorkOrder = response.LocalComputerSettings.CreateTicketsByWorkOrder;
                WarnNoDeliveryVehicle = response.LocalComputerSettings.WarnNoDeliveryVehicle;
                DisplayHoldDescriptionScreen = response.LocalComputerSettings.DisplayHoldDescriptionScreen;
                WarnNoCertificate = response.LocalComputerSettings.WarnNoCertificate;
                Warn18Under = response.LocalComputerSettings.Warn18Under;
                InventoryDisplayPrintDialog = response.LocalComputerSettings.InventoryDisplayPrintDialog;
                InventoryAllowTagNumberChange = response.LocalComputerSettings.InventoryAllowTagNumberChange;
                InventoryWarnNegativeInventory = response.LocalComputerSettings.InventoryWarnNegativeInventory;
                InventoryPromptForSubstitutions = response.LocalComputerSettings.InventoryPromptForSubstitutions;
                InventoryPromptForTicketNumbers = response.LocalComputerSettings.InventoryPromptForTicketNumbers;
                EnableShippingFeature = response.LocalComputerSettings.EnableShippingFeature;
                OcrScannerEnabled = response.LocalComputerSettings.OcrScannerEnabled;
                CardEncoderAttached = response.LocalComputerSettings.CardEncoderAttached;
                EzCashEnabled = response.LocalComputerSettings.EzCashEnabled;
                SignaturePadAttached = response.LocalComputerSettings.SignaturePadAttached;
                // The three device addresses are trimmed before use. Surrounding spaces stored on
                // the server do not reach the connection code.
                CardEncoderIpAddress = response.LocalComputerSettings.CardEncoderIpAddress.Trim();
                EzCashIpAddress = response.LocalComputerSettings.EzCashIpAddress.Trim();
                SignaturePadIpAddress = response.LocalComputerSettings.SignaturePadIpAddress.Trim();
                CardEncoderIpPort = response.LocalComputerSettings.CardEncoderIpPort;
                EzCashIpPort = response.LocalComputerSettings.EzCashIpPort;
                SignaturePadIpPort = response.LocalComputerSettings.SignaturePadIpPort;
                EncodeType = response.LocalComputerSettings.EncodeType;
                EzCashDirectEnabled = response.LocalComputerSettings.EzCashDirectEnabled;
                SignaturePadCloseEnabled = response.LocalComputerSettings.SignaturePadCloseEnabled;
                SignaturePadPayEnabled = response.LocalComputerSettings.SignaturePadPayEnabled;
                CoinChangerAttached = response.LocalComputerSettings.CoinChangerAttached;
                CoinChangerSerial = response.LocalComputerSettings.CoinChangerSerial;
                CoinChangerPortNumber = response.LocalComputerSettings.CoinChangerPortNumber;
                CoinChangerBaudRate = response.LocalComputerSettings.CoinChangerBaudRate;
                OcrScannerCountry = response.LocalComputerSettings.OcrScannerCountry;
                OcrScannerState = response.LocalComputerSettings.OcrScannerState;
                OcrScannerAutoDetect = response.LocalComputerSettings.OcrScannerAutoDetect;
                OcrScannerRegion = response.LocalComputerSettings.OcrScannerRegion;

                AllowBuyPictureAccess = response.LocalComputerSettings.AllowBuyPictureAccess;
                AllowSellPictureAccess = response.LocalComputerSettings.AllowSellPictureAccess;
                AllowTagPictureAccess = response.LocalComputerSettings.AllowTagPictureAccess;
                ViewerProgramPath = response.LocalComputerSettings.ViewerProgramPath;
                DocumentCamera = response.LocalComputerSettings.DocumentCamera;
                IdentificationCamera = response.LocalComputerSettings.IdentificationCamera;
                CustomerFaceImageCamera = response.LocalComputerSettings.CustomerFaceImageCamera;
                CameraPdf = response.LocalComputerSettings.CameraPdf;
                CloseTicketCamera = response.LocalComputerSettings.CloseTicketCamera;
                PayTicketCamera = response.LocalComputerSettings.PayTicketCamera;
                FingerprintScanner = response.LocalComputerSettings.FingerprintScanner;
                FingerprintScannerInterface = response.LocalComputerSettings.FingerprintScannerInterface;
                FingerprintScannerIpAddress = response.LocalComputerSettings.FingerprintScannerIpAddress;
                FingerprintScannerUsbDirectory = response.LocalComputerSettings.FingerprintScannerUsbDirectory;
                FingerprintScannerUsbCaptureProgramPath = response.LocalComputerSettings.FingerprintScannerUsbCaptureProgramPath;
                FingerprintCaptureAtClose = response.LocalComputerSettings.FingerprintCaptureAtClose;
                FingerprintCaptureAtPay = response.LocalComputerSettings.FingerprintCaptureAtPay;

                AllowManualFingerprint = response.LocalComputerSettings.AllowManualFingerprint;
                AllowManualSignature = response.LocalComputerSettings.AllowManualSignature;
                ReuseFingerprint = response.LocalComputerSettings.ReuseFingerprint;

                DisplayLicenseOnNewTicket = response.LocalComputerSettings.DisplayLicenseOnNewTicket;
                DisplayLicenseOnOpenHeld = response.LocalComputerSettings.DisplayLicenseOnOpenHeld;
                DisplayLicenseOnOpenClosed = response.LocalComputerSettings.DisplayLicenseOnOpenClosed;
                DisplayLicenseOnPayByNumber = response.LocalComputerSettings.DisplayLicenseOnPayByNumber;
                DisplayLicenseOnPayByCustomer = response.LocalComputerSettings.DisplayLicenseOnPayByCustomer;
                DisplayLicenseOnPayOneTicket = response.LocalComputerSettings.DisplayLicenseOnPayOneTicket;
                DisplayLicenseOnChangeCustomer = response.LocalComputerSettings.DisplayLicenseOnChangeCustomer;

                MobilePicturesEnabled = response.LocalComputerSettings.MobilePicturesEnabled;
                MobilePicturesCamera = response.LocalComputerSettings.MobilePicturesCamera;
                MobilePicturesDirectory = response.LocalComputerSettings.MobilePicturesDirectory;

                UseUserSeal = response.LocalComputerSettings.UseUserSeal;
                IsCheckPrinting = response.LocalComputerSettings.IsCheckPrinting;

                RemittanceAdviceReportName = response.LocalComputerSettings.RemittanceAdviceReportName;
                YardTicketReportName = response.LocalComputerSettings.YardTicketReportName;
                WeightOnlyTicketReportName = response.LocalComputerSettings.WeightOnlyTicketReportName;
                PoliceTicketReportName = response.LocalComputerSettings.PoliceTicketReportName;
                CashierReceiptReportName = response.LocalComputerSettings.CashierReceiptReportName;
                AddRemoveReportName = response.LocalComputerSettings.AddRemoveReportName;
                InvoiceSearchReportName = response.LocalComputerSettings.InvoiceSearchReportName;
                SalesOrderReportName = response.LocalComputerSettings.SalesOrderReportName;
                HoldShipmentReportName = response.LocalComputerSettings.HoldShipmentReportName;
                DeliveryTicketReportName = response.LocalComputerSettings.DeliveryTicketReportName;
                PackingListReportName = response.LocalComputerSettings.PackingListReportName;
                SalesInvoiceReportName = response.LocalComputerSettings.SalesInvoiceReportName;
                HoldTagReportName = response.LocalComputerSettings.HoldTagReportName;
                InventoryTagReportName = response.LocalComputerSettings.InventoryTagReportName;
                DispatchTripTicketReportName = response.LocalComputerSettings.DispatchTripTicketReportName;
                DispatchWorkOrderReportName = response.LocalComputerSettings.DispatchWorkOrderReportName;
                DispatchAgreementReportName = response.LocalComputerSettings.DispatchAgreementReportName;
                ScalePurchaseReportName = response.LocalComputerSettings.ScalePurchaseReportName;
                VinFormReportName = response.LocalComputerSettings.VinFormReportName;

                MobileSignatureEnabled = response.LocalComputerSettings.MobileSignatureEnabled;
                UsbSignatureEnabled = response.LocalComputerSettings.UsbSignatureEnabled;
                SignatureAtClose = response.LocalComputerSettings.SignatureAtClose;
                SignatureAtPay = response.LocalComputerSettings.SignatureAtPay;
                SignatureCamera = response.LocalComputerSettings.SignatureCamera;
                SignaturePath = response.LocalComputerSettings.SignaturePath;
                UsbSignatureApplicationPath = response.LocalComputerSettings.UsbSignatureApplicationPath;
                WarnNoRewardTier = response.LocalComputerSettings.WarnNoRewardTier;
                ShipmentWarnNoInventoryItem = response.LocalComputerSettings.ShipmentWarnNoInventoryItem;
                FormPdfDirectory = response.LocalComputerSettings.FormPdfDirectory;
                DoesCashierCameraPause = response.LocalComputerSettings.DoesCashierCameraPause;
                IsHoldDescriptionRequired = response.LocalComputerSettings.IsHoldDescriptionRequired;
                IsTareWeightRequired = response.LocalComputerSettings.IsTareWeightRequired;
                IsInputEnteredFromRightToLeft = response.LocalComputerSettings.IsInputEnteredFromRightToLeft;
                FilterCustomerSearchByYard = response.LocalComputerSettings.FilterCustomerSearchByYard;
                // The stored integer is cast straight to CustomerSearchFilter. A number outside
                // the defined members is kept as is rather than rejected.
                DefaultCustomerSearchFilter =
                    (CustomerSearchFilter)response.LocalComputerSettings.DefaultCustomerSearchFilter;

                ShowWhatsNew = response.LocalComputerSettings.ShowWhatsNew;
                WhatsNewVersion = response.LocalComputerSettings.WhatsNewVersion;

                IsNotWarnNoLineItemDollarAmount = response.LocalComputerSettings.IsNotWarnNoLineItemDollarAmount;

                ChangePaytoWithCust = response.LocalComputerSettings.ChangePaytoWithCust;

                // Each scale costs one extra server call to resolve its units. Loading time grows
                // with the number of attached scales.
                foreach (AttachedScaleInformation scale in response.Scales)
                {
                    var settingsScale = new AttachedScaleListData();
                    Mapper.Map(scale, settingsScale);

                    // LoadUnitsString returns an empty string when the lookup fails. In that case
                    // the UnitsOfMeasure value copied by Mapper.Map is kept.
                    var unit = LoadUnitsString(scale.UnitsOfMeasureId);
                    if (unit != string.Empty)
                        settingsScale.UnitsOfMeasure = unit;

                    // ScaleDataList was recreated empty by Initialize, so it holds only the scales
                    // from this response.
                    ScaleDataList.Add(settingsScale);
                }

                //have to deep copy the account printer setting list
                foreach (CheckAccountPrinterSettingInformation check in response.AccountPrinters)
                {
                    var settingsPrinter = new CheckAccountPrinterSettingInformation();
                    Mapper.Map(check, settingsPrinter);
                    CheckPrinterList.Add(settingsPrinter);
                }

                //have to deep copy the bill of lading list
                foreach (LocalComputerSettingsBillOfLadingInformation bol in response.BillOfLadingList)
                {
                    var settingsBOL = new LocalComputerSettingsBillOfLadingInformation();
                    Mapper.Map(bol, settingsBOL);
                    BillOfLadingList.Add(settingsBOL);
                }

                // Only forms flagged IsPrint are kept. Forms not in this list never reach
                // UpdateStaticPrintSettings, so their flags and printers stay at the defaults from
                // Initialize.
                PrintSettingsList =
                    response.PrintFormSettings.Where(settings => settings.IsPrint).ToList();

                // With no printable forms the switch is skipped entirely. Every form keeps its
                // defaults, for example YardTicketIsPrint false and zero copies.
                if (PrintSettingsList.Any())
                    UpdateStaticPrintSettings();

                // The home actions are reloaded only when the caller asks. The default of false
                // leaves the start screen as it is.
                if (reloadHome)
                {
                    // BeginInvoke queues the reload on the UI dispatcher and returns at once. The
                    // reload therefore runs after LoadSettings has finished, with the new settings
                    // already in place. It needs Application.Current to exist.
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        Models.Home.StartViewModel.Current.LoadActions(false);
                    }));
                }
            }
            else
            {
                // A failed load is reported to the user and is not thrown. Callers cannot tell
                // success from failure except by checking values such as Id.
                MessageBoxHelper.ShowError(response.FailureInformation);
            }
        }

        

        /// <summary>
        /// Updates the static print settings values with the data from PrintSettingsList.
        /// </summary>
        private static void UpdateStaticPrintSettings()
        {
            // Forms are applied in list order. If two entries share a FormType, the later one
            // overwrites the copies, printer and report id set by the earlier one.
            foreach (
                FormSettingsInformation print in
                    PrintSettingsList)
            {
                // Parameters may be null. Cases that read parameters either stop early on null or
                // call GetParameterBoolValue directly.
                IEnumerable<FormSettingsParameterInformation> parameters = print.FormParameters;
                try
                {
                    // The stored integer is cast to FormType. A value with no matching case
                    // changes nothing and the loop moves on.
                    switch ((FormType)print.FormType)
                    {
                        case FormType.Cashier_Receipt:
                            
                            // Reaching this case means the form was printable, because the list
                            // was filtered on IsPrint. The IsPrint field is set to true outright.
                            CashierReceiptIsPrint = true;
                            CashierReceiptPrintCopies = print.Copies;
                            CashierReceiptPrinter = print.Printer;
                            CashierReceiptReportId = print.ReportId;

                            // Without parameters, the copies, printer and report id are still
                            // applied. The pdf and signature flags keep their defaults of false.
                            if (parameters == null)
                                break;
                            CashierReceiptPrintWithPdf = GetParameterBoolValue(parameters, FormParameterType.Pdf_to_Jpegger);
                            CashierReceiptPrintWithSignature = GetParameterBoolValue(parameters, FormParameterType.With_Signature);
                            break;
                        case FormType.Scale_Purchase_Ticket:

                            ScalePurchaseTicketIsPrint = true;
                            ScalePurchaseTicketPrintCopies = print.Copies;
                            ScalePurchaseTicketPrinter = print.Printer;
                            ScalePurchaseTicketReportId = print.ReportId;

                            // With no parameters, the four parameter-driven flags for this form
                            // stay false.
                            if (parameters == null)
                                break;
                            ScalePurchaseTicketAllowPdf = GetParameterBoolValue(parameters, FormParameterType.Pdf_to_Jpegger);
                            ScalePurchaseTicketPrintWithSignature = GetParameterBoolValue(parameters, FormParameterType.With_Signature);
                            // This flag takes its value from the Sections parameter.
                            ScalePurchaseTicketAllowSkipOnPayTicket = GetParameterBoolValue(parameters, FormParameterType.Two_Sections);
                            ScalePurchaseTicketDialogBeforePrint = GetParameterBoolValue(parameters, FormParameterType.With_Dialog);
                            break;
                        case FormType.Yard_Ticket:

                            YardTicketIsPrint = true;
                            YardTicketPrintCopies = print.Copies;
                            YardTicketPrinter = print.Printer;                            
                            YardTicketReportId = print.ReportId;                            

                            // Without parameters, sorting stays off for the yard ticket.
                            if (parameters == null)
                                break;
                            YardTicketAllowSort = GetParameterBoolValue(parameters, FormParameterType.Allow_Sort);
                            break;
                        case FormType.Weight_Only_Ticket:

                            WeightOnlyTicketIsPrint = true;
                            WeightOnlyTicketPrintCopies = print.Copies;
                            WeightOnlyTicketPrinter = print.Printer;
                            WeightOnlyTicketReportId = print.ReportId;
                            // This case reads parameters with no null check before the call.
                            WeightOnlyTicketAllowPdf = GetParameterBoolValue(parameters, FormParameterType.Pdf_to_Jpegger);
                            break;
                        case FormType.Police_Ticket:

                            PoliceTicketIsPrint = true;
                            PoliceTicketPrintCopies = print.Copies;
                            PoliceTicketPrinter = print.Printer;
                            PoliceTicketReportId = print.ReportId;

                            // Without parameters, the signature and picture page flags keep their
                            // defaults.
                            if (parameters == null)
                                break;
                            PoliceTicketPrintWithSignature = GetParameterBoolValue(parameters, FormParameterType.With_Signature);
                            // The picture page flag is read from the OnlyBuyPictures parameter.
                            PoliceTicketPrintIncludePicturePage = GetParameterBoolValue(parameters, FormParameterType.Include_Picture_Page);
                            break;
                        case FormType.Remittance_Advice:

                            RemittanceAdviceIsPrint = true;
                            RemittanceAdvicePrintCopies = print.Copies;
                            RemittanceAdvicePrinter = print.Printer;
                            RemittanceAdviceReportId = print.ReportId;

                            if (parameters == null)
                                break;
                            RemittanceAdvicePrintWithPdf = GetParameterBoolValue(parameters, FormParameterType.Pdf_to_Jpegger);
                            RemittanceAdvicePrintWithSignature = GetParameterBoolValue(parameters, FormParameterType.With_Signature);
                            break;
                        case FormType.Invoice:

                            InvoiceIsPrint = true;
                            InvoicePrintCopies = print.Copies;
                            InvoicePrinter = print.Printer;
                            InvoiceReportId = print.ReportId;

                            // Only the pdf flag is parameter-driven for invoices. The two-section
                            // and sort flags are never set here.
                            if (parameters == null)
                                break;
                            InvoicePrintWithPdf = GetParameterBoolValue(parameters, FormParameterType.Pdf_to_Jpegger);
                            break;
                        case FormType.Sales_Order:

                            // Sales orders have no parameter-driven flags. Only the base print
                            // values are applied.
                            SalesOrderIsPrint = true;
                            SalesOrderPrintCopies = print.Copies;
                            SalesOrderPrinter = print.Printer;
                            SalesOrderReportId = print.ReportId;
                            break;
                        case FormType.Hold_Shipment:

                            HoldShipmentIsPrint = true;
                            HoldShipmentPrintCopies = print.Copies;
                            HoldShipmentPrinter = print.Printer;
                            HoldShipmentReportId = print.ReportId;
                            break;
                        case FormType.Delivery_Ticket:

                            DeliveryTicketIsPrint = true;
                            DeliveryTicketPrintCopies = print.Copies;
                            DeliveryTicketPrinter = print.Printer;
                            DeliveryTicketReportId = print.ReportId;
                            // The pdf parameter for delivery tickets is stored in
                            // DeliveryTicketPdfToJpegger.
                            DeliveryTicketPdfToJpegger = GetParameterBoolValue(parameters, FormParameterType.Pdf_to_Jpegger);
                            break;
                        case FormType.Packing_List:

                            PackingListIsPrint = true;
                            PackingListPrintCopies = print.Copies;
                            PackingListPrinter = print.Printer;
                            PackingListReportId = print.ReportId;
                            // The pdf parameter for packing lists is stored in
                            // PackingListPdfToJpegger.
                            PackingListPdfToJpegger = GetParameterBoolValue(parameters, FormParameterType.Pdf_to_Jpegger);
                            break;
                        case FormType.Sales_Invoice:

                            SalesInvoiceIsPrint = true;
                            SalesInvoicePrintCopies = print.Copies;
                            SalesInvoicePrinter = print.Printer;
                            SalesInvoiceReportId = print.ReportId;
                            // The pdf parameter for sales invoices is stored in
                            // SalesInvoicePdfToJpegger.
                            SalesInvoicePdfToJpegger = GetParameterBoolValue(parameters, FormParameterType.Pdf_to_Jpegger);
                            break;
                        case FormType.Hold_Tag:

                            HoldTagIsPrint = true;
                            HoldTagPrintCopies = print.Copies;
                            HoldTagPrinter = print.Printer;
                            HoldTagReportId = print.ReportId;
                            break;
                        case FormType.Inventory_Tag:

                            InventoryTagIsPrint = true;
                            InventoryTagPrintCopies = print.Copies;
                            InventoryTagPrinter = print.Printer;
                            InventoryTagReportId = print.ReportId;
                            // The dialog-before-print parameter for inventory tags goes to
                            // InventoryTagPrintWithDialog.
                            InventoryTagPrintWithDialog = GetParameterBoolValue(parameters, FormParameterType.With_Dialog);
                            break;
                        case FormType.Dispatch_Trip_Ticket:

                            DispatchTripTicketIsPrint = true;
                            DispatchTripPrintCopies = print.Copies;
                            DispatchTripTicketPrinter = print.Printer;
                            DispatchTripTicketReportId = print.ReportId;
                            break;
                        case FormType.Container_Tag:

                            ContainerTagIsPrint = true;
                            ContainerTagPrintCopies = print.Copies;
                            ContainerTagPrinter = print.Printer;
                            ContainerTagReportId = print.ReportId;
                            break;
                        case FormType.Dispatch_Work_Order:

                            DispatchWorkOrderTicketIsPrint = true;
                            // Copies for the work order ticket are written to
                            // DispatchWordOrderTicketPrintCopies.
                            DispatchWordOrderTicketPrintCopies = print.Copies;
                            DispatchWorkOrderTicketPrinter = print.Printer;
                            DispatchWorkOrderTicketReportId = print.ReportId;
                            break;
                        case FormType.Dispatch_Agreement:

                            DispatchAgreementIsPrint = true;
                            DispatchAgreementPrintCopies = print.Copies;
                            DispatchAgreementPrinter = print.Printer;
                            DispatchAgreementReportId = print.ReportId;
                            break;
                        case FormType.Add_Remove_Cash:

                            AddRemoveIsPrint = true;
                            AddRemovePrintCopies = print.Copies;
                            AddRemovePrinter = print.Printer;
                            // The add/remove cash form writes its report id to
                            // AddRemoveCashReportId.
                            AddRemoveCashReportId = print.ReportId;
                            break;
                        case FormType.Vin_Form:

                            VinFormIsPrint = true;
                            VinFormPrintCopies = print.Copies;
                            VinFormPrinter = print.Printer;
                            VinFormReportId = print.ReportId;

                            if (parameters == null)
                                break;
                            // The pdf parameter for the vin form goes to VinFormPrintPdf, not
                            // VinFormIsPrintPdf.
                            VinFormPrintPdf = GetParameterBoolValue(parameters, FormParameterType.Pdf_to_Jpegger);
                            break;
                        case FormType.Mailing_Label:

                            // Mailing labels have no IsPrint field. Only copies, report id and
                            // printer are stored.
                            MailingLabelPrintCopies = print.Copies;
                            MailingLabelRepordId = print.ReportId;
                            MailingLabelPrinter = print.Printer;
                            break;
                        case FormType.Dispatch_Container_Tag:

                            // The dispatch container tag report id is stored in
                            // DispatchContainerTagRepordId.
                            DispatchContainerTagIsPrint = true;
                            DispatchContainerTagPrintCopies = print.Copies;
                            DispatchContainerTagRepordId = print.ReportId;
                            DispatchContainerTagPrinter = print.Printer;
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // The user sees the failing message first, then the exception is rethrown.
                    // Forms after the failing one are not applied, and the exception leaves
                    // LoadSettings.
                    MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.PrintFormException) + ": " + ex.Message);
                    // "throw;" keeps the original stack trace. Values already assigned for earlier
                    // forms stay as they were set.
                    throw;
                }
            }
        }

        /// <summary>
        /// Returns a boolean value from parameter settings
        /// </summary>
        /// <param name="parameters"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        private static bool GetParameterBoolValue(IEnumerable<FormSettingsParameterInformation> parameters, FormParameterType type)
        {
            // The first parameter whose type matches wins, and later duplicates are ignored. The
            // types are compared as integers, so ParameterTypeEnum must use the same numbering as
            // FormParameterType.
            if (parameters == null)
                return false;
            var parameter = parameters.FirstOrDefault(par => par.ParameterValue.ParameterTypeEnum == (int)type);
            // A missing parameter reads as false, so an absent option is the same as one switched
            // off.
            return (parameter != null) && parameter.BoolValue;
        }

        /// <summary>
        /// Attempts to get the units of measure item response from the server
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        private static GetUnitsOfMeasureItemResponse GetUnitsOfMeasureItem(GetUnitsOfMeasureItemRequest request)
        {
            // The same "as" cast is used here. A null becomes a populated null response so Success
            // can always be tested.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetUnitsOfMeasureItem(request)) as GetUnitsOfMeasureItemResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetUnitsOfMeasureItemResponse>();
            return response;
        }

        /// <summary>
        /// Returns the string value representing the selected (or default) units of measurement.
        /// </summary>
        /// <param name="uid"></param>
        /// <returns></returns>
        public static string LoadUnitsString(Guid uid)
        {
            // The empty string is the result whenever the lookup fails. The scale loop relies on
            // this to keep the mapped units.
            var code = "";

            var response = GetUnitsOfMeasureItem(new GetUnitsOfMeasureItemRequest { Id = uid });
            // Only a successful response supplies the code. A failed lookup is not reported to the
            // user.
            if (response.Success)
                code = response.UnitsofMeasure.Code;

            return code;
        }

        /// <summary>
        /// Returns the default unit of measure code for commodities
        /// </summary>
        /// <returns></returns>
        public static string GetDefaultUnitOfMeasureCode()
        {
            // The enum value's name is used as the unit code, so renaming a member changes the
            // returned code.
            var selectedWeightType = YardOptions.DefaultScaleWeight;
            var value = selectedWeightType.ToString();
            // If ToString gives an empty result, the code falls back to the LB (pounds) member of
            // DefaultScaleWeight.
            if (!string.IsNullOrEmpty(value))
                return value;
            return DefaultScaleWeight.LB.ToString();
        }
        #endregion Methods

        #region Static buyViewModel List
        /// <summary>
        /// List of buyViewModels in collection
        /// </summary>

        public static readonly ObservableCollection<BuyViewModel> BuyViewModelCollection;

        /// <summary>
        /// The static constructor runs once, before the first member access. Settings therefore
        /// hold defaults even if LoadSettings is never called.
        /// </summary>
        static ComputerSettings()
        {
            // The collection is created here and never reassigned. Bindings to it stay valid
            // across every LoadSettings call, because Initialize does not touch it.
            BuyViewModelCollection = new ObservableCollection<BuyViewModel>();
            // Defaults are set only after the collection exists.
            Initialize();
        }

        /// <summary>
        /// Adds a BuyViewModel to the collection so both, Buy and TwoVehicle share the same model.
        /// </summary>
        /// <param name="viewModel"></param>
        public static void AddViewModel(BuyViewModel viewModel)
        {
            // There is no duplicate check, so adding the same view model twice lists it twice.
            BuyViewModelCollection.Add(viewModel);
        }

        /// <summary>
        /// Removes a BuyViewModel from the collection.
        /// </summary>
        /// <param name="viewModel"></param>
        public static void RemoveViewModel(BuyViewModel viewModel)
        {
            // Remove takes out only the first matching entry. A view model that is not present is
            // ignored without an error.
            BuyViewModelCollection.Remove(viewModel);
        }


        #endregion Static buyViewModel List
    }
}
