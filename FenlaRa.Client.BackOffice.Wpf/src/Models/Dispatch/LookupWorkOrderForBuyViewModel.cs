/*
 * Lets the user pick one work order from the list returned by the back-office service's
 * GetWorkOrdersForBuy call, for the current yard and a start date. The fetch runs through
 * AsyncWorker. SetWorkOrderCollection rebuilds the observable collection from the response, and a
 * grouped, filtered ICollectionView over that collection is what the screen shows. Status, type,
 * the exclude-assigned flag and typed search terms are all checked by WorkOrderFilter in memory,
 * so changing them only refreshes the view. Changing StartDate or calling ShowAll fetches again.
 * The dialog closes through Select or Remove, and SelectedWorkOrder is left non-null only by
 * Select.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.Dispatch
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Data;
    using System.Linq;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Threading;
    using CODE.Framework.Core.Utilities;
    using CODE.Framework.Wpf.Mvvm;
    using FenlaRa.Client.BackOffice.Wpf.Classes;
    using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
    using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
    using FenlaRa.Service.Contracts.BackOffice;
    using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

    public class LookupWorkOrderForBuyViewModel : SearchViewModel, IViewModelExtended
    {
        /// <summary>
        /// Static, so it is shared by every instance. The constructor attaches a handler and then
        /// raises the event from LoadActions, which starts the first fetch.
        /// </summary>
        public static EventHandler<EventArgs> Loaded;
        private bool _busyOverlay;

        private string _busyOverlayText;

        private bool _excludeAssigned;



        private QuickDate _selectedQuickDate;

        private WorkOrderListDataViewModel _selectedWorkOrder;

        private string _selectedWorkOrderStatus;

        private string _selectedWorkOrderType;

        private DateTime _startDate;

        private ObservableCollection<WorkOrderListDataViewModel> _workOrderCollection;

        /// <summary>
        /// The order of the three calls matters: InitializeData attaches the Loaded handler,
        /// LoadQuickDates sets the default quick date, and LoadActions raises Loaded last, so the
        /// first fetch starts only after filters, quick dates and actions are in place.
        /// </summary>
        public LookupWorkOrderForBuyViewModel(string workOrderType = null)
            : base(AutoCompleteType.WorkOrder, true)
        {
            InitializeData(workOrderType);
            LoadQuickDates();
            LoadActions();
        }

        /// <summary>
        /// Each label is the localized text with ": " appended after it.
        /// </summary>
        public string FilterDisplay => $"{Helper.GetTextOptionsText(TextBindingName.FilterColon)}: ";

        public string QuickDateDisplay => $"{Helper.GetTextOptionsText(TextBindingName.QuickDateColon)}: ";

        public string StartDateDisplay => $"{Helper.GetTextOptionsText(TextBindingName.StartDateColon)}: ";

        public string StatusDisplay => $"{Helper.GetTextOptionsText(TextBindingName.StatusColon)}: ";

        public string TypeDisplay => $"{Helper.GetTextOptionsText(TextBindingName.TypeColon)}: ";

        public string ExcludeAssignedDisplay =>
            $"{Helper.GetTextOptionsText(TextBindingName.ExcludeAssignedColon)}: ";

        /// <summary>
        /// Toggling this only re-runs WorkOrderFilter over the rows already loaded; it does not
        /// fetch from the service.
        /// </summary>
        public bool ExcludeAssigned
        {
            get { return _excludeAssigned; }
            set
            {
                _excludeAssigned = value;
                NotifyChanged(() => ExcludeAssigned);
                WorkOrderView?.Refresh();
            }
        }

        public string ViewTitle => Helper.GetTextOptionsText(TextBindingName.CreateWorkOrder);

        public ICollectionView WorkOrderView { get; set; }

        public ObservableCollection<WorkOrderListDataViewModel> WorkOrderCollection
        {
            get { return _workOrderCollection; }

            set
            {
                _workOrderCollection = value;
                NotifyChanged(() => WorkOrderCollection);
            }
        }

        public WorkOrderListDataViewModel SelectedWorkOrder
        {
            get { return _selectedWorkOrder; }

            set
            {
                _selectedWorkOrder = value;
                NotifyChanged(() => SelectedWorkOrder);
            }
        }

        /// <summary>
        /// Unlike the other filters, every assignment here starts a new service fetch through
        /// ShowAllMethod, because the start date is part of the request sent to the service.
        /// </summary>
        public DateTime StartDate
        {
            get { return _startDate; }

            set
            {
                _startDate = value;
                NotifyChanged(() => StartDate);
                ShowAllMethod();
            }
        }

        public ObservableCollection<QuickDate> QuickDates { get; set; }

        /// <summary>
        /// The chosen QuickDate is flagged IsSelected before change notification. The previous
        /// item's flag is not cleared here.
        /// </summary>
        public QuickDate SelectedQuickDate
        {
            get { return _selectedQuickDate; }

            set
            {
                _selectedQuickDate = value;
                _selectedQuickDate.IsSelected = true;
                NotifyChanged(() => SelectedQuickDate);

                WorkOrderView?.Refresh();
            }
        }

        public List<string> WorkOrderStatuses { get; set; }

        /// <summary>
        /// Holds either "All" or a status name with underscores turned into spaces, because that is
        /// the form WorkOrderFilter compares against.
        /// </summary>
        public string SelectedWorkOrderStatus
        {
            get { return _selectedWorkOrderStatus; }

            set
            {
                _selectedWorkOrderStatus = value;
                NotifyChanged(() => SelectedWorkOrderStatus);
                WorkOrderView?.Refresh();
            }
        }

        public List<string> WorkOrderTypes { get; set; }

        public string SelectedWorkOrderType
        {
            get { return _selectedWorkOrderType; }

            set
            {
                _selectedWorkOrderType = value;
                NotifyChanged(() => SelectedWorkOrderType);
                WorkOrderView?.Refresh();
            }
        }

        public string BusyOverlayText
        {
            get { return _busyOverlayText; }

            set
            {
                _busyOverlayText = value;
                NotifyChanged(() => BusyOverlayText);
            }
        }

        public bool BusyOverlay
        {
            get { return _busyOverlay; }

            set
            {
                _busyOverlay = value;
                NotifyChanged(() => BusyOverlay);
            }
        }

        public List<string> SearchTerms { get; set; }
        public Visibility WorkOrderTypeVisibility { get; set; }
        public bool IsCancel { get; set; }

        /// <summary>
        /// Runs before WorkOrderView exists for the first few property sets, which is why the
        /// filter setters refresh through a null-conditional call.
        /// </summary>
        private void InitializeData(string workOrderType)
        {
            SearchHintText = Helper.GetTextOptionsText(TextBindingName.TicketNumberOptional);
            SearchTerms = new List<string>();
            WorkOrderCollection = new ObservableCollection<WorkOrderListDataViewModel>();
            WorkOrderStatuses = new List<string>
            {
                "All"
            };
            // Any status name containing the Verified name as a substring is left out of the
            // dropdown. Underscores become spaces to match the text built in WorkOrderFilter.
            WorkOrderStatuses.AddRange(Enum.GetNames(typeof(WorkOrderStatus))
                .Where(x => !x.Contains(Enum.GetName(typeof(WorkOrderStatus), WorkOrderStatus.Verified)))
                .Select(x => x.Replace('_', ' ')));
            WorkOrderTypes = new List<string>
            {
                "All"
            };
            WorkOrderTypes.AddRange(Enum.GetNames(typeof(WorkOrderType))
                .Select(x => x.Replace('_', ' ')));
            SelectedWorkOrderStatus = "All";
            // When a work order type is passed in, the type picker is hidden and the filter is
            // fixed to that type, converted to the same spaced form as the list entries.
            WorkOrderTypeVisibility = string.IsNullOrEmpty(workOrderType)
                ? Visibility.Visible
                : Visibility.Collapsed;
            SelectedWorkOrderType = string.IsNullOrEmpty(workOrderType) ? "All" : workOrderType.Replace('_', ' ');
            // The default view is shared by anything else that binds to this same collection. Rows
            // are grouped by their WorkOrderTypeDisplay value.
            WorkOrderView = CollectionViewSource.GetDefaultView(WorkOrderCollection);
            WorkOrderView.Filter += WorkOrderFilter;
            WorkOrderView.GroupDescriptions.Add(new PropertyGroupDescription("WorkOrderTypeDisplay"));
            // Set after the view is created, so its Refresh applies the filter to the still-empty
            // collection.
            ExcludeAssigned = true;
            MultiYardVisibility = Visibility.Collapsed;
            ExtraSearchStyleVisibility = Visibility.Collapsed;
            // Loaded is static, so this handler removes itself after its first run; it does not
            // stay attached after the dialog closes or reload other dialogs.
            EventHandler<EventArgs> loadedHandler = null;
            loadedHandler = (sender, args) =>
            {
                Loaded -= loadedHandler;
                ShowAllMethod();
            };
            Loaded += loadedHandler;
        }

        /// <summary>
        /// The list is built only once. Each call re-selects the Last7 entry, which becomes the
        /// initial quick date.
        /// </summary>
        private void LoadQuickDates()
        {
            if (QuickDates == null)
            {
                QuickDates = new ObservableCollection<QuickDate>
                {
                    new QuickDate(QuickDateType.AllDates, this, false),
                    new QuickDate(QuickDateType.Today, this, false),
                    new QuickDate(QuickDateType.Yesterday, this, false),
                    new QuickDate(QuickDateType.Last7, this, false),
                    new QuickDate(QuickDateType.Last10, this, false),
                    new QuickDate(QuickDateType.Last30, this, false),
                    new QuickDate(QuickDateType.Last60, this, false),
                    new QuickDate(QuickDateType.Last90, this, false),
                    new QuickDate(QuickDateType.ThisWeek, this, false),
                    new QuickDate(QuickDateType.ThisMonth, this, false),
                    new QuickDate(QuickDateType.ThisYear, this, false)
                };
            }

            SelectedQuickDate = QuickDates.FirstOrDefault(x => x.QdType == QuickDateType.Last7);
        }

        /// <summary>
        /// Returns true only when all four checks pass. Any item that is not a
        /// WorkOrderListDataViewModel is hidden.
        /// </summary>
        private bool WorkOrderFilter(object sender)
        {
            if (!(sender is WorkOrderListDataViewModel wo))
            {
                return false;
            }

            // The status and type names are spaced the same way as the dropdown entries. For
            // example, a name with an underscore equals the entry that shows a space instead.
            string workOrderStatus =
                Enum.GetName(typeof(WorkOrderStatus), wo.WorkOrderStatus).Replace('_', ' ');
            bool isSelectedWorkOrderStatus = SelectedWorkOrderStatus == "All" ||
                                             workOrderStatus == SelectedWorkOrderStatus;
            bool isSelectedWorkOrderType = SelectedWorkOrderType == "All" ||
                                           Enum.GetName(typeof(WorkOrderType), wo.WorkOrderType)
                                               .Replace('_', ' ') == SelectedWorkOrderType;
            // With ExcludeAssigned on, a row passes only if both related-id lists exist and are
            // empty. A null list, or one holding even one ticket or shipment id, hides it.
            bool excludeAssigned = !ExcludeAssigned || (wo.RelatedTicketIds != null && !wo.RelatedTicketIds.Any() && wo.RelatedShipmentIds != null && !wo.RelatedShipmentIds.Any());
            // With no terms, every row passes. Otherwise a row passes if any term appears,
            // case-insensitively in the current culture, in the work order number, driver, truck,
            // customer or container number. Null text fields count as empty.
            bool searchTerm = !SearchTerms.Any() ||
                              SearchTerms.Any(x =>
                                  wo.WorkOrderNumber.ToString()
                                      .IndexOf(x, 0, StringComparison.CurrentCultureIgnoreCase) != -1) ||
                              SearchTerms.Any(x =>
                                  (wo.DriverName ?? string.Empty)
                                      .IndexOf(x, 0, StringComparison.CurrentCultureIgnoreCase) != -1) ||
                              SearchTerms.Any(x =>
                                  (wo.TruckNumber ?? string.Empty)
                                      .IndexOf(x, 0, StringComparison.CurrentCultureIgnoreCase) != -1) ||
                              SearchTerms.Any(x =>
                                  (wo.Customer ?? string.Empty).IndexOf(x, 0, StringComparison.CurrentCultureIgnoreCase) != -1) ||
                              SearchTerms.Any(x =>
                                  wo.ContainerNumber
                                      .ToString()
                                      .IndexOf(x, 0, StringComparison.CurrentCultureIgnoreCase) != -1);

            return isSelectedWorkOrderStatus && isSelectedWorkOrderType && excludeAssigned && searchTerm;
        }

        /// <summary>
        /// Closes only when a work order is selected, so the caller reads SelectedWorkOrder as the
        /// result. With nothing selected, the click does nothing.
        /// </summary>
        private void Select()
        {
            if (SelectedWorkOrder == null)
            {
                return;
            }

            Controller.CloseViewForModel(this);
        }

        /// <summary>
        /// Adds the Select, Remove and Cancel buttons, then raises the static Loaded event to
        /// trigger the initial fetch.
        /// </summary>
        private void LoadActions()
        {
            Actions.Add(new ViewAction(
                Helper.GetTextOptionsText(TextBindingName.Select),
                false,
                (action, parameter) =>
                {
                    Select();
                },
                null,
                iconResourceKey: "CODE.Framework-Icon-Yes"));

            Actions.Add(new ViewAction(
                Helper.GetTextOptionsText(TextBindingName.Remove),
                false,
                (action, parameter) =>
                {
                    Remove();
                },
                null,
                iconResourceKey: "CODE.Framework-Icon-No"));

            Actions.Add(new ViewAction(
                Helper.GetTextOptionsText(TextBindingName.Cancel),
                false,
                (action, parameter) =>
                {
                    this.Cancel();
                },
                null,
                iconResourceKey: "CODE.Framework-Icon-ClosePane"));

            Loaded.Fire(this, new EventArgs());
        }

        /// <summary>
        /// Clears the selection before closing, so the caller gets no work order back.
        /// </summary>
        private void Remove()
        {
            SelectedWorkOrder = null;
            Controller.CloseViewForModel(this);
        }

        /// <summary>
        /// Replaces the whole list. Rows are ordered by work order number descending, then by
        /// status. For example, numbers 12, 15 and 15 come out as 15, 15, 12, with the two 15s
        /// ordered by status.
        /// </summary>
        private void SetWorkOrderCollection(IEnumerable<WorkOrderListInformation> workOrderCollection)
        {
            WorkOrderCollection.Clear();
            List<WorkOrderListInformation> collection = workOrderCollection
                .OrderByDescending(x => x.WorkOrderNumber)
                .ThenBy(x => x.WorkOrderStatus)
                .ToList();

            foreach (var record in collection)
            {
                WorkOrderListDataViewModel wo = new WorkOrderListDataViewModel();
                Mapper.Map(record, wo);
                // Looks the row up again by Id and copies its related ticket and shipment ids into
                // lists, which WorkOrderFilter uses for the exclude-assigned check. If Ids repeat,
                // the first record with that Id supplies them.
                WorkOrderListInformation temp = collection.First(i => i.Id == wo.Id);
                wo.RelatedTicketIds = temp.RelatedTicketIds.ToList();
                wo.RelatedShipmentIds = temp.RelatedShipmentIds.ToList();
                wo.HasCompanyHeader = true;

                WorkOrderCollection.Add(wo);
            }

            // Refreshes so the filter and grouping are applied to the new rows.
            WorkOrderView?.Refresh();
        }

        /// <summary>
        /// Shows the busy overlay, then requests work orders for the current yard from the start of
        /// StartDate's day. The completion callback either loads the rows or shows the failure as a
        /// warning. The overlay is cleared in both cases.
        /// </summary>
        private void ShowAllMethod()
        {
            BusyOverlay = true;
            BusyOverlayText = "Retrieving Work Orders...";
            AsyncWorker.Execute(() =>
                     GetWorkOrdersForBuy(new GetWorkOrdersForBuyRequest
                     {
                         YardId = YardOptions.YardId,
                         StartDate = StartDate.GetStartOfDay()
                     }),
                dataGetterResponse =>
                {
                    if (dataGetterResponse.Success)
                    {
                        SetWorkOrderCollection(dataGetterResponse.WorkOrders);
                    }
                    else
                    {
                        dataGetterResponse.FailureInformation.Show(ApplicationStatus.Warning);
                    }

                    BusyOverlay = false;
                }, this);
        }

        /// <summary>
        /// If the call returns nothing of the expected response type, the result of
        /// PopulateNullResponse is returned instead, so the caller still gets a response object to
        /// read Success from.
        /// </summary>
        private static GetWorkOrdersForBuyResponse GetWorkOrdersForBuy(GetWorkOrdersForBuyRequest request)
        {
            return new ServiceHelper().Call<IBackOfficeService>(service => service.GetWorkOrdersForBuy(request)) as
                       GetWorkOrdersForBuyResponse ??
                   ServiceHelper.PopulateNullResponse<GetWorkOrdersForBuyResponse>();
        }

        /// <summary>
        /// Only filters the rows already loaded; no service call is made.
        /// </summary>
        private void TriggerSearchMethod()
        {
            SearchTerms.Clear();

            if (!string.IsNullOrEmpty(SearchString))
            {
                // Splits on spaces and drops empty pieces, then keeps only terms longer than one
                // character.
                List<string> searchTerms = SearchString
                    .Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                    .ToList();
                string[] newSearchTerms = searchTerms.Where(t => t.Trim().Length > 1).ToArray();

                // For example, "AB C 123" yields AB, C and 123. The single C fails the length
                // check, so the counts differ and only AB and 123 are used.
                if (searchTerms.Count != newSearchTerms.Length)
                {
                    SearchTerms.AddRange(newSearchTerms);
                }
                else
                {
                    SearchTerms.AddRange(searchTerms);
                }
            }

            WorkOrderView?.Refresh();
        }

        internal override void ShowAll()
        {
            // This resets all local filters and then fetches again. StartDate, ExcludeAssigned and
            // a preset work order type keep their current values.
            SearchString = string.Empty;
            SearchTerms.Clear();
            // Replaces the Last7 default with the AllDates entry.
            SelectedQuickDate = QuickDates.FirstOrDefault(x => x.QdType == QuickDateType.AllDates);
            SelectedWorkOrderStatus = "All";
            if (WorkOrderTypeVisibility == Visibility.Visible)
            {
                SelectedWorkOrderType = "All";
            }

            // Fetching after the resets means the refreshed rows are filtered against the cleared
            // status, type and search terms.
            ShowAllMethod();
        }

        /// <summary>
        /// Called by the base search view model when a search is triggered, and applies the typed
        /// text locally.
        /// </summary>
        internal override void TriggerSearch()
        {
            TriggerSearchMethod();
        }

        internal override void ShowAllParent()
        {
        }
    }
}
