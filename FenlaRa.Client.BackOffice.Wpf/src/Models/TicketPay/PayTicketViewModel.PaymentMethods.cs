/*
 * Pays the selected accounts-payable line of a ticket by cash, prepaid, EzCash or invoice, and
 * every route that goes ahead ends in PaymentMade. PaymentMade builds a save request on a
 * background worker and, on success, copies the server's paid values back onto SelectedApLineItem.
 * After that it refreshes totals, creates the EzCash barcode, prints, evaluates rules, archives
 * certificate images through SavePdf and may unlock and close the ticket. The field
 * _cashRemainderPaid is written by PayByEzCashSelected and read inside PaymentMade, so it must
 * hold the right value before the save starts. PrintApCheck prints the check for a check payment
 * and can also save it as a PDF for image capture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Home;
using FenlaRa.Client.BackOffice.Wpf.Models.Inventory;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Client.BackOffice.Wpf.Models.User;
using FenlaRa.Client.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.Security;

namespace FenlaRa.Client.BackOffice.Wpf.Models.TicketPay
{
    public partial class PayTicketViewModel : IdentifiableViewModel
    {
        /// <summary>
        /// Picks the cash route. A write-off saves at once with printing suppressed and no
        /// deduction. A negative amount due first asks for confirmation. Otherwise the line is
        /// saved with the given deduction.
        /// </summary>
        private void PayByCashSelected(decimal deduction,bool isWriteOff=false)
        {
            if (isWriteOff)
            {
                PaymentMade(true,false,0,"","");
                return;
            }
            // A negative AmountDue means money is collected rather than paid out. Only a Yes
            // answer saves the line, and that save passes no deduction; any other answer leaves
            // the line unpaid.
            if (SelectedApLineItem.AmountDue < 0)	
            {
                MessageBoxHelper.ShowInformation("Please collect\r\n" + RoundedCashPayment.ToString("C2"), "Payment",
                    order: DispatcherPriority.ApplicationIdle, callback: (CODE.Framework.Wpf.Mvvm.MessageBoxResult result) =>
                    {
                        if (result.ModelMessageBox.Result == MessageBoxResults.Yes)
                        {
                            PaymentMade(false, false, 0, "", "");
                        }
                    });
                return;
            }

            PaymentMade(false, false, deduction, "", "");
        }

        /// <summary>
        /// Runs on the worker thread. If the service result is null or is not a PrepaidPayResponse,
        /// the "as" cast yields null and a populated null response replaces it, so callers can read
        /// Success without a null check.
        /// </summary>
        private static PrepaidPayResponse PrepaidPay(PrepaidPayRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.PrepaidPay(request)) as PrepaidPayResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<PrepaidPayResponse>();
            return response;
        }


        private void PayByPrepaidSelected()
        {
            // The receipt number is converted with ToIntegerSafe and the amount sent is
            // RoundedCashPayment. The line is saved only when the prepaid call succeeds; a failure
            // only shows a notification.
            AsyncWorker.Execute(() => PrepaidPay(new PrepaidPayRequest { TransactionNumber = (_receiptNumber).ToIntegerSafe(), AmountPaid = RoundedCashPayment, CustomerId = CustomerId, IsVoid = false }), response =>
            {
                if (response.Success)
                {
                    PaymentMade(false,false,0,"","");
                }
                else
                {
                    Controller.Notification(response.FailureInformation);
                }
            }, this, ModelStatus.Working);
        }
        private void PayByEzCashSelected(decimal deduction)
        {
            // A maximum of 0 disables the limit. For example, with a maximum of 200 a payment of
            // 250.50 shows the error and returns before anything is saved.
            if (RoundedCashPayment> YardOptions.EzCashMaxPayment && YardOptions.EzCashMaxPayment!=0)
            {
                MessageBoxHelper.ShowError("Can't pay more than "+YardOptions.EzCashMaxPayment+" by EzCash!");
                return;
            }
            if (YardOptions.EnableCoinDispenser && YardOptions.PayBalanceType == (int)PayBalanceType.Cash)
            {
                // With a coin dispenser, the remainder is the gap between the amount due and the
                // rounded payment. For example, 47.83 due and 47.80 rounded gives 0.03.
                _cashRemainderPaid = SelectedApLineItem.AmountDueInAssignedCurrency - RoundedCashPayment;
            }
            else if (YardOptions.PayBalanceType == (int)PayBalanceType.Cash)
            {                
                // Without a dispenser, the fractional part is split off and paid in cash. For
                // example, 47.83 % 1 = 0.83, so RoundedCashPayment becomes 47.00 and 0.83 is shown
                // after the save.
                _cashRemainderPaid = RoundedCashPayment % 1;
                RoundedCashPayment = RoundedCashPayment - _cashRemainderPaid;
            }

            // isEzCash true makes PaymentMade create the EzCash barcode, show the cash remainder
            // and print the EzCash receipt variant.
            PaymentMade(false,true, deduction, "", "");
        }

        private void PayByInvoiceSelected()
        {
            PaymentMade(false, false, 0, "", "");
        }

        /// <summary>
        /// Same wrapper pattern as PrepaidPay: a null or mismatched result becomes a populated null
        /// response.
        /// </summary>
        private static SaveAccountPayableCashierFromApLineResponse SaveAccountPayableCashierFromApLine(SaveAccountPayableCashierFromApLineRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.SaveAccountPayableCashierFromApLine(request)) as SaveAccountPayableCashierFromApLineResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<SaveAccountPayableCashierFromApLineResponse>();
            return response;
        }


        /// <summary>
        /// noPrint suppresses only the ordinary receipt. isEzCash turns on barcode creation.
        /// deduction is both sent as PaymentDeductionAmount and subtracted in RoundAmount. auth and
        /// memo are used only for credit-card payments.
        /// </summary>
        private void PaymentMade(bool noPrint =false, bool isEzCash = false, decimal deduction = 0, string auth="", string memo = "")
        {
            // The session is processed on the calling thread before the worker starts, so the
            // request carries it when the background save runs.
            var request = new SaveAccountPayableCashierFromApLineRequest { CurrentSession = SessionHelper.ProcessSession(CurrentSession, TicketHeadId, this) };
            AsyncWorker.Execute(() =>
            {
                Mapper.Map(SelectedApLineItem, request.ApLineItemInfo);
                if (SelectedApLineItem.PaymentMethod == PaymentMethod.Cash ||
                    SelectedApLineItem.PaymentMethod == PaymentMethod.EZCash)
                {
                    request.ApLineItemInfo.PaidAmount = RoundedCashPayment;
                    if (SelectedApLineItem.PaymentMethod == PaymentMethod.Cash)
                    {
                        request.RoundAction = YardOptions.CashRoundDirection;
                    }

                    else if (SelectedApLineItem.PaymentMethod == PaymentMethod.EZCash)
                    {
                        request.RoundAction = YardOptions.EzCashRoundDirection;
                    }
                    // Worked EzCash example: payment 47.00, deduction 0, remainder 0.83, due 47.83
                    // gives 47.00 - 0 + 0.83 - 47.83 = 0, meaning no rounding difference is
                    // recorded.
                    request.RoundAmount = RoundedCashPayment - deduction +
                                            _cashRemainderPaid - SelectedApLineItem.AmountDueInAssignedCurrency;
                    request.CashRemainderPaid = _cashRemainderPaid;
                }
                request.ApLineItemInfo.YardId = YardOptions.YardId;
                request.ApLineItemInfo.CurrencyId = SelectedApLineItem.CurrencyId;
                request.ReceiptNumber = _receiptNumber;
                // The cash drawer comes from the current user's application info, not from the
                // ticket.
                request.CashDrawerId = LockScreenDetails.UserApplicationInfo(FenlaRaPrincipal.CurrentUserId).CashDrawerId;
                request.PaymentDeductionAmount = deduction;

                if (SelectedApLineItem.PaymentMethod == PaymentMethod.Check)
                {
                    // _checkData must already be filled by the check entry for this mapping, and
                    // PrintApCheck reads it again later.
                    Mapper.Map(_checkData, request.ApCheckInfo);
                }

                if (SelectedApLineItem.PaymentMethod == PaymentMethod.CreditCard)
                {
                    request.ApCreditCardInfo = new AccountPayableCreditCardInformation
                    {
                        AuthorizationNumber = auth,
                        Memo = memo,

                    };
                }

                return SaveAccountPayableCashierFromApLine(request);
            }, response =>
            {
                // Runs after the worker finishes. The local line is updated from the server
                // response so the status and amounts shown match what was saved.
                if (response.Success)
                {
                    TicketChanged = true;
                    SelectedApLineItem.CashierId = response.ApLineItem.CashierId;
                    SelectedApLineItem.PaidDate = response.ApLineItem.PaidDate;
                    SelectedApLineItem.PaidAmount = response.ApLineItem.PaidAmount;
                    SelectedApLineItem.PaidAmountInAssignedCurrency = response.ApLineItem.PaidAmountInAssignedCurrency;
                    SelectedApLineItem.PaidByUserId = response.ApLineItem.PaidByUserId;
                    SelectedApLineItem.PaymentStatus = response.ApLineItem.PaymentStatus;
                    SelectedApLineItem.AmountDue = response.ApLineItem.AmountDue;
                    SelectedApLineItem.AmountDueInAssignedCurrency =
                        response.ApLineItem.AmountDueInAssignedCurrency;

                    UpdateApDailyBalance();
                    UpdateViewApTotals();
                    if (isEzCash)
                    {
                        // The barcode is built from the receipt number, the paid amount and the
                        // current time. Any nonzero cash remainder is announced only when the
                        // barcode succeeds.
                        var jpegResult=Jpegger.EzCash(_receiptNumber,RoundedCashPayment,DateTime.Now);
                        if (jpegResult.Success)
                        {
                            _barcode = jpegResult.Barcode;               
                            if (_cashRemainderPaid != 0)
                            {
                                MessageBoxHelper.ShowInformation("Please pay out in CASH\r\n" + _cashRemainderPaid.ToString("C2"),
                                    "Payment",
                                    order: DispatcherPriority.ApplicationIdle,
                                    callback: result =>
                                    {
                                    });
                            }
                        }
                        else
                        {
                            // If barcode creation fails, the line that was just saved is voided
                            // using the request's line info, and _barcode is reset to "0".
                            _barcode = "0";
                            MessageBoxHelper.Show(jpegResult.FailureString);
                            VoidPaidLine(new List<AccountPayableLineItemInformation> { request.ApLineItemInfo }, false);
                        }                     
                    }
                    
                    if (SelectedApLineItem.MailRequired)
                    {
                        Controller.Notification("Payment must be" + Environment.NewLine + " mailed!");
                    }
                    if (SelectedApLineItem.PaymentMethod == PaymentMethod.Check)
                    {
                        PrintApCheck(response.CheckId);
                    }
                    // Only one print branch runs. An invoice print takes precedence. The ordinary
                    // receipt needs noPrint false and a non-EzCash payment. The EzCash receipt is
                    // printed even when noPrint is true.
                    if (ComputerSettings.InvoiceIsPrint && SelectedApLineItem.PaymentMethod == PaymentMethod.Invoice)
                    {
                        PrintInvoice();
                    }
                    else if (ComputerSettings.CashierReceiptIsPrint && !noPrint && !isEzCash)
                    {
                        PrintReceipt(false);
                    }
                    else if (ComputerSettings.CashierReceiptIsPrint & isEzCash)
                    {
                        PrintReceipt(true);
                    }
                    PrepareRuleVariables();

                    // Rules are evaluated for the DeleteAP event after PrepareRuleVariables fills
                    // their inputs. An Error status ends the callback here, so no certificates are
                    // archived and the ticket is neither unlocked nor closed.
                    var isErrorEx = RulesHelper.EvaluateRules(RuleEventType.DeleteAP, _apLineItemsToValidate,
                        _selectedAplineItemToValidate, null, false).StatusLevel == RuleEvaluationStatus.Error;
                    if (isErrorEx)
                        return;

                    // Certificates are fetched before TicketInfo is checked for null; without
                    // ticket info no customer is asked for.
                    var certResponse = GetCertificatesByCustomer(new GetCertificatesByCustomerRequest
                    {
                        CustomerId= TicketInfo == null ? Guid.Empty : TicketInfo.PayToId
                    });
                    if (TicketInfo != null && TicketInfo.CertificatesNeeded != null && TicketInfo.CertificatesNeeded.Any())
                    {
                        var certsNeeded =
                            TicketInfo.CertificatesNeeded.Select(s => s.Id).ToList();
                        // Only active certificates whose type the ticket needs are
                        // archived, and applications are skipped.
                        foreach (
                            var c in
                            certResponse.Certificates.Where(
                                c =>   c.Status == (int)CertificateStatus.Active &&
                                     certsNeeded.Contains(c.CertificateTypeId) && c.IsApplication==false))
                        {
                            var certImg = GetCertificateImage(new GetCertificateImageRequest
                            {
                                CertificateId = c.Id,
                                JpeggerDbInfo = new JpeggerDatabaseInformation {DbName = YardOptions.JpeggerDatabaseName,DbTable = "images_data"}
                            });
                            // Certificates without stored image data are skipped silently.
                            if (certImg.CertificateImage != null)
                            {
                                SavePdf(c.CertificateNumber, _receiptNumber, response.ApLineItem.TicketNumber,
                                    certImg.CertificateImage.CertificateImage);
                            }
                        }
                    }

                    // With auto-pay on, the ticket is unlocked and the session cleared as soon as
                    // no line is still Open, even if an unallocated amount remains.
                    if (YardOptions.EnableCashAutoPay || YardOptions.EnableEzCashAutoPay || YardOptions.EnableCheckAutoPay)
                    {
                        if (ApLineItems.All(l => l.PaymentStatus!=PaymentStatus.Open))
                        {
                            UnlockTicket(false);
                            ClearSession(request, CurrentSession.SessionId);
                        }
                    }
                    // Closing needs every line to be out of Open and no unallocated amount left.
                    // With auto-pay on, UnlockTicket can run both here and above.
                    if (ApLineItems.All(l => l.PaymentStatus != PaymentStatus.Open) && UnallocatedAmount == 0)
                    {
                        UnlockTicket(false); 
                     Controller.CloseViewForModel(this);
                    }
                }
                else
                {
                    // Failures flagged SuppressMessage show nothing. In either case the local line
                    // is left unchanged.
                    if (!response.SuppressMessage)
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                }

            }, this, ModelStatus.Working);
        }

        /// <summary>
        /// Despite its name, this writes a JPEG, not a PDF. The file name is a fixed prefix, the
        /// certificate number and a timestamp, so it is distinct per certificate and second.
        /// </summary>
        private void SavePdf(string certNumber, long receiptNumber, long tktNumber, byte[] image)
        {
            try
            {
                var repPath = string.Format("{0}_{1}_{2}.jpg", "TXCashCard", certNumber, DateTime.Now.ToString("yyyyMMdd_hhmmss"));
                var dirPath = ComputerSettings.FormPdfDirectory + "\\" + repPath;

                // The byte array is decoded into a bitmap and re-encoded as JPEG at dirPath under
                // the form PDF directory.
                var imgBmp = Helper.GetBitmapImageFromByteArray(image);
                Helper.SaveBitmapImage<JpegBitmapEncoder>(imgBmp, dirPath);

                // Capture is attempted only when the save actually produced the file.
                if (File.Exists(dirPath))
                {
                    // The customer name is the company when set, otherwise first and last name
                    // joined by a space. The file is sent with event code CERTIFICATE, tagged with
                    // the ticket and receipt numbers.
                    var isSuccessJpegger = Jpegger.SingleFileCapture(new JpeggerInformation
                    {
                        Table = "images",
                        Ticket_Nbr = tktNumber.ToString(),
                        Camera_Name = ComputerSettings.CameraPdf,
                        Cust_Name =string.IsNullOrEmpty(PayToCompany)? PayToFirstName + " " + PayToLastName:PayToCompany,
                        Location = YardOptions.JpeggerLocationCode,
                        Event_Code = "CERTIFICATE",
                        Receipt_Nbr = receiptNumber.ToString(),
                        File_Name = Path.Combine(ComputerSettings.FormPdfDirectory, repPath)
                    });

                    if (!isSuccessJpegger)
                        StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.CertificateSendSuccess));
                }
            }
            catch (Exception)
            {
                // Any exception from decoding, saving or capture is swallowed after a status
                // message. The payment callback then goes on to the next certificate.
                StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.ErrorCertificateImage));
            }

        }

        /// <summary>
        /// Does nothing when check printing is off. The account and the printer are both looked up
        /// by _checkData.CheckAccountId, and either lookup failing shows an error and stops before
        /// printing.
        /// </summary>
        private void PrintApCheck(Guid checkId)
        {
            if (!ComputerSettings.IsCheckPrinting)
                return;
            var selectedAccount = YardOptions.AccountDataList.FirstOrDefault(a => a.Id == _checkData.CheckAccountId);
            if (selectedAccount == null || selectedAccount.CheckReportFormId == null)
            {
                MessageBoxHelper.ShowError("Could not load Checking account details");
                return;
            }

            var selectedPrinter =
                ComputerSettings.CheckPrinterList.FirstOrDefault(p => p.CheckAccountId == _checkData.CheckAccountId);

            if (selectedPrinter == null || string.IsNullOrEmpty(selectedPrinter.CheckReportPrinter))
            {
                MessageBoxHelper.ShowError("Printer configuration for Checking Account is invalid");
                return;
            }
            // All three parameters are hidden. CheckId filters the report to the new check,
            // Printer names the configured check printer, and the copy count comes from the
            // account and is formatted with the invariant culture.
            List<ReportParameterViewModel> checkListParameters = new List<ReportParameterViewModel>
            {
                new ReportParameterViewModel
                {
                    ParameterName = "CheckId",
                    GuidValue = checkId,
                    ParameterType = ReportParameterControlTypes.HiddenField,
                    IsFilter = true
                },
                new ReportParameterViewModel
                {
                    ParameterName = "Printer",
                    TextValue = selectedPrinter.CheckReportPrinter,
                    Text1="check",
                    ParameterType = ReportParameterControlTypes.HiddenField
                },
                new ReportParameterViewModel()
                        {
                            ParameterName = "numberprintcopies",
                            TextValue = selectedAccount.ReportPrintCopies.ToString(CultureInfo.InvariantCulture),
                            ParameterType = ReportParameterControlTypes.HiddenField
                        },
            };
            Helper.PrintReportById(selectedAccount.CheckReportFormId.Value, checkListParameters);
            // When enabled, the same report is saved again into the form PDF directory, filtered
            // by CheckId only. SingleFileCapture then receives it, tagged with the ticket and
            // receipt numbers and event code Check.
            if (selectedPrinter.PdfToJpegger)
            {
                ReportHelper.SaveReportAsPdfWithCallBack(new SaveReportAsPdfRequest<JpeggerInformation>()
                {
                    ReportId = selectedAccount.CheckReportFormId.Value,
                    Directory = ComputerSettings.FormPdfDirectory,
                    Parameters = new List<ReportParameterViewModel>
                    {
                         new ReportParameterViewModel
                {
                    ParameterName = "CheckId",
                    GuidValue = checkId,
                    ParameterType = ReportParameterControlTypes.HiddenField,
                    IsFilter = true
                }
                    },
                    UniqueIdentifier = TicketNumber.ToString(CultureInfo.InvariantCulture),
                    OnComplete = SingleFileCapture,
                    OnCompleteParameter = new JpeggerInformation
                    {
                        Table = "Images",
                        Camera_Name = ComputerSettings.CameraPdf,
                        Receipt_Nbr = _receiptNumber.ToString(CultureInfo.InvariantCulture),
                        Ticket_Nbr = TicketNumber.ToString(CultureInfo.InvariantCulture),
                        Location = YardOptions.JpeggerLocationCode,
                        Event_Code = "Check"
                    }
                });
            }
        }
    }
}
