/*
 * Backs a WPF screen that pays a customer's outstanding payable line items as one batch. The
 * constructors create labels, action delegates, a new session model id and a settlement, register
 * the toolbar actions, and start an asynchronous load of the yards the user may access; the Guid
 * overload also loads one fixed customer and turns off customer search. Loading payables needs at
 * least one selected yard plus a customer and currency; it clears earlier state, calls the
 * back-office service on a worker, and then loads either a cash card certificate or a driver's
 * license image. A payment runs SaveSettlement(true), then the cash drawer load, then the
 * selection check, then PaySelected. The save-batch response handler unlocks tickets and the
 * screen, reloads unless skipped, prints by payment method and raises PaymentCompleteHandler.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Customer;
using FenlaRa.Client.BackOffice.Wpf.Models.Currency;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.BackOffice.Wpf.Models.User;
using FenlaRa.Client.BackOffice.Wpf.Models.Yard;
using FenlaRa.Client.Helpers.Extensions;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.Security;

namespace FenlaRa.Client.BackOffice.Wpf.Models.TicketPay
{
    public class TicketsByCustomerViewModel : BatchPaymentBaseViewModel
    {
        /// <summary>
        /// Public delegate field raised with this view model as sender, as the last step of
        /// HandleSavePaymentBatchResponse after all printing; when it is null the event is simply
        /// skipped.
        /// </summary>
        public EventHandler PaymentCompleteHandler;

        /// <summary>
        /// Starts hidden; LoadYardList sets it to visible only when more than one distinct yard
        /// comes back.
        /// </summary>
        private Visibility _multiYardVisibility = Visibility.Hidden;

        private bool _enableSearchForCustomer;
        /// <summary>
        /// Yards used to filter payables; LoadData shows a status message and does nothing while
        /// this is empty. The setter replaces the instance, so code holding the old collection sees
        /// no later changes.
        /// </summary>
        private ObservableCollection<YardListDataViewModel> _selectedyardCollection = new ObservableCollection<YardListDataViewModel>();
        /// <summary>
        /// Every yard the user may access, filled by LoadYardList with entries that repeat an Id
        /// dropped.
        /// </summary>
        private ObservableCollection<YardListDataViewModel> _yardCollection = new ObservableCollection<YardListDataViewModel>();

        /// <summary>
        /// Order matters: InitializeTicketsByCustomer creates Labels, which LoadActions reads for
        /// every action caption, so calling LoadActions first would dereference a null Labels.
        /// </summary>
        public TicketsByCustomerViewModel()
        {
            InitializeTicketsByCustomer();
            LoadActions();
            // Returns before the yards arrive, because the service call runs through AsyncWorker;
            // the yard lists fill in later on completion.
            LoadYardList();
            PaymentBatch = new PaymentBatchModel();
            EnableSearchForCustomer = true;
        }


        /// <summary>
        /// Chains to the parameterless constructor first, so yards, actions and settlement exist,
        /// then disables customer search and fetches the given customer asynchronously.
        /// </summary>
        public TicketsByCustomerViewModel(Guid customerId) : this()
        {
            EnableSearchForCustomer = false;
            LoadCustomerDetails(customerId);
        }

        /// <summary>
        /// Fetches the customer off the UI thread, then in the completion callback maps it into
        /// SelectedCustomer, aligns the currency and starts a payables load.
        /// </summary>
        private void LoadCustomerDetails(Guid customerId)
        {
            AsyncWorker.Execute(() =>
                {
                    var request = new GetCustomerRequest { Id = customerId, SkipSessionValidation = true };

                    return GetCustomerById(request);
                },
                response =>
                    {
                        // The Id comparison discards a response that describes a different
                        // customer; a failed or mismatched response leaves the current selection
                        // untouched.
                        if (response.Success && response.Customer.Id == customerId)
                        {
                            SelectedCustomer = new CustomerListDataViewModel();
                            Mapper.Map(response.Customer, SelectedCustomer);

                            GetCustomerDefaultPaymentMethod();

                            // Switches currency only when none is selected or it differs from the
                            // customer's; if the customer's CurrencyId is not in
                            // CurrencyCollection, the current selection stays.
                            if (SelectedCurrency == null || SelectedCurrency.Id != SelectedCustomer.CurrencyId)
                            {
                                CurrencyModel currencyModel =
                                    CurrencyCollection.Where(c => c.Id == SelectedCustomer.CurrencyId).
                                        FirstOrDefault();

                                if (currencyModel != null)
                                {
                                    SelectedCurrency = currencyModel;
                                }
                            }

                            // LoadDataAction points at LoadData, so this loads the customer's
                            // payables; LoadData stops with a status message if no yard is
                            // selected at that moment.
                            if (LoadDataAction != null)
                            {
                                LoadDataAction();
                            }
                            // An empty property name tells WPF bindings that every property
                            // changed, since a new customer affects many displayed values.
                            NotifyChanged("");
                            InvalidateAllActions();
                        }
                    });
        }

        /// <summary>
        /// Calls IBackOfficeService.GetCustomer through ServiceHelper; when the result is not a
        /// GetCustomerResponse, ServiceHelper.PopulateNullResponse supplies the returned response
        /// instead.
        /// </summary>
        private static GetCustomerResponse GetCustomerById(GetCustomerRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(
                service => service.GetCustomer(request)) as GetCustomerResponse ??
                           ServiceHelper.PopulateNullResponse<GetCustomerResponse>();

            return response;
        }

        /// <summary>
        /// Sets up the state that LoadActions reads and that LoadData and the payment flow depend
        /// on.
        /// </summary>
        private void InitializeTicketsByCustomer()
        {
            TicketUpdateList = new List<TicketHeadCustomerAndVehicleInformation>();
            Labels = new TicketsByCustomerLabels();
            // Routing through these delegates lets the Refresh action and LoadCustomerDetails
            // reach LoadData indirectly.
            LoadDataAction = LoadData;
            HandleSavePaymentBatchResponseAction = HandleSavePaymentBatchResponse;
            // A new ModelId gives each screen instance its own session identity, which LoadData
            // sends through SessionHelper.ProcessSession.
            CurrentSession.ModelId = Guid.NewGuid();
            Settlement = new SettlementInformation();
            SettlementPostingDate = DateTime.Now;
        }

        /// <summary>
        /// Registers the toolbar actions in display order; most can run only while CustomerSelected
        /// is true. Unlock has a null can-execute, and the lookup, edit and enlarge commands are
        /// exposed as properties rather than added to Actions.
        /// </summary>
        private void LoadActions()
        {
            Actions.Add(new ViewAction(Labels.PaySelectedLabel,
                                        false,
                                        (a, o) => {
                                            // When LockScreenHelper reports the screen locked, the
                                            // payment is refused with a warning and nothing else
                                            // runs; the Unlock action clears the lock.
                                            if (!LockScreenHelper.CanExecute())
                                            {
                                                StatusMessageHelper.Show("Payment Screen Locked. ", ApplicationStatus.Warning, System.Windows.Threading.DispatcherPriority.ApplicationIdle);
                                                return;
                                            }
                                            PreparePayment();
                                                
                                        },
                                        (a, o) => CustomerSelected,
                                        "",
                                        "",
                                        keyboardKey: Key.None,
                                        specialKey: ModifierKeys.None,
                                        keyboardKeyChar: ' ',
                                        iconName: "CODE.Framework-Icon-Yes"
                                        ));
            Actions.Add(new ViewAction(Labels.SaveSettlementLabel,
                            false,
                            (a, o) =>
                            {
                                SaveSettlement(false);
                            },
                            (a, o) => CustomerSelected,
                            "",
                            "",
                            iconName: "CODE.Framework-Icon-Save"
                            ));
            // The scan action exists only when this computer has a document camera configured; it
            // just sets SaveScan, and the scans are saved in HandleSavePaymentBatchResponse after
            // a payment.
            if (!string.IsNullOrEmpty(ComputerSettings.DocumentCamera))
            {
                Actions.Add(new ViewAction(Labels.SaveScansLabel,
                                    false,
                                    (a, o) =>
                                    {
                                        SaveScan = true;
                                    },
                                    (a, o) => !string.IsNullOrEmpty(ComputerSettings.DocumentCamera),
                                    "",
                                    "",
                                    iconName: "CODE.Framework-Icon-OpenFile"
                                    ));
            }
            Actions.Add(new ViewAction(Labels.RemittanceAdviceLabel,
                                false,
                                (a, o) =>
                                {
                                    // Passes true here, while the automatic print after a payment
                                    // passes false.
                                    PrintRemittanceAdvice(true);
                                },
                                (a, o) => CustomerSelected,
                                "",
                                "",
                                iconName: "CODE.Framework-Icon-PreviewLink"
                                ));
             Actions.Add(new
                  ViewAction(Labels.ClearLabel,
                             false,
                             (a, o) => { ClearSelection(); },
                             (a, o) => CustomerSelected,
                             "",
                             "",
                             "",
                             iconName: "CODE.Framework-Icon-Undo"
                  ));
            Actions.Add(new ViewAction(Labels.SelectAllLabel,
                               false,
                               (a, o) => { SelectAll(); },
                               (a, o) => CustomerSelected,
                               "",
                               "",
                               "",
                               iconName: "CODE.Framework-Icon-SelectAll"
                    ));


            // Reloads through LoadDataAction with the current customer, yards and currency.
            Actions.Add(new ViewAction(Labels.RefreshSearchLabel,
                                        false,
                                        (a, o) => LoadDataAction(),
                                        (a, o) => CustomerSelected,
                                        "",
                                        "",
                                        "",
                                        iconName: "CODE.Framework-Icon-Refresh"
                                        ));

            Actions.Add(new ViewAction(Labels.UnlockLabel,
                                        false,
                                        (a, o) => { UnlockPayments(); },
                                        null,
                                        "",
                                        "",
                                        "",
                                        iconName: "CODE.Framework-Icon-Login"
                                        ));

            Actions.Add(new CloseCurrentViewAction(this, "Close"));

            GetCustomerCommand = new ViewAction(Labels.LookupCustomerLabel,
                                      false,
                                      (a, o) => GetCustomer(),
                                                null,
                                                "",
                                                "",
                                                "");

            GetYardCommand = new ViewAction(Labels.LookupYardsLabel,
                                      false,
                                      (a, o) => GetYard(),
                                                null,
                                                "",
                                                "",
                                                "");

            EditCustomerCmd = new ViewAction("Edit Customer",
                                            false,
                                            (a, o) => EditCustomer(),
                                                     null,
                                                     "",
                                                     "",
                                                     "");

            ViewCustomerIdCmd = new ViewAction("Enlarge",
                                      false,
                                      (a, o) => ViewCustomerImage(),
                                                null,
                                                "",
                                                "",
                                                "");
        }

        /// <summary>
        /// Opens the customer editor modally for the selected customer; EditCustomerClosed runs
        /// when that view closes.
        /// </summary>
        private void EditCustomer()
        {
            if (SelectedCustomer == null)
            {
                return;
            }

            var viewResults = new ViewResultEventSinks();
            viewResults.ViewClosed += EditCustomerClosed;

            Controller.Action("Customer", "EditModal", new { SelectedCustomer.Id }, viewResults);
        }

        /// <summary>
        /// Ignores closes where the editor model is missing or was not saved; otherwise re-reads
        /// list information for the edited customer by Id and applies it.
        /// </summary>
        private void EditCustomerClosed(object sender, ViewResultEventArgs args)
        {
            var customerEditViewModel = args.ViewResult.Model as CustomerEditViewModel;

            if (customerEditViewModel == null || !customerEditViewModel.IsSaved)
            {
                return;
            }

            CustomerListDataViewModel customer = Classes.ExtensionMethods.ConvertToType<CustomerListInformation, CustomerListDataViewModel>(Helper.GetCustomerListInfo(customerEditViewModel.Id));

            if (customer == null)
            {
                return;
            }

            UpdateCustomerInformation(customer);
        }

        private void ViewCustomerImage()
        {
            if (SelectedCustomer == null || CertificateImage == null)
            {
                return;
            }

            Controller.Action("Shared", "ImageViewer", new { imageBytes = CertificateImage, scale = 1.0 });
        }


        /// <summary>
        /// Resets TicketUpdateList and sets CustomerChanged before notifying; payables are not
        /// reloaded here.
        /// </summary>
        private void UpdateCustomerInformation(CustomerListDataViewModel customer)
        {
            TicketUpdateList = new List<TicketHeadCustomerAndVehicleInformation>();
            SelectedCustomer = customer;
            CustomerChanged = true;
            NotifyChanged("");
            InvalidateAllActions();
        }

        /// <summary>
        /// Overrides the currency handler with an empty body, so a currency change does nothing
        /// here.
        /// </summary>
        public override void HandleCurrencyChange(CurrencyModel currency)
        {
        }

        public TicketsByCustomerLabels Labels { get; set; }

        public bool EnableSearchForCustomer
        {
            get
            {
                return _enableSearchForCustomer;
            }
            set
            {
                _enableSearchForCustomer = value;
                NotifyChanged("EnableSearchForCustomer");
            }
        }

        /// <summary>
        /// Text comes from Helper.GetTextOptionsText rather than from Labels.
        /// </summary>
        public string SelectYardDisplay
        {
            get {
                return Helper.GetTextOptionsText(TextBindingName.SelectYard);
            }
        }

        public string SelectedYardsDisplay
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.SelectedYards);
            }
            
        }

        /// <summary>
        /// Clears the screen lock that blocks Pay Selected and reports it; its null can-execute
        /// keeps it usable with no customer selected.
        /// </summary>
        private void UnlockPayments()
        {
            LockScreenHelper.UnlockScreen();
            StatusMessageHelper.Show("Screen Unlocked", ApplicationStatus.Ready, System.Windows.Threading.DispatcherPriority.ApplicationIdle);
        }

        public Visibility MultiYardVisibility
        {
            get
            {
                return _multiYardVisibility;
            }
            set
            {
                _multiYardVisibility = value;
                NotifyChanged("MultiYardVisibility");
            }
        }

        /// <summary>
        /// When true, HandleSavePaymentBatchResponse skips the LoadData refresh after a payment.
        /// </summary>
        public bool IsLoadSkippedAfterPayment { get; set; }

        /// <summary>
        /// Reads Settlement directly; it is created in InitializeTicketsByCustomer during
        /// construction.
        /// </summary>
        public string SettlementNumberDisplay                         
        {
            get
            {
                return "Settlement: " + Settlement.SettlementNumber;
            }
        }


        /// <summary>
        /// Example: one selected yard named "North" shows "North", three selected show
        /// Labels.ManyYardsLabel, and none shows an empty string. It does not track the collection,
        /// so callers raise NotifyChanged("YardListDisplay") after changing the selection.
        /// </summary>
        public string YardListDisplay
        {
            get {
                string yardDisplay = "";
                if (SelectedYardCollection.Count == 1)
                    yardDisplay = SelectedYardCollection[0].Name;
                else if (SelectedYardCollection.Count > 1)
                    yardDisplay = Labels.ManyYardsLabel;
                return yardDisplay;
            }

        }
        public ObservableCollection<YardListDataViewModel> YardCollection
        {
            get
            {
                return _yardCollection;
            }
            set
            {
                _yardCollection = value;
                NotifyChanged("YardCollection");
            }
        }

        public ObservableCollection<YardListDataViewModel> SelectedYardCollection
        {
            get
            {
                return _selectedyardCollection;
            }
            set
            {
                _selectedyardCollection = value;
                NotifyChanged("SelectedYardCollection");
            }
        }

        /// <summary>
        /// Saves the settlement first, then asks DrawerHelper to load the cash drawer for the
        /// selected currency, or YardOptions.CurrencyId when none is selected; payment continues in
        /// HandleLoadCashDrawerResponse.
        /// </summary>
        private void PreparePayment()
        {
            SaveSettlement(true);

            DrawerHelper.LoadCashDrawer(HandleLoadCashDrawerResponse, SelectedCurrency != null
                                ? SelectedCurrency.Id
                                : YardOptions.CurrencyId);  
        }

        /// <summary>
        /// A failed drawer load does nothing here; after a successful load, an invalid selection
        /// unlocks the screen instead of paying.
        /// </summary>
        private void HandleLoadCashDrawerResponse(bool success)
        {
            if (success)
            {
                if(IsValidSelection())
                    PaySelected();
                else
                    LockScreenHelper.UnlockScreen();
            }
        }

        /// <summary>
        /// Clears before copying so no yard is listed twice, then refreshes the display text.
        /// </summary>
        private void SelectAllYards()
        {
            SelectedYardCollection.Clear();
            foreach (YardListDataViewModel yard in YardCollection)
            {
                SelectedYardCollection.Add(yard);
            }
            NotifyChanged("YardListDisplay");
        }


        private static GetYardsPermissionResponse GetYardsPermission(GetYardsPermissionRequest request)
        {
            var response = new ServiceHelper().Call<ISecurityService>(
                service => service.GetYardsPermission(request)) as GetYardsPermissionResponse ??
                           ServiceHelper.PopulateNullResponse<GetYardsPermissionResponse>();

            return response;
        }


        /// <summary>
        /// Requests the permitted yards on a worker. On success it adds one model per distinct Id,
        /// preselects the one matching YardOptions.YardId, shows the yard picker when more than one
        /// exists, and selects all yards for corporate users; on failure it shows the failure
        /// information.
        /// </summary>
        public void LoadYardList()
        {
            AsyncWorker.Execute(() =>
            {
                var request = new GetYardsPermissionRequest();
                
                return GetYardsPermission(request);
            },
            response =>
            {
                if (response.Success)
                {
                    // GroupBy keeps the first entry per Id: entries with Ids A, B, A give two
                    // models, A and B.
                    foreach (var yard in response.Yards.GroupBy(y => y.Id).Select(y => y.First()))
                    {
                        var yardModel = new YardListDataViewModel();
                        Mapper.Map(yard, yardModel);
                        YardCollection.Add(yardModel);
                        if (yardModel.Id == YardOptions.YardId)
                            SelectedYardCollection.Add(yardModel);
                    }

                    if (YardCollection.Count > 1)
                        MultiYardVisibility = Visibility.Visible;

                    // Corporate users get every yard, replacing the single default yard added
                    // above.
                    if (FenlaRaPrincipal.IsCorporateUser)
                        SelectAllYards();
                    else
                        NotifyChanged("YardListDisplay");

                }
                else
                    MessageBoxHelper.ShowError(response.FailureInformation); 
            }, this);
        }

        /// <summary>
        /// Passes the current selection so the multi-select lookup opens with it preselected; with
        /// an empty selection it passes null.
        /// </summary>
        private void GetYard()
        {
            var viewResults = new ViewResultEventSinks();
            viewResults.ViewClosed +=
                GetYardResults;

            if (SelectedYardCollection.Any())
            {
                Controller.Action("Yard", "YardLookupMultiSelect", new { SelectedYards = SelectedYardCollection }, viewResults);
            }
            else
                Controller.Action("Yard", "YardLookupMultiSelect", null, viewResults);
        }

        /// <summary>
        /// On confirm, adopts the lookup's SelectedYards collection itself as the selection;
        /// payables are not reloaded until the next load.
        /// </summary>
        private void GetYardResults(object sender, ViewResultEventArgs args)
        {
            var yardListViewModel = args.ViewResult.Model as YardLookupMultiSelectViewModel;

            if (yardListViewModel == null || yardListViewModel.IsCancel)
            {
                return;
            }

            SelectedYardCollection = yardListViewModel.SelectedYards;
            NotifyChanged("YardListDisplay");
        }

        private static GetApLineItemsByCustomerResponse GetApLineItemsByCustomer(GetApLineItemsByCustomerRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(
                service => service.GetApLineItemsByCustomer(request)) as GetApLineItemsByCustomerResponse ??
                           ServiceHelper.PopulateNullResponse<GetApLineItemsByCustomerResponse>();

            return response;
        }

        /// <summary>
        /// Needs at least one selected yard, or it only shows a status message. It clears the
        /// certificate image, unlocks tickets and empties both item lists before the asynchronous
        /// call, so the grid stays empty while the request runs.
        /// </summary>
        private void LoadData()
        {
            if (!SelectedYardCollection.Any())
            {
                StatusMessageHelper.Show("Please select a Yard first", ApplicationStatus.NeedsAttention, System.Windows.Threading.DispatcherPriority.ApplicationIdle);
                return;
            }

            CertificateImage = null;
            // Called with no ticket list here, unlike after a payment, where the paid ticket Ids
            // are passed.
            UnlockTickets();
            SelectedApLineItems.SafeClear();
            ApLineItemCollection.SafeClear();

            AsyncWorker.Execute(() =>
                {
                    var request = new GetApLineItemsByCustomerRequest
                    {
                        CustomerId = SelectedCustomer.Id,
                        YardList = Classes.ExtensionMethods.ConvertListType<YardListDataViewModel, Service.Contracts.BackOffice.YardListInformation>(
                                SelectedYardCollection),
                        CurrencyId = SelectedCurrency.Id,
                        CurrentSession = SessionHelper.ProcessSession(CurrentSession, null, this),
                        CheckForCashCard = true
                    };

                    return GetApLineItemsByCustomer(request);
                },
                response =>
                {
                    if (response.Success)
                    {
                        // The session is updated from the response before the payables are
                        // applied.
                        SessionHelper.UpdateSessionOnServiceValidation(CurrentSession, response.CurrentSession);
                        SetPayables(response.ApPayList, response.NotAcceptedList);

                        // ShowCashCard chooses which customer image loads: the certificate when
                        // true, the driver's license otherwise; both visibility properties are
                        // then refreshed.
                        if (response.ShowCashCard)
                        {
                            LoadCertificate(SelectedCustomer.Id);
                        }
                        else
                        {
                            LoadDriversLicense(SelectedCustomer.Id);
                        }
                        NotifyChanged("CertificateImageVisibility");
                        NotifyChanged("NoCertificateImageVisibility");                        
                    }
                    else
                    {
                        // Failures flagged SuppressMessage end without any message.
                        if (!response.SuppressMessage)
                        {
                            MessageBoxHelper.ShowError(response.FailureInformation);
                        }
                    }
                }, this);
        }

        /// <summary>
        /// Only raises the change notification; the total itself comes from
        /// TotalAmountSelectedDisplay.
        /// </summary>
        public void UpdateTotal()
        {
            NotifyChanged("TotalAmountSelectedDisplay");
        }

        /// <summary>
        /// Empty override; LoadData clears the line item lists itself with SafeClear.
        /// </summary>
        protected override void ClearApLineItems()
        {
           
        }

        /// <summary>
        /// Runs after a batch is saved. Scans are saved, then the paid ticket Ids are read from
        /// SelectedApLineItems before LoadData clears that list, then tickets and the screen are
        /// unlocked, and only then do the reload and printing run.
        /// </summary>
        private void HandleSavePaymentBatchResponse(SavePaymentBatchResponse response)
        {
            JpeggerMap();  
            if (SaveScan)
            {
                SaveScans();    
            }

            List<Guid> tixIds = SelectedApLineItems.Select(lineitem => lineitem.TicketHeadId).ToList();
            UnlockTickets(tickets: tixIds);
            LockScreenHelper.UnlockScreen();

            if (!IsLoadSkippedAfterPayment)
                LoadData();

            // Check payments print the check using the CheckId from the response; invoice payments
            // print an invoice instead.
            if(SelectedPaymentMethod.PaymentMethod == PaymentMethod.Check)
                PrintApCheck(response.CheckId); 

            if(SelectedPaymentMethod.PaymentMethod == PaymentMethod.Invoice)
                PrintInvoice();

            // Whether a remittance advice prints after each payment is set per computer in
            // ComputerSettings.
            if (ComputerSettings.RemittanceAdviceIsPrint)
            {
                PrintRemittanceAdvice(false);
            }

            InvalidateAllActions();

            // Raised last, so listeners see the reload and printing already started.
            if (PaymentCompleteHandler != null)
                PaymentCompleteHandler(this, new EventArgs());
        }
    }
}
