/*
 * Runs a payment screen where payables are gathered ticket by ticket and paid in one batch to a
 * single pay-to customer. A typed number goes through GetTicket, which strips and checks it, can
 * run a lock, approval and certificate check through LoadTicket, and then hands off to
 * GetTicketImplementation. That method fetches the ticket's line items in the background, records
 * the number in TicketsEntered, and adds the lines only if their pay-to matches the customer
 * already loaded; LoadCustomerInfo then fills the pay-to fields from PayToId. Paying loads the
 * cash drawer, rewrites pay-to on the selected lines and calls PaySelected.
 * HandleSavePaymentBatchResponse then clears the screen and replays the remaining ticket numbers
 * through GetTicket.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows.Input;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Buy;
using FenlaRa.Client.BackOffice.Wpf.Models.Certificate;
using FenlaRa.Client.BackOffice.Wpf.Models.Customer;
using FenlaRa.Client.BackOffice.Wpf.Models.Update;
using FenlaRa.Client.Helpers.Extensions;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Services.Client;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle;

namespace FenlaRa.Client.BackOffice.Wpf.Models.TicketPay
{
    public class TicketsByTicketNumberViewModel : BatchPaymentBaseViewModel
    {
        #region Constructor
        /// <summary>
        /// The order matters: InitializeTicketsByTicketNumber creates Labels, and LoadActions reads
        /// Labels for several captions, so swapping the calls would dereference a null Labels.
        /// </summary>
        public TicketsByTicketNumberViewModel()
        {
            InitializeTicketsByTicketNumber();
            LoadActions();
            LoadPaymentMethods();
        }

        private void InitializeTicketsByTicketNumber()
        {
            Labels = new TicketsByTicketNumberLabels();
            // The base class's load-data hook is routed to this class's ticket lookup, so a
            // generic reload re-runs the ticket-number search.
            LoadDataAction = GetTicket;
            Settlement = new SettlementInformation();
            // Lets the base class's batch save hand its response to this class, which clears the
            // screen, replays the remaining tickets and prints.
            HandleSavePaymentBatchResponseAction = HandleSavePaymentBatchResponse;
        }
        #endregion
        #region Observable Properties
        /// <summary>
        /// Set from the first payable of a looked-up ticket or from a chosen customer, and read by
        /// LoadCustomerInfo as the customer id to fetch. This property raises no change event, so
        /// the UI refreshes only through the later NotifyChanged("") calls.
        /// </summary>
        public Guid PayToId { get; set; }
        public string PayToCompany { get; set; }
        public string PayToCustomerName { get; set; }
        public string PayToFirstName { get; set; }
        public string PayToLastName { get; set; }
        public ViewAction GetTicketCommand { get; set; }
        /// <summary>
        /// Bound search text. GetTicket cuts it down to its leading digits before use and clears it
        /// after each successful service reply.
        /// </summary>
        private string _ticketToFind = string.Empty;
        public string TicketToFind
        {
            get
            {
                return _ticketToFind;
            }
            set
            {
                _ticketToFind = value;
                NotifyChanged("TicketToFind");
            }
        }

        #endregion

        #region Unused PayableBase Abstract Methods

        /// <summary>
        /// Currency changes need no handling here, because SelectedCurrency is read each time a
        /// lookup request or a drawer load is built.
        /// </summary>
        public override void HandleCurrencyChange(Currency.CurrencyModel currency)
        {
            //not used
        }

        /// <summary>
        /// Holds the ticket numbers, as digit strings, whose lookups returned items.
        /// UseManualPeripherals requires it to be non-empty, and after a payment the remaining
        /// entries are replayed by ReloadTicketsByNumber. Replacing the collection raises no change
        /// event.
        /// </summary>
        private ObservableCollection<string> _ticketsEntered = new ObservableCollection<string>();
        public ObservableCollection<string> TicketsEntered
        {
            get { return _ticketsEntered; }
            set
            {
                _ticketsEntered = value;
            }
        }

        /// <summary>
        /// Filled from the vehicle picker after a customer change and reset to null when a new
        /// ticket's payables load. When it is non-null, its fields are copied into each pay-to
        /// update record at payment time.
        /// </summary>
        public QuickCustomerVehicleDataViewModel SelectedCustomerVehicle { get; set; }
        public TicketsByTicketNumberLabels Labels { get; set; }

        /// <summary>
        /// Calls service to unlock a ticket
        /// </summary> 
        /// <returns>UnlockTicketResponse</returns> 
        private static UnlockTicketResponse UnlockTicket(UnlockTicketRequest request)
        {
            // A null or differently typed service result is replaced by PopulateNullResponse, so
            // callers can read Success without a null check.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.UnlockTicket(request)) as UnlockTicketResponse;
            return response ?? ServiceHelper.PopulateNullResponse<UnlockTicketResponse>();
        }
        /// <summary>
        /// Unlocks a ticket and properly handles valid reponse from a service call
        /// </summary>
        /// <param name="tid">Ticket Identifier</param>
        private void UnlockTicket(Guid tid, bool callLoad = false)
        {
            // The background variant of the unlock: the service call runs on the worker delegate,
            // and only a failed reply shows an error, on the completion delegate. The synchronous
            // overload above is the one GetTicket calls directly.
            AsyncWorker.Execute(
                () =>
                {
                    var request = new UnlockTicketRequest
                    {
                        TicketId = tid
                    };
                    return UnlockTicket(request);
                },
            response =>
            {
                if (!response.Success)
                    MessageBoxHelper.ShowError(response.FailureInformation);
            });
        }
        /// <summary>
        /// Calls service to get Ticket passed.
        /// </summary>
        private static GetTicketWithReceiptsResponse GetTicketWithReceipts(GetTicketWithReceiptsRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetTicketWithReceipts(request)) as GetTicketWithReceiptsResponse;
            return response ?? ServiceHelper.PopulateNullResponse<GetTicketWithReceiptsResponse>();
        }
        /// <summary>
        /// Returns true only when the service call succeeds, the ticket has no lock, its status is
        /// not AwaitingController and ValidCertificates passes. Each refusal shows its own message,
        /// and a failed call shows its failure text unless the response asks to suppress it. The
        /// session sent along is processed with this ticket's id.
        /// </summary>
        private bool LoadTicket(Guid tid)
        {
            var request = new GetTicketWithReceiptsRequest
            {
                Id = tid,
                CurrentSession = SessionHelper.ProcessSession(CurrentSession, tid, this)
            };

            var response = GetTicketWithReceipts(request);
            if (response.Success)
            {
                // Any lock state other than ItemIsNotLocked refuses the ticket, and the message
                // names the user and workstation holding the lock.
                if (response.ItemLockEnum != ItemLockEnum.ItemIsNotLocked)
                {
                    MessageBoxHelper.Show("Ticket is locked by " + response.TicketLockedBy + " on workstation: " + response.TicketLockedWorkstation);
                    return false;
                }
                if (response.Ticket.TicketStatus == TicketHeaderStatus.AwaitingController)
                {
                    MessageBoxHelper.Show("Ticket is awaiting for approvals", "");
                    return false;
                }
                return ValidCertificates(response.Ticket);
            }//Success == True
            if (!response.SuppressMessage)
                MessageBoxHelper.ShowError(response.FailureInformation);
            return false;
        }
        /// <summary>
        /// Checks the certificate-status rules for the ticket. Any overall rule status other than
        /// Success lets the ticket through. With Success, the first purchase item whose rule is an
        /// Error stops the lookup. Items that are not errors only store their needed certificate
        /// types and, when some are listed, offer a viewer prompt. The method still returns true
        /// whatever the user answers.
        /// </summary>
        private bool ValidCertificates(TicketInformation tktInfo)
        {
            var response = RulesHelper.EvaluateRules(RuleEventType.AllowCertificatesStatus, tktInfo);
            if (response.StatusLevel == RuleEvaluationStatus.Success)
            {
                // Company is preferred for the display name; without it, first and last name are
                // joined with a space.
                var purchaseName = string.IsNullOrEmpty(tktInfo.Company) ? tktInfo.FirstName + " " + tktInfo.LastName : tktInfo.Company;
                foreach (var itm in response.PurchaseItemRules)
                {
                    // Errors block. If none of the needed certificate types is flagged
                    // NeededForPurchase, only a status line is shown; otherwise a box names the
                    // first such type's code.
                    if (itm.RuleStatus == RuleEvaluationStatus.Error)
                    {
                        var need = itm.NeededCertificateTypes.FirstOrDefault(itm1 => itm1.NeededForPurchase == true);
                        if (need == null)
                        {
                            StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.SignatureCaptureFailText), ApplicationStatus.Information);
                            return false;
                        }

                        MessageBoxHelper.Show("Ticket #" + tktInfo.TicketNumber + " Requires certificates: " + need.CodeValue + " that are not active for " +
                                              (string.IsNullOrEmpty(purchaseName) ? "this customer" : purchaseName) +
                                              ". You must first scan required certificate(s) in order to pay this ticket.");
                        return false;
                    }
                    // Overwritten for each non-error item. The prompt's callback hands the same
                    // TicketInformation object to ViewCertificates, which reads this list to build
                    // its type ids.
                    tktInfo.CertificatesNeeded = itm.NeededCertificateTypes;
                    if (tktInfo.CertificatesNeeded.Any())
                    {
                        MessageBoxHelper.Show("Ticket is missing certificate(s). Would you like to View certificates applied to this payable?",
                                       Helper.GetTextOptionsText(TextBindingName.AttendantAlertMessage), MessageBoxButtons.YesNoCancel, MessageBoxImages.Question,
                                       callback: m =>
                                           {
                                               if (m.ModelMessageBox.Result == MessageBoxResults.Yes)
                                               {
                                                   ViewCertificates(tktInfo);
                                               }
                                           });
                    }
                }
            }

            return true;
        }
        /// <summary>
        /// Opens the certificate-type viewer filtered to the missing type ids. The customer passed
        /// is the ticket's pay-to id, with the same company-or-full-name display rule used in
        /// ValidCertificates.
        /// </summary>
        private void ViewCertificates(TicketInformation ticketInfo)
        {
            var bd = new ViewCertificateTypeDataModel()
            {
                TypeIds = ticketInfo.CertificatesNeeded.Select(type => type.Id).ToList(),
                CustomerId = ticketInfo.PayToId,
                CustomerName = string.IsNullOrEmpty(ticketInfo.Company) ? ticketInfo.FirstName + " " + ticketInfo.LastName : ticketInfo.Company,
                TicketId = ticketInfo.Id,
                TicketNumber = ticketInfo.TicketNumber
            };
            Controller.Action("Certificate", "ViewCertificateType", new { model = bd },
                new ViewResultEventSinks {  ViewClosed = ViewCertificatesClosed});
        }
        private void ViewCertificatesClosed(object sender, ViewResultEventArgs args)
        {
            var view = args.ViewResult.Model as ViewCertificateTypeListViewModel;
        }

        /// <summary>
        /// The manual signature and fingerprint actions work on exactly one selected ticket. The
        /// selected line's ticket number is used as that ticket.
        /// </summary>
        private bool UseManualPeripherals()
        {
            // Fails when no ticket has been looked up, even if lines are selected, and also when
            // no line is selected; both show the same "select payables" notification.
            if (TicketsEntered == null || !TicketsEntered.Any() || SelectedApLineItems == null || !SelectedApLineItems.Any())
            {
                Controller.Notification(Helper.GetTextOptionsText(TextBindingName.SelectPayablesNoMessage), "", "", "");
                return false;
            }
            if (SelectedApLineItems.Count > 1)
            {
                Controller.Notification("Please select only" + Environment.NewLine + " one ticket.", "", "", "");
                return false;
            }
            return true;
        }

        private void SignatureCapture()
        {
            // An empty SignatureCamera setting stops every capture path here, before any selection
            // is checked.
            if (string.IsNullOrEmpty(ComputerSettings.SignatureCamera))
            {
                MessageBoxHelper.Show("Configuration for Mobile Signature Jpegger camera is invalid");
                return;
            }

            if (!UseManualPeripherals())
            {
                return;
            }
            // The ticket number is taken from the single selected line.
            long ticketNumber = SelectedApLineItems.First().TicketNumber;
            var ticketInfo = Helper.GetTicketInformation(Helper.GetTicketIdFromNumber(ticketNumber.ToString(),
                                                                                      YardOptions.YardId));
            var rulesResponse = RulesHelper.EvaluateRules(RuleEventType.SignatureDisclaimer, ticketInfo);

            // A rule Error ends the capture quietly, without a message.
            if (rulesResponse.StatusLevel == RuleEvaluationStatus.Error)
            {
                return;
            }

            // Gathers the disclaimer text from print-document rules whose PrintOn includes
            // Capture, each followed by CRLF. For example, rule messages "A" and "B" give
            // "A\r\nB\r\n"; with no matching rule the disclaimer stays empty.
            PadDisclaimer = string.Empty;
            foreach (var itm in rulesResponse.PrintDocumentRules)
            {
                if (itm.PrintOn.Contains(RuleDisplayOn.Capture))
                    PadDisclaimer = PadDisclaimer + itm.RuleMessage + "\r\n";
            }
            // The mobile dialog does not exclude the other devices: after it opens, control still
            // falls through to the USB or IP-pad branch below.
            if (ComputerSettings.MobileSignatureEnabled)
            {
                Controller.Action("ProgramOptions", "MobileSignatureClose",
                                  new { ticketNumber, padDisclaimer = PadDisclaimer },
                                  new ViewResultEventSinks { ViewClosed = MobileSignatureClosed });
            }
            if (ComputerSettings.UsbSignatureEnabled)
            {
                if (string.IsNullOrEmpty(ComputerSettings.SignatureCamera))
                {
                    MessageBoxHelper.Show("Configuration for USB Signature Jpegger camera is invalid.");
                    return;
                }


                // The USB path opens a capture view and gets no result back here; only the IP-pad
                // path below reports success or failure.
                Controller.Action("TicketPay", "CaptureSignature", new { padDisclaimer = PadDisclaimer, ticketNumber, jpeggerId = -1 });
            }
            else
            {

                // The IP-pad path needs both an address and a non-zero port.
                // Jpegger.SignatureCapture returns a bool that selects the success status or the
                // failure box.
                if (string.IsNullOrEmpty(ComputerSettings.SignaturePadIpAddress) || ComputerSettings.SignaturePadIpPort == 0)
                {
                    MessageBoxHelper.Show("Configuration for Signature jpegger ip address and port is invalid");
                    return;
                }
                if (Jpegger.SignatureCapture(ticketNumber, PadDisclaimer, -1))
                {
                    StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.SignatureCaptureSuccessText));
                }
                else
                {
                    // Both buttons have empty handlers, so either choice only closes the box and
                    // nothing else follows.
                    var skipButton = new MessageBoxViewAction("Skip Signature", false, (action, o) => { });
                    var cancelButton = new MessageBoxViewAction("Cancel", false, (action, o) => { });
                    var buttonChoices = new List<IViewAction> { cancelButton, skipButton };
                    MessageBoxHelper.Show("Signature Capture failed. How would you like to proceed?", "Signature Fail", actions: buttonChoices);
                }
            }
        }

        /// <summary>
        /// Builds one capture record for the single selected ticket and sends it either to the
        /// CaptureFingerprint view or to the web fingerprint flow, depending on
        /// FingerprintScannerInterface.
        /// </summary>
        private void ThumbCapture()
        {
            if (!UseManualPeripherals())
            {
                return;
            }
            long ticketNumber = SelectedApLineItems.First().TicketNumber;

            var ticketInfo = Helper.GetTicketInformation(Helper.GetTicketIdFromNumber(ticketNumber.ToString(),
                                                                                      YardOptions.YardId));

            // The ticket number is written in the invariant culture. Amount is the sum of all line
            // ExtendedAmount values, formatted with the current culture's default ToString.
            // CustomerName is the company when present, otherwise "Last, First".
            var jpeggerCaptureInfo = new JpeggerCameraCaptureInformation
                {
                    SpecifyJpeggerTable = "Images",
                    ReferenceId = ticketInfo.Id,
                    CameraName = ComputerSettings.FingerprintScanner,
                    IpAddress = YardOptions.JpeggerIpAddress,
                    IpPort = YardOptions.JpeggerIpPort,
                    TicketNumber = ticketInfo.TicketNumber.ToString(CultureInfo.InvariantCulture),
                    Location = YardOptions.JpeggerLocationCode,
                    EventCode = "FINGERPRINT CAPTURE",
                    CustomerName = !string.IsNullOrEmpty(ticketInfo.Company)
                                       ? ticketInfo.Company
                                       : ticketInfo.LastName + ", " + ticketInfo.FirstName,
                    Amount = ticketInfo.LineItems.Sum(itm => itm.ExtendedAmount).ToString()
                };
            // Any interface value other than 1 takes the web-call branch, which is the only branch
            // with a close handler that reports failures.
            if (ComputerSettings.FingerprintScannerInterface == 1)
            {
                Controller.Action("TicketPay", "CaptureFingerprint",
                    new {CameraCaptureInfo = jpeggerCaptureInfo, TicketCustomerId = ticketInfo.CustomerId});
            }
            else
            {
                var result = Controller.Action("ProgramOptions", "FingerprintWebCall",
                        new { captureInfo = jpeggerCaptureInfo, customerId = ticketInfo.CustomerId },
                                       new ViewResultEventSinks
                                           {
                                               ViewClosed = CloseTicketThumbprintReaderClosed
                                           });
                // The view model is reached through the action's ViewResult so that its status
                // events can feed the status bar before Load starts the capture. If any step of
                // the cast chain gives null, Load is not called.
                var viewResult = result.Result as ViewResult;
                if (viewResult != null)
                {
                    var model = viewResult.Model;
                    if (model != null)
                    {
                        var viewModel = model as FingerprintWebViewModel;
                        if (viewModel != null)
                        {
                            viewModel.StatusEventHandler += (s, a) => StatusMessageHelper.Show(a.Status, ApplicationStatus.Information);
                            viewModel.Load();
                        }
                    }
                }
            }
        }
        private void CloseTicketThumbprintReaderClosed(object sender, ViewResultEventArgs args)
        {
            var viewModel = args.ViewResult.Model as FingerprintWebViewModel;
            FingerprintReaderClosedVerify(viewModel);
        }

        /// <summary>
        /// A null model is ignored. A model whose Success is false shows its FailureInformation; a
        /// successful capture shows nothing.
        /// </summary>
        private void FingerprintReaderClosedVerify(FingerprintWebViewModel viewModel)
        {
            if (viewModel == null) return;
            if (!viewModel.Success)
            {
                    MessageBoxHelper.Show(viewModel.FailureInformation);
            }
        }
        /// <summary>
        /// A skipped signature counts as a success, so it shows the success text too. A missing
        /// model shows nothing at all.
        /// </summary>
        private void MobileSignatureClosed(object sender, ViewResultEventArgs args)
        {
            var viewModel = args.ViewResult.Model as MobileSignatureViewModel;
            if (viewModel != null)
            {
                if (viewModel.Success || viewModel.Skip)
                    StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.SignatureCaptureSuccessText));
                else
                    StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.SignatureCaptureFailText));
            }

        }
        
         /// <summary>
         /// Adds the manual signature and fingerprint actions only when the computer settings allow
         /// them. Pay, remittance, clear, select-all and edit-customer are enabled only while
         /// CustomerSelected is true. Save-scans is enabled only when a document camera is
         /// configured, and unlock is always enabled. It also creates the search-panel commands,
         /// which have no can-execute test.
         /// </summary>
         public void LoadActions()
         {
             if (ComputerSettings.AllowManualSignature)
                 Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.TransactionMethodPadSig),
                                            false, (a, o) => SignatureCapture())
                                            {
                                                Icon = "CODE.Framework-Icon-Upload"
                                            });
             if (ComputerSettings.AllowManualFingerprint)
                 Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.TransactionMethodManualFingerprint),
                                            false, (a, o) => ThumbCapture())
                                {
                                    Icon = "CODE.Framework-Icon-Upload"
                                });

            // A locked screen stops payment with a status message; otherwise PreparePayment starts
            // the cash-drawer step.
            Actions.Add(new ViewAction(Labels.PaySelectedLabel, false, (a, o) => 
                {
                    if (!LockScreenHelper.CanExecute())
                    {
                        StatusMessageHelper.Show("Payment Screen Locked", ApplicationStatus.Information);
                        return;
                    }
                    PreparePayment();
                }, (a, o) => CustomerSelected) { Icon = "CODE.Framework-Icon-Yes" });
             
             Actions.Add(new ViewAction(Labels.RemittanceAdviceLabel, false,  (a, o) => PrintRemittanceAdvice(true), 
                 (a, o) => CustomerSelected) { Icon = "CODE.Framework-Icon-PreviewLink" });
             // Only raises the SaveScan flag. The scans are saved later, in
             // HandleSavePaymentBatchResponse, after a batch has been saved.
             Actions.Add(new ViewAction(Labels.SaveScansLabel, false,  (a, o) => 
                 SaveScan = true, (a, o) => !String.IsNullOrEmpty(ComputerSettings.DocumentCamera)) {Icon = "CODE.Framework-Icon-OpenFile"});
              Actions.Add(new ViewAction(Labels.ClearLabel, false, (a, o) => ClearSelection(), (a, o) => CustomerSelected) { Icon = "CODE.Framework-Icon-Undo" });
              Actions.Add(new ViewAction(Labels.SelectAllLabel, false, (a, o) => SelectAll(), (a, o) => CustomerSelected) { Icon = "CODE.Framework-Icon-SelectAll" });
              Actions.Add(new ViewAction(Labels.UnlockLabel, false,  (a, o) => UnlockPayments()) { Icon = "CODE.Framework-Icon-Login" });

            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.EditCustomer000), false, (a, o) => EditCustomer(), 
                (a, o) => CustomerSelected) { Icon = "CODE.Framework-Icon-Edit" });
             Actions.Add(new CloseCurrentViewAction(this));
             GetCustomerCommand = new ViewAction("Lookup Name", false, (a, o) => GetCustomer());
             GetTicketCommand = new ViewAction("Lookup Ticket", false, (a, o) => GetTicket());
             ClearSearchCommand = new ViewAction(Labels.ClearLabel, false, (a, o) => ClearSearch());
             EditCustomerCmd = new ViewAction("Edit Customer", false, (a, o) => EditCustomer());
             ViewCustomerIdCmd = new ViewAction("Enlarge",false, (a, o) => ViewCustomerImage());
         }//LoadActions

        public ICommand ClearSearchCommand { get; set; }
        /// <summary>
        /// The ticket head ids are taken before ClearApLineItems empties the line collection. Those
        /// ids are used to drop the session items and release the locks on the listed tickets.
        /// NotifyChanged("") uses the empty property name, which tells WPF that every property has
        /// changed.
        /// </summary>
        private void ClearSearch()
        {
           
            var tktIds = ApLineItemCollection.Select(itm => itm.TicketHeadId).ToList();
            SessionHelper.PostServiceClearSessionItems(SessionHelper.ProcessSession(CurrentSession, null, this), tktIds);
            UnlockTickets(false, tktIds, true);
            UnlockCollection.SafeClear();
            TicketToFind = "";
            TicketsEntered.SafeClear();

            ClearApLineItems();
            NotifyChanged("");
        }
        /// <summary>
        /// Builds the payment method list from the PaymentMethod enum values, skipping any whose
        /// display contains "None". Each remaining display name is matched against the yard's
        /// permission flag for it, and names other than the six listed are never added. For
        /// example, with only AllowCashPay and AllowCheckPay on, the list becomes Cash, Check, in
        /// enum order.
        /// </summary>
        private void LoadPaymentMethods()
        {
            var model = new ObservableCollection<PaymentMethodModel>();
            var payments = EnumSupport.GetEnumForBinding<PaymentMethod>().Where(item => !item.Display.Contains("None"));
            foreach (var item in payments)
            {
                if (item.Display.Equals("Cash") && YardOptions.AllowCashPay)
                {
                    model.Add(new PaymentMethodModel { PaymentMethod = item.ItemType });
                }
                if (item.Display.Equals("Check") && YardOptions.AllowCheckPay)
                {
                    model.Add(new PaymentMethodModel { PaymentMethod = item.ItemType });
                }
                if (item.Display.Equals("CreditCard") && YardOptions.EnableCreditCardPayment)
                {
                    model.Add(new PaymentMethodModel { PaymentMethod = item.ItemType });
                }
                if (item.Display.Equals("EZCash") && YardOptions.AllowEzCashPay)
                {
                    model.Add(new PaymentMethodModel { PaymentMethod = item.ItemType });
                }
                if (item.Display.Equals("WriteOff") && YardOptions.AllowWriteOff)
                {
                    model.Add(new PaymentMethodModel { PaymentMethod = item.ItemType });
                }

                if (item.Display.Equals("Invoice") && YardOptions.AllowInvoicePay)
                {
                    model.Add(new PaymentMethodModel { PaymentMethod = item.ItemType });
                }
            }
            PaymentMethodCollection = model;

        }

        private void UnlockPayments()
        {
            LockScreenHelper.UnlockScreen();
            StatusMessageHelper.Show("Screen Unlocked");
        }

        /// <summary>
        /// The drawer loads for the selected currency, or for the yard's default currency when none
        /// is selected. The rest of the payment continues in HandleLoadCashDrawerResponse.
        /// </summary>
        private void PreparePayment()
        {
            DrawerHelper.LoadCashDrawer(HandleLoadCashDrawerResponse,
                SelectedCurrency != null ? SelectedCurrency.Id : YardOptions.CurrencyId);
        }

        /// <summary>
        /// After a successful drawer load, TicketUpdateList is rebuilt from the selected lines just
        /// before PaySelected runs. An invalid selection releases the screen lock, and a failed
        /// drawer load does nothing further here.
        /// </summary>
        private void HandleLoadCashDrawerResponse(bool success)
        {
            if (success)
            {
                if (IsValidSelection())
                {
                    UpdateAccountPayableCustomerInformation(SelectedCustomer, SelectedCustomerVehicle,
                                                            SelectedApLineItems);

                    PaySelected();
                }
                else
                {
                    LockScreenHelper.UnlockScreen();
                }
            }
                
        }

        /// <summary>
        /// Only raises the change event for TotalAmountSelectedDisplay, so bound totals re-read
        /// their value.
        /// </summary>
        public void UpdateTotal()
        {
            NotifyChanged("TotalAmountSelectedDisplay");
        }
        #endregion

        #region Methods
        private static GetApLineItemsByTicketNumberResponse GetApLineItemsByTicketNumber(GetApLineItemsByTicketNumberRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetApLineItemsByTicketNumber(request)) as GetApLineItemsByTicketNumberResponse;
            return response ?? ServiceHelper.PopulateNullResponse<GetApLineItemsByTicketNumberResponse>();
        }
        private void GetTicket()
        {
            GetTicket(null);
        }
        /// <summary>
        /// TakeWhile keeps only the leading digits, so "123A45" becomes "123" and " 123" becomes
        /// empty, which then triggers the prompt for a number. A passed ticketNumber skips the
        /// empty and duplicate checks, but TicketToFind is trimmed either way. Convert.ToInt32
        /// throws on digit strings above 2147483647.
        /// </summary>
        private void GetTicket(string ticketNumber)
        {
            TicketToFind = new string(TicketToFind.TakeWhile(char.IsDigit).ToArray());

            var ticketToLookup = "";
            if (ticketNumber == null) 
            {
                if (string.IsNullOrEmpty(TicketToFind))
                {
                    StatusMessageHelper.Show("Please enter a ticket number", ApplicationStatus.Warning);
                    return;
                }
                // The duplicate check compares the number against lines already listed; it does
                // not check TicketsEntered.
                if (ApLineItemCollection.Any(t => t.TicketNumber == Convert.ToInt32(TicketToFind)))
                {
                    StatusMessageHelper.Show("Number is already in list", ApplicationStatus.Warning);
                    return;
                }
                ticketToLookup = TicketToFind;
            }
            else
            {
                ticketToLookup = ticketNumber;
            }

            // The lock, approval and certificate check runs only when the configured rules-engine
            // file name contains "certificate", compared in lower case. The ticket is then
            // unlocked synchronously before the line-item lookup, and a failed unlock stops the
            // lookup.
            if (YardOptions.RulesEngineFileName.ToLower().Contains("certificate"))
            {
                var tktId = Helper.GetTicketIdFromNumber(ticketToLookup, YardOptions.YardId);
                if (!LoadTicket(tktId) )
                    return;

                var unlockTktReply = UnlockTicket(new UnlockTicketRequest() { TicketId = tktId });
                if (!unlockTktReply.Success)
                {
                    MessageBoxHelper.Show(unlockTktReply.FailureInformation);
                    return;
                }
            }
            GetTicketImplementation(ticketToLookup);
        }

        // ReSharper disable ParameterHidesMember
        private void GetTicketImplementation(string ticketToLookup)
        {
            var ticketId = Helper.GetTicketIdFromNumber(ticketToLookup, YardOptions.YardId);

            AsyncWorker.Execute(() =>
            {
                var request = new GetApLineItemsByTicketNumberRequest
                {
                    TicketNumber = Convert.ToInt32(ticketToLookup),
                    Yards = new List<Guid> { YardOptions.YardId },
                    CurrencyId = SelectedCurrency != null ? SelectedCurrency.Id : YardOptions.CurrencyId,
                    CurrentSession = SessionHelper.ProcessSession(CurrentSession, ticketId, this),
                    CheckForCashCard = true
                };
                return GetApLineItemsByTicketNumber(request);
            },
            response =>
            {
                if (response.Success)
                {
                    // A ticket with only not-accepted items still counts: its number is recorded
                    // and SetPayables receives both lists.
                    if (response.ApPayList.Any() || response.NotAcceptedList.Any())
                    {
                        TicketsEntered.Add(ticketToLookup);

                        // The pay-to check runs only when lines are already listed and a customer
                        // is selected. It compares the first new payable's PayToId with the
                        // selected customer's. On a mismatch, the new lines are not added, and the
                        // ticket's session item is cleared on the service and removed from the
                        // response session before that session is merged back at the end.
                        if (response.ApPayList.Any() && ApLineItemCollection.Any() && SelectedCustomer != null && response.ApPayList[0].PayToId != SelectedCustomer.PayToId)
                        {
                            SessionHelper.UpdateSessionOnServiceValidation(CurrentSession, response.CurrentSession);
                            var pa = response.ApPayList.FirstOrDefault();
                            if (pa != null)
                            {
                                var lst = new List<Guid>() { pa.TicketHeadId };
                                StatusMessageHelper.Show("Tickets entered must have same Pay To Customer as previous");
                                SessionHelper.PostServiceClearSessionItems(response.CurrentSession, lst);
                                response.CurrentSession.ItemIds.RemoveAll(lst.Contains);
                            }
                        }
                        else
                        {
                            // On a match, or when nothing is listed yet, the lines are added. The
                            // first payable's PayToId then drives the customer reload, and any
                            // vehicle chosen for an earlier customer is dropped.
                            SetPayables(response.ApPayList, response.NotAcceptedList);
                            if (response.ApPayList.Any())
                            {
                                //Set Ids since dispatcher obj will be gone soon.
                                PayToId = response.ApPayList[0].PayToId;
                                
                                SelectedCustomerVehicle = null;
                                LoadCustomerInfo(response.ShowCashCard);
                            }
                        }

                        SessionHelper.UpdateSessionOnServiceValidation(CurrentSession, response.CurrentSession);
                    }
                    else
                    {
                        // The warning shows TicketToFind, which is still set at this point because
                        // it is cleared only just below.
                        StatusMessageHelper.Show(string.Format("No payable items for ticket #{0}", TicketToFind),
                                                 ApplicationStatus.Warning);
                    }
                    TicketToFind = "";
                }
                else
                {
                    if (!response.SuppressMessage)
                        MessageBoxHelper.ShowError(response.FailureInformation);
                }
            }, this);
        }
        private static GetCustomerListInformationResponse GetCustomerListInformation(GetCustomerListInformationRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetCustomerListInformation(request)) as GetCustomerListInformationResponse;
            return response ?? ServiceHelper.PopulateNullResponse<GetCustomerListInformationResponse>();
        }
        /// <summary>
        /// Fetches the customer whose id is PayToId, read when the request is built. The result
        /// replaces SelectedCustomer with a freshly mapped object whose Id is forced to PayToId.
        /// The flag chooses whether certificate or driver's licence images load. The default
        /// payment method and action states are refreshed afterwards.
        /// </summary>
        private void LoadCustomerInfo(bool showCustCert)
        {
            AsyncWorker.Execute(() =>
            {
                var request = new GetCustomerListInformationRequest
                {
                    Id = PayToId
                };
                return GetCustomerListInformation(request);
            },
            response =>
            {
                if (response.Success)
                {
                    var cust = response.Customer;

                    // Only an exact empty string counts as "no company". In that case the display
                    // name is built from first and last name and PayToCompany is blanked.
                    if (cust.Company != string.Empty)
                    {
                        PayToCustomerName = cust.Company;
                        PayToCompany = cust.Company;
                    }
                    else
                    {
                        PayToCustomerName = cust.FirstName + " " + cust.LastName;
                        PayToCompany = "";
                    }
                    PayToFirstName = cust.FirstName;
                    PayToLastName = cust.LastName;
                    SelectedCustomer = new CustomerListDataViewModel();
                    Mapper.Map(cust, SelectedCustomer);
                    SelectedCustomer.Id = PayToId;

                    if (showCustCert)
                        LoadCertificate(PayToId);
                    else
                        LoadDriversLicense(SelectedCustomer.Id);
                    GetCustomerDefaultPaymentMethod();
                    InvalidateAllActions();
                    NotifyChanged("");
                }
            }, this);
        }//LoadCustomerInfo
        /// <summary>
        /// Resets every per-batch piece of state: lines, pending pay-to updates, batch lines,
        /// default payment method and recorded ticket numbers. The locks held are released. A
        /// selected customer is replaced with an empty model rather than null.
        /// </summary>
        protected override void ClearApLineItems()
        {
            UnlockTickets();
            ApLineItemCollection.SafeClear();
            if (TicketUpdateList != null)
                TicketUpdateList.SafeClear();
            if (SelectedCustomer != null)
                SelectedCustomer = new CustomerListDataViewModel();
            PaymentBatch.ApLineItemsToPay.SafeClear();
            CustomerDefaultPaymentMethod = PaymentMethod.None;
            _ticketsEntered.SafeClear();
            UnlockTickets();
            NotifyChanged("");
            InvalidateAllActions();
        }

        /// <summary>
        /// Only lines whose PayToId differs from the customer's are changed and recorded. For
        /// example, with three selected lines of which one has another pay-to, that line's PayToId
        /// is overwritten and TicketUpdateList gets one entry. Vehicle fields are filled only when
        /// a vehicle was picked.
        /// </summary>
        private void UpdateAccountPayableCustomerInformation(CustomerListDataViewModel customer, QuickCustomerVehicleDataViewModel vehicle, IEnumerable<ApLineItemPayModel> apLineItems)
        {
            TicketUpdateList = new List<TicketHeadCustomerAndVehicleInformation>();

            foreach (var itm in apLineItems)
            {
                if (itm.PayToId != customer.PayToId)
                {
                    itm.PayToId = customer.PayToId;
                    var tticketInfo = new TicketHeadCustomerAndVehicleInformation
                        {
                            TicketHeadId = itm.TicketHeadId,
                            CustomerId = customer.Id,
                            PayToId = customer.PayToId
                        };
                    if (vehicle != null)
                    {
                        tticketInfo.VehicleBody = vehicle.Body;
                        tticketInfo.VehicleColor = vehicle.Color;
                        tticketInfo.VehicleMake = vehicle.Make;
                        tticketInfo.VehicleModel = vehicle.Model;
                        tticketInfo.VehiclePlate = vehicle.Plate;
                        tticketInfo.VehicleState = vehicle.State;
                        tticketInfo.VehicleYear = vehicle.Year;
                    }
                    TicketUpdateList.Add(tticketInfo);
                }
            }
        }

        // ReSharper restore ParameterHidesMember

        #endregion Methods

        private void EditCustomer()
        {
            // Without a selected customer there is nothing to edit; otherwise the modal editor
            // opens on that customer's id.
            if (SelectedCustomer == null)
                return;
            Controller.Action("Customer", "EditModal",
                                              new { id = SelectedCustomer.Id },
                                              new ViewResultEventSinks { ViewClosed = EditCustomerClosed });

        }//EditCustomer
        private void EditCustomerClosed(object sender, ViewResultEventArgs args)
        {
            var viewModel = args.ViewResult.Model as CustomerEditViewModel;
            // Only a saved edit is applied. The customer is re-read from the service and converted
            // before being passed on, and a failed conversion is ignored.
            if (viewModel == null || !viewModel.IsSaved)
                return;
            var responseCustomer = Helper.GetCustomerListInfo(viewModel.Id);
            var data = responseCustomer.ConvertToType<CustomerListInformation, CustomerListDataViewModel>();
            if (data == null)
                return;

            UpdateCustomerInformation(data);
        }//EditCustomerClosed

        private void ViewCustomerImage()
        {
            // Needs both a selected customer and a loaded certificate image; the viewer opens at
            // zoom 1.
            if (SelectedCustomer == null || CertificateImage == null)
                return;

            Controller.Action("Shared", "ImageViewer", new { image = CertificateImage, zoom = 1d }, null );
        }
        public override void GetCustomer()
        {
            // A customer can be chosen only while payable lines are selected, because the choice
            // is later written onto those lines at payment time.
            if (!SelectedApLineItems.Any())
            {
                StatusMessageHelper.Show("Select Payable to update", ApplicationStatus.Warning);
                return;
            }

            Controller.Action("Customer", "CustomerLookupActiveOnly", new { lookupType = ContactLookupType.VendorAndBuyers },
                                              new ViewResultEventSinks { ViewClosed = GetCustomerClosed });
        }
        private void GetCustomerClosed(object sender, ViewResultEventArgs args)
        {
            var viewModel = args.ViewResult.Model as CustomerLookupViewModel;
            if (viewModel == null)
                return;
            var data = viewModel.SelectedCustomer;
            if (data == null) return;

            UpdateCustomerInformation(data);
        }
        /// <summary>
        /// Sets the new customer and marks CustomerChanged, then starts a background vehicle
        /// lookup. It also asks the service synchronously whether to show the customer's
        /// certificate card. The selected lines keep their pay-to until
        /// UpdateAccountPayableCustomerInformation runs at payment. On success, LoadCustomerInfo
        /// reloads the customer by PayToId and replaces the SelectedCustomer set here; on failure
        /// the service's message goes to the status bar.
        /// </summary>
        private void UpdateCustomerInformation(CustomerListDataViewModel customer)
        {
            TicketUpdateList = new List<TicketHeadCustomerAndVehicleInformation>();

            GetVehicleMake(customer.Id);
            PayToId = customer.PayToId;
            SelectedCustomer = customer;
            CustomerChanged = true;
            var response = ShowCustomerCertificate(new ShowCustomerCertificateRequest
            {
                CustomerId = customer.Id,
                YardIds = new List<Guid> { YardOptions.YardId }
            });

            if (response.Success)
            {
                LoadCustomerInfo(response.ShowCard);
            }
            else
                StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Information);
            
            NotifyChanged("");
            InvalidateAllActions();
        }

        private static ShowCustomerCertificateResponse ShowCustomerCertificate(ShowCustomerCertificateRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.ShowCustomerCertificate(request)) as ShowCustomerCertificateResponse;
            return response ?? ServiceHelper.PopulateNullResponse<ShowCustomerCertificateResponse>();
        }

        private static GetQuickCustomerVechicleListResponse GetQuickCustomerVechicleList(GetQuickCustomerVechicleListRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetQuickCustomerVechicleList(request)) as GetQuickCustomerVechicleListResponse;
            return response ?? ServiceHelper.PopulateNullResponse<GetQuickCustomerVechicleListResponse>();
        }
        /// <summary>
        /// Each vehicle returned is mapped into a view model and tagged with the customer id, and
        /// the list goes to ViewCustomerVehicleList. A failed call shows an error box.
        /// </summary>
        private void GetVehicleMake(Guid custid)
        {
            AsyncWorker.Execute(() =>
            {
                var request = new GetQuickCustomerVechicleListRequest
                {
                    Id = custid
                };

                return GetQuickCustomerVechicleList(request);
            },
            response =>
            {
                if (response.Success)
                {
                    var vhclList = new List<QuickCustomerVehicleDataViewModel>();
                    foreach (var itm in response.Vehicle)
                    {
                        var datamodel = new QuickCustomerVehicleDataViewModel();
                        Mapper.Map(itm, datamodel);
                        datamodel.CustomerId = custid;
                        vhclList.Add(datamodel);
                    }
                    ViewCustomerVehicleList(vhclList);
                }
                else
                    MessageBoxHelper.ShowError(response.FailureInformation);
            });
        }
        private void ViewCustomerVehicleList(List<QuickCustomerVehicleDataViewModel> vehiclelist)
        {
            // The picker opens only when the customer has at least one vehicle, so a customer
            // without vehicles leaves SelectedCustomerVehicle as it was.
            if (vehiclelist.Any())
            {
                Controller.Action("Buy", "CustomerVehicleList", new { vehicleList = vehiclelist },
                new ViewResultEventSinks { ViewClosed = CustomerVehicleListClosed });
            }
        }
        private void CustomerVehicleListClosed(object sender, ViewResultEventArgs args)
        {
            var viewModel = args.ViewResult.Model as CustomerVehicleListViewModel;
            if (viewModel != null)
            {
                // Closing the picker without a choice keeps the previous vehicle.
                if (viewModel.SelectedVehicle != null)
                {
                    SelectedCustomerVehicle = viewModel.SelectedVehicle;
                }
            }
        }
        

        /// <summary>
        /// The paid ticket numbers are removed from TicketsEntered before SelectedApLineItems is
        /// cleared, because the loop reads those lines. The numbers are compared as
        /// invariant-culture strings. The remaining numbers are then looked up again. The check,
        /// receipt and invoice printing follow the reload, reading SelectedPaymentMethod, which
        /// this method does not reset.
        /// </summary>
        private void HandleSavePaymentBatchResponse(SavePaymentBatchResponse response)
        {
            JpeggerMap();
            if (SaveScan)
            {
                SaveScans();
            }
            UnlockTickets();
            foreach (var tktitem in SelectedApLineItems)
                TicketsEntered.Remove(tktitem.TicketNumber.ToString(CultureInfo.InvariantCulture));

            ApLineItemCollection.SafeClear();
            SelectedApLineItems.SafeClear();

            SelectedCustomer = null;
            CustomerDefaultPaymentMethod = PaymentMethod.None;
            CertificateImage = null;
            NoCertificateImage = null;

            
            ReloadTicketsByNumber(TicketsEntered);
           
            if (SelectedPaymentMethod.PaymentMethod == PaymentMethod.Check)
            {
                PrintApCheck(response.CheckId);
            }
            if (ComputerSettings.CashierReceiptIsPrint)
            {
                PrintReceipt();
            }

            if (SelectedPaymentMethod.PaymentMethod == PaymentMethod.Invoice)
                PrintInvoice();


            NotifyChanged("ApLineItemCollection");
            NotifyChanged("TotalAmountSelectedDisplay");
            NotifyChanged("SelectedCustomer");
            InvalidateAllActions();
        } // HandleSavePaymentBatchResponse

        /// <summary>
        /// The numbers are copied first because the collection is cleared next and is refilled by
        /// each successful lookup. Each entry goes back through TicketToFind and GetTicket, so the
        /// digit trim, duplicate check and certificate checks all apply again. CustomerChanged is
        /// reset so the reloaded tickets start without a customer change.
        /// </summary>
        private void ReloadTicketsByNumber(ObservableCollection<string> ticketNumbers)
        {
            var entries = new string[ticketNumbers.Count()];
            ticketNumbers.CopyTo(entries,0);
            TicketsEntered.Clear();
            CustomerChanged = false;
            foreach (var entry in entries)
            {
                TicketToFind = entry;
                GetTicket();
            }
        }

    } // TicketsByTicketNumberViewModel
} // Namespace
