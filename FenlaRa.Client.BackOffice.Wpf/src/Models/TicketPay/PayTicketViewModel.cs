/*
 * Holds the view-model state for paying a ticket and builds the toolbar actions and commands that
 * drive a payment. Both public constructors go through the private constructor, which creates the
 * currency handler and loads role permissions. They then set one ticket key and run Initialize,
 * which sets the certificate-rule and auto-pay flags, calls LoadData and hooks Closed. Signature,
 * fingerprint and photo capture open a capture view once; when it ends with continue or skip,
 * SaveForm runs. OnClosed posts a clear-session request and unhooks and drops the currency handler
 * and line-item alert handlers.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Buy;
using FenlaRa.Client.BackOffice.Wpf.Models.Customer;
using FenlaRa.Devices;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.TicketPay
{
    public partial class PayTicketViewModel : IdentifiableViewModel
    {
        #region Private Variables

        /// <summary>
        /// FingerprintScannerInterface is compared with this value: when they match, the
        /// fingerprint joins the combined device-capture action, otherwise it gets its own manual
        /// fingerprint action.
        /// </summary>
        private const int UsbFingerprintScannerInterface = 1;

        private List<AccountPayableLineItemInformation> _apLineItemsToValidate = new List<AccountPayableLineItemInformation>();
        /// <summary>
        /// Set only when an automatic (non-manual) capture view ends with continue or skip; once
        /// true, CaptureSigPrintAndPic skips the capture view and saves directly.
        /// </summary>
        private bool detailsCaptured;

        private PayByCheckModel _checkData = new PayByCheckModel();

        #endregion

        #region Private Properties

        private ContentControl _ccPanel;
        private Brush _noCertificateImage;
        private string _noImageText;
        private string _certificateNumber;
        private byte[] _certificateImage;
        private bool _certificateRulesOn;
        public bool TicketChanged;

        private decimal _apBalance;

        private readonly AccountPayableLineItemInformation _selectedAplineItemToValidate =
            new AccountPayableLineItemInformation();

        private TicketInformation _ticketInfo = new TicketInformation();

        private ObservableCollection<AccountPayableLineModel> _apLineItems =
            new ObservableCollection<AccountPayableLineModel>();

        private bool _canUnlockTicket;

        private bool _canVoidPayment;
        private decimal _cashPaidToday;
        private decimal _cashRemainderPaid;

        private string _formDisclaimer;

        private bool _isAutoPay;
        private bool _isVoid;
        private bool _overridePaymethodWithCash;

        private string _padDisclaimer;

        private decimal _paidAmount;
        private string _payToCompany;
        private string _payToFirstName;
        private string _payToLastName;

        private long _receiptNumber;

        private AccountPayableLineModel _selectedApLineItem;
        private bool _ticketLoaded;

        private decimal _totalVoidAmount;

        private decimal _amountDue;
        private decimal _unallocatedAmount;
        private Guid _userId;
        private string _voidReceiptNumber;
        private DateTime _paidDate;

        private ViewAction _viewCustomerIdCmd;
        private ViewAction payLineCommand;
        private List<long> unpaidTickets;
        private ViewAction payMultipleCustomerTicketsCommand;
        private ViewAction voidLineCommand;
        private decimal drawerBalance;
        private decimal _paidAmountInAssignedCurrency;
        private decimal _amountDueInAssignedCurrency;
        private decimal _unallocatedAmountInAssignedCurrency;
        private string _customerLastName;
        private string _customerFirstName;
        private string _customerCompany;
        private Guid _ticketHeadId;
        private ViewAction _editCustomerCmd;
        private ViewAction _viewCertificatesCommand;
        private string _barcode = "0";
        /// <summary>
        /// Starts collapsed; the certificate panel is hidden until something changes this value.
        /// </summary>
        private Visibility _certificatesVisibility = Visibility.Collapsed;

        #endregion

        #region Constructor

        /// <summary>
        /// Shared by both public constructors through this(), so the currency handler exists and
        /// its Alert handler is attached before Initialize calls LoadData.
        /// </summary>
        private PayTicketViewModel()
        {
            LoadCurrencyHandler();
            LoadRolePermissions();
        }

        public PayTicketViewModel(Guid ticketId)
            : this()
        {
            // Each public constructor sets one key and resets the other to its empty value (0 or
            // Guid.Empty) before Initialize runs.
            TicketHeadId = ticketId;
            TicketNumber = 0L;
            Initialize();
        }

        public PayTicketViewModel(long ticketNumber)
            : this()
        {
            TicketHeadId = Guid.Empty;
            TicketNumber = ticketNumber;
            Initialize();
        }

        private void LoadCurrencyHandler()
        {
            TicketCurrencyHandler = new TicketCurrencyHandlerViewModel();
            TicketCurrencyHandler.Alert += OnTicketCurrencyHandlerAlert;
        }

        /// <summary>
        /// Only the TicketIdSet alert is acted on; it reloads the ticket head's conversion factor
        /// at close, and every other alert type is ignored.
        /// </summary>
        void OnTicketCurrencyHandlerAlert(object sender, AlertEventArgs args)
        {
            AlertType alert = args.AlertType;

            if (alert != AlertType.TicketIdSet)
                return;

            TicketCurrencyHandler.LoadTicketHeadCurrencyConversionFactorAtClose();
        }

        public TicketCurrencyHandlerViewModel TicketCurrencyHandler { get; set; }

        public Guid? CurrencyId { get; set; }

        #endregion

        #region Private Methods

        /// <summary>
        /// Must run after TicketHeadId and TicketNumber are set, because it ends by calling
        /// LoadData.
        /// </summary>
        private void Initialize()
        {
            // Are we in rule mode
            _certificateRulesOn = YardOptions.RulesEngineFileName.ToLower().Contains("certificate");

            //
            // Set the auto pay flag, in which case the sales person will not be able to change the payment type
            //
            if (YardOptions.EnableCashAutoPay || YardOptions.EnableCheckAutoPay || YardOptions.EnableEzCashAutoPay)
                _isAutoPay = true;

            // Runs after _certificateRulesOn and _isAutoPay are set and before LoadData.
            NotifyChanged("");

            // Load the ticket associated with this pay
            LoadData(true);
            // Subscribed last, so the cleanup in OnClosed is attached only after the first load
            // has been started.
            Closed += OnClosed;
        }

        /// <summary>
        /// Runs on close. It first posts a clear-session request built from CurrentSession, then
        /// releases event handlers and references. The currency handler is unsubscribed before
        /// Dispose and is null afterwards.
        /// </summary>
        public void OnClosed(object sender, EventArgs e)
        {
            //
            // This needs to be here to fix a memory leak.  When the view model is closed out without a save,
            // sometimes actions happen in such an order that it will not do a final save, so objects out there are holding us up
            // and this will never be garbage collected
            //
            var request = new SaveTicketRequest();
            request.CurrentSession = SessionHelper.ProcessSession(CurrentSession, CurrentSession.ItemIds, this);
            SessionHelper.PostServiceClearSession(request, CurrentSession.ModelId, CurrentSession.SessionId);

            // Clear the currency handler upon exit.
            TicketCurrencyHandler.Alert -= OnTicketCurrencyHandlerAlert;
            TicketCurrencyHandler.Dispose();
            TicketCurrencyHandler = null;

            //
            // Help GC with events
            //
            if (ApLineItems != null)
            {
                // Only a non-empty list is cleared and set to null; an empty list is left in place
                // with no handlers to detach.
                if (ApLineItems.Any())
                {
                    foreach (var ap in ApLineItems)
                    {
                        ap.Alert -= OnAccountPayableLineAlert;
                    }
                    ApLineItems.Clear();
                    ApLineItems = null;
                }
            }

            if (_apLineItemsToValidate != null)
            {
                if (_apLineItemsToValidate.Any())
                {
                    _apLineItemsToValidate.Clear();
                    _apLineItemsToValidate = null;
                }
            }

            _checkData = null;
            _ticketInfo = null;
        }

        /// <summary>
        /// Adds the toolbar actions, adding the signature, fingerprint and combined capture entries
        /// only when the matching ComputerSettings flags are on. It then builds the bound commands
        /// for paying, voiding, editing the customer and viewing certificates.
        /// </summary>
        private void LoadActions()
        {
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.PRINT_TICKET),
                execute: (a, o) => PrintReceipt()));

            //
            // If we allow manual signature capture, show the signature opener
            //
            if (ComputerSettings.AllowManualSignature && ComputerSettings.MobileSignatureEnabled)
                Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.ACQUIRE_SIGNATURE),
                    execute: (a, o) => SignatureCapture(true), brushResourceKey: "CODE.Framework-Icon-Upload"));

            //
            // If we allow manual fingerprint capture, show the fingerprint opener
            //
            if (ComputerSettings.AllowManualFingerprint
                && ComputerSettings.FingerprintScannerInterface != UsbFingerprintScannerInterface)
                Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.ACQUIRE_THUMBPRINT),
                    execute: (a, o) => PayTicketThumbprintReader(true), brushResourceKey: "CODE.Framework-Icon-Upload"));

            // Each flag needs both the device setting and the matching manual-capture or camera
            // setting; any one of them being true adds the combined capture action.
            var enableSignature = ComputerSettings.UsbSignatureEnabled && ComputerSettings.AllowManualSignature;
            var enableUsbFingerprint = ComputerSettings.FingerprintScannerInterface
                        == UsbFingerprintScannerInterface && ComputerSettings.AllowManualFingerprint;
            var enablePicture = ComputerSettings.DoesCashierCameraPause &&
                                !String.IsNullOrEmpty(ComputerSettings.CustomerFaceImageCamera);

            if (enableSignature || enableUsbFingerprint || enablePicture)
            {
                // If we enabled the device to take device's signature, fingerprint, or picture, show the sign and fingerprint capture and picture taking option
                string caption = GetManualCaptureCaption(enableSignature, enableUsbFingerprint, enablePicture);

                Actions.Add(new ViewAction(caption,
                    execute: (a, o) => CaptureSigPrintAndPic(enableSignature, enableUsbFingerprint, enablePicture, true)));
            }

            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.TICKET_PAY_PAY_LINE),
                    execute: (a, o) => AddNewLineItem(), canExecute: (a, o) => CanAddLine()));

            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.CERTIFICATE_SEARCH_TITLE),
                execute: (a, o) => ViewCertificates(), canExecute: (a, o) => TicketInfo != null && CertificatesAvailable));

            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.COMMON_BUTTON_CLOSE),
                true, (a, o) => ValidateFormBeforeClosing(), brushResourceKey: "CODE.Framework-Icon-ClosePane"));


            // Returns at once if CanPayLine is false. IsPayingLine is then set to true and the
            // command is re-queried before PayLine runs. The flag stays true for about two seconds
            // afterwards, polling the stopwatch every 10 ms without blocking the UI thread, before
            // it is cleared and the command re-queried again.
            PayLineCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.TICKET_PAY_PAY_FULL_LINE),
                execute: async (a, o) =>
                {
                    if (!CanPayLine()) return;
                    IsPayingLine = true;
                    PayLineCommand?.InvalidateCanExecute();
                    PayLine();
                    var _stopWatch = new Stopwatch();
                    _stopWatch.Start();

                    while (_stopWatch.ElapsedMilliseconds < 2000)
                    {
                        await Task.Delay(10);
                    }
                    IsPayingLine = false;
                    PayLineCommand?.InvalidateCanExecute();
                }
            , canExecute: (a, o) => CanPayLine());

            // Runs PayMultipleCustomerTickets with no canExecute, so it is always enabled.
            PayMultipleCustomerTicketsCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.TICKET_PAY_MULTIPLE_CUSTOMER_TICKETS),
                    execute: (a, o) => PayMultipleCustomerTickets());
            // The void command only calls CanVoidSelectedLineItem; any voiding that follows is up
            // to that method.
            VoidLineCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.TICKET_PAY_PAY_VOID_LINE),
                execute: (a, o) => CanVoidSelectedLineItem());

            // Edit customer
            EditCustomerCmd = new ViewAction("Edit Customer", execute: (a, o) => EditCustomer());

            // Certificates
            ViewCertificatesCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.CERTIFICATE_SEARCH_TITLE), execute: (a, o) => ViewCertificates(),
            canExecute: (a, o) => TicketInfo != null && CertificatesAvailable);

            ViewCustomerIdCmd = new ViewAction("Enlarge", execute: (a, o) => ViewCustomerImage());
        }

        /// <summary>
        /// Builds the combined capture caption. A signature or fingerprint part is added only when
        /// its flag is set and DeviceManager returns a device of that type, while the photo part
        /// depends on the flag alone. For example, signature on with a pad found, fingerprint off
        /// and picture on gives the capture text, a space, the signature text, "/" and the ID-photo
        /// text. With no parts, only the capture text and trailing space remain.
        /// </summary>
        private string GetManualCaptureCaption(bool enableSignature, bool enableFingerprint, bool enablePicture)
        {
            string caption = Helper.GetTextOptionsText(TextBindingName.BUTTON_DEVICE_CAPTURE) + " ";

            bool signatureDeviceAvailable = enableSignature &&
                                            DeviceManager.Instance.GetDeviceByType<ISignaturePad>() != null;
            bool fingerDeviceAvailable = enableFingerprint &&
                                         DeviceManager.Instance.GetDeviceByType<IFingerPrintReader>() != null;

            if (signatureDeviceAvailable)
                caption += Helper.GetTextOptionsText(TextBindingName.SIGNATURE);
            if (fingerDeviceAvailable)
            {
                if (signatureDeviceAvailable)
                    caption += "/";
                caption += Helper.GetTextOptionsText(TextBindingName.FINGERPRINT);
            }
            if (enablePicture)
            {
                if (signatureDeviceAvailable || fingerDeviceAvailable)
                    caption += "/";
                caption += Helper.GetTextOptionsText(TextBindingName.ID_PHOTO);
            }
            return caption;
        }

        /// <summary>
        /// Capture the signature, fingerprint, and picture of the desired device.
        /// </summary>
        /// <param name="enableSignature">Set this flag to true to capture the name signature</param>
        /// <param name="enableFingerPrint">Set this flag to true to capture device's fingerprint image</param>
        /// <param name="enablePicture">Set this flag to true to capture the customer or the item picture</param>
        /// <param name="isManualCapture">Identifies if the capture is being called from the manual capture button</param>
        private void CaptureSigPrintAndPic(bool enableSignature, bool enableFingerPrint, bool enablePicture,
            bool isManualCapture = false)
        {
            // Sets the disclaimer text before either branch runs, so it is ready when the capture
            // view opens.
            SetDisclaimerText();

            var resultsSink = new ViewResultEventSinks();
            // Handles the capture view closing. A result whose model is not a
            // CaptureSignatureFingerprintAndPictureViewModel, or that ended without continue or
            // skip, does nothing.
            resultsSink.ViewClosed += (s, args) =>
            {
                CaptureSignatureFingerprintAndPictureViewModel model =
                    args.ViewResult.Model as CaptureSignatureFingerprintAndPictureViewModel;
                if (model != null)
                {
                    if (model.ContinuePressed || model.SkipPressed)
                    {
                        // A manual capture never marks details as captured and never saves the
                        // form; only the automatic pay flow does.
                        if (isManualCapture == false)
                        {
                            detailsCaptured = true;
                            SaveForm(true, false);
                        }
                    }
                }
            };

            // Opens the capture view only if some capture is enabled and details were not captured
            // yet. The view gets this view model as ptvm, and the sink above handles its close.
            if ((enableSignature || enableFingerPrint || enablePicture) && (!detailsCaptured))
            {
                Controller.Action("TicketPay", "CaptureSignatureFingerprintAndPicture",
                    new
                    {
                        enableSignature,
                        enableFingerPrint,
                        enablePicture,
                        ptvm = this
                    }, resultsSink);
            }
            else
            {
                // With nothing to capture, or details already captured, an automatic call saves
                // straight away while a manual call does nothing.
                if (isManualCapture == false)
                {
                    SaveForm(true, false);
                }
            }
        }

        private CustomerListDataViewModel CurrentCustomer { get; set; }

        private void PayMultipleCustomerTickets()
        {
            // Closes this view before opening the tickets-by-customer view for the same PayToId,
            // so both are not open at once.
            Controller.CloseViewForModel(this);
            Controller.Action("TicketPay", "TicketsByCustomer", new { PayeeId = TicketInfo.PayToId });
        }

        private void PrintDocs()
        {
            PrintReceipt();
        }

        private void ViewCustomerImage()
        {
            // With no certificate image there is nothing to enlarge, so the viewer is not opened.
            if (CertificateImage == null) return;
            Controller.Action("Shared", "ImageViewer",
                new { value = CertificateImage, fitPercentage = 1.0 });
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Calls GetAccountPayable on the back-office service. The "as" cast yields null when the
        /// result is not a GetAccountPayableResponse, and a null result is then replaced by
        /// ServiceHelper.PopulateNullResponse, so callers always receive a response object.
        /// </summary>
        private static GetAccountPayableResponse GetAccountPayable(GetAccountPayableRequest request)
        {
            var serviceHelper = new ServiceHelper();
            var response = serviceHelper.Call<IBackOfficeService>(service => service.GetAccountPayable(request)) as GetAccountPayableResponse;

            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetAccountPayableResponse>();

            return response;
        }

        #endregion
    }
}
