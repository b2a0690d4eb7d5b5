/*
 * Runs the pay and void flow for the ticket's selected payable line item. PayLine checks the
 * unallocated amount and the settle rules. It then either captures a fingerprint or fetches a
 * receipt number, and the receipt number leads to a void, a signature capture or the disclaimer
 * and capture step. PayTicketImplementation, reached directly or after SaveForm stores edits,
 * offers a cash deduction and opens the pay-line overview; when that view closes, the chosen
 * payment method's handler runs. Each step leaves state in fields such as _receiptNumber, _isVoid,
 * _overridePaymethodWithCash and the rule-validation copies, and service calls run through
 * AsyncWorker.Execute with a background function and a completion callback.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Update;
using FenlaRa.Client.BackOffice.Wpf.Models.User;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;


#endregion

namespace FenlaRa.Client.BackOffice.Wpf.Models.TicketPay
{
    public partial class PayTicketViewModel : IdentifiableViewModel
    {
        /// <summary>
        /// Stores the ticket's line items if they changed since loading, then moves on. isPay
        /// continues to PayTicketImplementation, isCustomerChange does nothing further, and neither
        /// flag closes the view. With no unsaved change the same three-way choice runs at once,
        /// without a service call.
        /// </summary>
        private void SaveForm(bool isPay = false, bool isCustomerChange = false)
        {
            // Both conditions are needed: a save only happens for a ticket that was loaded and
            // then edited.
            if (_ticketLoaded && TicketChanged)
            {
                AsyncWorker.Execute(() =>
                {
                    var apLineItems = new List<AccountPayableLineItemInformation>();
                    // Each bound line is mapped into a fresh contract object, so the request
                    // carries copies rather than the items bound to the screen.
                    foreach (var apLineItem in ApLineItems)
                    {
                        var lineItem = new AccountPayableLineItemInformation();
                        Mapper.Map(apLineItem, lineItem);
                        // Every saved line is stamped with the current yard, whatever yard it held
                        // before.
                        lineItem.YardId = YardOptions.YardId;
                        apLineItems.Add(lineItem);
                    }
                    var request = new SaveAccountPayableRequest
                    {
                        ApLineItems = apLineItems
                    };

                    return SaveAccountPayable(request);
                }, response =>
                {
                    // The completion callback runs after the save; on failure the view stays open
                    // so the user can see the error and retry.
                    if (response.Success)
                    {
                        if (isPay)
                        {
                            // The user has changed items on the ticket since it was loaded.
                            // It is now saved so call the normal pay ticket routine. 
                            PayTicketImplementation();
                        }
                        else if (isCustomerChange)
                        {
                        }
                        else
                        {
                            Controller.CloseViewForModel(this);
                        }
                    }
                    else
                    {
                        // Don't want to close since an error has occured. 
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                }, this);
            }
            else
            {
                if (isPay)
                {
                    // The user has NOT changed items on the ticket since it was loaded.
                    // It is safe to call the normal pay ticket routine. 
                    PayTicketImplementation();
                }
                else if (isCustomerChange)
                {
                }
                else
                {
                    Controller.CloseViewForModel(this);
                }
            }
        }

        /// <summary>
        /// Builds the capture details for the Jpegger image store, then picks a route by scanner
        /// interface. A non-USB scanner opens the FingerprintWebCall view, and its close handler
        /// continues the flow. A USB scanner skips straight to the receipt number, because USB
        /// capture is done later in PayTicketDisclaimer.
        /// </summary>
        private void PayTicketThumbprintReader(bool isManualCapture = false)
        {
            // SelectedApLineItem must be set here, since its amount due is read for the capture
            // record.
            var ticketInfo = new JpeggerCameraCaptureInformation
            {
                SpecifyJpeggerTable = "Images",
                ReferenceId = TicketHeadId,
                CameraName = ComputerSettings.FingerprintScanner,
                IpAddress = YardOptions.JpeggerIpAddress,
                IpPort = YardOptions.JpeggerIpPort,
                TicketNumber = TicketNumber.ToString(),
                Location = YardOptions.JpeggerLocationCode,
                EventCode = "FINGERPRINT CAPTURE",
                CustomerName = CustomerDisplay,
                Amount = SelectedApLineItem.AmountDueInAssignedCurrency.ToString()
            };

            if (ComputerSettings.FingerprintScannerInterface != UsbFingerprintScannerInterface)
            {

                // The lambda carries isManualCapture into the close handler, which cannot
                // otherwise tell a manual capture from one made during payment.
                var eventClosed = new ViewResultEventSinks { ViewClosed = (a, o) => PayTicketThumbprintReaderClosed(a, o, isManualCapture) };
                var viewResult = Controller.Action("ProgramOptions", "FingerprintWebCall", new { jpeggerInfo = ticketInfo, customerId = TicketInfo.CustomerId }, eventClosed).Result as ViewResult;
                // If the action returns no ViewResult or a different model, no status hook is
                // attached and Load is not called. The close handler still fires if a view was
                // shown.
                var fingerprintWebViewModel = viewResult?.Model as FingerprintWebViewModel;
                if (fingerprintWebViewModel != null)
                {
                    fingerprintWebViewModel.StatusEventHandler += (s, a) =>  StatusMessageHelper.Show(a.Status);
                    fingerprintWebViewModel.Load();
                }
            }
            else
            {
                GetReceiptNumber();
            }
        }

        /// <summary>
        /// Reports a scanner failure, but moves on to the receipt number whenever the user did not
        /// cancel. A failed scan therefore does not stop payment on its own. A manual capture never
        /// continues into payment.
        /// </summary>
        private void PayTicketThumbprintReaderClosed(object sender, ViewResultEventArgs args, bool isManualCapture)
        {
            var fingerprintWebViewModel = args.ViewResult.Model as FingerprintWebViewModel;
            if (fingerprintWebViewModel == null) { return; }
            if (!fingerprintWebViewModel.Success)
            {
                // Report scanner error
                MessageBoxHelper.ShowError(fingerprintWebViewModel.FailureInformation);
            }
            if(!fingerprintWebViewModel.Cancel && !isManualCapture)
            GetReceiptNumber();
        }

        /// <summary>
        /// Calls the back-office service on the calling thread. A null or wrongly typed reply is
        /// swapped for a populated response object, so callers can read Success without a null
        /// check.
        /// </summary>
        private static GetReceiptNumberAndCustomerNameResponse GetReceiptNumberAndCustomerName(GetReceiptNumberAndCustomerNameRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetReceiptNumberAndCustomerName(request)) as GetReceiptNumberAndCustomerNameResponse;
            if (response == null) { response = ServiceHelper.PopulateNullResponse<GetReceiptNumberAndCustomerNameResponse>(); }
            return response;
        }

        /// <summary>
        /// Fetches the next receipt number for the yard and branches on _isVoid. The optional
        /// arguments are only used on the void path, where they pass straight through to
        /// SaveVoidCashierLine.
        /// </summary>
        private void GetReceiptNumber(List<AccountPayableLineItemInformation> apLinesToVoid = null, bool ezCashPartialPaid = false, decimal initialAmount = 0, decimal availableAmount = 0)
        {
            AsyncWorker.Execute(() =>
            {
                return GetReceiptNumberAndCustomerName(new GetReceiptNumberAndCustomerNameRequest
                {
                    NextNumberRequest = new GetNextNumberRequest
                    {
                        YardId = YardOptions.YardId,
                        NumberType = NextNumberType.Receipt
                    }
                });
            }, response =>
            {
                if (response.Success)
                {
                    // _receiptNumber is kept in a field because the void handlers and
                    // PayByCheckSelected read it later. This step must therefore run before those.
                    _receiptNumber = response.NextNumberResponse.NextNumber;

                    if (_isVoid)
                    {
                        // A check void takes a separate route from every other payment method,
                        // which void through the cashier line.
                        if (SelectedApLineItem.PaymentMethod == PaymentMethod.Check)
                        {
                            VoidCheck(apLinesToVoid);
                        }
                        else
                        {
                            SaveVoidCashierLine(apLinesToVoid, ezCashPartialPaid, initialAmount, availableAmount);
                        }
                    }
                    else
                    {
                        // Mobile signature capture replaces the disclaimer step only when both
                        // settings are on; otherwise PayTicketDisclaimer drives the USB signature,
                        // fingerprint and photo capture.
                        if (ComputerSettings.SignatureAtPay && ComputerSettings.MobileSignatureEnabled)
                            SignatureCapture(false);
                        else
                            PayTicketDisclaimer();
                    }
                }
                else
                {
                    MessageBoxHelper.ShowError(response.FailureInformation);
                }
            }, this);
        }

        #region Service routines

        /// <summary>
        /// Follows the same pattern as GetReceiptNumberAndCustomerName: a null reply becomes a
        /// populated response object so the caller's Success check always has an object to read.
        /// </summary>
        private static VoidAccountPayableAndCashierResponse VoidAccountPayableAndCashier(VoidAccountPayableAndCashierRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.VoidAccountPayableAndCashier(request)) as VoidAccountPayableAndCashierResponse;
            if (response == null) { response = ServiceHelper.PopulateNullResponse<VoidAccountPayableAndCashierResponse>(); }
            return response;
        }

        #endregion

        /// <summary>
        /// Builds the void request on the calling thread, so it captures the current receipt
        /// number, cashier, cash drawer and session before the background call starts.
        /// </summary>
        private void SaveVoidCashierLine(List<AccountPayableLineItemInformation> apLinesToVoid, bool ezCashPartialPaid = false, decimal initialAmount = 0, decimal availableAmount = 0)
        {
            var request = new VoidAccountPayableAndCashierRequest
            {
                ApLineItems = apLinesToVoid,
                ReceiptNumber = _receiptNumber,
                CashierId = SelectedApLineItem.CashierId,
                CashDrawerId = LockScreenDetails.UserApplicationInfo(FenlaRaPrincipal.CurrentUserId).CashDrawerId,
                YardId = YardOptions.YardId,
                OverridePaymethodWithCash = _overridePaymethodWithCash,
                CurrentSession = SessionHelper.ProcessSession(CurrentSession, TicketHeadId, this),
                EzCashPartialPaid = ezCashPartialPaid,
                InitialAmount = initialAmount,
                AvailableAmount = availableAmount
            };

            AsyncWorker.Execute(() =>
            {
                return VoidAccountPayableAndCashier(request);
            }, response =>
            {
                // Both outcomes clear _isVoid and _overridePaymethodWithCash, so a later
                // GetReceiptNumber is not treated as another void. Only a successful void unlocks
                // the ticket.
                if (response.Success)
                {
                    UnlockTicket();
                    _isVoid = false;
                    _overridePaymethodWithCash = false;
                }
                else
                {
                    _isVoid = false;
                    _overridePaymethodWithCash = false;
                    // The service can ask for its failure to be hidden through SuppressMessage.
                    if (!response.SuppressMessage) { MessageBoxHelper.ShowError(response.FailureInformation); }
                }
            }, this);
        }


        /// <summary>
        /// Rebuilds the two disclaimer strings from the AtPrintOrSign rules. A rule can feed the
        /// printed form, the signature pad or both, and each message gets its own CRLF-terminated
        /// line.
        /// </summary>
        private void SetDisclaimerText()
        {
            // Both strings are cleared first so repeated pay attempts don't pile up text. They
            // stay empty when the rules report NoRulesToEvaluateError.
            _formDisclaimer = String.Empty;
            _padDisclaimer = String.Empty;
            //Get disclaimer text
            var rulesResponse = RulesHelper.EvaluateRules(RuleEventType.AtPrintOrSign, TicketInfo);
            if (rulesResponse.StatusLevel == RuleEvaluationStatus.NoRulesToEvaluateError) { return; }

            foreach (var printDocumentRule in rulesResponse.PrintDocumentRules)
            {
                if (printDocumentRule.PrintOn.Contains(RuleDisplayOn.Report)) { _formDisclaimer += printDocumentRule.RuleMessage + "\r\n"; }

                if (printDocumentRule.PrintOn.Contains(RuleDisplayOn.SignaturePad)) { _padDisclaimer += printDocumentRule.RuleMessage + "\r\n"; }
            }
        }

        /// <summary>
        /// Prepares the disclaimers and then starts the capture step for the payment. A service
        /// charge skips capture entirely and goes through SaveForm(true), which ends in
        /// PayTicketImplementation with or without a save.
        /// </summary>
        private void PayTicketDisclaimer()
        {
            SetDisclaimerText();
            if (SelectedApLineItem.PaymentMethod == PaymentMethod.ServiceCharge)
            {
                SaveForm(true);
                return;
            }
            //Get sig for cash, ez pay, and ACH
            var sig = ComputerSettings.SignatureAtPay && ComputerSettings.UsbSignatureEnabled;
            // The fingerprint is captured here only for the USB interface. The non-USB route was
            // already handled by PayTicketThumbprintReader before the receipt number was fetched.
            var thumb = ComputerSettings.FingerprintCaptureAtPay && ComputerSettings.FingerprintScannerInterface == UsbFingerprintScannerInterface;
            // A photo is only requested when the cashier camera pause is on and a face camera is
            // named.
            var pic = ComputerSettings.DoesCashierCameraPause && !string.IsNullOrEmpty(ComputerSettings.CustomerFaceImageCamera);
            CaptureSigPrintAndPic(sig, thumb, pic, false);
        }

        /// <summary>
        /// Returns the yard's configured deduction as a negative amount for Cash and EZCash, and
        /// zero for other methods or when no line is selected. For example, a cash deduction of
        /// 2.00 returns -2.00, which lowers the amount owed once added to it.
        /// </summary>
        private decimal GetPaymentMethodDeduction()
        {
            var deduction = 0M;
            if (SelectedApLineItem != null)
            {
                if (SelectedApLineItem.PaymentMethod == PaymentMethod.EZCash || SelectedApLineItem.PaymentMethod == PaymentMethod.Cash)
                {
                    deduction = SelectedApLineItem.PaymentMethod == PaymentMethod.EZCash ? YardOptions.EZCashPaymentDeduction * -1 : YardOptions.CashPaymentDeduction * -1;
                }
            }
            return deduction;
        }

        /// <summary>
        /// Evaluates the OnSettle rules on the copies filled by PrepareRuleVariables, so PayLine
        /// must have run first. When a deduction applies, the user is asked whether to include it
        /// before the pay-line overview opens.
        /// </summary>
        private void PayTicketImplementation()
        {
            // Check rules first
            var ruleEvalResponse = RulesHelper.EvaluateRules(RuleEventType.OnSettle, _apLineItemsToValidate, _selectedAplineItemToValidate);
            // With a NoRulesToEvaluateError status, cash and EZCash payments stop here without a
            // dialog. Other methods continue.
            if (ruleEvalResponse.StatusLevel == RuleEvaluationStatus.NoRulesToEvaluateError)
            {
                if (SelectedApLineItem.PaymentMethod == PaymentMethod.Cash || SelectedApLineItem.PaymentMethod == PaymentMethod.EZCash)
                {
                    return;
                }
            }
            var deduction = GetPaymentMethodDeduction();
            if (!deduction.Equals(0))
            {
                // The question shows the negative deduction in currency format, and the answer is
                // handled in the dialog callback rather than inline.
                MessageBoxHelper.ShowQuestion($"Include cash deduction amount of {deduction.ToString("C2")}?", "Include Cash Deduction", MessageBoxButtons.YesNo, x =>
                {
                    // Customer has selected to include the cash deduction.
                    if (x.ModelMessageBox.Result == MessageBoxResults.Yes)
                    {
                        PayTicketPaymentMethodImplementation(true, deduction);
                    }
                    // Customer has selected not to include cash deduciton at this time.
                    else
                    {
                        deduction = 0;
                        PayTicketPaymentMethodImplementation();
                    }
                });
            }
            else
            {
                // No deduction applies to the selected payment method
                PayTicketPaymentMethodImplementation();
            }
        }


        /// <summary>
        /// Works out the amount to pay and opens the PayLineOverview view. For example, owed 100.00
        /// with a -2.00 deduction included gives totalOwed 98.00. If RoundPayment returns 98.00,
        /// diff is 0. The view receives the original owed amount, not the reduced one.
        /// </summary>
        private void PayTicketPaymentMethodImplementation(bool includeDeduction = false, decimal deduction = 0)
        {
            var ttlOwed = SelectedApLineItem.AmountDueInAssignedCurrency;
            var totalOwed = ttlOwed;

            if (includeDeduction)
            {
                totalOwed += deduction;
            }

            var diff = 0M;
            // The rounded amount is stored in RoundedCashPayment, so it outlives this call; diff
            // is the amount rounding adds or removes.
            RoundedCashPayment = Helper.RoundPayment(SelectedApLineItem.PaymentMethod, totalOwed);
            diff = RoundedCashPayment - totalOwed;

            var eventClosed = new ViewResultEventSinks { ViewClosed = PayLineOverviewClosed };
            Controller.Action("TicketPay", "PayLineOverview", new { owed = ttlOwed, diff, deduction = deduction, roundedAmount = RoundedCashPayment, includeDeduction = includeDeduction }, eventClosed);
        }

        /// <summary>
        /// Dispatches to the chosen payment method only when the overview closed with Yes. Any
        /// other result unlocks the ticket, but only during auto pay.
        /// </summary>
        private void PayLineOverviewClosed(object sender, ViewResultEventArgs e)
        {
            var viewModel = e.ViewResult.Model as PayLineOverviewViewModel;
            if (viewModel == null) { return; }
            if (viewModel.DialogResult == System.Windows.MessageBoxResult.Yes)
            {
                switch (SelectedApLineItem.PaymentMethod)
                {
                    case PaymentMethod.Cash:
                        PayByCashSelected(viewModel.DeductionAmount);
                        break;
                    case PaymentMethod.Check:
                        PayByCheckSelected();
                        break;
                    case PaymentMethod.ServiceCharge:
                        // A service charge is paid through the cash handler, with the extra flag
                        // set to true.
                        PayByCashSelected(viewModel.DeductionAmount, true);
                        break;
                    case PaymentMethod.EZCash:
                        PayByEzCashSelected(viewModel.DeductionAmount);
                        break;
                    case PaymentMethod.Invoice:
                        // An invoice payment is refused while any amount is still owed on the
                        // line, so only a zero or negative amount continues.
                        if (SelectedApLineItem.AmountDueInAssignedCurrency > 0)
                        {
                            MessageBoxHelper.ShowError(Helper.GetTextOptionsText(TextBindingName.PaymentOptionsInvoiceAmntOwedWarning),
                                Helper.GetTextOptionsText(TextBindingName.PaymentOptionsInvoiceAmntOwedWarningTitle));
                        }
                        else
                        {
                            PayByInvoiceSelected();
                        }
                        break;
                    case PaymentMethod.CreditCard:
                        PayByCreditCardSelected();
                        break;
                    default:
                        StatusMessageHelper.Show("Unknown payment method selected!");
                        break;
                }
            }
            else if (_isAutoPay)
            {
                UnlockTicket(false);
            }
        }

        #region Pay Line

        /// <summary>
        /// Starts a payment for the selected line. It blocks a negative unallocated amount,
        /// evaluates the settle rules, then goes to fingerprint capture or straight to the receipt
        /// number.
        /// </summary>
        private void PayLine()
        {
            if (UnallocatedAmountInAssignedCurrency < 0)
            {
                StatusMessageHelper.Show("You can't pay while the Unallocated amount is less than 0!", ApplicationStatus.Critical);
                return;
            }
            // Get AP rules
            PrepareRuleVariables();
            var rulesResponse = RulesHelper.EvaluateRules(RuleEventType.OnSettle, _apLineItemsToValidate, _selectedAplineItemToValidate);
            // With a NoRulesToEvaluateError status, cash and EZCash show every payment rule
            // message, one per line, and stop. Other methods go on.
            if (rulesResponse.StatusLevel == RuleEvaluationStatus.NoRulesToEvaluateError)
            {
                if (SelectedApLineItem.PaymentMethod == PaymentMethod.Cash || SelectedApLineItem.PaymentMethod == PaymentMethod.EZCash)
                {
                    var ruleMessage = new StringBuilder();
                    foreach (var paymentRule in rulesResponse.PaymentRules)
                    {
                        ruleMessage.Append(paymentRule.RuleMessage);
                        ruleMessage.Append("\r\n");
                    }
                    MessageBoxHelper.ShowError(ruleMessage.ToString());
                    return;
                }
            }
            // A service charge never captures a fingerprint, even when fingerprint capture at pay
            // is enabled.
            if (SelectedApLineItem.PaymentMethod == PaymentMethod.ServiceCharge)
            {
                GetReceiptNumber();
                return;
            }
            // Get thumbprint
            else if (ComputerSettings.FingerprintCaptureAtPay)
            {
                PayTicketThumbprintReader();
            }
            else
            {
                GetReceiptNumber();
            }
        }

        /// <summary>
        /// Fills the rule-validation copies from the bound line items. The list is cleared first so
        /// repeated calls don't duplicate lines, and the selected item's copy is overwritten in
        /// place rather than replaced.
        /// </summary>
        private void PrepareRuleVariables()
        {
            _apLineItemsToValidate.Clear();
            foreach (var apLineItem in ApLineItems)
            {
                var lineItem = new AccountPayableLineItemInformation();
                Mapper.Map(apLineItem, lineItem);
                _apLineItemsToValidate.Add(lineItem);
            }
            Mapper.Map(SelectedApLineItem, _selectedAplineItemToValidate);
        }

        /// <summary>
        /// Opens the check payment view, using the receipt number fetched earlier. No cashier line
        /// exists yet, so AccountsPayableCashierId is Guid.Empty.
        /// </summary>
        private void PayByCheckSelected()
        {
            var checkModel = new CheckPaymentModel
            {
                CheckAmount = SelectedApLineItem.AmountDueInAssignedCurrency,
                CustomerId = SelectedApLineItem.PayToId,
                TicketNumber = TicketNumber,
                AccountsPayableCashierId = Guid.Empty,
                ReceiptNumber = _receiptNumber,
                CurrencyId = SelectedApLineItem.CurrencyId ?? YardOptions.CurrencyId
            };

            var eventClosed = new ViewResultEventSinks { ViewClosed = PayByCheckClosed };
            Controller.Action("TicketPay", "PayByCheck", new { checkModel }, eventClosed);
        }

        /// <summary>
        /// A missing view model or a closed view without a payment both end the attempt, unlocking
        /// the ticket only during auto pay. A made payment copies the check details into _checkData
        /// before PaymentMade runs.
        /// </summary>
        private void PayByCheckClosed(object sender, ViewResultEventArgs args)
        {
            var viewModel = args.ViewResult.Model as PayByCheckViewModel;
            if (viewModel == null)
            {
                if (_isAutoPay)
                {
                    UnlockTicket(false);
                }
                return;
            }

            if (!viewModel.PaymentMade)
            {
                if (_isAutoPay)
                {
                    UnlockTicket(false);
                }
                return;
            }
            Mapper.Map(viewModel, _checkData);
            
            PaymentMade(false);
            
        }

        /// <summary>
        /// Builds a small WPF form with authorization and memo text boxes and shows it inside a
        /// message box. The callback closes over the two TextBox instances, so it reads what was
        /// typed when the user presses OK.
        /// </summary>
        private void PayByCreditCardSelected()
        {
            var parentPanel = new StackPanel { Orientation = Orientation.Vertical };
            var horizontalPanel = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness { Bottom = 25 } };
            var auth_label = new Label { Content = "Authorization", Width = 125 };

            var auth = new TextBox() { Width = 250, Text = "" };
            horizontalPanel.Children.Add(auth_label);
            horizontalPanel.Children.Add(auth);

            var horizontalPanel2 = new StackPanel { Orientation = Orientation.Horizontal };
            var memo_label = new Label { Content = "Memo", Width = 125 };

            var memo = new TextBox() { Width = 250, Text = "" };
            horizontalPanel2.Children.Add(memo_label);
            horizontalPanel2.Children.Add(memo);

            parentPanel.Children.Add(horizontalPanel);
            parentPanel.Children.Add(horizontalPanel2);

            // The form is kept in _ccPanel and passed to the message box as its extra content.
            _ccPanel = new ContentControl() { Content = parentPanel };

            MessageBoxHelper.Show("Please enter the related credit card information below", Helper.GetTextOptionsText(TextBindingName.PaymentOptionsCreditCardTitle), MessageBoxButtons.OkCancel, MessageBoxImages.Question, r =>
            {
                // Only OK records the payment, passing the authorization and memo text; Cancel
                // leaves the ticket as it was.
                if (r.ModelMessageBox.Result == MessageBoxResults.Ok)
                    PaymentMade(false, false, 0, auth.Text, memo.Text);
            }, 15, null, _ccPanel);
        }

        #endregion
    }
}
