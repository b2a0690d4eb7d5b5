/*
 * Drives the cashier screen that pays a customer's account-payable line items as one batch and
 * then prints the paperwork. After a customer is picked, SetPayables fills ApLineItemCollection,
 * and a pending settlement can preselect items. PaySelected totals SelectedApLineItems into
 * PaymentBatch and obtains ReceiptNumber; PayTickets evaluates rules and runs a
 * PayTicketProcedureViewModel whose default completion is PaySelectedImplementation. That method
 * asks about a cash deduction, PaySelectedPaymentMethodImplementation rounds and confirms the
 * amount, and a per-method handler ends either in SavePaymentBatch or in releasing
 * LockScreenHelper. PaymentBatch, ReceiptNumber, Settlement, CheckData and BarCode are shared
 * state, so the print methods read whatever the last pay run left in them. Service calls go
 * through static wrappers that substitute a populated null response when the reply is null or of
 * another type, and closing the view unlocks the loaded tickets and clears the session.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Linq;
using System.Collections.ObjectModel;
using System.Runtime.Remoting.Messaging;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Certificate;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Classes.Messaging;
using FenlaRa.Client.BackOffice.Wpf.Models.Customer;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.BackOffice.Wpf.Models.User;
using FenlaRa.Client.Helpers.Extensions;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information.Session;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.Security;
using Control = System.Windows.Controls.Control;
using MessageBoxResult = CODE.Framework.Wpf.Mvvm.MessageBoxResult;

namespace FenlaRa.Client.BackOffice.Wpf.Models.TicketPay
{
    /// <summary>
    /// Derived views supply ClearApLineItems and may set the response and load callbacks below;
    /// everything else, from customer lookup to saving and printing, is shared here.
    /// </summary>
    public abstract class BatchPaymentBaseViewModel : CurrencyBaseViewModel
    {
        /// <summary>
        /// Every payable loaded for the customer, including locked ones that SetPayables marks as
        /// not approved; ticket unlocking and image mapping work over this whole list, not just the
        /// selection.
        /// </summary>
        private ObservableCollection<ApLineItemPayModel> _apLineItemCollection;

        /// <summary>
        /// Passed by PaySelected into PayTickets, where PrepareRuleVariables appends one
        /// rule-evaluation copy per selected item without clearing it first.
        /// </summary>
        private List<AccountPayableLineItemInformation> _apLineItemsToValidate;

        /// <summary>
        /// Starts as "0" from InitializePayTicketBase; the EzCash path writes the voucher barcode
        /// straight into this field, so no BarCode change notification is raised for that
        /// assignment.
        /// </summary>
        private String _barcode;

        /// <summary>
        /// When true, and the yard and computer settings allow it, GetPayTicketProcedure adds the
        /// step that saves the customer ID image.
        /// </summary>
        private bool _customerChanged;

        /// <summary>
        /// Filled from the service by GetCustomerDefaultPaymentMethod; it is shown in the display
        /// text even when the yard does not offer that method for selection.
        /// </summary>
        private PaymentMethod _customerDefaultPaymentMethod;

        private String _formDisclaimer;

        private String _padDisclaimer;

        /// <summary>
        /// Built once by LoadPaymentMethods during construction, so yard payment options read at
        /// that moment decide which methods the cashier can choose.
        /// </summary>
        private ObservableCollection<PaymentMethodModel> _paymentMethodCollection;

        /// <summary>
        /// The items being paid; PaySelected sums their AmountDueInAssignedCurrency into
        /// PaymentBatch.TotalAmount and SaveSettlement links them to the settlement.
        /// </summary>
        private ObservableCollection<ApLineItemPayModel> _selectedApLineItems;

        /// <summary>
        /// Receives the customer id, payment method and batch total from PrepareRuleVariables
        /// before rules are evaluated.
        /// </summary>
        private AccountPayableLineItemInformation _selectedApLineItemToValidate;

        /// <summary>
        /// Backing field for SelectedCustomer; most pay, save and print paths dereference it, so
        /// they expect a customer to be selected.
        /// </summary>
        private CustomerListDataViewModel _selectedCustomer;

        private PaymentMethodModel _selectedPaymentMethod;

        /// <summary>
        /// Sent unchanged with the save request; PaySelected only guarantees it is not null.
        /// </summary>
        private List<TicketHeadCustomerAndVehicleInformation> _ticketUpdateList;

        /// <summary>
        /// Holds the credit-card entry panel; a new panel replaces it on each credit-card payment.
        /// </summary>
        private ContentControl _ccPanel;

        /// <summary>
        /// The pay paths below release this lock on cancel, on failure and after the save reply, so
        /// each new exit path from a payment needs its own UnlockScreen call.
        /// </summary>
        protected LockScreenHelper LockScreenHelper = new LockScreenHelper();

        /// <summary>
        /// Collects successful save responses when HandleSavePaymentBatchesResponseAction is used
        /// instead of the single-response action; created on first use.
        /// </summary>
        public List<SavePaymentBatchResponse> PostCardResponseList { get; set; }

        /// <summary>
        /// Number of successful saves to wait for before HandleSavePaymentBatchesResponseAction
        /// fires; while null that callback never fires.
        /// </summary>
        public int? SaveCount { get; set; }

        /// <summary>
        /// Incremented on each successful save in the multi-response mode and compared with
        /// SaveCount; nothing in this class resets it.
        /// </summary>
        public int Counter { get; set; }
        /// <summary>
        /// Caption shown with NoCertificateImage when neither a certificate nor an ID image is
        /// available.
        /// </summary>
        private string _noImageText;

        /// <summary>
        /// Set to "No Cash Card" by LoadCertificate or "No ID Image" by LoadDriversLicense.
        /// </summary>
        public string NoImageText
        {
            get { return _noImageText; }
            set { _noImageText = value; NotifyChanged("NoImageText"); }
        }

        /// <summary>
        /// Placeholder icon brush; setting it also refreshes NoCertificateImageVisibility, which
        /// depends on it.
        /// </summary>
        private System.Windows.Media.Brush _noCertificateImage;

        /// <summary>
        /// Once set to an icon, it stays set for later customers, because the load methods only
        /// assign it and never clear it.
        /// </summary>
        public System.Windows.Media.Brush NoCertificateImage
        {
            get { return _noCertificateImage; }
            set { _noCertificateImage = value; NotifyChanged("NoCertificateImage"); NotifyChanged("NoCertificateImageVisibility");}
        }

        private string _certificateNumber;

        /// <summary>
        /// Holds the certificate image bytes, the fallback card PDF, or the customer ID image,
        /// depending on which load method ran last.
        /// </summary>
        private byte[] _certificateImage;

        /// <summary>
        /// The setter notifies CertificateImageVisibility as well, because that property is
        /// computed from this value.
        /// </summary>
        public byte[] CertificateImage
        {
            get { return _certificateImage; }
            set { _certificateImage = value; NotifyChanged("CertificateImage"); NotifyChanged("CertificateImageVisibility"); }
        }

        /// <summary>
        /// Collapsed whenever no bytes are loaded, including after LoadCertificate clears the image
        /// at its start.
        /// </summary>
        public Visibility CertificateImageVisibility
        {
            get { return CertificateImage != null ? Visibility.Visible : Visibility.Collapsed; }
        }

        /// <summary>
        /// Follows NoCertificateImage rather than CertificateImage, so both panels can be visible
        /// at once.
        /// </summary>
        public Visibility NoCertificateImageVisibility
        {
            get { return NoCertificateImage != null ? Visibility.Visible : Visibility.Collapsed; }
        }

        public DateTime SettlementPostingDate { get; set; }

        /// <summary>
        /// Replacing the collection raises a change notification; adding to it relies on the
        /// ObservableCollection's own events.
        /// </summary>
        public ObservableCollection<ApLineItemPayModel> ApLineItemCollection
        {
            get { return _apLineItemCollection; }
            set
            {
                _apLineItemCollection = value;
                NotifyChanged("ApLineItemCollection");
            }
        }

        /// <summary>
        /// Replaced only through the setter; PrepareRuleVariables adds to whatever list is current.
        /// </summary>
        public List<AccountPayableLineItemInformation> ApLineItemsToValidate
        {
            get { return _apLineItemsToValidate; }
            set
            {
                _apLineItemsToValidate = value;
                NotifyChanged("ApLineItemsToValidate");
            }
        }

        /// <summary>
        /// Sent as the Barcode parameter on the cashier receipt and on the remittance advice; a
        /// remittance preview overwrites it with a fixed value.
        /// </summary>
        public String BarCode
        {
            get { return _barcode; }
            set
            {
                _barcode = value;
                NotifyChanged("BarCode");
            }
        }

        /// <summary>
        /// Filled from the check dialog in PayByCheckClosed; PrintApCheck reads its CheckAccountId
        /// and PrintReceipt reads its CheckNumber whatever the payment method.
        /// </summary>
        public PayByCheckModel CheckData { get; set; }

        public bool CustomerChanged
        {
            get { return _customerChanged; }
            set
            {
                _customerChanged = value;
                NotifyChanged("CustomerChanged");
            }
        }

        /// <summary>
        /// Also refreshes DefaultPaymentMethodDisplay, which is derived from this value.
        /// </summary>
        public PaymentMethod CustomerDefaultPaymentMethod
        {
            get { return _customerDefaultPaymentMethod; }
            set
            {
                _customerDefaultPaymentMethod = value;
                NotifyChanged("CustomerDefaultPaymentMethod");
                NotifyChanged("DefaultPaymentMethodDisplay");
            }
        }

        /// <summary>
        /// Builds the name through Helper.GetCustomerName from first, last and company; returns an
        /// empty string while no customer is selected.
        /// </summary>
        public string CustomerName
        {
            get
            {
                if (SelectedCustomer != null)
                {
                        return Helper.GetCustomerName(new BasicCustomerInformation
                        {
                            FirstName = SelectedCustomer.FirstName,
                            LastName = SelectedCustomer.LastName,
                            Company = SelectedCustomer.Company
                        });
                }
                return "";
            }
        }

        /// <summary>
        /// Shows the enum name with underscores turned into spaces, so a member named A_B displays
        /// as "A B"; None shows as an empty string.
        /// </summary>
        public String DefaultPaymentMethodDisplay
        {
            get
            {
                return CustomerDefaultPaymentMethod == PaymentMethod.None
                    ? String.Empty
                    : CustomerDefaultPaymentMethod.ToString().Replace("_", " ");
            }
        }
        /// <summary>
        ///     This disclaimer gets printed as part of the receipt
        /// </summary>
        public String FormDisclaimer
        {
            get { return _formDisclaimer; }
            set
            {
                _formDisclaimer = value;
                NotifyChanged("FormDisclaimer");
            }
        }

        /// <summary>
        /// Derived views assign these commands; this class only stores them.
        /// </summary>
        public ViewAction GetCustomerCommand { get; set; }

        public ViewAction GetYardCommand { get; set; }
        public ViewAction EditCustomerCmd { get; set; }

        public ViewAction ViewCustomerIdCmd { get; set; }

        /// <summary>
        /// When set, each successful save is passed to it and the multi-response action is skipped.
        /// </summary>
        public Action<SavePaymentBatchResponse> HandleSavePaymentBatchResponseAction { get; set; }
        /// <summary>
        /// Used only when the single-response action is null; it receives the collected list once
        /// Counter equals SaveCount.
        /// </summary>
        public Action<List<SavePaymentBatchResponse>> HandleSavePaymentBatchesResponseAction { get; set; }
        /// <summary>
        /// Invoked after a customer is picked in the lookup, after the default payment method
        /// request has been started.
        /// </summary>
        public Action LoadDataAction { get; set; }
        /// <summary>
        ///     This is a disclaimer that gets printed on when you pay a transaction on a pad, it is the last thing the user sees to
        ///     "Read and Agree"
        /// </summary>
        public String PadDisclaimer
        {
            get { return _padDisclaimer; }
            set
            {
                _padDisclaimer = value;
                NotifyChanged("PadDisclaimer");
            }
        }

        /// <summary>
        /// Carries the running total, the rounding and cash-remainder amounts, the customer id and
        /// the ids of items to pay from PaySelected through to SavePaymentBatch.
        /// </summary>
        public PaymentBatchModel PaymentBatch { get; set; }

        /// <summary>
        /// Rebinding to a new collection notifies the view; LoadPaymentMethods assigns it once with
        /// all methods already added.
        /// </summary>
        public ObservableCollection<PaymentMethodModel> PaymentMethodCollection
        {
            get { return _paymentMethodCollection; }
            set
            {
                _paymentMethodCollection = value;
                NotifyChanged("PaymentMethodCollection");
            }
        }

        /// <summary>
        /// Null until a settlement is picked or PaySelected creates one; a SettlementNumber of 0
        /// means no number has been assigned yet. Each save reply replaces it with a new empty
        /// instance.
        /// </summary>
        public SettlementInformation Settlement { get; set; }

        /// <summary>
        /// Set by PaySelected from a new settlement number or from the picked settlement; it keys
        /// the saved batch, every printed form, the PDF file name and the image mapping.
        /// </summary>
        public long ReceiptNumber { get; set; }
        
        public bool SaveScan { get; set; }

        /// <summary>
        /// Replacing the collection raises a notification, but TotalAmountSelectedDisplay is
        /// refreshed only where code notifies it explicitly.
        /// </summary>
        public ObservableCollection<ApLineItemPayModel> SelectedApLineItems
        {
            get { return _selectedApLineItems; }
            set
            {
                _selectedApLineItems = value;
                NotifyChanged("SelectedApLineItems");
            }
        }

        /// <summary>
        /// InitializePayTicketBase starts it as an empty instance so PrepareRuleVariables can write
        /// into it.
        /// </summary>
        public AccountPayableLineItemInformation SelectedApLineItemToValidate
        {
            get { return _selectedApLineItemToValidate; }
            set
            {
                _selectedApLineItemToValidate = value;
                NotifyChanged("SelectedApLineItemToValidate");
            }
        }

        /// <summary>
        /// Besides raising the display notifications, the setter re-evaluates command availability
        /// and starts GetMessage, so every assignment of a non-null customer fetches and shows that
        /// customer's cashier messages.
        /// </summary>
        public CustomerListDataViewModel SelectedCustomer
        {
            get { return _selectedCustomer; }
            set
            {
                _selectedCustomer = value;
                NotifyChanged("SelectedCustomer");
                NotifyChanged("SelectedCustomerNumberDisplay");
                NotifyChanged("SelectedCustomerAddressDisplay");
                NotifyChanged("SelectedCustomerNameDisplay");
                NotifyChanged("SelectedCustomerPhoneDisplay");
                NotifyChanged("SelectedCustomerInfoDisplay");
                InvalidateAllActions();
                GetMessage();
            }
        }

        /// <summary>
        /// Appends address1, address2, city, state and zip through the Concatenate extension, with
        /// a new line before address2 and city, ", " before state and a space before zip; empty
        /// with no customer.
        /// </summary>
        public string SelectedCustomerAddressDisplay
        {
            get
            {
                var result = string.Empty;
                if (SelectedCustomer == null) return result;
                result = result.Concatenate(SelectedCustomer.Address1);
                result = result.Concatenate(SelectedCustomer.Address2, Environment.NewLine);
                result = result.Concatenate(SelectedCustomer.City, Environment.NewLine);
                result = result.Concatenate(SelectedCustomer.State, ", ");
                result = result.Concatenate(SelectedCustomer.Zip, " ");
                return result;
            }
        }

        /// <summary>
        /// Phone followed by the extension with ", Ext. " as the separator; empty with no customer.
        /// </summary>
        public string SelectedCustomerPhoneDisplay
        {
            get
            {
                var result = string.Empty;
                if (SelectedCustomer == null) return result;
                result = result.Concatenate(SelectedCustomer.Phone);
                result = result.Concatenate(SelectedCustomer.Extension, ", Ext. ");
                return result;
            }
        }

        /// <summary>
        /// Drives rounding, deductions, handler dispatch and the procedure steps; several methods
        /// read its PaymentMethod without a null check, so they run only after IsValidSelection or
        /// after a default has been chosen.
        /// </summary>
        public PaymentMethodModel SelectedPaymentMethod
        {
            get { return _selectedPaymentMethod; }
            set
            {
                _selectedPaymentMethod = value;
                NotifyChanged("SelectedPaymentMethod");
            }
        }

        /// <summary>
        ///     This contains all of the tickets that need updated at the time of payment
        /// </summary>
        public List<TicketHeadCustomerAndVehicleInformation> TicketUpdateList
        {
            get { return _ticketUpdateList; }
            set
            {
                _ticketUpdateList = value;
                NotifyChanged("TicketUpdateList");
            }
        }

        /// <summary>
        /// Sums the selected items in their assigned currency and formats with the current culture,
        /// so 10.50 and 4.25 show as 14.75 in that culture's currency format after the label text.
        /// </summary>
        public string TotalAmountSelectedDisplay
        {
            get
            {
                var total = SelectedApLineItems.Sum(x => x.AmountDueInAssignedCurrency);
                return String.Format("{0}: {1}", Helper.GetTextOptionsText(TextBindingName.COMMAS_SEPARATE_PAYMENT), total.ToString("C2"));
            }
        }

        /// <summary>
        /// Ticket head ids awaiting unlock; UnlockTickets removes the ids it unlocked once the
        /// service reports success, and closing the view clears it.
        /// </summary>
        public List<Guid> UnlockCollection { get; set; }

        /// <summary>
        /// Lets derived views gate commands on whether a customer has been picked.
        /// </summary>
        protected bool CustomerSelected
        {
            get { return SelectedCustomer != null; }
        }

        /// <summary>
        /// Runs InitializePayTicketBase first, so the payment method list, PaymentBatch, CheckData
        /// and the selection collections exist before any binding reads them.
        /// </summary>
        protected BatchPaymentBaseViewModel()
        {
            InitializePayTicketBase();
            // Replaces the collection created a moment earlier by InitializePayTicketBase with
            // another empty one.
            ApLineItemCollection = new ObservableCollection<ApLineItemPayModel>();
            // On close, unlocks the tickets of all loaded items and then clears the session
            // entries held for them.
            Closed += (sender, args) =>
            {
                // No ticket list is passed, so the distinct ticket heads of ApLineItemCollection
                // are unlocked asynchronously and failures are not reported.
                UnlockTickets(true);
                // Clears the list at once; the asynchronous unlock reply later removes ids from
                // the already empty list.
                UnlockCollection.Clear();
                SaveTicketRequest saveTicketRequest = new SaveTicketRequest();
                // Uses the session's own ItemIds, unlike SavePaymentBatch, which processes only
                // the selected ticket heads.
                saveTicketRequest.CurrentSession = SessionHelper.ProcessSession(CurrentSession, CurrentSession.ItemIds, this);
                SessionHelper.PostServiceClearSession(saveTicketRequest, CurrentSession.ModelId,
                           CurrentSession.SessionId);
            };
        }

        /// <summary>
        /// Opens the customer lookup view with a Customer contact type; the choice comes back
        /// through GetCustomerClosed when that view closes. Virtual so derived views can swap the
        /// lookup.
        /// </summary>
        public virtual void GetCustomer()
        {
            var sink = new ViewResultEventSinks();
            sink.ViewClosed += GetCustomerClosed;

            Controller.Action("Customer", "CustomerLookupActiveOnly", new { contactLookupType = ContactLookupType.Customer }, sink);
        }

        /// <summary>
        /// Prints a check only when check printing is enabled on this computer; the account and its
        /// printer are both found by CheckData.CheckAccountId, so CheckData must already hold the
        /// paid check's details.
        /// </summary>
        public void PrintApCheck(Guid checkId)
        {
            if (!ComputerSettings.IsCheckPrinting) return;

            // The account must exist and have a check report form; otherwise an error is sent and
            // nothing prints.
            var checkingAccount = YardOptions.AccountDataList.FirstOrDefault(a => a.Id == CheckData.CheckAccountId);
            if (checkingAccount == null || !checkingAccount.CheckReportFormId.HasValue)
            {
                Messenger.SendMessage("", "Could not load Checking account details", MessageBoxButtons.OK, ApplicationStatus.Error, null);
                return;
            }

            // Each checking account has its own printer entry on this computer; a missing entry or
            // empty printer name stops printing.
            var printerSetting = ComputerSettings.CheckPrinterList.FirstOrDefault(p => p.CheckAccountId == CheckData.CheckAccountId);
            if (printerSetting == null || string.IsNullOrEmpty(printerSetting.CheckReportPrinter))
            {
                Messenger.SendMessage("", "Printer configuration for Checking Account is invalid", MessageBoxButtons.OK, ApplicationStatus.Error, null);
                return;
            }

            // The copy count is sent as invariant-culture text, and the check id is the filter
            // that selects the check to print.
            var parameters = new List<ReportParameterViewModel>
            {
                new ReportParameterViewModel { ParameterName = "CheckId", GuidValue = checkId, ParameterType = ReportParameterControlTypes.Hidden, IsFilter = true },
                new ReportParameterViewModel { ParameterName = "Printer", TextValue = printerSetting.CheckReportPrinter, Text1 = "check", ParameterType = ReportParameterControlTypes.Hidden },
                new ReportParameterViewModel { ParameterName = "numberprintcopies", TextValue = checkingAccount.ReportPrintCopies.ToString(CultureInfo.InvariantCulture), ParameterType = ReportParameterControlTypes.Hidden }
            };
            Helper.PrintReportById(checkingAccount.CheckReportFormId.Value, parameters, false);

            // Only when the printer entry asks for it, the check is also saved as a PDF
            // synchronously and handed to the Jpegger capture under the "Check" event.
            if (printerSetting.PdfToJpegger)
            {
                // The PDF request carries only the CheckId filter, not the printer or copy
                // settings used for the paper print.
                var pdfResponse = ReportHelper.SaveReportAsPdf(new SaveReportAsPdfRequest
                {
                    ReportId = checkingAccount.CheckReportFormId.Value,
                    Directory = ComputerSettings.FormPdfDirectory,
                    Parameters = new List<ReportParameterViewModel>
                    {
                        new ReportParameterViewModel { ParameterName = "CheckId", GuidValue = checkId, ParameterType = ReportParameterControlTypes.Hidden, IsFilter = true }
                    },
                    UniqueIdentifier = ReceiptNumber.ToString(CultureInfo.InvariantCulture)
                });
                // A failed PDF save shows its failure text and skips the image capture and
                // mapping.
                if (!pdfResponse.Success)
                {
                    StatusMessageHelper.Show(pdfResponse.FailureInformation, ApplicationStatus.Error);
                    return;
                }
                SingleFileCaptureWithMap(new JpeggerInformation
                {
                    Table = "Images",
                    Camera_Name = ComputerSettings.CameraPdf,
                    Receipt_Nbr = ReceiptNumber.ToString(CultureInfo.InvariantCulture),
                    Location = YardOptions.JpeggerLocationCode,
                    File_Name = pdfResponse.FullFilePath,
                    Event_Code = "Check"
                });
            }
        }

        /// <summary>
        /// Adds every payable and then every locked item to ApLineItemCollection without clearing
        /// it first; an item counts as not approved when locked.Contains finds it, so an entry
        /// present in both lists is added twice and both copies are not approved.
        /// </summary>
        public void SetPayables(List<ApLineItemPayInformation> payables, List<ApLineItemPayInformation> locked)
        {
            foreach (var payable in payables.Concat(locked))
            {
                ApLineItemCollection.Add(new ApLineItemPayModel
                {
                    Id = payable.Id,
                    PayToId = payable.PayToId,
                    TicketNumber = payable.TicketNumber,
                    PaymentMethod = payable.PaymentMethod,
                    PayAfterDate = payable.PayAfterDate,
                    AmountDue = payable.AmountDue,
                    AmountDueInAssignedCurrency = payable.AmountDueInAssignedCurrency,
                    PayToCustomer = payable.PayToCustomer,
                    TicketHeadId = payable.TicketHeadId,
                    YardName = payable.YardName,
                    IsPayByCustomer = true,
                    DueDate = payable.DueDate,
                    Parent = this,
                    Approved = !locked.Contains(payable),
                    MailRequired = payable.MailRequired
                });
            }
            // Once the list is filled, offers any pending settlement for the selected customer so
            // its items can be preselected.
            LoadSettlements();
        }

        /// <summary>
        /// Prints the invoice form only when invoice printing is on, a report id is set and a
        /// printer name is configured; each missing setting stops with a message.
        /// </summary>
        public void PrintInvoice()
        {
            if (!ComputerSettings.InvoiceIsPrint) return;

            var reportId = ComputerSettings.InvoiceReportId;
            if (!reportId.HasValue)
            {
                MessageBoxHelper.Show("No receipt form template selected to print", "", MessageBoxButtons.OK, MessageBoxImages.Information);
                return;
            }

            var printer = ComputerSettings.InvoicePrinter;
            if (string.IsNullOrEmpty(printer))
            {
                MessageBoxHelper.Show("Printer configuration for Invoice is invalid", "", MessageBoxButtons.OK, MessageBoxImages.Information);
                return;
            }

            // The user seal is loaded before printing so the form can include it.
            if (ComputerSettings.UseUserSeal) Helper.LoadUserSeal();

            // The same parameter list drives the paper print and the optional PDF, so the PDF
            // request also carries the printer name and copy count.
            var parameters = new List<ReportParameterViewModel>
            {
                new ReportParameterViewModel { ParameterName = "ReceiptNumber", TextValue = ReceiptNumber.ToString(), IsFilter = true, ParameterType = ReportParameterControlTypes.Hidden },
                new ReportParameterViewModel { ParameterName = "MobileSignature", BoolValue = ComputerSettings.MobileSignatureEnabled, ParameterType = ReportParameterControlTypes.CheckBox },
                new ReportParameterViewModel { ParameterName = "Printer", TextValue = printer, Text1 = "receipt", ParameterType = ReportParameterControlTypes.Hidden },
                new ReportParameterViewModel { ParameterName = "IsReprint", BoolValue = false, ParameterType = ReportParameterControlTypes.CheckBox },
                new ReportParameterViewModel { ParameterName = "NumberPrintCopies", TextValue = ComputerSettings.CashierReceiptPrintCopies.ToString(), ParameterType = ReportParameterControlTypes.Hidden },
                new ReportParameterViewModel { ParameterName = "Disclaimer", TextValue = FormDisclaimer, ParameterType = ReportParameterControlTypes.Memo },
                new ReportParameterViewModel { ParameterName = "Yard", GuidValue = YardOptions.YardId, ParameterType = ReportParameterControlTypes.Hidden, IsFilter = true },
                new ReportParameterViewModel { ParameterName = "YardMemo", TextValue = YardOptions.YardMemo, ParameterType = ReportParameterControlTypes.Hidden }
            };
            // Unlike the check print, this passes true as the third argument of PrintReportById.
            Helper.PrintReportById(reportId.Value, parameters, true);

            // The PDF is produced with a callback; SingleFileCaptureWithMap receives the prepared
            // capture details under the "Payment_Invoice" event once the save completes.
            if (ComputerSettings.InvoicePrintWithPdf)
            {
                ReportHelper.SaveReportAsPdfWithCallBack<JpeggerInformation>(new SaveReportAsPdfRequest<JpeggerInformation>
                {
                    ReportId = reportId.Value,
                    Directory = ComputerSettings.FormPdfDirectory,
                    Parameters = parameters,
                    UniqueIdentifier = ReceiptNumber.ToString(CultureInfo.InvariantCulture),
                    OnComplete = SingleFileCaptureWithMap,
                    OnCompleteParameter = new JpeggerInformation
                    {
                        Table = "Images",
                        Camera_Name = ComputerSettings.CameraPdf,
                        Receipt_Nbr = ReceiptNumber.ToString(CultureInfo.InvariantCulture),
                        Location = YardOptions.JpeggerLocationCode,
                        Event_Code = "Payment_Invoice"
                    }
                });
            }
        }

        /// <summary>
        /// Invoice payments get no cashier receipt; for any other method the receipt form and
        /// printer must both be configured.
        /// </summary>
        public void PrintReceipt()
        {
            if (SelectedPaymentMethod.PaymentMethod == PaymentMethod.Invoice) return;

            var reportId = ComputerSettings.CashierReceiptReportId;
            if (!reportId.HasValue)
            {
                MessageBoxHelper.Show("No receipt form template selected to print", "", MessageBoxButtons.OK, MessageBoxImages.Information);
                return;
            }

            var printer = ComputerSettings.CashierReceiptPrinter;
            if (string.IsNullOrEmpty(printer))
            {
                MessageBoxHelper.Show("Printer configuration for Receipt is invalid", "", MessageBoxButtons.OK, MessageBoxImages.Information);
                return;
            }

            // Read for every payment method, so non-check payments print whatever check number
            // CheckData holds.
            var checkNumber = CheckData.CheckNumber;
            var parameters = new List<ReportParameterViewModel>
            {
                new ReportParameterViewModel { ParameterName = "ReceiptNumber", TextValue = ReceiptNumber.ToString(), IsFilter = true, ParameterType = ReportParameterControlTypes.Hidden },
                new ReportParameterViewModel { ParameterName = "MobileSignature", BoolValue = ComputerSettings.MobileSignatureEnabled, ParameterType = ReportParameterControlTypes.CheckBox },
                new ReportParameterViewModel { ParameterName = "Printer", TextValue = printer, Text1 = "receipt", ParameterType = ReportParameterControlTypes.Hidden },
                new ReportParameterViewModel { ParameterName = "IsReprint", BoolValue = false, ParameterType = ReportParameterControlTypes.CheckBox },
                new ReportParameterViewModel { ParameterName = "NumberPrintCopies", TextValue = ComputerSettings.CashierReceiptPrintCopies.ToString(), ParameterType = ReportParameterControlTypes.Hidden },
                new ReportParameterViewModel { ParameterName = "Disclaimer", TextValue = FormDisclaimer, ParameterType = ReportParameterControlTypes.Memo },
                new ReportParameterViewModel { ParameterName = "Yard", GuidValue = YardOptions.YardId, ParameterType = ReportParameterControlTypes.Hidden, IsFilter = true },
                new ReportParameterViewModel { ParameterName = "YardMemo", TextValue = YardOptions.YardMemo, ParameterType = ReportParameterControlTypes.Hidden },
                new ReportParameterViewModel { ParameterName = "CheckNumber", TextValue = checkNumber.ToString(), ParameterType = ReportParameterControlTypes.Hidden },
                new ReportParameterViewModel { ParameterName = "Barcode", TextValue = BarCode, ParameterType = ReportParameterControlTypes.Hidden }
            };
            // The PDF copy below reuses this parameter list, including the barcode and check
            // number.
            Helper.PrintReportById(reportId.Value, parameters, true);

            if (ComputerSettings.CashierReceiptPrintWithPdf)
            {
                ReportHelper.SaveReportAsPdfWithCallBack<JpeggerInformation>(new SaveReportAsPdfRequest<JpeggerInformation>
                {
                    ReportId = reportId.Value,
                    Directory = ComputerSettings.FormPdfDirectory,
                    Parameters = parameters,
                    UniqueIdentifier = ReceiptNumber.ToString(CultureInfo.InvariantCulture),
                    OnComplete = SingleFileCaptureWithMap,
                    OnCompleteParameter = new JpeggerInformation
                    {
                        Table = "Images",
                        Camera_Name = ComputerSettings.CameraPdf,
                        Receipt_Nbr = ReceiptNumber.ToString(CultureInfo.InvariantCulture),
                        Location = YardOptions.JpeggerLocationCode,
                        Event_Code = "Cashier_Receipt"
                    }
                });
            }
        }

        /// <summary>
        /// Skipped for invoice payments; with no remittance form configured it falls back to the
        /// cashier receipt, which performs its own printer checks.
        /// </summary>
        public void PrintRemittanceAdvice(bool isPreview = false)
        {
            if (SelectedPaymentMethod.PaymentMethod == PaymentMethod.Invoice) return;

            var reportId = ComputerSettings.RemittanceAdviceReportId;
            if (!reportId.HasValue)
            {
                PrintReceipt();
                return;
            }

            var printer = ComputerSettings.RemittanceAdvicePrinter;
            if (string.IsNullOrEmpty(printer))
            {
                Messenger.SendMessage("", "Printer configuration for Remittance Advice is invalid", MessageBoxButtons.OK, ApplicationStatus.Error, null);
                return;
            }

            var parameters = new List<ReportParameterViewModel>();
            // Preview runs before a receipt exists, so the report is filtered by the selected item
            // ids through the apIds multi-select parameter instead.
            if (isPreview)
            {
                var apIds = new ObservableCollection<ReportParameterOptionViewModel>(
                    SelectedApLineItems.Select(item => new ReportParameterOptionViewModel { GuidValue = item.Id }));
                // ReceiptNumber and BarCode are overwritten with fixed values and stay so on the
                // instance; the PDF block below and any later print read these values.
                ReceiptNumber = -999999;
                BarCode = "000000000000";
                parameters.AddRange(new List<ReportParameterViewModel>
                {
                    new ReportParameterViewModel { ParameterName = "ReceiptNumber", TextValue = ReceiptNumber.ToString(CultureInfo.InvariantCulture), IsFilter = true, ParameterType = ReportParameterControlTypes.Hidden },
                    new ReportParameterViewModel { ParameterName = "Printer", TextValue = printer, Text1 = "receipt", ParameterType = ReportParameterControlTypes.Hidden },
                    new ReportParameterViewModel { ParameterName = "NumberPrintCopies", TextValue = ComputerSettings.RemittanceAdvicePrintCopies.ToString(), ParameterType = ReportParameterControlTypes.Hidden },
                    new ReportParameterViewModel { ParameterName = "Yard", GuidValue = YardOptions.YardId, ParameterType = ReportParameterControlTypes.Hidden, IsFilter = true },
                    new ReportParameterViewModel { ParameterName = "YardMemo", TextValue = YardOptions.YardMemo, ParameterType = ReportParameterControlTypes.Hidden },
                    new ReportParameterViewModel { ParameterName = "Barcode", TextValue = BarCode, ParameterType = ReportParameterControlTypes.Hidden },
                    new ReportParameterViewModel { ParameterName = "apIds", ParameterType = ReportParameterControlTypes.MultiSelect, AvailableOptions = apIds, IsFilter = true }
                });
                Helper.PreviewReportById(reportId.Value, parameters, null);
            }
            else
            {
                // The printed form is filtered by ReceiptNumber, so a real save must have set it
                // first.
                parameters.AddRange(new List<ReportParameterViewModel>
                {
                    new ReportParameterViewModel { ParameterName = "ReceiptNumber", TextValue = ReceiptNumber.ToString(CultureInfo.InvariantCulture), IsFilter = true, ParameterType = ReportParameterControlTypes.Hidden },
                    new ReportParameterViewModel { ParameterName = "Printer", TextValue = printer, Text1 = "receipt", ParameterType = ReportParameterControlTypes.Hidden },
                    new ReportParameterViewModel { ParameterName = "NumberPrintCopies", TextValue = ComputerSettings.RemittanceAdvicePrintCopies.ToString(), ParameterType = ReportParameterControlTypes.Hidden },
                    new ReportParameterViewModel { ParameterName = "Yard", GuidValue = YardOptions.YardId, ParameterType = ReportParameterControlTypes.Hidden, IsFilter = true },
                    new ReportParameterViewModel { ParameterName = "YardMemo", TextValue = YardOptions.YardMemo, ParameterType = ReportParameterControlTypes.Hidden },
                    new ReportParameterViewModel { ParameterName = "Barcode", TextValue = BarCode, ParameterType = ReportParameterControlTypes.Hidden }
                });
                Helper.PrintReportById(reportId.Value, parameters, true);
            }

            // Runs for previews too, so a preview with PDF enabled also saves a file and sends it
            // to capture under the "Remittance_Advice" event.
            if (ComputerSettings.RemittanceAdvicePrintWithPdf)
            {
                ReportHelper.SaveReportAsPdfWithCallBack<JpeggerInformation>(new SaveReportAsPdfRequest<JpeggerInformation>
                {
                    ReportId = reportId.Value,
                    Directory = ComputerSettings.FormPdfDirectory,
                    Parameters = parameters,
                    UniqueIdentifier = ReceiptNumber.ToString(CultureInfo.InvariantCulture),
                    OnComplete = SingleFileCaptureWithMap,
                    OnCompleteParameter = new JpeggerInformation
                    {
                        Table = "Images",
                        Camera_Name = ComputerSettings.CameraPdf,
                        Receipt_Nbr = ReceiptNumber.ToString(CultureInfo.InvariantCulture),
                        Location = YardOptions.JpeggerLocationCode,
                        Event_Code = "Remittance_Advice"
                    }
                });
            }
        }

        /// <summary>
        /// Sends one file to Jpegger and, only on success, maps the current receipt number to the
        /// distinct ticket numbers of every loaded item, not just the selected ones.
        /// </summary>
        public void SingleFileCaptureWithMap(JpeggerInformation jpeggerInformation)
        {
            if (!Jpegger.SingleFileCapture(jpeggerInformation))
            {
                // A failed transfer is reported with the Ready status and the mapping is skipped.
                StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.FILE_NOT_TRANSFERRED_TO_JPEGGER), ApplicationStatus.Ready);
                return;
            }
            List<long> receipts = new List<long> { ReceiptNumber };
            List<long> tickets = ApLineItemCollection.Select(ticket => ticket.TicketNumber).Distinct().ToList();
            Jpegger.JpeggerMapperMultiple(receipts, tickets);
        }

        /// <summary>
        /// With no tickets argument it unlocks the distinct ticket heads of all loaded items; an
        /// empty id list returns at once without a service call.
        /// </summary>
        public void UnlockTickets(bool suppressError = false, List<Guid> tickets = null, bool async = true)
        {
            var ticketHeadIdList = new List<Guid>();
            ticketHeadIdList.AddRange(tickets ?? ApLineItemCollection.Select(item => item.TicketHeadId).Distinct());
            if (!ticketHeadIdList.Any()) return;

            // The reply handler removes the unlocked ids from UnlockCollection only on success;
            // failures show a status message unless suppressError is set.
            Action<UnlockTicketsResponse> handleResponse = response =>
            {
                if (response.Success)
                {
                    foreach (var ticketHeadId in ticketHeadIdList)
                    {
                        UnlockCollection.Remove(ticketHeadId);
                    }
                }
                else if (!suppressError)
                {
                    StatusMessageHelper.Show(response.FailureInformation);
                }
            };

            // The default is asynchronous through AsyncWorker; passing async false calls the
            // service and handles the reply on the calling thread before returning.
            if (async)
            {
                AsyncWorker.Execute(() => UnlockTickets(new UnlockTicketsRequest { TicketIds = ticketHeadIdList }), handleResponse);
                return;
            }

            handleResponse(UnlockTickets(new UnlockTicketsRequest { TicketIds = ticketHeadIdList }));
        }

        /// <summary>
        /// Empties the selection and raises a change with an empty property name, which WPF
        /// bindings treat as all properties changed, then re-evaluates commands.
        /// </summary>
        protected void ClearSelection()
        {
            SelectedApLineItems.SafeClear();
            NotifyChanged("");
            InvalidateAllActions();
        }

        protected abstract void ClearApLineItems();

        /// <summary>
        /// Clears the image first, then fetches the customer's certificates asynchronously; the
        /// newest certificate that is not an application and not on hold is used.
        /// </summary>
        public void LoadCertificate(Guid custId)
        {
            CertificateImage = default(byte[]);
            AsyncWorker.Execute(
                () => GetCertificatesByCustomer(new GetCertificatesByCustomerRequest { CustomerId = custId }),
                response =>
                {
                    // A successful reply with no certificates falls through to the placeholder
                    // below; only a failed reply shows an error box.
                    if (response.Success && response.Certificates.Any())
                    {
                        var cert = response.Certificates
                            .Where(c => c.IsApplication == false && c.Status != (int) CertificateStatus.OnHold)
                            .OrderByDescending(c => c.LastModifiedDate).FirstOrDefault();
                        if (cert != null)
                        {
                            _certificateNumber = cert.CertificateNumber;
                            // The image request runs synchronously inside the completion callback,
                            // against the yard's Jpegger database name and the "images_data"
                            // table.
                            var ici = GetCertificateImage(new GetCertificateImageRequest
                            {
                                CertificateId = cert.Id,
                                JpeggerDbInfo = new JpeggerDatabaseInformation
                                {
                                    DbName = YardOptions.JpeggerDatabaseName,
                                    DbTable = "images_data"
                                }
                            });
                            if (ici.Success)
                            {
                                // Stored image bytes win; without them a card PDF is built from
                                // the certificate by CertificateHelper, and a null result leaves
                                // the image empty.
                                if (ici.CertificateImage !=null && ici.CertificateImage.CertificateImage != null)
                                {
                                    CertificateImage = ici.CertificateImage.CertificateImage;
                                    NotifyChanged("CertificateImage");
                                }
                                else
                                {
                                    var tx = CertificateHelper.PdfForTxCard(cert);
                                    if (tx != null)
                                    {
                                        CertificateImage = tx;
                                    }
                                }
                                
                            }
                            else
                            {
                                // A failed image request shows only a status message and leads to
                                // the placeholder below.
                                StatusMessageHelper.Show(ici.FailureInformation);
                            }
                        }
                    }
                    else if (response.Success == false)
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                    // Whenever no image ended up loaded, for any of the reasons above, the "No
                    // Cash Card" placeholder is shown.
                    if (CertificateImage == null)
                    {
                        NoImageText = "No Cash Card";
                        NoCertificateImage = GetBrushFromResource("CODE.Framework-Icon-Contact2");
                    }

                    NotifyChanged("CertificateImageVisibility");
                    NotifyChanged("NoCertificateImageVisibility");
                });
        }

        /// <summary>
        /// Calls the back-office service; a reply that is null or not a GetCertificateImageResponse
        /// is replaced by a populated null response, so callers can read Success without a null
        /// check.
        /// </summary>
        private static GetCertificateImageResponse GetCertificateImage(GetCertificateImageRequest request)
        {
            var response =
                new ServiceHelper().Call<IBackOfficeService>(
                    service => service.GetCertificateImage(request)) as
                    GetCertificateImageResponse;

            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetCertificateImageResponse>();
            return response;
        }

        /// <summary>
        /// Same pattern as the other wrappers: the cast result is never returned as null.
        /// </summary>
        private static GetCertificatesByCustomerResponse GetCertificatesByCustomer(
            GetCertificatesByCustomerRequest request)
        {
            var response =
                new ServiceHelper().Call<IBackOfficeService>(
                    service => service.GetCertificatesByCustomer(request)) as
                    GetCertificatesByCustomerResponse;

            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetCertificatesByCustomerResponse>();
            return response;
        }

        /// <summary>
        /// Loads the customer's ID image synchronously through Helper; a result without image bytes
        /// clears CertificateImage and shows the "No ID Image" placeholder.
        /// </summary>
        public void LoadDriversLicense(Guid custId)
        {
            var ici = Helper.GetCustomerIdImage(custId);

            if(ici != null)
            {
                CertificateImage = ici.Image;
            }
            if (ici == null || ici.Image == null)
            {
                NoImageText = "No ID Image";
                NoCertificateImage = GetBrushFromResource("CODE.Framework-Icon-Contact2");
            }
        }

        /// <summary>
        /// Fetches the customer's preferred payment method asynchronously; SelectedCustomer.Id is
        /// read when the worker runs, so a customer must still be selected then.
        /// </summary>
        protected void GetCustomerDefaultPaymentMethod()
        {
            AsyncWorker.Execute(
                () =>
                    GetCustomerDefaultPayment(new GetCustomerDefaultPaymentRequest
                    {
                        CustomerId = SelectedCustomer.Id
                    }),
                response =>
                {
                    if (response.Success)
                    {
                        CustomerDefaultPaymentMethod = response.DefaultPaymentMethod;
                        // The preference is applied to the selection only when the yard offers
                        // that method; otherwise the current selection stays, while the display
                        // text still shows the preference.
                        var defaultPaymentMethod = PaymentMethodCollection.FirstOrDefault(p => p.PaymentMethod == response.DefaultPaymentMethod);
                        if (defaultPaymentMethod != null)
                        {
                            SelectedPaymentMethod = defaultPaymentMethod;
                        }
                        NotifyChanged("SelectedPaymentMethod");
                    }
                    else
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                }, this);
        }

        /// <summary>
        /// Does nothing without a customer; asks only for Pending settlements and opens the
        /// settlement picker when at least one exists, with SelectSettlementClosed applying the
        /// choice.
        /// </summary>
        protected void LoadSettlements()
        {
            if (SelectedCustomer == null) return;
            AsyncWorker.Execute(
                () =>
                    GetSettlementList(new GetSettlementListRequest
                    {
                        CustomerId = SelectedCustomer.Id,
                        SettlementStatusList = new List<int> { (int)SettlementStatus.Pending }
                    }),
                response =>
                {
                    if (response.Success)
                    {
                        if (response.SettlementList.Any())
                        {
                            ViewResultEventSinks sink = new ViewResultEventSinks();
                            sink.ViewClosed += SelectSettlementClosed;

                            Controller.Action("TicketPay", "SelectSettlement", new { settlementList = response.SettlementList }, sink);
                        }
                    }
                    else
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                }, this);
        }

        /// <summary>
        /// Wrapper for the settlement list; a null or mistyped reply becomes a populated null
        /// response.
        /// </summary>
        private static GetSettlementListResponse GetSettlementList(GetSettlementListRequest request)
        {
            var response =
                new ServiceHelper().Call<IBackOfficeService>(
                    service => service.GetSettlementList(request)) as
                    GetSettlementListResponse;

            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetSettlementListResponse>();

            return response;
        }

        /// <summary>
        /// Wrapper for customer messages, following the same null-response substitution.
        /// </summary>
        private static GetMessagesByCustomerResponse GetMessagesByCustomer(GetMessagesByCustomerRequest request)
        {
            var response =
                new ServiceHelper().Call<IBackOfficeService>(
                    service => service.GetMessagesByCustomer(request)) as
                    GetMessagesByCustomerResponse;

            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetMessagesByCustomerResponse>();

            return response;
        }


        /// <summary>
        /// Saves Settlement synchronously with the current selection as its items, as Paid when
        /// isPay is true or Pending otherwise; Settlement and SelectedCustomer must both be set.
        /// </summary>
        protected void SaveSettlement(bool isPay = false)
        {
            // A settlement without a number gets the next Settlement-type number for the yard; if
            // that request fails the number stays 0 and the save still goes ahead.
            if (Settlement.SettlementNumber == 0)
            {
                var result = GetReceiptNumberAndCustomerName(new GetReceiptNumberAndCustomerNameRequest
                {
                    CustomerId = PaymentBatch.CustomerId,
                    NextNumberRequest = new GetNextNumberRequest
                    {
                        YardId = YardOptions.YardId,
                        NumberType = NextNumberType.Settlement
                    }
                });

                if (result.Success)
                {
                    Settlement.SettlementNumber = result.NextNumberResponse.NextNumber;
                }
            }

            // The customer comes from SelectedCustomer here, while the number request above used
            // PaymentBatch.CustomerId.
            Settlement.CustomerId = SelectedCustomer.Id;
            Settlement.SettlementStatus = isPay ? (int)SettlementStatus.Paid : (int)SettlementStatus.Pending;
            Settlement.CreatedByUserId = FenlaRaPrincipal.CurrentUserId;
            // The item links are rebuilt from scratch so items removed from the selection are
            // dropped; each link points at Settlement.Id as it is at this moment.
            Settlement.SettlementHeadAccountPayableLineItemXLinkInformationList.Clear();
            foreach (var item in SelectedApLineItems)
            {
                Settlement.SettlementHeadAccountPayableLineItemXLinkInformationList.Add(new SettlementHeadAccountPayableLineItemXLinkInformation
                {
                    AccountPayableLineItemId = item.Id,
                    SettlementHeadId = Settlement.Id,
                });
            }

            var request = new SaveSettlementRequest
            {
                SettlementInfo = Settlement
            };

            // Bindings are refreshed before the save call, so the view shows the new number and
            // status even if the save then fails.
            NotifyChanged("");

            var response = SaveSettlement(request);
            if (!response.Success)
            {
                StatusMessageHelper.Show(response.FailureInformation);
            }
        }

        /// <summary>
        /// Instance wrapper for the settlement save; a null reply becomes a populated null response
        /// whose failure text the caller shows.
        /// </summary>
        private SaveSettlementResponse SaveSettlement(SaveSettlementRequest request)
        {
            var response =
                new ServiceHelper().Call<IBackOfficeService>(
                    service => service.SaveSettlement(request)) as
                    SaveSettlementResponse;

            if (response == null)
                response = ServiceHelper.PopulateNullResponse<SaveSettlementResponse>();
            return response;
        }

        /// <summary>
        /// Public so other views can fetch the next number; the request also names the customer,
        /// and the reply's NextNumberResponse supplies the number.
        /// </summary>
        public static GetReceiptNumberAndCustomerNameResponse GetReceiptNumberAndCustomerName(
           GetReceiptNumberAndCustomerNameRequest request)
        {
            var response =
                new ServiceHelper().Call<IBackOfficeService>(
                    service => service.GetReceiptNumberAndCustomerName(request)) as
                    GetReceiptNumberAndCustomerNameResponse;

            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetReceiptNumberAndCustomerNameResponse>();

            return response;
        }

        /// <summary>
        /// Synchronous save call, run on the worker thread by the instance SavePaymentBatch; the
        /// reply is never null.
        /// </summary>
        public static SavePaymentBatchResponse SavePaymentBatch(SavePaymentBatchRequest request)
        {
            var response =
                new ServiceHelper().Call<IBackOfficeService>(
                    service => service.SavePaymentBatch(request)) as
                    SavePaymentBatchResponse;

            if (response == null)
                response = ServiceHelper.PopulateNullResponse<SavePaymentBatchResponse>();

            return response;
        }

        /// <summary>
        /// Service call behind the instance UnlockTickets; overload resolution picks this one
        /// because it takes an UnlockTicketsRequest.
        /// </summary>
        private static UnlockTicketsResponse UnlockTickets(UnlockTicketsRequest request)
        {
            var response =
                new ServiceHelper().Call<IBackOfficeService>(
                    service => service.UnlockTickets(request)) as
                    UnlockTicketsResponse;

            if (response == null)
                response = ServiceHelper.PopulateNullResponse<UnlockTicketsResponse>();

            return response;
        }
        /// <summary>
        /// Opens one customer message view per message; nothing waits for it to close.
        /// </summary>
        private void DisplayCustomerMessage(CustomerMessageDataModel message)
        {
            Controller.Action("Customer", "CustomerMessage",
               new { msg = message });
        }
        /// <summary>
        /// Ignores a closed lookup that returned no view model or no selection, leaving the current
        /// customer unchanged.
        /// </summary>
        private void GetCustomerClosed(object sender, ViewResultEventArgs args)
        {
            var model = args.ViewResult.Model as CustomerLookupViewModel;
            if (model == null) return;
            var selectedCustomer = model.SelectedCustomer;

            if (selectedCustomer == null)
                return;

            // Assigning the customer starts the message fetch; the default payment method request
            // and the load callback follow, then all bindings and commands are refreshed.
            SelectedCustomer = selectedCustomer;
            GetCustomerDefaultPaymentMethod();
            if (LoadDataAction != null) LoadDataAction();
            NotifyChanged("");
            InvalidateAllActions();
        }

        /// <summary>
        /// Fetches the messages flagged for the cashier asynchronously and opens a separate view
        /// for each one, so three messages open three views.
        /// </summary>
        private void GetMessage()
        {
            if (SelectedCustomer == null) return;
            AsyncWorker.Execute(() => GetMessagesByCustomer(new GetMessagesByCustomerRequest
            {
                CustomerId = SelectedCustomer.Id,
                OnCashier = true
            }), response =>
            {
                if (response.Success)
                {
                    if (response.Messages.Any())
                    {
                        foreach (var message in response.Messages)
                        {
                            var customerMessage = new CustomerMessageDataModel();
                            Mapper.Map(message, customerMessage);
                            DisplayCustomerMessage(customerMessage);
                        }
                    }
                }
                else
                {
                    MessageBoxHelper.ShowError(response.FailureInformation);
                }
            });
        }

        /// <summary>
        /// Default failure handler for the pay procedure: it only releases the screen lock.
        /// </summary>
        public void GetPayTicketProcedureFailure()
        {
            LockScreenHelper.UnlockScreen();
        }

        /// <summary>
        /// Builds the step queue for the pay procedure; completion defaults to
        /// PaySelectedImplementation and failure to releasing the lock.
        /// </summary>
        public PayTicketProcedureViewModel GetPayTicketProcedure(Action onComplete = null, Action onFailure = null)
        {
            var procedure = new PayTicketProcedureViewModel(this,
                onComplete ?? PaySelectedImplementation,
                onFailure ?? GetPayTicketProcedureFailure);

            // The disclaimer step always comes first; for write-offs it is the only step.
            var actions = new List<Action> { procedure.PayTicketDisclaimer };

            if (SelectedPaymentMethod.PaymentMethod != PaymentMethod.WriteOff)
            {
                // With capture enabled and the useExternalReader flag off, fingerprints are taken
                // by the in-process step; with the flag on they move to the combined step below.
                var isCapturing = ComputerSettings.FingerprintCaptureAtClose || ComputerSettings.FingerprintCaptureAtPay;
                var useExternalReader = ComputerSettings.FingerprintScannerInterface == 1;
                if (isCapturing && !useExternalReader) actions.Add(procedure.CaptureIPFingerprint);

                var isSignature = ComputerSettings.SignatureAtClose || ComputerSettings.SignatureAtPay;
                if (isSignature && ComputerSettings.MobileSignatureEnabled)
                    actions.Add(procedure.CaptureMobileSignature);

                // The combined step is queued once when any of its three parts is needed, so an
                // external fingerprint reader alone yields the queue disclaimer, then the combined
                // step.
                var ipFpAction = isCapturing && useExternalReader;
                var usbSignatureAction = isSignature && ComputerSettings.UsbSignatureEnabled;
                // A pay camera with picture access either pauses inside the combined step or, when
                // the cashier camera does not pause, gets its own capture step; the two never both
                // run.
                var camPaused = !string.IsNullOrEmpty(ComputerSettings.PayTicketCamera) &&
                                ComputerSettings.AllowBuyPictureAccess;
                var jpeggerAction = camPaused && ComputerSettings.DoesCashierCameraPause;

                if (ipFpAction || usbSignatureAction || jpeggerAction)
                    actions.Add(procedure.CaptureSignatureFingerprintAndPicture);

                if (camPaused && !ComputerSettings.DoesCashierCameraPause)
                    actions.Add(procedure.JpeggerCameraCapture);

                // The ID image is saved only when the customer changed and the yard option, an
                // identification camera and a PDF directory are all set.
                if (CustomerChanged && YardOptions.JpeggerSaveIdImageOnTicketClose &&
                    !String.IsNullOrEmpty(ComputerSettings.IdentificationCamera) &&
                    !String.IsNullOrEmpty(ComputerSettings.FormPdfDirectory))
                    actions.Add(procedure.SaveIdToJpegger);
            }

            // The queue order built above is the order the steps run in.
            procedure.BuildQueue(actions);

            return procedure;
        }

        /// <summary>
        /// Order matters: payment methods load first, then the shared models and collections other
        /// members dereference are created; BarCode starts as "0".
        /// </summary>
        private void InitializePayTicketBase()
        {
            LoadPaymentMethods();
            PaymentBatch = new PaymentBatchModel();
            CheckData = new PayByCheckModel();
            ApLineItemCollection = new ObservableCollection<ApLineItemPayModel>();
            ApLineItemsToValidate = new List<AccountPayableLineItemInformation>();
            SelectedApLineItemToValidate = new AccountPayableLineItemInformation();
            SelectedApLineItems = new ObservableCollection<ApLineItemPayModel>();
            UnlockCollection = new List<Guid>();
            BarCode = "0";
        }

        /// <summary>
        /// Offers a method only when its display text matches one of the six names and the yard
        /// allows it; entries whose text contains "None" are dropped, and the list follows the enum
        /// binding order.
        /// </summary>
        private void LoadPaymentMethods()
        {
            var paymentMethods = new ObservableCollection<PaymentMethodModel>();
            foreach (var method in EnumSupport.GetEnumForBinding<PaymentMethod>().Where(item => !item.Display.Contains("None")))
            {
                if (method.Display.Equals("Cash") && YardOptions.AllowCashPay)
                {
                    paymentMethods.Add(new PaymentMethodModel { PaymentMethod = method.ItemType });
                }

                if (method.Display.Equals("Check") && YardOptions.AllowCheckPay)
                {
                    paymentMethods.Add(new PaymentMethodModel { PaymentMethod = method.ItemType });
                }

                if (method.Display.Equals("EZCash") && YardOptions.AllowEzCashPay)
                {
                    paymentMethods.Add(new PaymentMethodModel { PaymentMethod = method.ItemType });
                }
                if (method.Display.Equals("WriteOff") && YardOptions.AllowWriteOff)
                {
                    paymentMethods.Add(new PaymentMethodModel { PaymentMethod = method.ItemType });
                }
                if (method.Display.Equals("Invoice") && YardOptions.AllowInvoicePay)
                {
                    paymentMethods.Add(new PaymentMethodModel { PaymentMethod = method.ItemType });
                }
                if (method.Display.Equals("CreditCard") && YardOptions.EnableCreditCardPayment)
                {
                    paymentMethods.Add(new PaymentMethodModel { PaymentMethod = method.ItemType });
                }
            }
            PaymentMethodCollection = paymentMethods;
        }

        /// <summary>
        /// Write-offs save straight away with the given deduction; otherwise a negative total means
        /// money is collected from the customer, which needs a confirming OK.
        /// </summary>
        private void PayByCashSelected(decimal deduction,bool isWriteOff = false)
        {
            if (isWriteOff)
            {
                SavePaymentBatch(deduction);
            }
            else
            {
                if (PaymentBatch.TotalAmount < 0)
                {
                    // On OK the batch is saved with a deduction of 0, so no PaymentMethodDeduction
                    // is recorded even when one was already folded into the total; Cancel releases
                    // the lock.
                    MessageBoxHelper.ShowInformation("Please collect\r\n" + PaymentBatch.TotalAmount.ToString("C2"), "Payment", MessageBoxButtons.OKCancel, r =>
                    {
                        if (r.ModelMessageBox.Result == MessageBoxResults.OK)
                        {
                            SavePaymentBatch(0);
                        }
                        else
                        {
                            LockScreenHelper.UnlockScreen();
                        }
                    });
                }
                else
                {
                    SavePaymentBatch(deduction);
                }
            }
        }

        /// <summary>
        /// Saves only when the check view reports a payment was made, after copying its data into
        /// CheckData; a missing model or no payment releases the lock.
        /// </summary>
        private void PayByCheckClosed(object sender, ViewResultEventArgs args)
        {
            var model = args.ViewResult.Model as PayByCheckViewModel;
            if (model == null)
            {
                LockScreenHelper.UnlockScreen();
                return;
            }

            if (model.PaymentMade)
            {
                // CheckData is what SavePaymentBatch maps into the request's check details and
                // what PrintApCheck and PrintReceipt read later.
                Mapper.Map(model, CheckData);
                SavePaymentBatch();
            }
            else
            {
                LockScreenHelper.UnlockScreen();
            }
        }

        /// <summary>
        /// The check is prefilled with the already rounded batch total, the customer and the
        /// selected currency; PayByCheckClosed continues the flow.
        /// </summary>
        private void PayByCheckSelected()
        {
            var payCheckModel = new CheckPaymentModel
            {
                CheckAmount = PaymentBatch.TotalAmount,
                CustomerId = PaymentBatch.CustomerId,
                CurrencyId = SelectedCurrency.Id
            };

            var sink = new ViewResultEventSinks();
            sink.ViewClosed += PayByCheckClosed;

            Controller.Action("TicketPay", "PayByCheck", new { checkPaymentInfo = payCheckModel }, sink);
        }

        /// <summary>
        /// Asks for the card authorization and a memo, and saves with no deduction only when the
        /// cashier confirms. On Cancel the screen lock is released.
        /// </summary>
        private void PayByCreditCardSelected()
        {
            var panel = new StackPanel { Orientation = Orientation.Vertical };
            var authPanel = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness { Bottom = 25 } };
            var authLabel = new Label { Content = "Authorization", Width = 125 };
            var auth = new TextBox { Width = 250, Text = "" };
            authPanel.Children.Add(authLabel);
            authPanel.Children.Add(auth);

            var memoPanel = new StackPanel { Orientation = Orientation.Horizontal };
            var memoLabel = new Label { Content = "Memo", Width = 125 };
            var memo = new TextBox { Width = 250, Text = "" };
            memoPanel.Children.Add(memoLabel);
            memoPanel.Children.Add(memo);

            panel.Children.Add(authPanel);
            panel.Children.Add(memoPanel);
            // Kept in a field and passed as the custom content of the message box below.
            _ccPanel = new ContentControl { Content = panel };

            MessageBoxHelper.Show("Please enter the related credit card information below", Helper.GetTextOptionsText(TextBindingName.CREDIT_CARD_PAYMENT), MessageBoxButtons.OKCancel,
               MessageBoxImages.Information, new Action<MessageBoxResult>(r =>
               {
                   if (r.ModelMessageBox.Result == MessageBoxResults.OK)
                   {
                       // The text boxes are read when OK is pressed, so whatever was typed at that
                       // moment is saved.
                       SavePaymentBatch(0, auth.Text, memo.Text);
                   }
                   else
                   {
                       LockScreenHelper.UnlockScreen();
                   }
               }), 15, null, _ccPanel);
        }

        /// <summary>
        /// Rejects totals above the yard's EzCash maximum, where a maximum of 0 means no limit;
        /// with a maximum of 500, a total of 620 is refused and the lock released.
        /// </summary>
        public void PayByEzCashSelected(decimal deduction)
        {
            if (PaymentBatch.TotalAmount > YardOptions.EzCashMaxPayment && YardOptions.EzCashMaxPayment != 0)
            {
                MessageBoxHelper.Show("Can't pay more than " + YardOptions.EzCashMaxPayment + " by EzCash!", "", MessageBoxButtons.OK, MessageBoxImages.Exclamation);
                LockScreenHelper.UnlockScreen();
                return;
            }
            // This rounds a total that may already have been rounded in
            // PaySelectedPaymentMethodImplementation. This step's difference is added to the
            // RoundAmount of that earlier rounding.
            var nearestPayout = Helper.RoundPayment(PaymentMethod.EZCash, PaymentBatch.TotalAmount);
            PaymentBatch.RoundAmount += nearestPayout - PaymentBatch.TotalAmount;
            PaymentBatch.TotalAmount = nearestPayout;

            // With cash as the balance type and no coin dispenser, the cents are paid in cash: a
            // total of 47.63 leaves 0.63 as CashRemainderPaid and 47.00 on the voucher.
            if (YardOptions.PayBalanceType == (int)PayBalanceType.Cash && !YardOptions.EnableCoinDispenser)
            {
                PaymentBatch.CashRemainderPaid = PaymentBatch.TotalAmount % (decimal)1.00;
                PaymentBatch.TotalAmount = PaymentBatch.TotalAmount - PaymentBatch.CashRemainderPaid;
            }

            // The kiosk voucher is issued before the batch is saved, so the cash-remainder prompt
            // offers only OK and the batch is always saved with the voucher.
            EzCashResponse ezCashResponse = Jpegger.EzCash(ReceiptNumber, this.PaymentBatch.TotalAmount, DateTime.Now);

            if (ezCashResponse.Success)
            {
                if (PaymentBatch.CashRemainderPaid != 0)
                {
                    MessageBoxHelper.ShowInformation("Please pay out in CASH\r\n" + PaymentBatch.CashRemainderPaid.ToString("C2"), "Payment", MessageBoxButtons.OK, r =>
                    {
                        if (r.ModelMessageBox.Result == MessageBoxResults.OK)
                        {
                            // The voucher barcode is stored only once the save is about to run, so
                            // failed vouchers leave BarCode unchanged.
                            _barcode = ezCashResponse.Barcode;
                            SavePaymentBatch(deduction);
                        }
                        else
                        {
                            LockScreenHelper.UnlockScreen();
                        }
                    });
                }
                else
                {
                    _barcode = ezCashResponse.Barcode;
                    SavePaymentBatch(deduction);
                }
            }
            else
            {
                // A failed voucher shows its failure text and ends the payment without saving.
                MessageBoxHelper.Show(ezCashResponse.FailureString);
                LockScreenHelper.UnlockScreen();
            }
        }

        /// <summary>
        /// Invoices save at once, with no deduction and no further prompt.
        /// </summary>
        public void PayByInvoiceSelected()
        {
            SavePaymentBatch(0);
        }

        /// <summary>
        /// Only cash and EzCash carry a deduction, taken from the yard options and negated, so a
        /// cash deduction setting of 2.00 yields -2.00; every other method yields 0.
        /// </summary>
        private decimal GetPaymentMethodDeduction()
        {
            decimal deduction = 0;
            if (SelectedPaymentMethod.PaymentMethod == PaymentMethod.EZCash || SelectedPaymentMethod.PaymentMethod == PaymentMethod.Cash)
            {
                deduction = SelectedPaymentMethod.PaymentMethod == PaymentMethod.EZCash
                    ? YardOptions.EZCashPaymentDeduction*-1
                    : YardOptions.CashPaymentDeduction*-1;
            }
            return deduction;
        }

        /// <summary>
        /// Entry point after the pay procedure completes; negative totals are refused for check and
        /// EzCash before any prompt is shown.
        /// </summary>
        public void PaySelectedImplementation()
        {
            if (PaymentBatch.TotalAmount < 0)
            {
                if (SelectedPaymentMethod.PaymentMethod == PaymentMethod.Check 
                    || SelectedPaymentMethod.PaymentMethod == PaymentMethod.EZCash)
                {
                    StatusMessageHelper.Show(
                        "Negative amounts can only be received as cash, credit card, invoice, or write off.", ApplicationStatus.Error);
                    // The selection is switched to the Cash entry, when the yard offers one, and
                    // the method returns without paying, so the cashier has to start payment
                    // again. The screen lock is released for that.
                    SelectedPaymentMethod = PaymentMethodCollection.FirstOrDefault(p => p.PaymentMethod == PaymentMethod.Cash) ?? SelectedPaymentMethod;
                    LockScreenHelper.UnlockScreen();
                    return;
                }
            }

            var deduction = GetPaymentMethodDeduction();
            // A non-zero deduction needs the cashier's choice; answering No continues with a
            // deduction of 0.
            if (!deduction.Equals(0))
            {
                MessageBoxHelper.ShowQuestion(string.Format("Include cash deduction amount of {0}?", deduction.ToString("C2")), "Include Cash Deduction", MessageBoxButtons.YesNo, x =>
                {
                    if (x.ModelMessageBox.Result == MessageBoxResults.Yes)
                    {
                        PaySelectedPaymentMethodImplementation(deduction);
                    }
                    else
                    {
                        deduction = 0;
                        PaySelectedPaymentMethodImplementation(deduction);
                    } 
                });
            }
            else
            {
                PaySelectedPaymentMethodImplementation(deduction);
            }
        }

        /// <summary>
        /// Applies the deduction, rounds for the selected method and shows a breakdown for
        /// confirmation; the rounded total and the rounding difference are written into
        /// PaymentBatch before the cashier answers.
        /// </summary>
        public void PaySelectedPaymentMethodImplementation(decimal deduction)
        {
            var totalAmountBeforeRounding = PaymentBatch.TotalAmount;
            var totalAmount = totalAmountBeforeRounding;
            decimal nearestPayout;

            if (!deduction.Equals(0))
            {
                // With a total of 103.47 and a deduction of -2.00, the amount to round becomes
                // 101.47.
                totalAmount = totalAmount + deduction;
            }

            // Reset so a rounding difference from an earlier attempt on the same batch does not
            // carry over.
            PaymentBatch.RoundAmount = 0;
            if (SelectedPaymentMethod.PaymentMethod == PaymentMethod.EZCash && YardOptions.PayBalanceType == (int)PayBalanceType.Cash)
            {
                // do not round to even dollar
                PaymentBatch.RoundAmount = 0;
                PaymentBatch.TotalAmount = totalAmount;
            }
            else
            {
                // If RoundPayment turns 101.47 into 101.00, the total becomes 101.00 and
                // RoundAmount -0.47.
                nearestPayout = Helper.RoundPayment(SelectedPaymentMethod.PaymentMethod, totalAmount);
                PaymentBatch.TotalAmount = nearestPayout;
                PaymentBatch.RoundAmount = nearestPayout - totalAmount;
            }
            // The initial amount and the overline appear only when the total changed, which
            // happens with a deduction even when rounding changes nothing.
            var preRoundTotalText = new Label
            {
                Content = "Initial Amount",
                Visibility = totalAmountBeforeRounding == PaymentBatch.TotalAmount ? Visibility.Collapsed : Visibility.Visible,
                Foreground = Brushes.Black,
                FontSize = 15,
            };
            var preRoundTotal = new Label
            {
                Content = totalAmountBeforeRounding.ToString("C2"),
                Visibility = totalAmountBeforeRounding == PaymentBatch.TotalAmount ? Visibility.Collapsed : Visibility.Visible,
                Foreground = Brushes.Black,
                FontSize = 15,
                HorizontalAlignment = HorizontalAlignment.Right
            };
            var roundAmountText = new Label
            {
                Content = "Round Amount",
                Visibility = PaymentBatch.RoundAmount == 0 ? Visibility.Collapsed : Visibility.Visible,
                Foreground = Brushes.Black,
                FontSize = 15,
            };
            var roundAmount = new Label
            {
                Content = "" + PaymentBatch.RoundAmount.ToString("C2"),
                Visibility = PaymentBatch.RoundAmount == 0 ? Visibility.Collapsed : Visibility.Visible,
                Foreground = Brushes.Black,
                FontSize = 15,
                HorizontalAlignment = HorizontalAlignment.Right
            };
            var deductionText = new Label
            {
                Content = "Deduction Amount",
                Visibility = deduction == 0 ? Visibility.Collapsed : Visibility.Visible,
                Foreground = Brushes.Black,
                FontSize = 15,
            };
            var deductionAmount = new Label
            {
                Content = deduction.ToString("C2"),
                Visibility = deduction == 0 ? Visibility.Collapsed : Visibility.Visible,
                Foreground = Brushes.Black,
                FontSize = 15,
                HorizontalAlignment = HorizontalAlignment.Right
            };
            var amountDueText = new Label
            {
                Content = "Amount Due",
                Foreground = Brushes.Black,
                FontSize = 15,
            };
            var amountDue = new Label
            {
                Content = PaymentBatch.TotalAmount.ToString("C2"),
                Foreground = Brushes.Black,
                FontSize = 15,
                HorizontalAlignment = HorizontalAlignment.Right
            };
            var overlineText = new Label
            {
                Content = "_____________",
                Visibility = totalAmountBeforeRounding == PaymentBatch.TotalAmount ? Visibility.Collapsed : Visibility.Visible,
                Foreground = Brushes.Black,
                FontSize = 15,
                HorizontalAlignment = HorizontalAlignment.Right
            };

            // Two auto-sized columns of labels and values across five rows: initial amount,
            // deduction, rounding, overline, then amount due.
            var content = new Grid { VerticalAlignment = VerticalAlignment.Center, HorizontalAlignment = HorizontalAlignment.Center };
            content.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            content.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            content.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            content.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            content.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            content.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            content.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            Grid.SetColumn(preRoundTotalText, 0);
            Grid.SetRow(preRoundTotalText, 0);
            content.Children.Add(preRoundTotalText);

            Grid.SetColumn(preRoundTotal, 1);
            Grid.SetRow(preRoundTotal, 0);
            content.Children.Add(preRoundTotal);

            Grid.SetColumn(deductionText, 0);
            Grid.SetRow(deductionText, 1);
            content.Children.Add(deductionText);

            Grid.SetColumn(deductionAmount, 1);
            Grid.SetRow(deductionAmount, 1);
            content.Children.Add(deductionAmount);

            Grid.SetColumn(roundAmountText, 0);
            Grid.SetRow(roundAmountText, 2);
            content.Children.Add(roundAmountText);

            Grid.SetColumn(roundAmount, 1);
            Grid.SetRow(roundAmount, 2);
            content.Children.Add(roundAmount);

            Grid.SetColumn(overlineText, 1);
            Grid.SetRow(overlineText, 3);
            content.Children.Add(overlineText);

            Grid.SetColumn(amountDueText, 0);
            Grid.SetRow(amountDueText, 4);
            content.Children.Add(amountDueText);

            Grid.SetColumn(amountDue, 1);
            Grid.SetRow(amountDue, 4);
            content.Children.Add(amountDue);

            // Yes dispatches to the handler for the selected method; No, or a method with no
            // handler, releases the lock without saving.
            MessageBoxHelper.ShowWarning("Are you sure you want to pay this amount?", "Pay Selected", MessageBoxButtons.YesNo,
               new Action<MessageBoxResult>(x =>
               {
                   if (x.ModelMessageBox.Result == MessageBoxResults.Yes)
                   {
                       switch (SelectedPaymentMethod.PaymentMethod)
                       {
                           case PaymentMethod.Cash:
                               PayByCashSelected(deduction);
                               break;
                           case PaymentMethod.Check:
                               PayByCheckSelected();
                               break;
                           case PaymentMethod.EZCash:
                               PayByEzCashSelected(deduction);
                               break;
                           case PaymentMethod.Invoice:
                               PayByInvoiceSelected();
                               break;
                           // Write-offs share the cash handler with its flag set, which skips the
                           // prompt for negative totals.
                           case PaymentMethod.WriteOff:
                               PayByCashSelected(deduction,true);
                               break;
                           case PaymentMethod.CreditCard:
                               PayByCreditCardSelected();
                               break;
                           default:
                               StatusMessageHelper.Show("Unknown payment method selected!", ApplicationStatus.Error);
                               LockScreenHelper.UnlockScreen();
                               break;
                       }
                   }
                   else
                   {
                       LockScreenHelper.UnlockScreen();
                   }
               }), 15, null, new ContentControl { Content = content });
        }

        /// <summary>
        /// Refills PaymentBatch.ApLineItemsToPay from the selection and adds a rule-evaluation copy
        /// of each selected item, set to the chosen method, no payment status and this yard, to
        /// apLineItems.
        /// </summary>
        public void PrepareRuleVariables(List<AccountPayableLineItemInformation> apLineItems,
            AccountPayableLineItemInformation selectedLineItem)
        {
            PaymentBatch.ApLineItemsToPay.Clear();
            foreach (var apLineItemPayModel in SelectedApLineItems)
            {
                PaymentBatch.ApLineItemsToPay.Add(apLineItemPayModel.Id);
                var apLineItem = new AccountPayableLineItemInformation();
                Mapper.Map(apLineItemPayModel, apLineItem);
                apLineItem.PaymentMethod = SelectedPaymentMethod.PaymentMethod;
                apLineItem.PaymentStatus = PaymentStatus.NoStatus;
                apLineItem.YardId = YardOptions.YardId;
                apLineItems.Add(apLineItem);
            }
            // The summary item carries the customer, method and batch total; at this point the
            // total is the unrounded sum set by PaySelected.
            selectedLineItem.PayToId = SelectedCustomer.Id;
            selectedLineItem.PaymentMethod = SelectedPaymentMethod.PaymentMethod;
            selectedLineItem.AmountDue = PaymentBatch.TotalAmount;
        }

        /// <summary>
        /// Replaces the selection with every loaded item, locked ones included, and refreshes the
        /// total text.
        /// </summary>
        public void SelectAll()
        {
            SelectedApLineItems.Clear();
            SelectedApLineItems.AddRange(ApLineItemCollection);
            NotifyChanged("TotalAmountSelectedDisplay");
        }

        /// <summary>
        /// Captures a document scan through the Jpegger camera under the current receipt number;
        /// without a company the name is first and last name joined with no space.
        /// </summary>
        protected void SaveScans()
        {
            if(!Jpegger.JpeggerCamera(new JpeggerCameraCaptureInformation
            {
                SpecifyJpeggerTable = "Images",
                CameraName = ComputerSettings.DocumentCamera,
                IpAddress = YardOptions.JpeggerIpAddress,
                IpPort = YardOptions.JpeggerIpPort,
                ReceiptNumber = ReceiptNumber,
                Location = YardOptions.JpeggerLocationCode,
                EventCode = "DOCUMENT SCAN",
                CustomerName = !String.IsNullOrEmpty(SelectedCustomer.Company) ? SelectedCustomer.Company : SelectedCustomer.FirstName + SelectedCustomer.LastName
            }))
            {
                // A failed capture is only reported; the caller is not told.
                StatusMessageHelper.Show("Jpegger Camera Capture failed.");
            }
        }

        /// <summary>
        ///     This method translates to a call to the GetCustomerDefaultPayment server-side file which fetch the payment method
        ///     preferred by
        ///     the customer. This
        ///     can fail
        /// </summary>
        /// <param name="request">GetCustomerDefaultPaymentRequest Requires: CustomerId</param>
        /// <returns>
        ///     GetCustomerDefaultPaymentResponse can unveil the following: DefaultPaymentMethod, WarningString, or
        ///     FailureInformation
        /// </returns>
        private static GetCustomerDefaultPaymentResponse GetCustomerDefaultPayment(
            GetCustomerDefaultPaymentRequest request)
        {
            var response =
                new ServiceHelper().Call<IBackOfficeService>(
                    service => service.GetCustomerDefaultPayment(request)) as
                    GetCustomerDefaultPaymentResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetCustomerDefaultPaymentResponse>();

            return response;
        }

        /// <summary>
        /// Ignores a missing model or a cancelled picker; otherwise copies the chosen settlement
        /// into Settlement, creating it if needed, and selects its items.
        /// </summary>
        protected void SelectSettlementClosed(object sender, ViewResultEventArgs args)
        {
            var model = args.ViewResult.Model as SelectSettlementViewModel;
            if (model == null) return;

            if (model.IsCanceled)
                return;

            var settlement = model.SelectedSettlement;
            if (Settlement == null) Settlement = new SettlementInformation();
            Mapper.Map(settlement, Settlement);
            foreach (var item in settlement.SettlementHeadAccountPayableLineItemXLinkInformationList)
            {
                // Items are matched by line item id against the loaded payables; links to items
                // not loaded are skipped, and matches are added to the existing selection without
                // clearing it, so an item already selected can appear twice.
                var tmp = ApLineItemCollection.FirstOrDefault(x => x.Id == item.AccountPayableLineItemId);
                if (tmp != null)
                    SelectedApLineItems.Add(tmp);
            }
            NotifyChanged("");
        }
        /// <summary>
        /// Both checks always run, so the cashier can see both messages; the result is false when
        /// either fails.
        /// </summary>
        protected bool IsValidSelection()
        {
            var isValid = true;
            if (SelectedPaymentMethod == null || SelectedPaymentMethod.PaymentMethod == PaymentMethod.None)
            {
                StatusMessageHelper.Show("Please select a Payment method.", ApplicationStatus.Error);
                isValid = false;
            }

            if (!SelectedApLineItems.Any())
            {
                StatusMessageHelper.Show("Please select one or more items to pay.", ApplicationStatus.Error);
                isValid = false;
            }

            return isValid;
        }

        /// <summary>
        /// Maps the receipt number to every loaded ticket number without capturing a file, the same
        /// mapping SingleFileCaptureWithMap does after a capture.
        /// </summary>
        public void JpeggerMap()
        {
            var receipts = new List<long> { ReceiptNumber };
            var tickets = ApLineItemCollection.Select(ticket => ticket.TicketNumber).Distinct().ToList();
            Jpegger.JpeggerMapperMultiple(receipts, tickets);
        }
        /// <summary>
        /// Starts a payment: collects the selected item ids, sets the customer from the first
        /// selected item's PayToId and the total as the sum of the selected amounts, then fixes
        /// ReceiptNumber before rules run.
        /// </summary>
        protected void PaySelected()
        {
            PaymentBatch.ApLineItemsToPay.SafeClear();

            if (TicketUpdateList == null)
            {
                TicketUpdateList = new List<TicketHeadCustomerAndVehicleInformation>();
            }

            foreach (ApLineItemPayModel lineItem in SelectedApLineItems)
            {
                PaymentBatch.ApLineItemsToPay.Add(lineItem.Id);
            }

            var apLineItem = SelectedApLineItems.FirstOrDefault();
            // With nothing selected the lock is released and nothing is paid.
            if (apLineItem == null)
            {
                LockScreenHelper.UnlockScreen();
                return;
            }

            PaymentBatch.CustomerId = apLineItem.PayToId;
            PaymentBatch.TotalAmount = SelectedApLineItems.Sum(a => a.AmountDueInAssignedCurrency);
            if (Settlement == null) Settlement = new SettlementInformation();
            // Without a settlement number a new Settlement-type number is fetched and used as the
            // receipt number; it is not stored in Settlement, and a failed request releases the
            // lock and shows the error.
            if (Settlement.SettlementNumber == 0)
            {
                AsyncWorker.Execute(
                    () =>
                        GetReceiptNumberAndCustomerName(new GetReceiptNumberAndCustomerNameRequest
                        {
                            CustomerId = PaymentBatch.CustomerId,
                            NextNumberRequest = new GetNextNumberRequest
                            {
                                YardId = YardOptions.YardId,
                                NumberType = NextNumberType.Settlement
                            }
                        }),
                    response =>
                    {
                        if (response.Success)
                        {
                            ReceiptNumber = response.NextNumberResponse.NextNumber;
                            PayTickets(ApLineItemsToValidate, SelectedApLineItemToValidate);
                        }
                        else
                        {
                            LockScreenHelper.UnlockScreen();
                            MessageBoxHelper.ShowError(response.FailureInformation);
                        }
                    }, this);
            }
            else
            {
                // A picked settlement reuses its own number as the receipt number.
                ReceiptNumber = Settlement.SettlementNumber;
                PayTickets(ApLineItemsToValidate, SelectedApLineItemToValidate);
            }
        }

        /// <summary>
        /// Evaluates the before-save payment rules on the prepared items; when the status is Valid
        /// and the method is cash or EzCash, the rule messages are shown one per line and payment
        /// stops with the lock released.
        /// </summary>
        protected void PayTickets(List<AccountPayableLineItemInformation> apLineItems,
            AccountPayableLineItemInformation selectedLineItem)
        {
            PrepareRuleVariables(apLineItems, selectedLineItem);
            var evaluateRulesResponse = RulesHelper.EvaluateRules(RuleEventType.TicketPayBeforeTransactionSave, apLineItems,
                selectedLineItem);
            if (evaluateRulesResponse.StatusLevel == RuleEvaluationStatus.Valid &&
                evaluateRulesResponse.StatusLevel == RuleEvaluationStatus.Valid)
            {
                if (SelectedPaymentMethod.PaymentMethod == PaymentMethod.Cash ||
                    SelectedPaymentMethod.PaymentMethod == PaymentMethod.EZCash)
                {
                    var message = new StringBuilder();
                    foreach (var paymentRule in evaluateRulesResponse.PaymentRules)
                    {
                        message.Append(paymentRule.RuleMessage);
                        message.Append("\r\n");
                    }
                    LockScreenHelper.UnlockScreen();
                    MessageBoxHelper.Show(message.ToString(), "", MessageBoxButtons.OK,
                        MessageBoxImages.Exclamation, null, 15, null, null);
                    return;
                }
            }
            // Every other outcome runs the pay procedure with its default completion, which leads
            // on to PaySelectedImplementation.
            GetPayTicketProcedure().Run();
        }
        /// <summary>
        /// Builds the cashier record and save request from the shared state and saves
        /// asynchronously; the rounding direction comes from the yard options for cash and EzCash
        /// and is NoDirection for every other method.
        /// </summary>
        public void SavePaymentBatch(decimal deduction = 0, string auth = "", string memo = "")
        {
            int roundDirection;
            if (SelectedPaymentMethod.PaymentMethod == PaymentMethod.Cash)
            {
                roundDirection = YardOptions.CashRoundDirection;
            }
            else if (SelectedPaymentMethod.PaymentMethod == PaymentMethod.EZCash)
            {
                roundDirection = YardOptions.EzCashRoundDirection;
            }
            else
            {
                roundDirection = (int)RoundTicket.NoDirection;
            }
            // The cash drawer comes from the current user's application details; the amount paid
            // is the batch total after any rounding and cash remainder split.
            var paybatch = new AccountPayableCashierInformation
            {
                AmountPaid = PaymentBatch.TotalAmount,
                CashDrawerId = Classes.LockScreenDetails.UserApplicationInfo(FenlaRaPrincipal.CurrentUserId).CashDrawerId,
                YardId = YardOptions.YardId,
                PayToCompany = SelectedCustomer.Company,
                PayToCustomerName = String.IsNullOrEmpty(SelectedCustomer.Company) ? (SelectedCustomer.FirstName + " " + SelectedCustomer.LastName) : SelectedCustomer.Company,
                PayToFirstName = this.SelectedCustomer.FirstName,
                PayToLastName = this.SelectedCustomer.LastName,
                PaidDate = DateTime.Now,
                PaymentMethod = (int)SelectedPaymentMethod.PaymentMethod,
                UserId = FenlaRaPrincipal.CurrentUserId,
                ReceiptNumber = ReceiptNumber.ToString(CultureInfo.InvariantCulture),
                TransferredToAccounting = false,
                DateTransferredToAccounting = null,
                PayToId = SelectedCustomer.PayToId,
                RoundAction = roundDirection,
                RoundAmount = PaymentBatch.RoundAmount,
                CashRemainderPaid = PaymentBatch.CashRemainderPaid,
                CurrencyId = SelectedCurrency.Id
            };

            // The deduction is recorded only when it is non-zero.
            if (!deduction.Equals(0))
            {
                paybatch.PaymentMethodDeduction = deduction;
            }

            // Only the selected items' ticket heads are processed in the session and cleared after
            // a successful save.
            var ticketHeadIds = SelectedApLineItems.Select(tkt => tkt.TicketHeadId).ToList();

            CurrentSessionInformation currentSession = SessionHelper.ProcessSession(CurrentSession, ticketHeadIds,
                           this);
            var request = new SavePaymentBatchRequest
            {
                ApCashier = paybatch,
                ApLineItemsToPay = PaymentBatch.ApLineItemsToPay,
                YardId = YardOptions.YardId,
                PaymentMethod = SelectedPaymentMethod.PaymentMethod,
                ReceiptNumber = ReceiptNumber,
                TicketHeadInfoList = TicketUpdateList,
                CurrentSession = currentSession
            };
            if (SelectedPaymentMethod.PaymentMethod == PaymentMethod.Check)
            {
                // The check details come from CheckData, filled earlier by PayByCheckClosed.
                Mapper.Map(CheckData, request.ApCheckInfo);
            }
            if (SelectedPaymentMethod.PaymentMethod == PaymentMethod.CreditCard)
            {
                request.ApCreditCardInfo = new AccountPayableCreditCardInformation
                {
                    AuthorizationNumber = auth,
                    Memo = memo
                };
            }

            // On either outcome the lock is released, Settlement is replaced with an empty
            // instance and all bindings refresh, so the next payment fetches a new number.
            AsyncWorker.Execute(() => SavePaymentBatch(request),
                response =>
                {
                    if (response.Success)
                    {
                        // Session entries for the paid ticket heads are cleared only after the
                        // service reports success.
                        SessionHelper.PostServiceClearSessionItems(currentSession, ticketHeadIds);
                        Settlement = new SettlementInformation();
                        if(HandleSavePaymentBatchResponseAction != null)
                            HandleSavePaymentBatchResponseAction(response);
                        else if(HandleSavePaymentBatchesResponseAction != null)
                        {
                            if (PostCardResponseList == null)
                                PostCardResponseList = new List<SavePaymentBatchResponse>();
                            PostCardResponseList.Add(response);
                            Counter++;
                            // In the multi-response mode the callback fires once, when the count
                            // of successful saves equals SaveCount; failed saves do not count.
                            if (SaveCount != null && SaveCount == Counter)
                                HandleSavePaymentBatchesResponseAction(PostCardResponseList);
                        }
                        LockScreenHelper.UnlockScreen();
                        Settlement = new SettlementInformation();
                        NotifyChanged("");
                    }
                    else
                    {
                        // The failure box is skipped when the reply asks for its message to be
                        // suppressed.
                        if (!response.SuppressMessage)
                        {
                            MessageBoxHelper.ShowError(response.FailureInformation);
                        }
                        LockScreenHelper.UnlockScreen();
                        Settlement = new SettlementInformation();
                        NotifyChanged("");
                    }
                }, this);
        }
    }
        }
