/*
 * Backs a paged, searchable list of buying tickets that all share one status, optionally narrowed
 * to one customer's held tickets, and offers opening, unvoiding and several reprints of the
 * selected ticket. A parameterized constructor sets the status, builds the actions, starts two
 * background worker threads and loads the first page. Each successful page load appends view
 * models to TicketList, increments Page and queues each ticket for images. The workers drain those
 * queues in parallel, take thumbnails and customer face images from the shared TicketListImages
 * cache or from the services, and hand them to the UI thread through the dispatcher. A new search
 * tears down and restarts both workers and issues a new PaginatedId so that responses to older
 * requests are ignored, and closing the view cancels the workers, waits for them and disposes the
 * queues and token source.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Concurrent;
using CODE.Framework.Core.Utilities;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Client.BackOffice.Wpf.Models.User;
using FenlaRa.Client.Helpers;
using FenlaRa.Client.Helpers.Extensions;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy {
    /// <summary>
    /// The parameterless constructor only prepares the paging id, the token source and the Closing
    /// handler. The queues and worker threads that OnClosing and RestartImageThreads later join and
    /// dispose are created by InitializeComponents, which only the parameterized constructors call.
    /// </summary>
    public class TicketListViewModel : ViewModel {
        private BitmapImage _bitmapImage;
        private string _filterString;
        private bool _isTextBoxFocused;
        private int _selectedSortType;
        /// <summary>
        /// Page loads add to this collection in place, while sorting replaces it with a new
        /// collection, so bindings see both item changes and a property change.
        /// </summary>
        private ObservableCollection<TicketExtendedListDataViewModel> _ticketList;
        private bool _reprintOnly;

        /// <summary>
        /// Its token goes into the ParallelOptions of both image workers. RestartImageThreads
        /// cancels and replaces it, and each new worker reads the current instance when it starts.
        /// </summary>
        private CancellationTokenSource _cts;
        private TicketHeaderStatus _ticketType;

        /// <summary>
        /// Changing this rebuilds the actions, so Reprint Ticket appears while a ticket is
        /// selected. It also makes the Open command's can-execute test return false.
        /// </summary>
        public bool ReprintOnly {
            get { return _reprintOnly; }
            set {
                _reprintOnly = value;
                NotifyChanged(() => ReprintOnly);
                RefreshActions();
            }
        }

        /// <summary>
        /// When true, OpenTicket navigates to the Buy controller's EditPaid action for the selected
        /// ticket instead of closing this view.
        /// </summary>
        public bool ByPassOpenTicket { get; set; }

        /// <summary>
        /// Set through SelectedTicket. The reprint and unvoid methods read it and return early when
        /// it is null.
        /// </summary>
        private TicketExtendedListDataViewModel _selectedTicket;
        /// <summary>
        /// Worker threads that consume the two queues. They are replaced together with the queues
        /// and the token source, because a completed BlockingCollection cannot accept items again.
        /// </summary>
        private Thread _ticketImageLoadThread;
        private Thread _customerImageLoadThread;
        /// <summary>
        /// Separate locks serialize the ticket image and customer image setters. Both setters run
        /// on the dispatcher thread.
        /// </summary>
        private readonly object _padLock = new object();
        private readonly object _customerPadLock = new object();

        /// <summary>
        /// Each instance gets a fresh PaginatedId, so a service response is applied only when it
        /// echoes the id of the request that produced it.
        /// </summary>
        public TicketListViewModel() {
            PaginatedId = Guid.NewGuid();
            _cts = new CancellationTokenSource();
            Closing += OnClosing;
        }

        /// <summary>
        /// Teardown order matters here. CompleteAdding lets GetConsumingEnumerable finish once the
        /// queues are empty, Cancel stops Parallel.ForEach early, and Join waits for both threads.
        /// The queues and token source are disposed only after the joins, so no worker can touch a
        /// disposed object.
        /// </summary>
        private void OnClosing(object sender, EventArgs eventArgs) {
            TicketImageLoadQueue.CompleteAdding();
            CustomerImageLoadQueue.CompleteAdding();
            _cts.Cancel();
            _ticketImageLoadThread.Join();
            _customerImageLoadThread.Join();
            TicketImageLoadQueue.Dispose();
            CustomerImageLoadQueue.Dispose();
            _cts.Dispose();
        }

        /// <summary>
        /// Opens the general list for one status; Hold is the default. It loads the first page
        /// through GetTicketExtendedList.
        /// </summary>
        public TicketListViewModel(TicketHeaderStatus ticketType = TicketHeaderStatus.Hold) : this() {
            InitializeComponents(ticketType);
            LoadExtendedList();
        }
        /// <summary>
        /// CustomerId must be assigned before InitializeComponents, because LoadActions checks it
        /// to wire paging and search to the per-customer held-ticket service.
        /// </summary>
        public TicketListViewModel(Guid customerId, TicketHeaderStatus ticketType = TicketHeaderStatus.Hold) : this() {
            CustomerId = customerId;
            InitializeComponents(ticketType);
            LoadHeld();
        }

        public Guid CustomerId { get; set; }

        public string FilterString {
            get { return _filterString; }
            set {
                _filterString = value;
                NotifyChanged(() => FilterString);
            }
        }

        /// <summary>
        /// Producer side: SetTicketList adds each loaded ticket here. Consumer side: the worker
        /// threads read them through GetConsumingEnumerable.
        /// </summary>
        public BlockingCollection<long> TicketImageLoadQueue { get; set; }
        public BlockingCollection<BasicTicketInfo> CustomerImageLoadQueue { get; set; }

        /// <summary>
        /// Only the Cancel action sets this to true before closing the view. Opening a ticket
        /// closes the view with it left false, so the caller can tell the two outcomes apart.
        /// </summary>
        public bool IsCancel { get; set; }

        /// <summary>
        /// Guards against overlapping page loads: a load that starts while this is true returns at
        /// once. Search resets it to false so that a new query is never blocked by an older load
        /// still in progress.
        /// </summary>
        public bool IsLoading { get; set; }

        public bool IsTextBoxFocused {
            get { return _isTextBoxFocused; }
            set {
                _isTextBoxFocused = value;
                NotifyChanged(() => IsTextBoxFocused);
            }
        }

        /// <summary>
        /// Bound as the "load more" command. It calls the same loader as the initial load, which
        /// fetches the next Page.
        /// </summary>
        public ViewActionLite NextPageCommand { get; set; }

        public ViewAction OpenTicketCmd { get; set; }

        /// <summary>
        /// One-based number of the next page to request. It starts at 1, goes back to 1 on each
        /// search, and goes up by one after each page that returns tickets.
        /// </summary>
        public short Page { get; set; }

        public ViewAction SearchCommand { get; set; }

        /// <summary>
        /// The index selects an order from SortList, and the setter sorts the loaded tickets at
        /// once before it raises the change notification.
        /// </summary>
        public int SelectedSortType {
            get { return _selectedSortType; }
            set {
                _selectedSortType = value;
                ApplySortListType(value);
                NotifyChanged("SelectedSortType");
            }
        }

        /// <summary>
        /// Setting the selection rebuilds the actions, because Reprint Ticket and Unvoid are
        /// offered only while a ticket is selected.
        /// </summary>
        public TicketExtendedListDataViewModel SelectedTicket {
            get { return _selectedTicket; }
            set {
                _selectedTicket = value;
                NotifyChanged(() => SelectedTicket);
                RefreshActions();
            }
        }

        /// <summary>
        /// The order of these texts defines the indices ApplySortListType accepts: 0/1 date, 2/3
        /// ticket number, 4/5 company name, each ascending then descending.
        /// </summary>
        public List<string> SortList { get; set; }

        /// <summary>
        /// Fixed page size of 30 tickets, sent as Take with every list request.
        /// </summary>
        public short Take {
            get { return 30; }
        }

        public ObservableCollection<TicketExtendedListDataViewModel> TicketList {
            get { return _ticketList; }
            set {
                _ticketList = value;
                NotifyChanged(() => TicketList);
            }
        }

        /// <summary>
        /// Changing the status rebuilds the actions, since Void offers Unvoid. The status also
        /// chooses the view title and the view style that controls customer images.
        /// </summary>
        public TicketHeaderStatus TicketType {
            get { return _ticketType; }
            set {
                _ticketType = value;
                NotifyChanged(() => TicketType);
                RefreshActions();
            }
        }

        /// <summary>
        /// Stays null for any status that AssignViewName does not map.
        /// </summary>
        public string ViewTitle { get; set; }

        /// <summary>
        /// LoadActions runs before the queues exist, because it only builds commands. The
        /// collections, including the empty TicketViewInformationList, must be in place before the
        /// threads start, because the customer worker reads that list and both workers read the
        /// queues.
        /// </summary>
        public void InitializeComponents() {
            LoadActions();
            FilterString = string.Empty;
            LoadSortDescriptions();
            TicketList = new ObservableCollection<TicketExtendedListDataViewModel>();
            TicketViewInformationList = new List<LocalComputerSettingsTicketViewInformation>();
            TicketImageLoadQueue = new BlockingCollection<long>();
            CustomerImageLoadQueue = new BlockingCollection<BasicTicketInfo>();
            Page = 1;
            _ticketImageLoadThread = new Thread(LoadTicketImages) { Name = "TicketListViewModel - TicketImageLoad" };
            _ticketImageLoadThread.Start();
            _customerImageLoadThread = new Thread(LoadCustomerImages) { Name = "TicketListViewModel - CustomerImageLoad" };
            _customerImageLoadThread.Start();
        }

        /// <summary>
        /// TicketType is set first so that AssignViewName, and the customer worker's view style
        /// lookup, see the requested status.
        /// </summary>
        public void InitializeComponents(TicketHeaderStatus ticketType) {
            TicketType = ticketType;
            InitializeComponents();
            AssignViewName();
        }

        /// <summary>
        /// Runs on the customer image worker thread. On failure the list keeps the empty value from
        /// InitializeComponents, so DisplayCustomerImage returns false and no customer images are
        /// loaded.
        /// </summary>
        private void LoadTicketViewList() {

            var response = GetTicketViewList(new GetTicketViewListRequest {
                SettingsId = ComputerSettings.SettingsId,
                TicketView = TicketViewType.Ticket
            });

            if(response.Success) {
                TicketViewInformationList = response.SettingsTicketView;
            }
        }

        /// <summary>
        /// Runs the service call on the thread pool. A null or mistyped result is replaced by
        /// PopulateNullResponse, so callers can always check Success and PaginatedId without a null
        /// test.
        /// </summary>
        private Task<GetHeldTicketsByCustomerResponse> GetHeldTicketsByCustomer(GetHeldTicketsByCustomerRequest request) {
            return Task.Run(() => {
                var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetHeldTicketsByCustomer(request)) as GetHeldTicketsByCustomerResponse;
                if (response == null) {
                    response = ServiceHelper.PopulateNullResponse<GetHeldTicketsByCustomerResponse>();
                }
                return response;
            });
        }

        /// <summary>
        /// Same wrapper pattern as the customer variant. It backs the general, status-filtered
        /// list.
        /// </summary>
        private Task<GetTicketExtendedListResponse> GetTicketExtendedList(GetTicketExtendedListRequest request) {
            return Task.Run(() => {
                var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetTicketExtendedList(request)) as GetTicketExtendedListResponse;
                if (response == null) {
                    response = ServiceHelper.PopulateNullResponse<GetTicketExtendedListResponse>();
                }
                return response;
            });
        }

        /// <summary>
        /// Synchronous variant of the same wrapper: a null service result becomes a populated
        /// failure response.
        /// </summary>
        private static GetTicketHeaderByTicketNumberResponse GetTicketHeaderByTicketNumber(GetTicketHeaderByTicketNumberRequest request) {
           
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetTicketHeaderByTicketNumber(request)) as GetTicketHeaderByTicketNumberResponse;
            if (response == null) {
                response = ServiceHelper.PopulateNullResponse<GetTicketHeaderByTicketNumberResponse>();
            }
            return response;
        }

        /// <summary>
        /// Turns the configured tile fields into name-to-Description maps. For example, a tile
        /// field with Sequence 3 maps its Name onto Description3. MapCustomTileFields later copies
        /// that source property's value, as text, into the item.
        /// </summary>
        private Task<MappingOptions> GetTileMappingOptions(IEnumerable<TicketViewListFieldInformation> tileFields) {
            return Task.Run(() => {
                var mappingOptions = new MappingOptions();
                foreach (var tileField in tileFields) {
                    var destinationField = $"Description{tileField.Sequence}";
                    mappingOptions.Maps.Add(new Map(tileField.Name, destinationField));
                }
                return mappingOptions;
            });
        }

        /// <summary>
        /// OrderBy is lazy over TicketList, so the result is materialized with ToList before the
        /// list is cleared. Otherwise clearing would empty the source of the sort. For example,
        /// index 2 turns tickets numbered 12, 5, 9 into 5, 9, 12. With an index outside 0 to 5, no
        /// case runs and the empty starting sequence replaces the list.
        /// </summary>
        private void ApplySortListType(int index) {
            if (TicketList == null)
                return;
            var sortTicketList = new List<TicketExtendedListDataViewModel>().AsEnumerable();

            switch (index) {
                case 0:
                    sortTicketList = TicketList.OrderBy(t => t.Date);
                    break;

                case 1:
                    sortTicketList = TicketList.OrderByDescending(t => t.Date);
                    break;

                case 2:
                    sortTicketList = TicketList.OrderBy(t => t.TicketNumber);
                    break;

                case 3:
                    sortTicketList = TicketList.OrderByDescending(t => t.TicketNumber);
                    break;

                case 4:
                    sortTicketList = TicketList.OrderBy(t => t.CompanyName);
                    break;

                case 5:
                    sortTicketList = TicketList.OrderByDescending(t => t.CompanyName);
                    break;
            }
            // This must happen before SafeClear; see the method comment.
            sortTicketList = sortTicketList.ToList();
            TicketList.SafeClear();
            TicketList = sortTicketList.ConvertToObservableType<TicketExtendedListDataViewModel, TicketExtendedListDataViewModel>();
        }

        /// <summary>
        /// Sets the title for Hold, Closed, Paid and Void. Other statuses leave ViewTitle
        /// unchanged.
        /// </summary>
        private void AssignViewName() {
            switch (TicketType) {
                case TicketHeaderStatus.Hold:
                    ViewTitle = "Held Tickets";
                    break;

                case TicketHeaderStatus.Closed:
                    ViewTitle = "Closed Tickets";
                    break;

                case TicketHeaderStatus.Paid:
                    ViewTitle = "Paid Tickets";
                    break;

                case TicketHeaderStatus.Void:
                    ViewTitle = "Unvoid Ticket";
                    break;
            }
        }

        /// <summary>
        /// Case-insensitive match of FilterString against the company name or the ticket number
        /// text. CompanyName is lowered only for the comparison and is restored on both return
        /// paths, so the bound value keeps its original casing.
        /// </summary>
        private bool FilterTicketList(object item) {
            var tkt = item as TicketExtendedListDataViewModel;
            var company = tkt.CompanyName;
            tkt.CompanyName = tkt.CompanyName.ToLower();
            if (tkt.CompanyName.Contains(FilterString.ToLower()) || tkt.TicketNumberString.Contains(FilterString.ToLower())) {
                tkt.CompanyName = company;
                return true;
            }
            tkt.CompanyName = company;
            return false;
        }

        /// <summary>
        /// Asks the image service for the ticket's images, with or without the yard's location code
        /// depending on YardOptions. It loops through all entries, so the last usable image becomes
        /// the thumbnail. Any exception is logged and turned into a failed response that carries no
        /// Information.
        /// </summary>
        private ImageResponse<TicketInformation> GetThumbnailImage(TicketInformation ticket) {
            var response = new ImageResponse<TicketInformation>{Information = ticket};
            try {
                var url = YardOptions.JpeggerUseLocationCode ? JpeggerCommands.GetTicketImagesByLocationCommand(ticket.TicketNumber.ToString(CultureInfo.InvariantCulture), YardOptions.JpeggerLocationCode, YardOptions.YardId, "-1") : JpeggerCommands.GetTicketImagesCommand(ticket.TicketNumber.ToString(CultureInfo.InvariantCulture), YardOptions.YardId, "-1");
                var c = new JpeggerController();
                var tktImages = c.Get<TicketImageModel>(url);
                foreach (var image in tktImages) {
                    byte flipFlag;
                    // Entries whose flip flags do not parse as a byte are skipped, as are entries
                    // for which BitHelper reports bit 3 set.
                    var suceeded = byte.TryParse(image.Flip_Flags, out flipFlag);
                    if (!suceeded) continue;
                    if (new BitHelper().IsBitSet(flipFlag, 3)) continue;
                    var imageBytes = c.GetImage(image.Blob_Id, true);
                    if (imageBytes == null || !imageBytes.Any()) continue;
                    // Success is set only after a non-empty image has been converted. If no entry
                    // qualifies, the response keeps Success false and Image null.
                    response.Image = new ImageHelper().GetBitmapImage(imageBytes);
                    response.Success = true;
                }
                return response;
            } catch (Exception ex) {
                LoggingMediator.Log(ex);
                return new ImageResponse<TicketInformation>() { Success = false, FailureInformation = ex.Message };
            }
        }

        /// <summary>
        /// Loads full ticket details for the selected id. It returns null when nothing is selected,
        /// and every reprint method then stops.
        /// </summary>
        private TicketInformation LoadTicketInfo() {
            if (SelectedTicket == null) {
                return null;
            }
            return Helper.GetTicketInformation(SelectedTicket.Id);
        }

        /// <summary>
        /// Returns null both when nothing is selected and when the payable lookup fails, so callers
        /// treat either case as "nothing to reprint". Session validation is skipped for this
        /// lookup.
        /// </summary>
        private GetAccountPayableResponse LoadPayableInfo(Guid tktYardId) {
            if (SelectedTicket == null) {
                return null;
            }
            var request = new GetAccountPayableRequest {
                TicketHeadId = SelectedTicket.Id,
                TicketNumber = SelectedTicket.TicketNumber,
                YardId = tktYardId,
                SkipSessionValidation = true
            };
            var response = Helper.GetPayable(request);
            if (response.Success) {
                return response;
            }
            return null;
        }

        /// <summary>
        /// Reprints cashier receipts. It needs the ticket, its payable, a receipt report id and a
        /// receipt printer, and it stops silently or with a message box when any of them is
        /// missing. The OnPrintReceipt rules also have to return a status other than
        /// AcceptAndContinue.
        /// </summary>
        private void ReprintReceipt() {
            var ticket = LoadTicketInfo();
            if (ticket == null) {
                return;
            }
            var payable = LoadPayableInfo(ticket.YardId);
            if(payable == null) {
                return ;
            }

            // Only paid line items that have a cashier get a receipt. One receipt is printed
            // for each such item.
            var payables = payable.ApLineItems.Where(py => py.CashierId != null && py.PaymentStatus == PaymentStatus.Paid).ToList();
            var barcode = "0";
            // The report id is nullable. This check makes the later (Guid) cast inside the loop
            // valid.
            if (ComputerSettings.CashierReceiptReportId == null) {
                MessageBoxHelper.Show("No receipt form template selected to print", "");
                return;
            }
            var printer = ComputerSettings.CashierReceiptPrinter;
            if(printer == null || String.IsNullOrEmpty(printer)) {
                MessageBoxHelper.Show("Printer configuration for Receipt is invalid", "");
                return;
            }
            // When the rules return AcceptAndContinue, the method ends here and nothing is
            // printed. The matching rule messages become the receipt's disclaimer text.
            var response = RulesHelper.EvaluateRules(RuleEventType.OnPrintReceipt, ticket);
            if (response.StatusLevel == RuleEvaluationStatus.AcceptAndContinue) {
                return;
            }
            // Only rules printed on tickets are used. Each message is followed by CRLF, so
            // messages "A" and "B" yield "A\r\nB\r\n", and no matching rules yield an empty
            // string.
            var printDocRuleMessages = response.PrintDocumentRules.Where(item => item.PrintOn.Contains(RuleDisplayOn.Ticket))
                .Aggregate("", (current, item) => current + item.RuleMessage + "\r\n");

            // One receipt is printed per paid line item, each filtered by its own receipt number.
            foreach (var payableItem in payables) {
               
                // For check payments the barcode comes from the EzCash call, and it is used only
                // when that call succeeds and reports a reprint. Otherwise the default "0" is
                // sent.
                if (payableItem.PaymentMethod == PaymentMethod.Check) {
                    var resultBarcode = Jpegger.EzCash(DataHelper.ToIntegerSafe(payableItem.ReceiptNumber), payableItem.PaidAmount, payableItem.PaidDate ?? DateTime.Now);
                    if (resultBarcode.Success && resultBarcode.Reprint) {
                        barcode = resultBarcode.Barcode;
                    }
                }
                var parameters = new List<ReportParameterViewModel> {
                    new ReportParameterViewModel {
                        ParameterName = "ReceiptNumber",
                        TextValue = payableItem.ReceiptNumber,
                        IsFilter = true,
                        ParameterType = ReportParameterControlTypes.Text
                    },
                    new ReportParameterViewModel {
                        ParameterName = "Printer",
                        TextValue = printer,
                        Text1 = "receipt",
                        ParameterType = ReportParameterControlTypes.Text
                    },
                    new ReportParameterViewModel {
                        ParameterName = "IsReprint",
                        BoolValue = true,
                        ParameterType = ReportParameterControlTypes.Bool
                    },
                    new ReportParameterViewModel {
                        ParameterName = "TicketNumbers",
                        TextValue = ticket.TicketNumber.ToString(),
                        ParameterType = ReportParameterControlTypes.MultiValues
                    },
                    new ReportParameterViewModel {
                        ParameterName = "MobileSignature",
                        BoolValue = ComputerSettings.MobileSignatureEnabled,
                        ParameterType = ReportParameterControlTypes.Bool
                    },
                    new ReportParameterViewModel {
                        ParameterName = "Disclaimer",
                        TextValue = printDocRuleMessages,
                        ParameterType = ReportParameterControlTypes.RichText
                    },
                    new ReportParameterViewModel {
                        ParameterName = "Yard",
                        GuidValue = YardOptions.YardId,
                        ParameterType = ReportParameterControlTypes.Text,
                        IsFilter = true
                    },
                    new ReportParameterViewModel {
                        ParameterName = "YardMemo",
                        TextValue = YardOptions.YardMemo,
                        ParameterType = ReportParameterControlTypes.Text
                    },
                    new ReportParameterViewModel {
                        ParameterName = "Barcode",
                        TextValue = barcode,
                        ParameterType = ReportParameterControlTypes.Text
                    }
                };
                // Prints directly to the configured receipt printer rather than showing a preview.
                Helper.PrintReportById((Guid)ComputerSettings.CashierReceiptReportId, parameters, true);
            }
        }

        /// <summary>
        /// Reprints the scale ticket as a pop-up preview. Unlike the receipt paths it needs no
        /// payable, and it produces one document for the whole ticket.
        /// </summary>
        private void ReprintTicket() {
            var ticket = LoadTicketInfo();
            if (ticket == null) {
                return;
            }
            // Mapper.Map is applied between this view model and the loaded ticket before the rules
            // evaluate that ticket.
            Mapper.Map(this, ticket);
            var response = RulesHelper.EvaluateRules(RuleEventType.OnPrintReceipt, ticket);
            if (response.StatusLevel == RuleEvaluationStatus.AcceptAndContinue) {
                return;
            }
            var ruleDisclamer = response.PrintDocumentRules.Where(item => item.PrintOn.Contains(RuleDisplayOn.Ticket))
                .Aggregate("", (current, item) => current + item.RuleMessage + "\r\n");

            // The ticket report id and printer are checked only after rule evaluation, so rule
            // processing still happens even when no template is configured.
            if (ComputerSettings.ScalePurchaseTicketReportId == null) {
                MessageBoxHelper.Show("No ticket form template configured", "");
                return;
            }
            var printer = ComputerSettings.ScalePurchaseTicketPrinter;
            if (printer == null || String.IsNullOrEmpty(printer)) {
                MessageBoxHelper.Show("Printer configuration for Receipt is invalid", "");
                return;
            }
            var parameters = new List<ReportParameterViewModel> {
                new ReportParameterViewModel {
                    ParameterName = "TicketNumbers",
                    TextValue = ticket.TicketNumber.ToString(),
                    IsFilter = true,
                    ParameterType = ReportParameterControlTypes.Text
                },
                new ReportParameterViewModel {
                    ParameterName = "IsReprint",
                    BoolValue = true,
                    ParameterType = ReportParameterControlTypes.Bool
                },
                new ReportParameterViewModel {
                    ParameterName = "TicketHeadId",
                    GuidValue = ticket.Id,
                    IsFilter = true,
                    ParameterType = ReportParameterControlTypes.Guid
                },
                new ReportParameterViewModel {
                    ParameterName = "Printer",
                    TextValue = printer,
                    Text1 = "scaleticket",
                    ParameterType = ReportParameterControlTypes.Text
                },
                new ReportParameterViewModel {
                    ParameterName = "MobileSignature",
                    BoolValue = ComputerSettings.MobileSignatureEnabled,
                    ParameterType = ReportParameterControlTypes.Bool
                },
                new ReportParameterViewModel {
                    ParameterName = "Disclaimer",
                    TextValue = ruleDisclamer,
                    ParameterType = ReportParameterControlTypes.RichText
                },
                new ReportParameterViewModel {
                    ParameterName = "Yard",
                    GuidValue = YardOptions.YardId,
                    ParameterType = ReportParameterControlTypes.Text,
                    IsFilter = true
                },
                new ReportParameterViewModel {
                    ParameterName = "YardMemo",
                    TextValue = YardOptions.YardMemo,
                    ParameterType = ReportParameterControlTypes.Text
                },
                new ReportParameterViewModel {
                    ParameterName = "NumberPrintCopies",
                    TextValue = ComputerSettings.CashierReceiptPrintCopies.ToString(),
                    ParameterType = ReportParameterControlTypes.Text
                },
                new ReportParameterViewModel {
                    ParameterName = "ArePricesIncluded",
                    BoolValue = ticket.PrintPrices,
                    ParameterType = ReportParameterControlTypes.Bool
                }
            };
            // The null check above makes this cast of the nullable report id valid.
            Helper.PreviewReportByIdPopUp((Guid)ComputerSettings.ScalePurchaseTicketReportId, parameters);
        }

        /// <summary>
        /// Prints one remittance advice per paid line item to the remittance printer. Unlike the
        /// receipt, it skips rule evaluation and therefore sends no disclaimer.
        /// </summary>
        private void ReprintRemitanceAdvice() {
            var ticket = LoadTicketInfo();
            if (ticket == null) {
                return;
            }
            var payable = LoadPayableInfo(ticket.YardId);
            if (payable == null) {
                return;
            }
            // Uses the same paid line item filter and barcode handling as the receipt reprint.
            var payables = payable.ApLineItems.Where(py => py.CashierId != null && py.PaymentStatus == PaymentStatus.Paid).ToList();
            var barcode = "0";
            if (ComputerSettings.RemittanceAdviceReportId == null) {
                MessageBoxHelper.Show("No receipt form template selected to print", "");
                return;
            }
            var printer = ComputerSettings.RemittanceAdvicePrinter;
            if (printer == null || String.IsNullOrEmpty(printer)) {
                MessageBoxHelper.Show("Printer configuration for Receipt is invalid", "");
                return;
            }
            foreach (var payableItem in payables) {

                if (payableItem.PaymentMethod == PaymentMethod.Check) {
                    var resultBarcode = Jpegger.EzCash(DataHelper.ToIntegerSafe(payableItem.ReceiptNumber), payableItem.PaidAmount, payableItem.PaidDate ?? DateTime.Now);
                    if (resultBarcode.Success && resultBarcode.Reprint) {
                        barcode = resultBarcode.Barcode;
                    }
                }
                // The Yard filter uses the ticket's own yard and falls back to the current
                // YardOptions yard when the ticket carries Guid.Empty.
                var parameters = new List<ReportParameterViewModel> {
                    new ReportParameterViewModel {
                        ParameterName = "ReceiptNumber",
                        TextValue = payableItem.ReceiptNumber,
                        IsFilter = true,
                        ParameterType = ReportParameterControlTypes.Text
                    },
                    new ReportParameterViewModel {
                        ParameterName = "IsReprint",
                        BoolValue = true,
                        ParameterType = ReportParameterControlTypes.Bool
                    },
                    new ReportParameterViewModel {
                        ParameterName = "TicketNumbers",
                        TextValue = ticket.TicketNumber.ToString(),
                        ParameterType = ReportParameterControlTypes.MultiValues
                    },
                    new ReportParameterViewModel {
                        ParameterName = "NumberPrintCopies",
                        TextValue = ComputerSettings.RemittanceAdvicePrintCopies.ToString(),
                        ParameterType = ReportParameterControlTypes.Text
                    },
                    new ReportParameterViewModel {
                        ParameterName = "Yard",
                        GuidValue = ticket.YardId == Guid.Empty? YardOptions.YardId : ticket.YardId,
                        ParameterType = ReportParameterControlTypes.Text,
                        IsFilter = true
                    },
                    new ReportParameterViewModel {
                        ParameterName = "Barcode",
                        TextValue = barcode,
                        ParameterType = ReportParameterControlTypes.Text
                    }
                };
                Helper.PrintReportById((Guid)ComputerSettings.RemittanceAdviceReportId, parameters, true);
            }
        }

        /// <summary>
        /// Prints one police transaction form per paid line item, after the same rule gate and
        /// disclaimer building as the receipt. The form uses its own report id, but the check is
        /// against the cashier receipt printer setting.
        /// </summary>
        private void ReprintPoliceTransactionForm() {
            var ticket = LoadTicketInfo();
            if (ticket == null) {
                return;
            }
            var payable = LoadPayableInfo(ticket.YardId);
            if (payable == null) {
                return;
            }
            var payables = payable.ApLineItems.Where(py => py.CashierId != null && py.PaymentStatus == PaymentStatus.Paid).ToList();
            if (ComputerSettings.PoliceTicketReportId == null) {
                MessageBoxHelper.Show("No receipt form template selected to preview", "");
                return;
            }
            var printer = ComputerSettings.CashierReceiptPrinter;
            if (printer == null || String.IsNullOrEmpty(printer)) {
                MessageBoxHelper.Show("Printer configuration for Receipt is invalid", "");
                return;
            }

            var response = RulesHelper.EvaluateRules(RuleEventType.OnPrintReceipt, ticket);
            if (response.StatusLevel == RuleEvaluationStatus.AcceptAndContinue) {
                return;
            }
            var printDocRuleMessages = response.PrintDocumentRules.Where(item => item.PrintOn.Contains(RuleDisplayOn.Ticket))
                .Aggregate("", (current, item) => current + item.RuleMessage + "\r\n");
            foreach (var payableItem in payables) {
                // CheckNumber is nullable. The CheckNumber parameter is added below only when a
                // value exists, so non-check payments send no such parameter.
                int? checkNumber = payableItem.CheckNumber;
                var parameters = new List<ReportParameterViewModel> {
                    new ReportParameterViewModel {
                        ParameterName = "ReceiptNumber",
                        ParameterType = ReportParameterControlTypes.Text,
                        TextValue = payableItem.ReceiptNumber,
                        IsFilter = true
                    },
                    new ReportParameterViewModel {
                        ParameterName = "Disclaimer",
                        ParameterType = ReportParameterControlTypes.Text,
                        TextValue = printDocRuleMessages
                    },
                    new ReportParameterViewModel {
                        ParameterName = "YardMemo",
                        ParameterType = ReportParameterControlTypes.Text,
                        TextValue = YardOptions.YardMemo
                    },
                    new ReportParameterViewModel {
                        ParameterName = "Yard",
                        GuidValue = ticket.YardId == Guid.Empty? YardOptions.YardId : ticket.YardId,
                        ParameterType = ReportParameterControlTypes.Text,
                        IsFilter = true
                    },
                    new ReportParameterViewModel {
                        ParameterName = "TicketNumbers",
                        TextValue = ticket.TicketNumber.ToString(),
                        ParameterType = ReportParameterControlTypes.MultiValues
                    }
                };
                if (checkNumber.HasValue) {
                    parameters.Add(new ReportParameterViewModel {
                        ParameterName = "CheckNumber",
                        TextValue = checkNumber.ToString(),
                        ParameterType = ReportParameterControlTypes.Text
                    });
                }
                Helper.PrintReportById((Guid)ComputerSettings.PoliceTicketReportId, parameters, true);
            }
        }

        /// <summary>
        /// Previews the built-in TicketImages report once per paid line item. It needs no
        /// configured report id or printer.
        /// </summary>
        private void ReprintImages() {
            var ticket = LoadTicketInfo();
            if (ticket == null) {
                return;
            }
            var payable = LoadPayableInfo(ticket.YardId);
            if (payable == null) {
                return;
            }
            var payables = payable.ApLineItems.Where(py => py.CashierId != null && py.PaymentStatus == PaymentStatus.Paid).ToList();
            // The report is looked up by its internal name. A missing report produces a message
            // box and nothing else.
            var report = Helper.LoadInternalReport("TicketImages");
            if (report == null) {
                MessageBoxHelper.Show("Could not find report", "");
                return;
            }
           
            var reportId = report.ReportId;
            foreach (var payableItem in payables) {
                var parameters = new List<ReportParameterViewModel> {
                    new ReportParameterViewModel {
                        ParameterName = "ReceiptNumber",
                        ParameterType = ReportParameterControlTypes.Text,
                        TextValue = payableItem.ReceiptNumber,
                        IsFilter = true
                    },
                    new ReportParameterViewModel {
                        ParameterName = "YardMemo",
                        ParameterType = ReportParameterControlTypes.Text,
                        TextValue = YardOptions.YardMemo
                    },
                    new ReportParameterViewModel {
                        ParameterName = "Yard",
                        GuidValue = ticket.YardId == Guid.Empty? YardOptions.YardId : ticket.YardId,
                        ParameterType = ReportParameterControlTypes.Text,
                        IsFilter = true
                    },
                    new ReportParameterViewModel {
                        ParameterName = "TicketNumbers",
                        TextValue = ticket.TicketNumber.ToString(),
                        ParameterType = ReportParameterControlTypes.MultiValues
                    }
                };
                Helper.PreviewReportById(reportId, parameters);
            }
        }

        /// <summary>
        /// Open is offered only when the list is not reprint-only and the status is not Void.
        /// Paging and search call the per-customer held loader when a valid CustomerId is set, and
        /// the general loader otherwise.
        /// </summary>
        private void LoadActions() {
            OpenTicketCmd = new ViewAction("Open", false, (a, o) => OpenTicket(), (a, o) => !ReprintOnly && TicketType != TicketHeaderStatus.Void, iconSource: "CODE.Framework-Icon-OpenFile", toolTip: "", color: "");
            if (CustomerId.IsValid()) {
                NextPageCommand = new ViewActionLite(a => NextCustomerHeldPage(), null, "");
                SearchCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.Search), false, (a, o) => SearchCustomerHeld());
            } else {
                NextPageCommand = new ViewActionLite(a => NextPage(), null, "");
                SearchCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.Search), false, (a, o) => Search());
            }
           
            RefreshActions();
        }

        /// <summary>
        /// Rebuilds the whole action list from the current settings, selection, ReprintOnly and
        /// TicketType. The setters of those properties call it after each change.
        /// </summary>
        public void RefreshActions() {
            Actions.Clear();
            // The pictures action covers every loaded ticket, not only the selection.
            if (ComputerSettings.AllowBuyPictureAccess) {
                Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.ViewPictures), false, (a, o) => ViewPicture(), iconSource: "CODE.Framework-Icon-Pictures"));
            }
            if (SelectedTicket != null) {
                if (ReprintOnly) {
                    Actions.Add(new ViewAction("Reprint Ticket", false, (a, o) => ReprintTicket(), iconSource: "CODE.Framework-Icon-Print"));
                }
                if (TicketType == TicketHeaderStatus.Void) {
                    Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Unvoid), false, (a, o) => UnvoidSelectedTicket(), iconSource: "CODE.Framework-Icon-Undo", toolTip: "",  color:""));
                }
            }
            
            // Cancel is always added last. It records IsCancel before closing the view.
            Actions.Add(
                new ViewAction(
                    Helper.GetTextOptionsText (TextBindingName.Cancel),
                    false, (a, o) => {
                        IsCancel = true;
                        Controller.CloseViewForModel(this);
                    }, iconSource: "CODE.Framework-Icon-ClosePane"));
        }

        public bool IsCustomerTicketSearch { get; set; }

        /// <summary>
        /// Correlates list responses with the query that requested them. Search and
        /// SearchCustomerHeld replace it, so any response still in flight from an earlier query
        /// fails the equality check and is dropped.
        /// </summary>
        public Guid PaginatedId { get; set; }

        /// <summary>
        /// Requests the next page of tickets with the current status, filter and PaginatedId. The
        /// optional action runs only after a page that returned tickets has been appended.
        /// </summary>
        private async void LoadExtendedList(Action action = null) {
            // A second call while a load is running is ignored rather than queued.
            if (IsLoading) {
                return;
            }
            IsLoading = true;
            var request = new GetTicketExtendedListRequest {
                TicketStatus = TicketType,
                Page = Page,
                Take = Take,
                SettingsId = ComputerSettings.SettingsId,
                HomeMenuId = (Guid) ComputerSettings.BuyMenuId,
                SearchTerm = FilterString,
                YardId = YardOptions.YardId,
                PaginatedId = PaginatedId
            };
            var response = await GetTicketExtendedList(request);
            // A failed response, or one for an outdated PaginatedId, changes nothing except
            // resetting IsLoading.
            if (response.Success && response.PaginatedId == PaginatedId) {
                // Failure information is shown as a warning even though the call succeeded.
                if (!string.IsNullOrEmpty(response.FailureInformation)) {
                    StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Warning);
                }
                // Page 1 means a new query, so earlier results are cleared. Later pages append.
                if (this.Page == 1) {
                    TicketList.Clear();
                }
                // The no-results message is shown only when the page is empty and the server
                // reports zero total pages. An empty later page therefore neither warns nor
                // advances Page.
                if (!response.Tickets.Any() && response.TotalPages == 0) {
                    StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.NoResults), ApplicationStatus.Warning);
                    
                } else {
                    var mappingOptions = await GetTileMappingOptions(response.TileFields);
                    SetTicketList(response.Tickets, mappingOptions);
                    IsTextBoxFocused = true;
                    // Page advances only after a page with tickets, so the next call asks for the
                    // following page.
                    Page++;
                    action?.Invoke();
                }
                
            }
            IsLoading = false;
        }

        /// <summary>
        /// Per-customer counterpart of LoadExtendedList. It does nothing except reset IsLoading
        /// when CustomerId is Guid.Empty.
        /// </summary>
        private async void LoadHeld() {
            if (IsLoading) {
                return;
            }

            IsLoading = true;

            if (CustomerId != Guid.Empty) {
                var request = new GetHeldTicketsByCustomerRequest {
                    Page = Page,
                    Take = Take,
                    CustomerId = CustomerId,
                    SettingsId = ComputerSettings.SettingsId,
                    HomeMenuId = (Guid)ComputerSettings.BuyMenuId,
                    SearchTerm = FilterString,
                    YardId = YardOptions.YardId,
                    PaginatedId = PaginatedId
                };
                var response = await GetHeldTicketsByCustomer(request);
                // Stale or failed responses are dropped as in LoadExtendedList. This path shows no
                // failure information and runs no follow-up action.
                if (response.Success && response.PaginatedId == PaginatedId) {
                    if (Page == 1) {
                        TicketList.Clear();
                    }
                    if (!response.Tickets.Any() && response.TotalPages == 0) {
                        StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.NoResults), ApplicationStatus.Warning);

                    } else {
                        var mappingOptions = await GetTileMappingOptions(response.TileFields);
                        SetTicketList(response.Tickets, mappingOptions);
                        Page++;
                    }

                }
            }
            
            IsLoading = false;
        }

        /// <summary>
        /// Starts empty in InitializeComponents and is filled by the customer worker thread before
        /// DisplayCustomerImage reads it.
        /// </summary>
        public List<LocalComputerSettingsTicketViewInformation> TicketViewInformationList { get; set; }

        private GetTicketViewListResponse GetTicketViewList(GetTicketViewListRequest request) {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetTicketViewList(request)) as GetTicketViewListResponse;
            if (response == null) {
                response = ServiceHelper.PopulateNullResponse<GetTicketViewListResponse>();
            }
            return response;
        }

        /// <summary>
        /// The entries must stay in this order, because ApplySortListType switches on the index.
        /// </summary>
        private void LoadSortDescriptions() {
            SortList = new List<string> { Helper.GetTextOptionsText(TextBindingName.DateAsc), Helper.GetTextOptionsText(TextBindingName.DateDes),
                                          Helper.GetTextOptionsText(TextBindingName.TktNumAsc),  Helper.GetTextOptionsText(TextBindingName.TktNumDes),
                                          Helper.GetTextOptionsText(TextBindingName.CompanyAsc),  Helper.GetTextOptionsText(TextBindingName.CompanyDes)};
        }

        /// <summary>
        /// Worker body for ticket thumbnails. It blocks on the queue until CompleteAdding is called
        /// and the queue is empty, handling at most two ticket numbers at a time. Cancellation and
        /// disposal during shutdown raise the exceptions caught at the end, and the thread then
        /// ends quietly.
        /// </summary>
        private void LoadTicketImages() {
            try {
                var po = new ParallelOptions {CancellationToken = _cts.Token, MaxDegreeOfParallelism = 2 };
                // The loop body runs on thread-pool threads, so results are marshalled back with
                // Dispatcher.BeginInvoke rather than written to TicketList directly.
                Parallel.ForEach(TicketImageLoadQueue.GetConsumingEnumerable(), po, (ticketNumber, state) => {
                    if (po.CancellationToken.IsCancellationRequested) {
                        state.Stop();
                        return;
                    }
                    var response = new ImageResponse<TicketInformation>{};
                    // The shared image cache is keyed by the ticket number as text. A hit skips
                    // the image service call.
                    var cachedImage = TicketListImages.GetImage(ticketNumber.ToString());
                    if(cachedImage != null) {
                        response.Image = cachedImage;
                        response.Information = new TicketInformation {TicketNumber = ticketNumber };
                        response.Success = true;
                        
                    } else {
                        response = GetThumbnailImage(new TicketInformation {TicketNumber = ticketNumber});
                        if(response.Success && response.Image != null) {
                            // Only successful fetches are cached, so a ticket without a usable
                            // image is requested again the next time it is queued.
                            TicketListImages.AddImage(response.Information.TicketNumber.ToString(), response.Image);
                        }
                    }
                    
                    if (response.Success && response.Image != null) {
                        System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action<ImageResponse<TicketInformation>>(SetTicketImage), response);
                    }
                });
            } catch (AggregateException) {
            } catch (ObjectDisposedException) {
            } catch (OperationCanceledException) {
            }
        }

        /// <summary>
        /// Worker body for customer face images. It first loads the ticket view settings on this
        /// thread. When the view style does not ask for customer images it returns at once, and
        /// queued items are then left unread.
        /// </summary>
        private void LoadCustomerImages() {
            LoadTicketViewList();
            if(!DisplayCustomerImage()) { return; }
            try {
                var po = new ParallelOptions {
                    CancellationToken = _cts.Token,
                    MaxDegreeOfParallelism = 2
                };
                Parallel.ForEach(CustomerImageLoadQueue.GetConsumingEnumerable(), po, (ticketInfo, state) => {
                    if (po.CancellationToken.IsCancellationRequested) {
                        state.Stop();
                        return;
                    }
                    // Customer images share the same cache as thumbnails, but they are keyed by
                    // the customer id text, so one fetch serves every ticket of that customer.
                    var image = TicketListImages.GetImage(ticketInfo.CustomerId.ToString());
                    if (image != null) {
                        System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action<BasicTicketInfo, BitmapImage>(SetCustomerImage), ticketInfo, image);
                        return;
                    }
                    var response = GetIdentificationFaceImage(new GetIdentificationFaceImageRequest {CustomerId = ticketInfo.CustomerId});
                    if (response.Success && response.ImageInformation?.Image != null) {
                        image = Helper.GetBitmapImageFromByteArray(response.ImageInformation.Image);
                        // The bitmap is frozen before it is cached and handed to the dispatcher,
                        // because WPF allows a frozen image to be used on a thread other than the
                        // one that created it.
                        image.Freeze();
                        TicketListImages.AddImage(ticketInfo.CustomerId.ToString(), image);
                        System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action<BasicTicketInfo, BitmapImage>(SetCustomerImage), ticketInfo, image);
                    }
                });
            } catch (AggregateException) {
            } catch (ObjectDisposedException) {
            } catch (OperationCanceledException) {
            }
        }

        /// <summary>
        /// Maps Closed, Hold and Paid to their buying view styles. Any other status, Void included,
        /// falls back to the held style. A missing settings entry counts as false.
        /// </summary>
        private bool DisplayCustomerImage() {
            var viewStyle = ViewStyleType.BuyingHeld;
            switch (TicketType) {
                case TicketHeaderStatus.Closed:
                    viewStyle = ViewStyleType.BuyingClosed;
                    break;
                case TicketHeaderStatus.Hold:
                    viewStyle = ViewStyleType.BuyingHeld;
                    break;
                case TicketHeaderStatus.Paid:
                    viewStyle = ViewStyleType.BuyingPaid;
                    break;
            }
            var info = TicketViewInformationList.FirstOrDefault(i => i.ViewStyle == (int)viewStyle);
            if (info == null) {
                return false;
            }
            return info.DisplayCustomerImage;
        }

        /// <summary>
        /// Runs on the dispatcher thread. The ticket is found by number, and the image is dropped
        /// when that ticket is no longer in the list, for example after a new search.
        /// </summary>
        private void SetCustomerImage(BasicTicketInfo ticketInfo, BitmapImage image) {
            lock (_customerPadLock) {
                var ticketItem = TicketList.FirstOrDefault(i => i.TicketNumber == ticketInfo.TicketNumber);
                if (ticketItem != null) {
                    ticketItem.CustomerImage = image;
                }
            }
        }

        private GetIdentificationFaceImageResponse GetIdentificationFaceImage(GetIdentificationFaceImageRequest request) {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetIdentificationFaceImage(request)) as GetIdentificationFaceImageResponse;
            if (response == null) {
                response = ServiceHelper.PopulateNullResponse<GetIdentificationFaceImageResponse>();
            }
            return response;
        }

        /// <summary>
        /// Paging entry point for the general list. The IsLoading guard in the loader ignores
        /// repeated clicks while a page is still loading.
        /// </summary>
        private void NextPage() {
            LoadExtendedList();
        }

        private void NextCustomerHeldPage() {
            LoadHeld();
        }

        /// <summary>
        /// Opening does nothing for Void tickets or when nothing is selected. Without the bypass it
        /// just closes the view, leaving SelectedTicket for the caller to read.
        /// </summary>
        private void OpenTicket() {
            if (ByPassOpenTicket) {
                if (SelectedTicket != null && TicketType != TicketHeaderStatus.Void) {
                    Controller.Action("Buy", "EditPaid", new { TicketHeadId = SelectedTicket.Id});
                }
            } else if (SelectedTicket != null && TicketType != TicketHeaderStatus.Void) {
                Controller.CloseViewForModel(this);
            }
        }

        /// <summary>
        /// Restarts the image workers so that items queued for the previous results are discarded.
        /// It then resets paging, issues a new PaginatedId and clears IsLoading so the new query
        /// always starts from page 1.
        /// </summary>
        private void Search() {
            RestartImageThreads();
           
            Page = 1;
            PaginatedId = Guid.NewGuid();
            IsLoading = false;
            // When the first page yields exactly one ticket, it is selected and opened at once.
            Action action = () => {
                if (TicketList.Count() == 1) {
                    SelectedTicket = TicketList.First();
                    OpenTicket();
                }
            };
            LoadExtendedList(action);
           
        }

        /// <summary>
        /// Same reset as Search for the per-customer list, without the single-result auto-open.
        /// </summary>
        private void SearchCustomerHeld() {
            RestartImageThreads();
            Page = 1;
            PaginatedId = Guid.NewGuid();
            IsLoading = false;
            LoadHeld();

        }

        /// <summary>
        /// Performs the same ordered shutdown as OnClosing, then builds a new token source, new
        /// queues and new threads. A queue that has completed adding cannot be reused, so both
        /// queues are replaced.
        /// </summary>
        private void RestartImageThreads() {
            TicketImageLoadQueue.CompleteAdding();
            CustomerImageLoadQueue.CompleteAdding();
            _cts.Cancel();
            _ticketImageLoadThread.Join();
            _customerImageLoadThread.Join();
            TicketImageLoadQueue.Dispose();
            CustomerImageLoadQueue.Dispose();
            _cts.Dispose();
            _cts = new CancellationTokenSource();
            TicketImageLoadQueue = new BlockingCollection<long>();
            CustomerImageLoadQueue = new BlockingCollection<BasicTicketInfo>();
            _ticketImageLoadThread = new Thread(LoadTicketImages) { Name = "TicketListViewModel - TicketImageLoad" };
            _ticketImageLoadThread.Start();
            _customerImageLoadThread = new Thread(LoadCustomerImages) { Name = "TicketListViewModel - CustomerImageLoad" };
            _customerImageLoadThread.Start();
        }

        /// <summary>
        /// Dispatcher-side counterpart of SetCustomerImage for thumbnails. A thumbnail for a ticket
        /// that is no longer listed is ignored.
        /// </summary>
        private void SetTicketImage(ImageResponse<TicketInformation> response) {
            lock (_padLock) {
                var ticketItem = TicketList.FirstOrDefault(i => i.TicketNumber == response.Information.TicketNumber);
                if (ticketItem != null) {
                    ticketItem.TicketImage = response.Image;
                }
            }
        }

        /// <summary>
        /// Converts each service record, applies the tile field maps, appends it to the list and
        /// queues its ticket number and customer data for the image workers.
        /// </summary>
        private void SetTicketList(IEnumerable<TicketExtendedListInformation> tickets, MappingOptions mappingOptions) {
            
            foreach (var ticket in tickets) {
                var item = ticket.ConvertToType<TicketExtendedListInformation, TicketExtendedListDataViewModel>();
                foreach (var map in mappingOptions.Maps) {
                    MapCustomTileFields(ticket, item, map);
                }
                TicketList.Add(item);
                try {
                    // The queues may have been completed or disposed by a restart or by closing
                    // while a page was being added. The IsAddingCompleted checks and the
                    // ObjectDisposedException catch make queuing a silent no-op in that case.
                    if (!TicketImageLoadQueue.IsAddingCompleted) {
                        TicketImageLoadQueue.TryAdd(item.TicketNumber);
                    }
                    if (!CustomerImageLoadQueue.IsAddingCompleted) {
                        CustomerImageLoadQueue.TryAdd(new BasicTicketInfo { Id = item.Id, TicketNumber = item.TicketNumber, CustomerId = item.CustomerId});
                    }
                } catch (ObjectDisposedException) {
                }
            }
        }

        /// <summary>
        /// Copies one public property of the service record into the view model property named by
        /// the map, as text. A missing property on either side, or a null source value, leaves the
        /// item unchanged. Any reflection error is logged and the item is kept.
        /// </summary>
        private static void MapCustomTileFields(TicketExtendedListInformation ticket, TicketExtendedListDataViewModel item, Map map) {
            try {
                Type ticketType = ticket.GetType();
                Type itemType = item.GetType();

                //Get the sourceField Property of the Ticket
                PropertyInfo ticketPropInfo = ticketType.GetProperty(map.SourceField, BindingFlags.Instance | BindingFlags.Public);

                if (ticketPropInfo == null) {
                    //Doesn't exist , so nothing to do here
                    return;
                }
                //Get the value of the Source Field, so we can map it over
                object val = ticketPropInfo.GetValue(ticket, null);
                if (val == null) {
                    //no value to map
                    return;
                }

                //Get the DestinationField of the ViewModel
                PropertyInfo viewModelInfo = itemType.GetProperty(map.DestinationField, BindingFlags.Instance | BindingFlags.Public);
                if (viewModelInfo == null) {
                    //Doesn't exist , so nothing to do here
                    return;
                }

                //Map it over
                viewModelInfo.SetValue(item, val.ToString(), null);
            } catch (Exception ex) {
                LoggingMediator.Log(ex);
            }
        }

        /// <summary>
        /// Passes the ids of all tickets currently loaded, across every page fetched so far.
        /// </summary>
        private void ViewPicture() {
            Jpegger.ViewPicturesByTicketId(TicketList.Select(tkt => tkt.Id).ToList());
        }

        /// <summary>
        /// Runs the unvoid call in the background. On success or failure, the callback reports the
        /// result, clears the selection and reruns Search so the list is reloaded from page 1.
        /// </summary>
        private void UnvoidSelectedTicket() {
            if (SelectedTicket != null) {
                AsyncWorker.Execute(() => UnvoidTicket(new UnvoidTicketRequest { TicketIds = new List<Guid> { SelectedTicket.Id }, CurrentUserId = FenlaRaPrincipal.CurrentUserId }), response => {
                    if (response.Success) {
                        // The ticket number is read here, before the selection is cleared on the
                        // next line.
                        StatusMessageHelper.Show($"Unvoiding Ticket {SelectedTicket.TicketNumber} was successful.");
                        SelectedTicket = null;
                        Search();
                    } else {
                        MessageBoxHelper.ShowError(response.FailureInformation, "Unvoid Ticket Error");
                        SelectedTicket = null;
                        Search();
                    }
                });
            }
        }
        /// <summary>
        /// Same null-to-failure wrapper as the other service calls, so the callback can always read
        /// Success and FailureInformation.
        /// </summary>
        private static UnvoidTicketResponse UnvoidTicket(UnvoidTicketRequest request) {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.UnvoidTicket(request)) as UnvoidTicketResponse;
            if (response == null) {
                response = ServiceHelper.PopulateNullResponse<UnvoidTicketResponse>();
            }
            return response;
        }
    }
}
