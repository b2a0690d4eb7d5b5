/*
 * Drives a back-office screen that voids the payment on a cashier line: it loads the paid
 * accounts-payable lines for a cashier id, lists them, and on the Void action walks the user
 * through confirmations before asking the back-office service to reverse the payment. Control runs
 * from the Void action to ConfirmVoid, then GetReceiptNumber, which reserves a ticket number and
 * either enters the EzCash dialogs in VoidEzCash or calls VoidTicket. VoidTicket routes checks and
 * credit cards to their own service calls and every other method to the cashier void. LoadData
 * must have filled ApLines, TicketTotal and the original receipt details first, since every void
 * request is built from them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.TicketPay
{
    /// <summary>
    /// Actions, CurrentSession, Closed and NotifyChanged are not declared here, so they come from
    /// IdentifiableViewModel or its bases; this class relies on them for its commands, session
    /// requests and bindings.
    /// </summary>
    public class VoidTicketViewModel : IdentifiableViewModel
    {
        /// <summary>
        /// Registers the Void and Close actions, starts loading the lines for the given cashier,
        /// and hooks Closed so the server session is released when the view closes.
        /// </summary>
        public VoidTicketViewModel(VoidAccountsPayableLineInformation voidAccountsPayableLines)
        {
            // Void runs ConfirmVoid, the only entry into the void flow from the UI.
            Actions.Add(new ViewAction("Void", false, (a, x) => { ConfirmVoid(); }));
            Actions.Add(new CloseCurrentViewAction(this, "Close"));

            // LoadData hands the fetch to AsyncWorker with a completion callback, so the lists and
            // totals are filled from that callback rather than by the constructor itself.
            LoadData(voidAccountsPayableLines);

            // Subscribing here ties session cleanup to the view's lifetime: OnClose runs each time
            // Closed is raised, whether the user picks Close or a successful void closes the view
            // through the controller.
            Closed += (sender, args) => { OnClose(); };
        }

        /// <summary>
        /// Releases the server-side session for this model by processing the current session with
        /// its item ids and posting a clear keyed by the model id and session id.
        /// </summary>
        private void OnClose(bool skipSessionClear = false)
        {
            var sessionClearRequest = new SaveTicketRequest
            {
                CurrentSession = SessionHelper.ProcessSession(CurrentSession, CurrentSession.ItemIds, this)
            };
            SessionHelper.PostServiceClearSession(sessionClearRequest, CurrentSession.ModelId, CurrentSession.SessionId);
        }

        /// <summary>
        /// Row view models bound to the grid; LoadData adds one per returned line, copying only the
        /// fields the grid shows.
        /// </summary>
        private ObservableCollection<VoidAccountPayableLineItemViewModel> _displayVoidApLines =
            new ObservableCollection<VoidAccountPayableLineItemViewModel>();

        public ObservableCollection<VoidAccountPayableLineItemViewModel> DisplayVoidApLines
        {
            get { return _displayVoidApLines; }
            set 
            {
                _displayVoidApLines = value;
                NotifyChanged();
            }
        }

        /// <summary>
        /// Total paid on the cashier line as reported by the load; shown in the cash prompt and the
        /// recovery prompt, and passed as the amount to the EzCash inquire and void calls.
        /// </summary>
        private decimal _ticketTotal;
        public decimal TicketTotal
        {
            get { return _ticketTotal; }
            set
            {
                _ticketTotal = value;
                NotifyChanged("TicketTotal");
            }
        }

        /// <summary>
        /// Set from the incoming line information before the fetch; it chooses both the
        /// confirmation prompt in ConfirmVoid and the service call in VoidTicket.
        /// </summary>
        public PaymentMethod PaymentMethod { get; set; }

        /// <summary>
        /// Full line records kept beside the display rows; these, not the display rows, are what
        /// each void request sends, and their TicketHeadId values become the session item ids.
        /// </summary>
        private List<AccountPayableLineItemInformation> _apLines = new List<AccountPayableLineItemInformation>();
        public List<AccountPayableLineItemInformation> ApLines
        {
            get { return _apLines; }
            set { _apLines = value; }
        }

        /// <summary>
        /// Ticket number reserved by GetReceiptNumber; it stays 0 until that call succeeds and
        /// every void request reads it, so a void must follow that fetch.
        /// </summary>
        public long ReceiptNumber { get; set; }

        /// <summary>
        /// Cashier id from the incoming information; sent with both the line load and the cashier
        /// void.
        /// </summary>
        private Guid? _cashierId;
        /// <summary>
        /// The original receipt number and paid date come from the load response and identify the
        /// transaction for the EzCash inquire and void calls.
        /// </summary>
        private string _originalReceiptNumber;
        private DateTime _paidDate;

        /// <summary>
        /// Calls the back-office service for the lines of one cashier line. The as-cast yields null
        /// when the call returns nothing of the expected type, and that null is replaced by a
        /// placeholder response so the completion callback gets an object to read Success from.
        /// </summary>
        private static GetApLineItemsByCashierLineResponse GetApLineItemsByCashierLine(GetApLineItemsByCashierLineRequest request)
        {
            GetApLineItemsByCashierLineResponse response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetApLineItemsByCashierLine(request)) as GetApLineItemsByCashierLineResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetApLineItemsByCashierLineResponse>();
            return response;
        }

        /// <summary>
        /// Stores the payment method and cashier id at once, then fetches the lines through
        /// AsyncWorker with the model marked Busy. On success it applies the returned session,
        /// records the total, original receipt and paid date, and appends each line to ApLines and
        /// DisplayVoidApLines; on failure it shows the error unless the response asks to suppress
        /// it.
        /// </summary>
        public void LoadData(VoidAccountsPayableLineInformation voidAccountsPayableLines)
        {
            PaymentMethod = voidAccountsPayableLines.PaymentMethod;
            _cashierId = voidAccountsPayableLines.CashierId;

            AsyncWorker.Execute(() =>
                {
                    var request = new GetApLineItemsByCashierLineRequest
                        {
                            CashierId = _cashierId,
                            CurrentSession = SessionHelper.ProcessSession(CurrentSession, null, this)
                        };
                    return GetApLineItemsByCashierLine(
                        request);
                },
                                response =>
                                {
                                    if (response.Success)
                                    {
                                        // Applies the session returned by the service to
                                        // CurrentSession; every later request in this model is
                                        // built from CurrentSession.
                                        SessionHelper.UpdateSessionOnServiceValidation(CurrentSession,
                                            response.CurrentSession);

                                        TicketTotal = response.TotalAmountPaid;
                                        _originalReceiptNumber = response.ReceiptNumber;
                                        _paidDate = response.PaidDate;
                                        // Lines are appended to the existing lists, not replacing
                                        // them, so a second LoadData call adds the same lines
                                        // again to both lists.
                                        foreach (var apLine in response.AccountsPayableLines)
                                        {
                                            ApLines.Add(apLine);
                                            var viewModel = new VoidAccountPayableLineItemViewModel
                                                {
                                                    AccountsPayableLineItemId = apLine.Id,
                                                    TicketNumber = apLine.TicketNumber,
                                                    CreatedDate = apLine.CreatedDate,
                                                    DueDate = apLine.DueDate,
                                                    PaidAmount = apLine.PaidAmountInAssignedCurrency
                                                };

                                            DisplayVoidApLines.Add(viewModel);
                                        }
                                    }
                                    else if (response.SuppressMessage == false)
                                        MessageBoxHelper.ShowError(response.FailureInformation);
                                }, this, ModelStatus.Busy);

            // Runs once Execute returns, independent of the completion callback; the collection
            // adds and the TicketTotal setter raise their own notifications when the data arrives.
            NotifyChanged();
        }

        /// <summary>
        /// Picks the prompt by payment method: a check asks to confirm the void, cash asks whether
        /// TicketTotal was collected back, and any other method goes straight to GetReceiptNumber.
        /// Answering No to either prompt ends the flow with nothing sent.
        /// </summary>
        private void ConfirmVoid()
        {
            if (PaymentMethod == PaymentMethod.Check)
            {
                MessageBoxHelper.Show("Are you sure you want to Void this Check?", "VOID Line", MessageBoxButtons.YesNo, MessageBoxImages.Question, r =>
                {
                    if (r.ModelMessageBox.Result == MessageBoxResults.Yes)
                        GetReceiptNumber();
                });
            }
            else if (PaymentMethod == PaymentMethod.Cash)
            {
                MessageBoxHelper.Show("Have you collected " + TicketTotal + "?", "VOID Line", MessageBoxButtons.YesNo, MessageBoxImages.Question, r =>
                {
                    if (r.ModelMessageBox.Result == MessageBoxResults.Yes)
                        GetReceiptNumber();
                });
            }
            else
            {
                GetReceiptNumber();
            }            
        }

        /// <summary>
        /// Same null-to-placeholder pattern as GetApLineItemsByCashierLine, for the receipt number
        /// and customer name lookup.
        /// </summary>
        private static GetReceiptNumberAndCustomerNameResponse GetReceiptNumberAndCustomerName(
            GetReceiptNumberAndCustomerNameRequest request)
        {
            GetReceiptNumberAndCustomerNameResponse response =
            new ServiceHelper().Call<IBackOfficeService>(service => service.GetReceiptNumberAndCustomerName(request)) as
            GetReceiptNumberAndCustomerNameResponse;
            if (response == null)
            response =
            ServiceHelper.PopulateNullResponse<GetReceiptNumberAndCustomerNameResponse>();
            return response;
        }

        /// <summary>
        /// Reserves the next Ticket number for the current yard and stores it in ReceiptNumber,
        /// then branches: EzCash builds a customer display name and enters VoidEzCash, and every
        /// other method calls VoidTicket(false). A failed lookup shows the error at ApplicationIdle
        /// priority and stops, so no void is sent without a receipt number.
        /// </summary>
        private void GetReceiptNumber()
        {
            AsyncWorker.Execute(() =>
                    {
                        var request = new GetReceiptNumberAndCustomerNameRequest();
                        request.NextNumberRequest = new GetNextNumberRequest
                        {
                            YardId = YardOptions.YardId,
                            NumberType = NextNumberType.Ticket
                        };
                        return
                            GetReceiptNumberAndCustomerName(request);
                    },
                                response =>
                                {
                                    if (response.Success)
                                    {
                                        // Must be set before any branch below, since every void
                                        // request carries this number.
                                        ReceiptNumber = response.NextNumberResponse.NextNumber;

                                        if (PaymentMethod == PaymentMethod.EZCash)
                                        {
                                            // Company wins when it is non-empty; otherwise first
                                            // and last name are joined by a space, e.g. an empty
                                            // Company with FirstName "A" and LastName "B" gives "A
                                            // B".
                                            string name = string.IsNullOrEmpty(response.CustomerListResponse.Customer.Company)
                                                   ? response.CustomerListResponse.Customer.FirstName + " " +
                                                     response.CustomerListResponse.Customer.LastName
                                                   : response.CustomerListResponse.Customer.Company;

                                            VoidEzCash(name);
                                        }
                                        else
                                            VoidTicket(false);
                                    }
                                    else
                                        MessageBoxHelper.ShowError(response.FailureInformation, priority: System.Windows.Threading.DispatcherPriority.ApplicationIdle);
                                }, this, ModelStatus.Busy);

        }

        /// <summary>
        /// Cash portion paid alongside an EzCash payment; when non-zero, the EzCash paths ask for
        /// it to be recovered or collected and add it to the displayed initial and dispensed
        /// amounts.
        /// </summary>
        private decimal _cashRemainderPaid;

        /// <summary>
        /// Runs the EzCash reversal as a tree of dialogs. It first inquires on the original
        /// transaction, then, depending on the inquiry and the void response, calls VoidTicket
        /// directly, after a confirmation, or with ezCashPartialPaid set and the inquired amounts.
        /// Apart from the clean full-reversal path, each route to VoidTicket passes through an
        /// affirmative answer, so No or Cancel leaves the payment unvoided.
        /// </summary>
        private void VoidEzCash(string custName)
        {
            // The inquiry is called inline rather than through AsyncWorker, as are the EzCash void
            // calls below.
            var ezCashInquireResponse = Jpegger.EzCashInquire(_originalReceiptNumber, TicketTotal, _paidDate);

            if (ezCashInquireResponse.Success)
            {
                // A VD card status is handled as already voided: the user may still void the
                // ticket, after confirming recovery of any cash remainder.
                if (ezCashInquireResponse.CardStatus == "VD")
                {
                    MessageBoxHelper.ShowError("Unable to void line.  The EzCash transaction has already been voided.\r\n\r\nWould you like to continue the void?", "VOID LINE", MessageBoxButtons.YesNo, x =>
                        {

                            if (x.ModelMessageBox.Result == MessageBoxResults.Yes)
                            {
                                // With no cash remainder the ticket is voided right after Yes;
                                // otherwise a second Yes confirming recovery of the remainder is
                                // needed.
                                if (_cashRemainderPaid == 0)
                                    VoidTicket();
                                else
                                    MessageBoxHelper.ShowQuestion("Have you recovered " + _cashRemainderPaid + "?", "VOID Line", MessageBoxButtons.YesNo,
                                            y =>
                                            {
                                                if (y.ModelMessageBox.Result == MessageBoxResults.Yes)
                                                    VoidTicket();
                                            }, priority: System.Windows.Threading.DispatcherPriority.ApplicationIdle);
                            }
                        }, priority: System.Windows.Threading.DispatcherPriority.ApplicationIdle);
                }
                else
                {
                    // Amount already spent from the card, e.g. initial 100 and available 40 gives
                    // 60; it is read only by the partial, rejected and failure dialogs.
                    var dispensedAmount = ezCashInquireResponse.InitialAmount - ezCashInquireResponse.AvailableAmount;

                    // The void is requested before the result is examined, so each branch below
                    // handles an EzCash void that has already been attempted.
                    var response = Jpegger.EzCashVoid(_originalReceiptNumber,
                                                      TicketTotal,
                                                      _paidDate);


                    // Full reversal with no cash remainder: the ticket is voided with no prompt
                    // and no partial amounts.
                    if (response.Success && _cashRemainderPaid == 0 && !response.PartialPay)
                    {
                        VoidTicket();
                        return;
                    }


                    // Full reversal after a cash remainder was paid: the user must acknowledge
                    // collecting it, shown in the standard currency format, before the ticket is
                    // voided.
                    if (response.Success && _cashRemainderPaid != 0 && !response.PartialPay)
                    {
                        MessageBoxHelper.Show("Collect " + String.Format(SystemSettings.StandardCurrencyFormat,
                            _cashRemainderPaid) + ".", "VOID Line", MessageBoxButtons.OK, MessageBoxImages.Information, x =>
                            {
                                if (x.ModelMessageBox.Result == MessageBoxResults.OK)
                                {
                                    VoidTicket();
                                }
                            }, priority: System.Windows.Threading.DispatcherPriority.ApplicationIdle);
                        return;
                    }

                    // Partial reversal: the dialog shows initial plus remainder, available, and
                    // dispensed plus remainder, e.g. initial 100, available 40, remainder 5 shows
                    // 105, 40 and 65. OK voids with ezCashPartialPaid true and the raw inquired
                    // initial and available amounts, without the remainder.
                    if (response.Success && response.PartialPay)
                    {
                        MessageBoxHelper.Show(
                            String.Format(
                                "Initial Amount:        {0}\r\nAvailable Amount:      {1}\r\n--------------------------------\r\nDispensed Amount:        {2}\r\n\r\nCollect the dispensed amount to continue.",
                                String.Format(SystemSettings.StandardCurrencyFormat,
                                    ezCashInquireResponse.InitialAmount + _cashRemainderPaid),
                                String.Format(SystemSettings.StandardCurrencyFormat, ezCashInquireResponse.AvailableAmount),
                                String.Format(SystemSettings.StandardCurrencyFormat, (dispensedAmount + _cashRemainderPaid))),
                            "VOID LINE", MessageBoxButtons.OK, MessageBoxImages.Information, x =>
                                {
                                    if (x.ModelMessageBox.Result == MessageBoxResults.OK)
                                        VoidTicket(false,
                                            true,
                                            ezCashInquireResponse.InitialAmount,
                                            ezCashInquireResponse.AvailableAmount);
                                }, priority: System.Windows.Threading.DispatcherPriority.ApplicationIdle);
                        return;
                    }

                    // Every successful response has returned by now, so this branch sees only
                    // failures; it shows the same breakdown but with OKCancel, so Cancel stops the
                    // void.
                    if (response.Rejected)
                    {
                        MessageBoxHelper.Show(
                            String.Format(
                                "Initial Amount:        {0}\r\nAvailable Amount:      {1}\r\n--------------------------------\r\nDispensed Amount:        {2}\r\n\r\nCollect the dispensed amount to continue.",
                                String.Format(SystemSettings.StandardCurrencyFormat,
                                    ezCashInquireResponse.InitialAmount + _cashRemainderPaid),
                                String.Format(SystemSettings.StandardCurrencyFormat, ezCashInquireResponse.AvailableAmount),
                                String.Format(SystemSettings.StandardCurrencyFormat, (dispensedAmount + _cashRemainderPaid))),
                            "VOID LINE", MessageBoxButtons.OKCancel, MessageBoxImages.Information, x =>
                            {
                                if (x.ModelMessageBox.Result == MessageBoxResults.OK)
                                    VoidTicket(false,
                                        true,
                                        ezCashInquireResponse.InitialAmount,
                                        ezCashInquireResponse.AvailableAmount);
                            }, priority: System.Windows.Threading.DispatcherPriority.ApplicationIdle);
                        return;
                    }

                    // Any other failure: the failure text is shown and, if the user still wants to
                    // void, the same breakdown follows before a partial-paid void.
                    MessageBoxHelper.ShowQuestion(response.FailureString + "\r\n Would you like to void anyway?", "VOID Line", MessageBoxButtons.YesNo, 
                        x =>
                        {
                            if (x.ModelMessageBox.Result == MessageBoxResults.Yes)
                                MessageBoxHelper.Show(
                                    String.Format(
                                        "Initial Amount:        {0}\r\nAvailable Amount:      {1}\r\n--------------------------------\r\nDispensed Amount:        {2}\r\n\r\nCollect the dispensed amount to continue.",
                                        String.Format(SystemSettings.StandardCurrencyFormat,
                                            ezCashInquireResponse.InitialAmount + _cashRemainderPaid),
                                        String.Format(SystemSettings.StandardCurrencyFormat, ezCashInquireResponse.AvailableAmount),
                                        String.Format(SystemSettings.StandardCurrencyFormat, (dispensedAmount + _cashRemainderPaid))),
                                    "VOID LINE", MessageBoxButtons.OKCancel, MessageBoxImages.Information, y =>
                                    {
                                        if (y.ModelMessageBox.Result == MessageBoxResults.OK)
                                            VoidTicket(false, true, ezCashInquireResponse.InitialAmount, ezCashInquireResponse.AvailableAmount);
                                    }, priority: System.Windows.Threading.DispatcherPriority.ApplicationIdle);
                        }, priority: System.Windows.Threading.DispatcherPriority.ApplicationIdle);
                }
            }
            else
            {
                // The inquiry itself failed, so no amounts are known: on Yes the EzCash void is
                // tried anyway, and if that also fails the user must confirm recovering the full
                // TicketTotal before a plain VoidTicket(false).
                MessageBoxHelper.ShowError(
                    (ezCashInquireResponse.FailureString + "\r\n Unable to void line.\r\nWould you like to void anyway?"),
                    "VOID LINE", MessageBoxButtons.YesNo, x =>
                    {
                        if (x.ModelMessageBox.Result == MessageBoxResults.Yes)
                        {
                            var ezCashVoidResponse = Jpegger.EzCashVoid(_originalReceiptNumber, TicketTotal,
                                                                        _paidDate);

                            if (!ezCashVoidResponse.Success)
                            {
                                MessageBoxHelper.Show(
                                    (ezCashVoidResponse.FailureString + "\r\n Would you like to void anyway?"), "",
                                    MessageBoxButtons.YesNo, MessageBoxImages.Warning, y =>
                                    {
                                        if (y.ModelMessageBox.Result == MessageBoxResults.Yes)
                                        {
                                            string currentAmount =
                                                String.Format(SystemSettings.StandardCurrencyFormat,
                                                    TicketTotal);
                                            MessageBoxHelper.Show("Have you recovered " + currentAmount + "?",
                                                                  "VOID Line",
                                                                  MessageBoxButtons.YesNo, MessageBoxImages.Question,
                                                                  z =>
                                                                  {
                                                                      if (z.ModelMessageBox.Result ==
                                                                          MessageBoxResults.Yes)
                                                                          VoidTicket(false);
                                                                  });
                                        }
                                    });

                                return;
                            }

                            // After a successful void this only reminds the user to collect any
                            // cash remainder; the message has no callback, so the VoidTicket call
                            // below is not conditioned on its result.
                            if (_cashRemainderPaid != 0)
                                MessageBoxHelper.Show(
                                    "Collect " +
                                    String.Format(SystemSettings.StandardCurrencyFormat, _cashRemainderPaid), "",
                                    MessageBoxButtons.OK, MessageBoxImages.Information);

                            VoidTicket(false);
                        }
                    }, priority: System.Windows.Threading.DispatcherPriority.ApplicationIdle);
            }
        }

        /// <summary>
        /// Same null-to-placeholder pattern, for the combined accounts-payable and cashier void.
        /// </summary>
        private static VoidAccountPayableAndCashierResponse VoidAccountPayableAndCashier(VoidAccountPayableAndCashierRequest request)
        {
            VoidAccountPayableAndCashierResponse response = new ServiceHelper().Call<IBackOfficeService>(service => service.VoidAccountPayableAndCashier(request)) as VoidAccountPayableAndCashierResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<VoidAccountPayableAndCashierResponse>();
            return response;
        }

        /// <summary>
        /// Sends the void for the loaded lines. Check and credit card payments are routed to their
        /// own services and ignore every argument; all other methods, including cash and EzCash, go
        /// through the cashier void, which carries the override flag, the partial-paid flag and the
        /// inquired amounts. The request is built before AsyncWorker runs, so ReceiptNumber is read
        /// at call time.
        /// </summary>
        public void VoidTicket(bool overridePaymentWithCash = false, bool ezCashPartialPaid = false, decimal initialAmount = 0, decimal availableAmount = 0)
        {
            if (PaymentMethod == PaymentMethod.Check)
            {
                VoidCheckPayment();
                return;
            }
            if (PaymentMethod == PaymentMethod.CreditCard)
            {
                VoidCreditCardPayment();
                return;
            }

            VoidAccountPayableAndCashierRequest request =
                new VoidAccountPayableAndCashierRequest
                {
                    CashDrawerId =
                        LockScreenDetails.UserApplicationInfo(FenlaRa.Client.BackOffice.Wpf.Models.User.FenlaRaPrincipal.CurrentUserId)
                                         .CashDrawerId,
                    YardId = YardOptions.YardId,
                    ApLineItems = ApLines,
                    ReceiptNumber = ReceiptNumber,
                    CashierId = _cashierId,
                    OverridePaymethodWithCash = overridePaymentWithCash,
                    EzCashPartialPaid = ezCashPartialPaid,
                    InitialAmount = initialAmount,
                    AvailableAmount = availableAmount,
                    CurrentSession = SessionHelper.ProcessSession(CurrentSession, ApLines.Select(ap => ap.TicketHeadId).ToList(), this, 1),
                    SkipSessionValidation = true
                };



            AsyncWorker.Execute(() => VoidAccountPayableAndCashier(request),
                 response =>
                 {
                     // On success the user is told and the view is closed; a failure leaves the
                     // view open, so the void can be tried again.
                     if (response.Success)
                     {
                         MessageBoxHelper.Show("The payment has been voided");
                         Controller.CloseViewForModel(this);
                     }
                     else if (response.SuppressMessage == false)
                         MessageBoxHelper.ShowError(response.FailureInformation);
                 }, this, ModelStatus.Busy);


        }

        /// <summary>
        /// Same null-to-placeholder pattern, for the check void service call.
        /// </summary>
        private static VoidAccountPayableCheckFromApLineResponse VoidAccountPayableCheckFromApLine(VoidAccountPayableCheckFromApLineRequest request)
        {
            VoidAccountPayableCheckFromApLineResponse response = new ServiceHelper().Call<IBackOfficeService>(service => service.VoidAccountPayableCheckFromApLine(request)) as VoidAccountPayableCheckFromApLineResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<VoidAccountPayableCheckFromApLineResponse>();
            return response;
        }

        /// <summary>
        /// Voids a check payment: unlike the cashier void, the receipt number is sent as a string
        /// and the request names a single ApLineId taken from the first loaded line, with no
        /// cashier id or partial-paid data.
        /// </summary>
        public void VoidCheckPayment()
        {

            VoidAccountPayableCheckFromApLineRequest request =
                new VoidAccountPayableCheckFromApLineRequest
                {
                    CashDrawerId =
                        LockScreenDetails.UserApplicationInfo(FenlaRa.Client.BackOffice.Wpf.Models.User.FenlaRaPrincipal.CurrentUserId)
                                         .CashDrawerId,
                    YardId = YardOptions.YardId,
                    ApLineItemsToVoid = ApLines,
                    ReceiptNumber = ReceiptNumber.ToString(),
                    ApLineId = ApLines.FirstOrDefault() == null ? Guid.Empty : ApLines.First().Id,
                    CurrentSession = SessionHelper.ProcessSession(CurrentSession, ApLines.Select(ap => ap.TicketHeadId).ToList(), this, 1),
                    SkipSessionValidation = true
                };



            AsyncWorker.Execute(() => VoidAccountPayableCheckFromApLine(request),
                response =>
                {
                    if (response.Success)
                    {
                        MessageBoxHelper.Show("The ticket has been voided");
                        Controller.CloseViewForModel(this);
                    }
                    else if (response.SuppressMessage == false)
                        MessageBoxHelper.ShowError(response.FailureInformation);
                }, this, ModelStatus.Busy);
        }

        /// <summary>
        /// Same null-to-placeholder pattern, for the credit card void service call.
        /// </summary>
        private static VoidAccountPayableCreditCardFromApLineResponse VoidAccountPayableCreditCardFromApLine(VoidAccountPayableCreditCardFromApLineRequest request)
        {
            VoidAccountPayableCreditCardFromApLineResponse response = new ServiceHelper().Call<IBackOfficeService>(service => service.VoidAccountPayableCreditCardFromApLine(request)) as VoidAccountPayableCreditCardFromApLineResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<VoidAccountPayableCreditCardFromApLineResponse>();
            return response;
        }

        /// <summary>
        /// Voids a credit card payment; the request is filled field for field like the check void,
        /// and only the request, response and service call differ.
        /// </summary>
        public void VoidCreditCardPayment()
        {

            VoidAccountPayableCreditCardFromApLineRequest request =
                new VoidAccountPayableCreditCardFromApLineRequest
                {
                    CashDrawerId =
                        LockScreenDetails.UserApplicationInfo(FenlaRa.Client.BackOffice.Wpf.Models.User.FenlaRaPrincipal.CurrentUserId)
                                         .CashDrawerId,
                    YardId = YardOptions.YardId,
                    ApLineItemsToVoid = ApLines,
                    ReceiptNumber = ReceiptNumber.ToString(),
                    ApLineId = ApLines.FirstOrDefault() == null ? Guid.Empty : ApLines.First().Id,
                    CurrentSession = SessionHelper.ProcessSession(CurrentSession, ApLines.Select(ap => ap.TicketHeadId).ToList(), this, 1),
                    SkipSessionValidation = true
                };



            AsyncWorker.Execute(() => VoidAccountPayableCreditCardFromApLine(request),
                response =>
                {
                    if (response.Success)
                    {
                        MessageBoxHelper.Show("The ticket has been voided");
                        Controller.CloseViewForModel(this);
                    }
                    else if (response.SuppressMessage == false)
                        MessageBoxHelper.ShowError(response.FailureInformation);
                }, this, ModelStatus.Busy);
        }
    }
}
