/*
 * Handles voiding, edit guards and totals for accounts-payable lines in the ticket payment view
 * model. A void starts at CanVoidSelectedLineItem, which either opens an admin override view (its
 * close is handled by AdminOverrideClose) or calls VoidSelectedLineItem directly. That method
 * fetches the cashier line from the service on a background worker, stores its receipt number,
 * total and paid date in shared fields, and asks the user to confirm. Unpaid lines are voided in
 * place; paid lines go through PromptForRecovery, which for EzCash inquires and voids the card
 * transaction through Jpegger before VoidPaidLine marks the line void, requests a receipt number
 * and adjusts the daily balance and totals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Admin;
using FenlaRa.Client.BackOffice.Wpf.Models.Customer;
using FenlaRa.Client.BackOffice.Wpf.Models.User;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.TicketPay
{
	public partial class PayTicketViewModel : IdentifiableViewModel
	{
        #region Commands
        /// <summary>
        /// Read by CanPayLine, so while it is true no line can be paid.
        /// </summary>
        public bool IsPayingLine { get; set; }
        /// <summary>
        /// Copies a customer's name and address onto the pay-to fields of an AP line. PayToName is
        /// the display name built by Helper.GetCustomerName from first name, last name and company,
        /// with both flags passed as false.
        /// </summary>
        private static void SetApPayToInformation(CustomerListDataViewModel customer, AccountPayableLineModel item)
        {
            string payTo = Helper.GetCustomerName(new BasicCustomerInformation { FirstName = customer.FirstName, LastName = customer.LastName, Company = customer.Company }, false, false);
            item.PayToId = customer.Id;
            item.PayToName = payTo;
            item.PayToFirstName = customer.FirstName;
            item.PayToLastName = customer.LastName;
            item.PayToCompany = customer.Company;
            item.PayToAddr1 = customer.Address1;
            item.PayToAddr2 = customer.Address2;
            item.PayToCity = customer.City;
            item.PayToState = customer.State;
            item.PayToZip = customer.Zip;
        }

        /// <summary>
        /// A line is editable only when one is selected and its status is neither Paid nor Void.
        /// </summary>
        public bool CanEditLine()
        {
            if (SelectedApLineItem == null) { return false; }
            if (SelectedApLineItem.PaymentStatus == PaymentStatus.Paid) { return false; }
            if (SelectedApLineItem.PaymentStatus == PaymentStatus.Void) { return false; }
            return true;
        }

        /// <summary>
        /// New lines can be added only while some of the ticket total is still unallocated, as
        /// computed by UpdateViewApTotals.
        /// </summary>
        public bool CanAddLine()
		{
		    return UnallocatedAmount > 0;
		}
		private bool CanPayLine()
		{
		    // A line can be paid only once, only while Open, and not while another payment
		    // is running.
		    return SelectedApLineItem != null && SelectedApLineItem.PaymentStatus == PaymentStatus.Open && !IsPayingLine;
        }

        #region VoidApLine

        /// <summary>
        /// Wraps the service call; if the result is not a GetApLineItemsByCashierLineResponse, a
        /// response built by ServiceHelper.PopulateNullResponse is returned instead, so callers can
        /// read Success without a null check.
        /// </summary>
        private static GetApLineItemsByCashierLineResponse GetApLineItemsByCashierLine(GetApLineItemsByCashierLineRequest request)
        {
            var helper = new ServiceHelper();
            var result = helper.Call(service => service.GetApLineItemsByCashierLine(request));
            return (result as GetApLineItemsByCashierLineResponse) ?? ServiceHelper.PopulateNullResponse<GetApLineItemsByCashierLineResponse>();
        }

	    private void VoidSelectedLineItem()
	    {
	        if (SelectedApLineItem == null) { Controller.Notification(Helper.GetTextOptionsText(TextBindingName.SelectLineToVoid), "", "", ""); return; }
	        // The cashier id is captured on the UI thread before the worker starts, so the request
	        // uses the line that was selected when the void began.
	        var cashierId = SelectedApLineItem.CashierId;
	        AsyncWorker.Execute(() =>
	            {
	                var request = new GetApLineItemsByCashierLineRequest
	                {
	                    CashierId = cashierId
	                };
	                // No ticket head id is passed here, unlike the save and void-check requests.
	                request.CurrentSession = SessionHelper.ProcessSession(CurrentSession, null, this);
	                return GetApLineItemsByCashierLine(request);
	            },
	            response =>
	            {
	                if (response.Success)
	                {
	                    // Lines paid by check are refused here as well as in
	                    // CanVoidSelectedLineItem, because this check uses the payment method the
	                    // service reports.
	                    if (response.CashierPaymentMethod == (int)PaymentMethod.Check)
	                    {
	                        StatusMessageHelper.Show("Can't void payments that are tranferred to accounting", ApplicationStatus.Warning);
	                        return;
	                    }
	                    
                        // These fields are read later by PromptForRecovery for the EzCash inquiry
                        // and void calls, so they must be set before it runs.
                        _voidReceiptNumber = response.ReceiptNumber;
	                    _totalVoidAmount = response.TotalAmountPaid;
	                    _paidDate = response.PaidDate;
	                    var ticketNumbers = string.Empty;
	                    var i = 1;
	                    // Builds a comma list only when several tickets share the payment. For
	                    // tickets A, B and C it yields "A, B, C", and i ends at 4. With zero or
	                    // one ticket, i stays 1 and no ticket list or extra warning is shown.
	                    if (response.TicketNumbers.Count > 1)
	                    {
	                        foreach (var ticketNumber in response.TicketNumbers)
	                        {
	                            if (i < response.TicketNumbers.Count) { ticketNumbers += (ticketNumber + ", "); }
	                            else { ticketNumbers += ticketNumber; }
	                            i += 1;
	                        }
	                    }
	                    if (i > 1) { ticketNumbers = "These tickets will also have their payments voided\r\n" + ticketNumbers + "\r\n"; }
	                    MessageBoxHelper.ShowWarning(ticketNumbers + "Are you sure you want to VOID this line?", "Void Line",
	                        MessageBoxButtons.YesNo, x =>
	                        {
	                            if (x.ModelMessageBox.Result != MessageBoxResults.Yes) { return; }
	                            // SelectedApLineItem is read again when the user answers, so its
	                            // status at that moment decides between recovery and an in-place
	                            // void.
	                            if (SelectedApLineItem.PaymentStatus == PaymentStatus.Paid)
	                            {
	                                PromptForRecovery(response);
	                            }
	                            else
	                            {
	                                VoidUnPaidLine(SelectedApLineItem);
	                            }
	                        });
	                }
	                else
	                {
	                    if (!response.SuppressMessage)
	                        MessageBoxHelper.ShowError(response.FailureInformation, "Error");
	                }
	            },
	            this,
	            ModelStatus.Busy);
	    }
        /// <summary>
        /// Chooses how the money is taken back before a paid line is voided, based on the selected
        /// line's payment method: Cash, EzCash or any other method.
        /// </summary>
        private void PromptForRecovery(GetApLineItemsByCashierLineResponse response)
        {
            var apLinesToVoid = response.AccountsPayableLines;

            // For cash, the line is voided only after the user confirms that the stored total was
            // recovered.
            if (SelectedApLineItem.PaymentMethod == PaymentMethod.Cash)
            {
                var totalAmount = string.Format(SystemSettings.StandardCurrencyFormat, _totalVoidAmount);
                MessageBoxHelper.ShowQuestion("Have your recovered " + totalAmount + "?", "VOID Line", MessageBoxButtons.YesNo,
                        x =>
                        {
                            if (x.ModelMessageBox.Result != MessageBoxResults.Yes) { return; }
                            VoidPaidLine(apLinesToVoid);
                        });
            }
            else if(SelectedApLineItem.PaymentMethod == PaymentMethod.EZCash)
            {
                // Queries the card transaction first, using the receipt number, total and paid
                // date stored by VoidSelectedLineItem.
                var ezCashInquireResponse = Jpegger.EzCashInquire(_voidReceiptNumber, _totalVoidAmount, _paidDate);
                if (ezCashInquireResponse.Success)
                {
                    // When the inquiry reports card status "VD", the user is told the card
                    // transaction is already voided and may still void the line.
                    if (ezCashInquireResponse.CardStatus == "VD")
                        MessageBoxHelper.ShowError("Unable to void line.  The EzCash transaction has already been voided.\r\n\r\nWould you like to continue the void?", "VOID LINE", MessageBoxButtons.YesNo,x => { if (x.ModelMessageBox.Result == MessageBoxResults.Yes) VoidPaidLine(apLinesToVoid); });

                    else
                    { 
                        // The part of the card already dispensed: an initial amount of 100 with 30
                        // still available gives 70.
                        var dispensedAmount = ezCashInquireResponse.InitialAmount - ezCashInquireResponse.AvailableAmount;
                        var ezCashVoidResponse = Jpegger.EzCashVoid(_voidReceiptNumber, _totalVoidAmount, _paidDate);
                        // A full card void with no cash remainder voids the line at once. With a
                        // cash remainder, the user is first told to collect it.
                        if (ezCashVoidResponse.Success && response.CashRemainderPaid == 0 && !ezCashVoidResponse.PartialPay)
                        {
                            VoidPaidLine(apLinesToVoid);
                        }
                        else if (ezCashVoidResponse.Success && response.CashRemainderPaid != 0 && !ezCashVoidResponse.PartialPay)
                        {
                            var cashRemainderPaid = string.Format(SystemSettings.StandardCurrencyFormat, response.CashRemainderPaid);
                            MessageBoxHelper.ShowQuestion("Collect " + cashRemainderPaid + ".", "VOID Line", MessageBoxButtons.OK,
                                x =>
                                {
                                    VoidPaidLine(apLinesToVoid);
                                });
                        }
                        else if (ezCashVoidResponse.Success && ezCashVoidResponse.PartialPay)
                        {
                            // The displayed figures add the cash remainder to the card values.
                            // With initial 100, available 30 and remainder 5, the dialog shows 105
                            // initial and 75 dispensed.
                            var initialCardValue = string.Format(SystemSettings.StandardCurrencyFormat, ezCashInquireResponse.InitialAmount + response.CashRemainderPaid);
                            var availableAmount = string.Format(SystemSettings.StandardCurrencyFormat, ezCashInquireResponse.AvailableAmount);
                            var partialVoidValue = string.Format(SystemSettings.StandardCurrencyFormat, dispensedAmount + response.CashRemainderPaid);

                            var msg = string.Format("Initial Amount:        {0}\r\nAvailable Amount:      {1}\r\n--------------------------------\r\nDispensed Amount:        {2}\r\n\r\nCollect the dispensed amount to continue.", initialCardValue, availableAmount, partialVoidValue);
                            MessageBoxHelper.Show(msg, "VOID LINE", MessageBoxButtons.OK, MessageBoxImages.Information,
                                x =>
                                {
                                    // The partial-pay flag and the card amounts are passed on so
                                    // the receipt step receives them.
                                    VoidPaidLine(apLinesToVoid, true, ezCashInquireResponse.InitialAmount, ezCashInquireResponse.AvailableAmount);
                                });
                        }
                        else if (ezCashVoidResponse.Rejected)
                        {
                            var initialCardValue = string.Format(SystemSettings.StandardCurrencyFormat, ezCashInquireResponse.InitialAmount + response.CashRemainderPaid);
                            var availableAmount = string.Format(SystemSettings.StandardCurrencyFormat, ezCashInquireResponse.AvailableAmount);
                            var partialVoidValue = string.Format(SystemSettings.StandardCurrencyFormat, dispensedAmount + response.CashRemainderPaid);

                            var msg = string.Format("Initial Amount:        {0}\r\nAvailable Amount:      {1}\r\n--------------------------------\r\nDispensed Amount:        {2}\r\n\r\nCollect the dispensed amount to continue.", initialCardValue, availableAmount, partialVoidValue);
                            MessageBoxHelper.Show(msg, "VOID LINE", MessageBoxButtons.OKCancel, MessageBoxImages.Information,
                                x =>
                                {
                                    if (x.ModelMessageBox.Result != MessageBoxResults.OK) { return; }
                                    MessageBoxHelper.ShowQuestion(ezCashVoidResponse.FailureString + "\r\n Would you like to void anyway?", "VOID Line", MessageBoxButtons.YesNo, y => { if (y.ModelMessageBox.Result == MessageBoxResults.Yes) VoidPaidLine(apLinesToVoid); });
                                });
                        }
                        else
                            MessageBoxHelper.ShowQuestion(ezCashVoidResponse.FailureString + "\r\n Would you like to void anyway?", "VOID Line", MessageBoxButtons.YesNo, x => { if (x.ModelMessageBox.Result == MessageBoxResults.Yes) VoidPaidLine(apLinesToVoid); });
                    }
                }
                else
                    MessageBoxHelper.ShowError(ezCashInquireResponse.FailureString + "\r\n Unable to void line.\r\nWould you like to void anyway?",
                            "VOID LINE", MessageBoxButtons.YesNo, x => { if (x.ModelMessageBox.Result == MessageBoxResults.Yes) VoidPaidLine(apLinesToVoid); });
            }
            else
            {
                // For other payment methods, no prompt is shown and the receipt step runs directly
                // with the void flag set. The selected line's status is not changed here.
                _isVoid = true;
                GetReceiptNumber(apLinesToVoid);
            }
        }
        /// <summary>
        /// Same wrapper pattern as GetApLineItemsByCashierLine, for the check-void service call.
        /// </summary>
        private static VoidAccountPayableCheckFromApLineResponse VoidAccountPayableCheckFromApLine(VoidAccountPayableCheckFromApLineRequest request)
        {
            var helper = new ServiceHelper();
            var result = helper.Call(service => service.VoidAccountPayableCheckFromApLine(request));
            return (result as VoidAccountPayableCheckFromApLineResponse) ?? ServiceHelper.PopulateNullResponse<VoidAccountPayableCheckFromApLineResponse>();
        }

        /// <summary>
        /// Marks every given line Void with the current time and user, then sends them with the
        /// selected line id, the current user's cash drawer, the current receipt number and the
        /// yard.
        /// </summary>
        private void VoidCheck(List<AccountPayableLineItemInformation> apLinesToVoid)
        {
            foreach (var line in apLinesToVoid)
            {
                line.PaymentStatus = PaymentStatus.Void;
                line.VoidDate = DateTime.Now;
                line.VoidedByUserId = FenlaRaPrincipal.CurrentUserId;
            }
            AsyncWorker.Execute(() =>
            {
                var request = new VoidAccountPayableCheckFromApLineRequest
                {
                    ApLineId = SelectedApLineItem.Id,
                    ApLineItemsToVoid = apLinesToVoid,
                    CashDrawerId = LockScreenDetails.UserApplicationInfo(FenlaRaPrincipal.CurrentUserId).CashDrawerId,
                    ReceiptNumber = _receiptNumber.ToString(),
                    YardId = YardOptions.YardId
                };
                request.CurrentSession = SessionHelper.ProcessSession(CurrentSession, TicketHeadId, this);
                return VoidAccountPayableCheckFromApLine(request);
            }, response =>
            {
                if (response.Success)
                {
                    // On success the ticket is unlocked and the void flag cleared.
                    UnlockTicket(true);
                    _isVoid = false;
                }
                else
                {
                    if (!response.SuppressMessage)
                        MessageBoxHelper.ShowError(response.FailureInformation, "Error");
                }
            }, this, ModelStatus.Busy);
        }

        /// <summary>
        /// Marks the selected line Void before anything else, so the totals recomputed at the end
        /// leave it out of both the paid and due sums.
        /// </summary>
        private void VoidPaidLine(List<AccountPayableLineItemInformation> apLinesToVoid, bool ezCashPartialPaid = false, decimal initialAmount = 0, decimal availableAmount = 0)
        {
            TicketChanged = true;
            SelectedApLineItem.PaymentStatus = PaymentStatus.Void;
            SelectedApLineItem.VoidDate = DateTime.Now;
            SelectedApLineItem.VoidedByUserId = FenlaRaPrincipal.CurrentUserId;

            _isVoid = true;
            // The EzCash partial-pay details default to false and zero for cash and full voids.
            GetReceiptNumber(apLinesToVoid, ezCashPartialPaid ,initialAmount , availableAmount);

            // Called with voided set to true, so the line's paid amount is negated and added back
            // to the AP balance.
            UpdateApDailyBalance(true);
            UpdateViewApTotals();
        }

        /// <summary>
        /// An unpaid line needs no money recovery or receipt; only its status, void date and user
        /// change before the totals are refreshed.
        /// </summary>
        private void VoidUnPaidLine(AccountPayableLineModel selectedApLineItem)
        {
            TicketChanged = true;
            selectedApLineItem.PaymentStatus = PaymentStatus.Void;
            selectedApLineItem.VoidDate = DateTime.Now;
            selectedApLineItem.VoidedByUserId = FenlaRaPrincipal.CurrentUserId;

            UpdateViewApTotals();
        }

        /// <summary>
        /// With unallocated money left, the user is asked whether to add a line for it. Yes adds
        /// the line and saves, while No closes the dialog without saving. With nothing unallocated,
        /// the form saves directly.
        /// </summary>
        private void ValidateFormBeforeClosing()
        {
            if (UnallocatedAmount > 0)
            {
                MessageBoxHelper.ShowQuestion("Do you want to create a new line for the unallocated amount of " + UnallocatedAmountDisplay + "?", "UnallocatedAmount amount",
                    MessageBoxButtons.YesNo, x =>
                    {
                        if (x.ModelMessageBox.Result == MessageBoxResults.Yes)
                        {
                            AddNewLineItem();
                            SaveForm(false);
                        }
                    });
            }
            else
            {
                SaveForm(false);
            }
        }


        /// <summary>
        /// Despite its name, this method returns nothing and starts the void itself. Without void
        /// rights it opens the admin override view for the Pay_Tickets role, and the outcome is
        /// handled when that view closes.
        /// </summary>
        public void CanVoidSelectedLineItem()
        {
            if (SelectedApLineItem == null) { return; }

            if (SelectedApLineItem.PaymentMethod == PaymentMethod.Check)
            {
                StatusMessageHelper.Show("Can't void payments that are tranferred to accounting", ApplicationStatus.Warning);
                return;
            }

            if (_canVoidPayment == false)
            {
                var events = new ViewResultEventSinks();
                events.ViewClosed += AdminOverrideClose;
                Controller.Action("Admin", "Override", new { roleIdentifier = RoleType.Pay_Tickets }, events);
            }
            else
            {
                VoidSelectedLineItem();
            }
        }

        /// <summary>
        /// Runs when the override view closes. A missing or mismatched model is ignored, and a
        /// refused override shows a no-authorization status message.
        /// </summary>
        private void AdminOverrideClose(object sender, ViewResultEventArgs args)
        {
            var data = args.ViewResult.Model as OverrideViewModel;
            if (data == null) { return; }

            if (data.Permission == true)
            {
                // Even with permission, lines that are Open or Paid are not voided
                // from this path. Only other statuses continue.
                if (ApLineItems.Count == 1 && SelectedApLineItem.PaymentStatus == PaymentStatus.Open) { return; }
                if (SelectedApLineItem.PaymentStatus == PaymentStatus.Paid) { return; }
                if (SelectedApLineItem.PaymentStatus == PaymentStatus.Open) { return; }

                VoidSelectedLineItem();
            }
            else
            {
                StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.NoVoidAuthorization), ApplicationStatus.Error);
            }
        }
        #endregion


        /// <summary>
        /// Recomputes totals from line statuses: Paid lines count toward paid and Open lines toward
        /// due, while Void lines count toward neither.
        /// </summary>
        public bool UpdateViewApTotals()
        {
            PaidAmount = ApLineItems.Where(l => l.PaymentStatus == PaymentStatus.Paid).Sum(l => l.PaidAmount);
            AmountDue = ApLineItems.Where(l => l.PaymentStatus == PaymentStatus.Open).Sum(l => l.AmountDue);
            PaidAmountInAssignedCurrency = ApLineItems.Where(l => l.PaymentStatus == PaymentStatus.Paid).Sum(l => l.PaidAmountInAssignedCurrency);
            AmountDueInAssignedCurrency = ApLineItems.Where(l => l.PaymentStatus == PaymentStatus.Open).Sum(l => l.AmountDueInAssignedCurrency);

            // For example, a total of 100 with 40 paid and 50 due leaves 10 unallocated. Voiding
            // the paid line raises it to 50.
            UnallocatedAmount = TotalAmount - (PaidAmount + AmountDue);
            UnallocatedAmountInAssignedCurrency = TotalAmountInAssignedCurrency - (PaidAmountInAssignedCurrency + AmountDueInAssignedCurrency);

            // Refreshes command availability, such as CanAddLine, which depends on the unallocated
            // amount.
            InvalidateAllActions();
            // Returns false when the amounts in the assigned currency exceed its total.
            return UnallocatedAmountInAssignedCurrency >= 0;
        }

        /// <summary>
        /// Adjusts the running AP balance and today's cash paid using the selected line's paid
        /// amount. Payments to the default customer are skipped.
        /// </summary>
        public void UpdateApDailyBalance(bool voided = false)
        {
            if (PayToId == YardOptions.DefaultCustomerId)
                return;

            decimal ap;
            if (voided)
            {
                // Negating the amount turns the same subtraction into a refund. A 40 void makes
                // the balance rise by 40 and lowers cash paid today by 40. The line's stored
                // PaidAmount remains negative afterwards.
                SelectedApLineItem.PaidAmount = SelectedApLineItem.PaidAmount * (-1);
                SelectedApLineItem.PaidAmountInAssignedCurrency = SelectedApLineItem.PaidAmountInAssignedCurrency * (-1);
            }
            ap = ApBalance - SelectedApLineItem.PaidAmount;
            ApBalance = ap;
            // Only cash payments change today's cash total.
            if (SelectedApLineItem.PaymentMethod == PaymentMethod.Cash)
            {
                var cashPaid = CashPaidToday + SelectedApLineItem.PaidAmount;
                CashPaidToday = cashPaid;
            }
        }

	    #region SaveAccountPayable
	    /// <summary>
	    /// Same wrapper pattern as the other service calls, for saving the accounts payable.
	    /// </summary>
	    private static SaveAccountPayableResponse SaveAccountPayable(SaveAccountPayableRequest request)
	    {
	        var helper = new ServiceHelper();
	        var result = helper.Call(service => service.SaveAccountPayable(request));
	        return (result as SaveAccountPayableResponse) ?? ServiceHelper.PopulateNullResponse<SaveAccountPayableResponse>();
	    }
		#endregion
        #endregion
    }
}
