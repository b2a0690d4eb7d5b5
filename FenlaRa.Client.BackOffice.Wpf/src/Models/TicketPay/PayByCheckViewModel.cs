/*
 * Drives a check-payment screen: the constructor copies the payment details, starts a lookup of
 * the payee's check address, and, unless run as a batch, loads the yard's checking accounts for
 * the payment currency and adds print, optional scan and close actions. Choosing an account by
 * hand, by the single-account shortcut or by lowest priority copies its name and asks the
 * back-office service whether its next check number is free, in use or voided. Printing repeats
 * that check and asks for confirmation when no customer is set. It may start a positive-pay
 * report, then marks the payment made and closes the view. Service calls run on a background
 * worker and their results are applied in callbacks, so fields settle only after those callbacks
 * run.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows.Threading;
using CODE.Framework.Wpf.Mvvm;
using Microsoft.Win32;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.TicketPay
{
    public class PayByCheckViewModel : ViewModel
    {
        /// <summary>
        /// InitializeProperties runs first so its defaults are overwritten by the payment details,
        /// not the other way round. With isBatchRun true, no accounts are loaded and no actions or
        /// select command are created, so SelectedAccount stays the empty default instance and
        /// SelectedAccountCommand stays null.
        /// </summary>
        public PayByCheckViewModel(CheckPaymentModel checkPaymentInfo, bool isBatchRun = false)
        {
            InitializeProperties();
            Amount = checkPaymentInfo.CheckAmount;
            CustomerId = checkPaymentInfo.CustomerId;
            AccountsPayableCashierId = checkPaymentInfo.AccountsPayableCashierId;
            CurrencyId = checkPaymentInfo.CurrencyId;
            // The yard comes from the global yard options, not from the payment details.
            YardId = YardOptions.YardId;
            ReceiptNumber = checkPaymentInfo.ReceiptNumber;
            TicketNumber = checkPaymentInfo.TicketNumber;
            // Must follow the CustomerId assignment above, because the lookup request is built
            // from CustomerId.
            LoadCustomerInfo();

            if (!isBatchRun)
            {
                // Reads CurrencyId, set above, so only accounts for the payment's currency are
                // requested.
                LoadCheckingAccountsList();
                Actions.Add(new ViewAction("Print Check", false, (a, o) => { PayByCheckImplementation(); }, null,
                "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Go",
                "", "", 10000, ' ', System.Windows.Input.Key.None, System.Windows.Input.ModifierKeys.None, ' ', false,
                false, ""));

                // The scan action is offered only when this computer has a document camera name
                // configured, since SaveDocScans passes that name to the capture.
                if (!string.IsNullOrEmpty(ComputerSettings.DocumentCamera))
                {
                    Actions.Add(new ViewAction("Print & Save Scans", false, (a, o) => { PrintAndSaveScans(); }, null,
                                "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "", "", "", 10000, ' ',
                                System.Windows.Input.Key.None, System.Windows.Input.ModifierKeys.None, ' ', false, false, ""));
                }
                Actions.Add(new CloseCurrentViewAction(this, "Close", true, ""));
                // The select command does not change the selection; it re-reads the current
                // SelectedAccount's name and re-runs the check-number query for it.
                SelectedAccountCommand = new ViewAction("Select", false, (a, o) => { UpdateAccountInfo(); }, null,
                "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "", "", "", 10000, ' ',
                System.Windows.Input.Key.None, System.Windows.Input.ModifierKeys.None, ' ', false, false, "");
            }
        }
        /// <summary>
        /// A plain field with no change notification.
        /// </summary>
        public Guid YardId;
        public long TicketNumber { get; set; }
        public long ReceiptNumber { get; set; }
        public Guid AccountsPayableCashierId { get; set; }
        public Guid Id { get; set; }
        public DateTime CheckDate { get; set; }
        /// <summary>
        /// Zero after initialization and set to 1 only when the payment goes through in
        /// PayByCheckImplementation.
        /// </summary>
        public int CheckStatus { get; set; }
        public ViewAction SelectedAccountCommand { get; set; }
        /// <summary>
        /// Set true only just before the view closes after a successful print path; any other way
        /// of closing leaves it false.
        /// </summary>
        public bool PaymentMade { get; set; }
        public Guid CustomerId { get; set; }

        private string _accountName;
        public string AccountName { get { return _accountName; } set { _accountName = value; NotifyChanged("AccountName"); } }
        public decimal Amount { get; set; }
        /// <summary>
        /// Formats Amount as currency with two decimals in the current culture, e.g. 1234.5 shows
        /// as $1,234.50 under en-US. Amount raises no change notification, so this shows the value
        /// as bound.
        /// </summary>
        public string CheckAmountDisplay { get { return Amount.ToString("C2"); } }

        private int _checkNumber;
        /// <summary>
        /// The setter writes the number back into SelectedAccount.NextNo, so the next check-number
        /// query asks about it. E.g. typing 1050 makes the next query send 1050 for that account.
        /// During InitializeProperties this writes 0 into the default empty account.
        /// </summary>
        public int CheckNumber { get { return _checkNumber; } set { _checkNumber = value; if (SelectedAccount != null) { SelectedAccount.NextNo = _checkNumber; } NotifyChanged("CheckNumber"); } }

        private string _payToTheOrderOf;
        public string PayToTheOrderOf
        {
            get { return _payToTheOrderOf; }
            set
            {
                _payToTheOrderOf = value;
                NotifyChanged("PayToTheOrderOf");
            }
        }

        public string Memo { get; set; }

        private string _company;
        public string Company { get { return _company; } set { _company = value; NotifyChanged("Company"); } }

        private string _address1;
        public string Address1 { get { return _address1; } set { _address1 = value; NotifyChanged("Address1"); } }

        private string _address2;
        public string Address2 { get { return _address2; } set { _address2 = value; NotifyChanged("Address2"); } }

        private string _city;
        public string City { get { return _city; } set { _city = value; NotifyChanged("City"); } }

        private string _state;
        public string State { get { return _state; } set { _state = value; NotifyChanged("State"); } }

        private string _zip;

        /// <summary>
        /// Keeps the whole customer record from the lookup; the address fields below hold separate
        /// copies of its check values.
        /// </summary>
        public CustomerCheckInformation CustomerListInformation { get; set; }


        public string Zip { get { return _zip; } set { _zip = value; NotifyChanged("Zip"); } }

        /// <summary>
        /// Cleared and refilled in place by LoadCheckingAccountsList; the setter raises no
        /// notification, so replacing the collection would not reach bindings.
        /// </summary>
        private ObservableCollection<CheckingAccountsListDataViewModel> _accounts = new ObservableCollection<CheckingAccountsListDataViewModel>();
        public ObservableCollection<CheckingAccountsListDataViewModel> Accounts { get { return _accounts; } set { _accounts = value; } }

        /// <summary>
        /// Stays empty until the payment goes through, then holds the selected account's Id.
        /// </summary>
        public Guid CheckAccountId { get; set; }
        /// <summary>
        /// Starts as an empty instance rather than null, so Id and NextNo can be read before
        /// accounts load, and in batch mode.
        /// </summary>
        private CheckingAccountsListDataViewModel _selectedAccount = new CheckingAccountsListDataViewModel();

        public CheckingAccountsListDataViewModel SelectedAccount
        {
            get { return _selectedAccount; }
            set
            {
                _selectedAccount = value;
                // A null selection skips the name copy and number query; any non-null one triggers
                // both.
                if (_selectedAccount != null)
                {
                    UpdateAccountInfo();

                }
                NotifyChanged("SelectedAccount");
            }
        }

        public string ImageSource { get; set; }

        private Guid _paymentCurrencyId;
        public Guid CurrencyId
        {
            get
            {
                return _paymentCurrencyId;
            }
            set
            {
                _paymentCurrencyId = value;
                NotifyChanged("CurrencyId");
            }
        }

        private decimal _currencyConversionFactor;
        public decimal CurrencyConversionFactor
        {
            get { return _currencyConversionFactor; }
            set
            {
                _currencyConversionFactor = value;
                NotifyChanged("CurrencyConversionFactor");
            }
        }

        /// <summary>
        /// Resets every payment field. Because CheckNumber is set here, the current
        /// SelectedAccount.NextNo is also zeroed. CheckDate takes the local time of the call.
        /// </summary>
        public void InitializeProperties()
        {
            PaymentMade = false;
            CustomerId = Guid.Empty;
            CheckAccountId = Guid.Empty;
            AccountName = "DEMO";
            Amount = 0;
            CheckNumber = 0;
            PayToTheOrderOf = string.Empty;
            Memo = string.Empty;
            Company = string.Empty;
            Address1 = string.Empty;
            Address2 = string.Empty;
            City = string.Empty;
            State = string.Empty;
            Zip = string.Empty;
            Id = Guid.Empty;
            CheckDate = DateTime.Now;
            CheckStatus = 0;
            CurrencyId = Guid.Empty;
        }

        /// <summary>
        /// Expects a non-null SelectedAccount; the new CheckNumber arrives later, in the query's
        /// callback.
        /// </summary>
        public void UpdateAccountInfo()
        {
            AccountName = SelectedAccount.Name;
            GetNextCheckNumberAsync();
        }

        /// <summary>
        /// An `as` cast yields null when the call returns nothing or another type;
        /// PopulateNullResponse then supplies an object, so callbacks can read Success without a
        /// null check.
        /// </summary>
        private static GetCheckNumberResponse GetCheckNumber(GetCheckNumberRequest request)
        {
            var serviceHelper = new ServiceHelper();
            var response = serviceHelper.Call<IBackOfficeService>(service => service.GetCheckNumber(request)) as GetCheckNumberResponse;

            return response ?? ServiceHelper.PopulateNullResponse<GetCheckNumberResponse>();
        }

        /// <summary>
        /// Queries the selected account's Id and NextNo. In use: the number is replaced by the next
        /// free one and the callback is not run, so printing stops and must be pressed again.
        /// Voided: Yes proceeds with the callback, No takes the next free number without it, and
        /// Cancel changes nothing. Free: proceeds. E.g. NextNo 1001 in use with 1004 next free sets
        /// CheckNumber to 1004, which also makes the account's NextNo 1004.
        /// </summary>
        private void GetNextCheckNumberAsync(Action callback = null)
        {
            AsyncWorker.Execute(() => GetCheckNumber(new GetCheckNumberRequest { CheckingAccountId = SelectedAccount.Id, CheckNumber = SelectedAccount.NextNo }), response =>
            {
                if (response.Success)
                {
                    Action proceedWithNumberAction = () =>
                            {
                                // Applies the number the service just accepted and raises the
                                // change notification before the callback continues.
                                CheckNumber = SelectedAccount.NextNo;
                                if (callback != null) { callback(); }
                            };

                    if (response.InUse)
                    {
                        StatusMessageHelper.Show(string.Format("Check number is in use. Next available number: {0}", response.NextAvailableNumber));
                        CheckNumber = response.NextAvailableNumber;
                    }
                    else if (response.IsVoidedCheckNumber)
                    {
                        MessageBoxHelper.ShowInformation("This check number has previously been voided. Proceed with this number?", "Voided Check Number",
                            MessageBoxButtons.YesNoCancel,
                            (result) =>
                            {
                                switch (result.ModelMessageBox.Result)
                                {
                                    case MessageBoxResults.Yes:
                                        proceedWithNumberAction();
                                        break;
                                    case MessageBoxResults.No:
                                        CheckNumber = response.NextAvailableNumber;
                                        break;
                                }
                            });
                    }
                    else
                    {
                        proceedWithNumberAction();
                    }

                }
                else
                {
                    // On failure only the error is shown; the callback does not run and the number
                    // is unchanged.
                    MessageBoxHelper.ShowError(response.FailureInformation);
                }
            });
        }

        /// <summary>
        /// Same null-to-response pattern as GetCheckNumber, for the account list.
        /// </summary>
        private static GetCheckingAccountListResponse GetCheckingAccountList(GetCheckingAccountListRequest request)
        {
            var serviceHelper = new ServiceHelper();
            var response = serviceHelper.Call<IBackOfficeService>(service => service.GetCheckingAccountList(request)) as GetCheckingAccountListResponse;

            return response ?? ServiceHelper.PopulateNullResponse<GetCheckingAccountListResponse>();
        }

        public void LoadCheckingAccountsList()
        {
            AsyncWorker.Execute(() => GetCheckingAccountList(new GetCheckingAccountListRequest { YardId = YardOptions.YardId, CurrencyId = CurrencyId}),
                response =>
                {
                    if (response.Success)
                    {
                        // Clearing first keeps a repeated load from duplicating entries.
                        Accounts.Clear();

                        // With no enabled accounts, the view is closed. The loop below then adds
                        // nothing, and the default selection finds no account.
                        if (response.CheckingAccounts.All(a => a.IsDisabled))
                        {
                            StatusMessageHelper.Show("You must setup a checking account in order to pay by check.");
                            Controller.CloseViewForModel(this);
                        }
                        foreach (CheckingAccountListInformation checkingAccount in response.CheckingAccounts)
                        {
                            // Disabled accounts are never offered, so an account list of only
                            // disabled ones leaves the list empty and the view is closed above.
                            if (!checkingAccount.IsDisabled)
                            {
                                Accounts.Add(new CheckingAccountsListDataViewModel
                                {
                                    Id = checkingAccount.Id,
                                    Name = checkingAccount.Name,
                                    Description = checkingAccount.Description,
                                    PriorityNumber = checkingAccount.PriorityNumber,
                                    NextNo = checkingAccount.NextNo,
                                    PosiPay = checkingAccount.PosiPay,
                                    CurrencyId = checkingAccount.CurrencyId,
                                    CurrencyDescription = checkingAccount.CurrencyDescription,
                                    CurrencyConversionFactor = checkingAccount.CurrencyConversionFactor
                                });
                            }
                        }

                        // A single enabled account is selected directly; the return skips the
                        // priority search.
                        if (Accounts.Count == 1)
                        {
                            SelectedAccount = Accounts.First();
                            return;
                        }
                        // Two or more accounts go through the priority rule; an empty list selects
                        // nothing.
                        LoadDefaultCheckingAccount();
                    }
                    else
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                });
        }

        private static GetCheckingAccountBySequenceResponse GetCheckingAccountBySequence(GetCheckingAccountBySequenceRequest request)
        {
            var serviceHelper = new ServiceHelper();
            var response = serviceHelper.Call<IBackOfficeService>(service => service.GetCheckingAccountBySequence(request)) as GetCheckingAccountBySequenceResponse;

            return response ?? ServiceHelper.PopulateNullResponse<GetCheckingAccountBySequenceResponse>();
        }

        /// <summary>
        /// The lowest PriorityNumber wins and ties go to the first in list order, e.g. priorities
        /// 3, 1, 1 choose the second account. Assigning SelectedAccount already starts the number
        /// query; CheckNumber is then set at once to NextNo so a number shows before the service
        /// answers.
        /// </summary>
        private void LoadDefaultCheckingAccount()
        {
            if (Accounts.Any())
            {
                var lowestPriority = Accounts.Min(a => a.PriorityNumber);
                CheckingAccountsListDataViewModel priorityAccount = Accounts.FirstOrDefault(a => a.PriorityNumber == lowestPriority);

                if (priorityAccount != null)
                {
                    SelectedAccount = priorityAccount;
                    AccountName = priorityAccount.Name;
                    CheckNumber = priorityAccount.NextNo;
                }
            }
        }

        /// <summary>
        /// Same null-to-response pattern, for the customer's check address.
        /// </summary>
        private static GetCustomerCheckInformationResponse GetCustomerCheckInformation(GetCustomerCheckInformationRequest request)
        {
            var serviceHelper = new ServiceHelper();
            var response = serviceHelper.Call<IBackOfficeService>(service => service.GetCustomerCheckInformation(request)) as GetCustomerCheckInformationResponse;

            return response ?? ServiceHelper.PopulateNullResponse<GetCustomerCheckInformationResponse>();
        }

        /// <summary>
        /// On failure nothing is shown, so the address fields keep the empty strings from
        /// InitializeProperties.
        /// </summary>
        private void LoadCustomerInfo()
        {
            AsyncWorker.Execute(() => GetCustomerCheckInformation(new GetCustomerCheckInformationRequest { CustomerId = CustomerId }),
                response =>
                {
                    if (response.Success)
                    {
                        CustomerCheckInformation customerCheckInformation = response.CustomerCheckInfo;
                        CustomerListInformation = customerCheckInformation;

                        PayToTheOrderOf = customerCheckInformation.CheckPayTo;
                        Company = customerCheckInformation.CheckName;
                        Address1 = customerCheckInformation.CheckAddress1;
                        Address2 = customerCheckInformation.CheckAddress2;
                        City = customerCheckInformation.CheckCity;
                        State = customerCheckInformation.CheckState;
                        Zip = customerCheckInformation.CheckZip;
                    }
                }, this);
        }

        /// <summary>
        /// PayByCheckImplementation only starts asynchronous work, so this question appears before
        /// the check-number answer arrives. Scans are saved on Yes whether or not the payment then
        /// completes.
        /// </summary>
        private void PrintAndSaveScans()
        {
            PayByCheckImplementation();
            MessageBoxHelper.ShowQuestion(Helper.GetTextOptionsText(TextBindingName.PrintCheckandSaveDocScanMessage),
                Helper.GetTextOptionsText(TextBindingName.PrintCheckandSaveDocScanQuestion), MessageBoxButtons.YesNoCancel,
                (onComplete) =>
                {
                    if (onComplete.ModelMessageBox.Result == MessageBoxResults.Yes)
                    {
                        SaveDocScans();
                    }
                });
        }

        private void SaveDocScans()
        {
            // A receipt number of zero skips the capture without a message.
            if (ReceiptNumber == 0)
            {
                return;
            }

            // The capture is tagged with the ticket and receipt numbers and the Company name; a
            // failed capture shows a warning and nothing more happens.
            if (!Jpegger.JpeggerCamera(new JpeggerCameraCaptureInformation
            {
                SpecifyJpeggerTable = "Images",
                CameraName = ComputerSettings.DocumentCamera,
                IpAddress = YardOptions.JpeggerIpAddress,
                IpPort = YardOptions.JpeggerIpPort,
                TicketNumber = Convert.ToInt64(TicketNumber).ToString(),
                Location = YardOptions.JpeggerLocationCode,
                EventCode = "DOCUMENT SCAN",
                ReceiptNumber = ReceiptNumber,
                CustomerName = Company
            }, false, false))
            {
                MessageBoxHelper.Show("Jpegger Camera Capture failed.", "", MessageBoxButtons.OK, MessageBoxImages.Warning);
                return;
            }

        }

        /// <summary>
        /// Payment runs only after the check-number query accepts a number, because it is passed as
        /// that query's callback.
        /// </summary>
        private void PayByCheckImplementation()
        {
            Action processPaymentAction = () =>
            {
                // PosiPay starts its own background report and returns at once; the fields below
                // are set and the view closes without waiting, and the report's outcome appears
                // later as a notification or error.
                if (SelectedAccount.PosiPay)
                {
                    PosiPay();
                }
                CheckStatus = 1;
                CheckAccountId = SelectedAccount.Id;
                PaymentMade = true;
                Controller.CloseViewForModel(this);
            };

            GetNextCheckNumberAsync(() =>
                {
                    // With no customer set, the user must confirm; No or Cancel leaves the view
                    // open and nothing is recorded.
                    if (CustomerId == Guid.Empty)
                    {
                        MessageBoxHelper.Show("Do you want to pay A Valued Customer?", "Pay Valued Customer?", MessageBoxButtons.YesNoCancel, MessageBoxImages.Question,
                                              (r) =>
                                                  {

                                                      if (r.ModelMessageBox.Result == MessageBoxResults.Yes)
                                                      {
                                                          processPaymentAction();
                                                      }
                                                  });
                    }
                    else processPaymentAction();
                });

            
        }

        /// <summary>
        /// Same null-to-response pattern, for the positive-pay report.
        /// </summary>
        private static PrepaidPosiCheckResponse PrepaidPosiCheck(PrepaidPosiCheckRequest request)
        {
            var serviceHelper = new ServiceHelper();
            var response = serviceHelper.Call<IBackOfficeService>(service => service.PrepaidPosiCheck(request)) as PrepaidPosiCheckResponse;

            return response ?? ServiceHelper.PopulateNullResponse<PrepaidPosiCheckResponse>();
        }

        /// <summary>
        /// Sends the check number as an invariant-culture string, so it never carries
        /// culture-specific digit grouping, and the receipt number narrowed to int as the
        /// transaction number.
        /// </summary>
        private void PosiPay()
        {
            AsyncWorker.Execute(() => PrepaidPosiCheck(new PrepaidPosiCheckRequest
            {
                CustomerId = CustomerId,
                AmountPaid = Amount,
                CheckAccountId = SelectedAccount.Id,
                IsVoid = false,
                CheckNumber = CheckNumber.ToString(CultureInfo.InvariantCulture),
                TransactionNumber = (int)ReceiptNumber
            }),
                            response =>
                            {
                                if (response.Success)
                                {
                                    Controller.Notification("PosiPay \r\n Completed");
                                }
                                else
                                {
                                    MessageBoxHelper.ShowError(response.FailureInformation);
                                }
                            });
        }

    }
}
