/*
 * Builds a customer list from tickets in a chosen date range and optional customer groups, lets
 * the user select customers, keeps a running count and total of their tickets, and passes the
 * ticket ids to the TicketPay MassTicketWriteOff action. ShowAll fetches matching customers on a
 * background worker, and SetCustomers merges them with the current selection. Every change to
 * SelectedCustomers refetches tickets synchronously through GetTickets, which then refreshes the
 * two total strings. The Ok action fetches tickets once more before it opens the write-off view,
 * and closing that view calls RefreshData.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Layout;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Customer;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.BackOffice.Wpf.Repositories;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.TicketPay
{
    public class MassTicketWriteOffSearchViewModel : SearchViewModel
    {
        /// <summary>
        /// Page counter for customer results. ShowAllMethod resets it to 1, and SetCustomers
        /// increments it after any non-empty result. At 1 the customer list is rebuilt from the
        /// selection; at higher values results are only appended.
        /// </summary>
        private short _page;
        private const short TAKE = 25;

        #region Constructor

        public MassTicketWriteOffSearchViewModel() : base(AutoCompleteType.Customer, true)
        {
            ShouldHideMultiYard = true;
            SearchVisibility = System.Windows.Visibility.Collapsed;

            // Load starts the group request asynchronously, so CustGroupList may still be empty
            // when the constructor returns.
            Load();

            // The handler is attached to the collection created by the field initializer.
            // Assigning a new collection through the SelectedCustomers setter does not move the
            // handler to it.
            SelectedCustomers.CollectionChanged += OnSelectedCustomersChanged;
            // Ok is enabled only while at least one customer is selected. Selection changes call
            // InvalidateAllActions so that this condition is checked again.
            Actions.Add(new ViewAction(Helper.GetTextOptionsText((int)TextBindingName.Ok), false, (a, o) => GetWriteOff(),
                (a, o) => (SelectedCustomers != null) && SelectedCustomers.Any())
            {
                IconKey = "CODE.Framework-Icon-Highlight"
            });
            // Select All goes through SelectedCustomers, so each customer it adds triggers its own
            // ticket fetch.
            Actions.Add(new ViewAction(Helper.GetTextOptionsText((int) TextBindingName.SelectAll), false, (a, o) => SelectAllCustomers())
            {
                IconKey = "CODE.Framework-Icon-SelectAll"
            });
            Actions.Add(new ViewAction(Helper.GetTextOptionsText((int) TextBindingName.DeselectAll), false,
                (a, o) => ClearAllCustomers()));
            Actions.Add(new ViewAction(Helper.GetTextOptionsText((int) TextBindingName.CloseVerb), false,
                (a, o) => Controller.CloseViewForModel(this)) {IconKey = "CODE.Framework-Icon-ClosePane"});
        }
        #endregion

        #region Property

        public string ViewTitle
        {
            get { return Helper.GetTextOptionsText((int) TextBindingName.Mass) + ": " + Helper.GetTextOptionsText((int)TextBindingName.Edit); }
        }

        public string FilterDisplay
        {
            get { return Helper.GetTextOptionsText((int)TextBindingName.Filter); }
        }

        public string GroupDisplay
        {
            get { return Helper.GetTextOptionsText((int) TextBindingName.Group); }
        }

        private ObservableCollection<UserDefinedComboListViewModel> _custGroupList =
          new ObservableCollection<UserDefinedComboListViewModel>();

        /// <summary>
        /// Replacing the collection raises no change notification, so the loaders add to the
        /// existing instance instead.
        /// </summary>
        public ObservableCollection<UserDefinedComboListViewModel> CustGroupList
        {
            get { return _custGroupList; }
            set
            {
                _custGroupList = value;
            }
        }

        private ObservableCollection<CustomerListDataViewModel> _customers = new ObservableCollection<CustomerListDataViewModel>();
        public ObservableCollection<CustomerListDataViewModel> Customers
        {
            get { return _customers; }
            set
            {
                _customers = value;
            }
        }

        private ObservableCollection<CustomerListDataViewModel> _selectedCustomers = new ObservableCollection<CustomerListDataViewModel>();
        /// <summary>
        /// The setter refreshes action states but raises no property notification.
        /// </summary>
        public ObservableCollection<CustomerListDataViewModel> SelectedCustomers
        {
            get { return _selectedCustomers; }
            set
            {
                _selectedCustomers = value;
                InvalidateAllActions();
            }
        }

        /// <summary>
        /// Plain flag with no notification. ShowAllMethod uses it to ignore calls while a customer
        /// fetch is still running.
        /// </summary>
        public bool IsLoading { get; set; }

        public ViewActionLite NextPageCommand { get; set; }
        /// <summary>
        /// Derived from ShowProgress, whose setter also raises the notification for this property.
        /// </summary>
        public System.Windows.Visibility ProgressVisibility
        {
            get 
            {
                if (!ShowProgress) return System.Windows.Visibility.Collapsed;
                else return System.Windows.Visibility.Visible;
            }
        }

        private bool _showProgress;
        public bool ShowProgress
        {
            get { return _showProgress; }
            set
            {
                _showProgress = value;
                NotifyChanged(() => ShowProgress);
                NotifyChanged(() => ProgressVisibility);
            }
        }

        private DateTime _startDate;
        public DateTime StartDate
        {
            get { return _startDate; }
            set
            {
                _startDate = value;
                NotifyChanged(() => StartDate);
            }
        }

        private DateTime _endDate;
        public DateTime EndDate
        {
            get { return _endDate; }
            set
            {
                _endDate = value;
                NotifyChanged(() => EndDate);
            }
        }
        
        public ObservableCollection<QuickDate> QuickDates { get; set; }

        private QuickDate _selectedQuickDate;
        /// <summary>
        /// The setter marks the incoming value as selected without checking it, so a null value
        /// throws. The previous value's IsSelected flag is not cleared here.
        /// </summary>
        public QuickDate SelectedQuickDate
        {
            get => _selectedQuickDate;
            set
            {
                _selectedQuickDate = value;
                _selectedQuickDate.IsSelected = true;
                NotifyChanged(() => SelectedQuickDate);
            }
        }

        public List<TicketListInformation> Tickets { get; set; }

        /// <summary>
        /// Shows 0 when Tickets is null.
        /// </summary>
        public string TotalNumberTickets {
            get
            {
                return string.Format("{0}: {1}", "# of Tickets",
                    Tickets == null ? 0 : Tickets.Count);
            }
        }
        /// <summary>
        /// Sums TotalPayableAmount and formats it with the "C" format of the current culture. For
        /// example, tickets of 10.50 and 4.25 show the label followed by 14.75 in that currency
        /// format, and a null Tickets list shows zero in the same format.
        /// </summary>
        public string TotalAmountTickets
        {
            get
            {
                return string.Format("{0}: {1}", "Ticket Total",
                    Tickets == null ? 0m.ToString("C") : Tickets.Sum(i=>i.TotalPayableAmount).ToString("C"));
            }
        }
        #endregion

        #region Method

        /// <summary>
        /// Quick dates are set synchronously before the group request is started.
        /// </summary>
        private void Load()
        {
            LoadQuickDates();
            LoadComboList();
        }

        /// <summary>
        /// Wraps the service call. When the result is null or not of the response type, the value
        /// from ServiceHelper.PopulateNullResponse is returned instead, so the caller reads Success
        /// rather than testing for null.
        /// </summary>
        private static GetUserDefinedListValuesQuickInformationResponse GetUserDefinedListValuesQuickInformation(
          GetUserDefinedListValuesQuickInformationRequest request)
        {
            var response =
              new ServiceHelper().Call<IBackOfficeService>(
                service => service.GetUserDefinedListValuesQuickInformation(request), false) as
                GetUserDefinedListValuesQuickInformationResponse;
            return response ?? ServiceHelper.PopulateNullResponse<GetUserDefinedListValuesQuickInformationResponse>();
        }

        private void LoadComboList()
        {
            // The request runs on the worker and the callback adds the results. The list is
            // appended to, not cleared, so loading it a second time would add the groups again.
            AsyncWorker.Execute(
              () => GetUserDefinedListValuesQuickInformation(new GetUserDefinedListValuesQuickInformationRequest()
              {
                  UserDefined = UserDefinedType.CustomerGroup,
              }),
              response =>
              {
                  if (response.Success)
                  {
                      foreach (var lve in response.UserDefinedListValues)
                      {
                          CustGroupList.Add(new UserDefinedComboListViewModel()
                          {
                              Id = lve.Id,
                              CodeValue = lve.CodeValue,
                          });
                      }
                      // One notification is raised after all groups are added, rather than one per
                      // item.
                      NotifyChanged("");
                  }
                  else
                  {
                      MessageBoxHelper.ShowError(response.FailureInformation);
                  }
              }, this);
        }

        private void LoadQuickDates()
        {
            QuickDates = new QuickDate().GetDefaultList(this).ConvertToObservableType<QuickDate, QuickDate>();
            // Starts with the ThisWeek quick date selected.
            SelectedQuickDate = QuickDates.FirstOrDefault(qd => qd.QdType == QuickDateType.ThisWeek);
        }

        /// <summary>
        /// Fetches tickets again for the current selection and dates, so the list sent matches
        /// the dates passed along.
        /// </summary>
        private void GetWriteOff()
        {
            if (SelectedCustomers == null || SelectedCustomers.Any() == false) return;

            // GetTickets sets Tickets to an empty list before its call. A failed fetch therefore
            // shows its error and then stops at the empty check below.
            GetTickets();

            if (Tickets == null || Tickets.Any() == false)
            {
                return;
            }

            // Only ticket ids are sent. Customer ids, checked group ids and the dates travel
            // alongside them in MassTicketWriteOffDataModel.
            var tickets = Tickets.Select(tkt => tkt.Id).ToList();
            
            // The action's Result is read synchronously. If it is not a ViewResult, no close
            // handler is attached and no refresh follows.
            var writeOff = Controller.Action("TicketPay", "MassTicketWriteOff",
              new { tktIds = tickets, data = new MassTicketWriteOffDataModel()
              {
                  CustomerIds = SelectedCustomers.Select(C=>C.Id).ToList(),
                  CustomerGroups = CustGroupList.Where(g => g.IsChecked).Select(g=>g.Id).ToList(),
                  StartDate = StartDate,

                  EndDate = EndDate,
              } }).Result as ViewResult;
            if(writeOff!=null)
            {
                // Reloads once the write-off view closes, so the screen reflects the tickets it
                // processed.
                writeOff.ViewClosed += (s, e) =>
                {
                    RefreshData();
                };
            }

        }

        /// <summary>
        /// Tickets raises no notification itself, so these two must be raised whenever Tickets is
        /// replaced.
        /// </summary>
        private void UpdateDisplay()
        {
            NotifyChanged(()=>TotalNumberTickets);
            NotifyChanged(() => TotalAmountTickets);
        }

        /// <summary>
        /// Runs the service call synchronously on the calling thread, once for every selection
        /// change.
        /// </summary>
        private void GetTickets()
        {
            if (SelectedCustomers == null || SelectedCustomers.Any() == false)
            {
                Controller.Notification(
                  Helper.GetTextOptionsText((int) TextBindingName.PleaseSelectCustomersValidation));
                return;
            }

            // Reset before the call, so a failure leaves an empty list. The totals are only
            // renotified on success, so they keep their earlier text after a failure.
            Tickets = new List<TicketListInformation>();
            GetTicketListResponse response = GetTicketsByCustomers(
            new GetTicketsByCustomersRequest()
            {
                CustomerIds = SelectedCustomers.Select(c => c.Id).ToList(),
                TicketStatusList = new List<int>() { 1, 4 },
                StartDate = StartDate,
                EndDate = EndDate
            });

            if (response.Success)
            {
                Tickets = response.Tickets;
                UpdateDisplay();
                return;
            }
            MessageBoxHelper.ShowError(response.FailureInformation);
        }

        /// <summary>
        /// Runs the same query as GetTickets but returns only the ids and leaves Tickets untouched.
        /// It returns null both when nothing is selected and when the call fails.
        /// </summary>
        private List<Guid> GetTicketIds()
        {
            if (SelectedCustomers == null || SelectedCustomers.Any() == false)
            {
                Controller.Notification(
                  Helper.GetTextOptionsText((int)TextBindingName.PleaseSelectCustomersValidation));
                return null;
            }

            GetTicketListResponse response = GetTicketsByCustomers(
            new GetTicketsByCustomersRequest()
            {
                CustomerIds = SelectedCustomers.Select(c => c.Id).ToList(),
                TicketStatusList = new List<int>() {1, 4},
                StartDate = StartDate,
                EndDate = EndDate
            });

            if (response.Success)
            {
                return response.Tickets.Select(tkt => tkt.Id).ToList();
            }
            MessageBoxHelper.ShowError(response.FailureInformation);
            return null;
        }

        /// <summary>
        /// Fires for every add, remove and clear. When the selection becomes empty no fetch runs,
        /// so Tickets and the totals keep their last values.
        /// </summary>
        private void OnSelectedCustomersChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // On selected customers changed, get tickets by customers
            if (SelectedCustomers != null && SelectedCustomers.Any())
            {
                GetTickets();
            }
            InvalidateAllActions();
            NotifyChanged("TotalCustomerPointsDisplay");
        }

        /// <summary>
        /// Same wrapper pattern as the other service calls, returning the fallback response when
        /// the cast yields null.
        /// </summary>
        private static GetCustomersByTicketsResponse GetCustomersByTickets(
          GetCustomersByTicketsRequest request)
        {
            var response =
              new ServiceHelper().Call<IBackOfficeService>(
                service => service.GetCustomersByTickets(request), false) as
                GetCustomersByTicketsResponse;
            return response ?? ServiceHelper.PopulateNullResponse<GetCustomersByTicketsResponse>();
        }

        private static GetTicketListResponse GetTicketsByCustomers(
            GetTicketsByCustomersRequest request)
        {
            var response =
              new ServiceHelper().Call<IBackOfficeService>(
                service => service.GetTicketsByCustomers(request), false) as
                GetTicketListResponse;
            return response ?? ServiceHelper.PopulateNullResponse<GetTicketListResponse>();
        }

        private void ShowAllMethod()
        {
            // Ignores overlapping requests. The flag is cleared in the callback on both success
            // and failure.
            if (IsLoading) return;

            IsLoading = true;
            // Every ShowAll starts from page 1, so SetCustomers rebuilds the list around the
            // current selection.
            _page = 1;

            // Checked group ids are read here, on the calling thread, before the work moves to the
            // worker.
            var groups = CustGroupList.Where(itm => itm.IsChecked).Select(itm => itm.Id).ToList();

            AsyncWorker.Execute(
              () => GetCustomersByTickets(
              new GetCustomersByTicketsRequest()
              {
                  TicketStatusList = new List<int>() { 1, 4 },
                  CustomerAccountGroupFilter = groups,
                  StartDate = StartDate,
                  EndDate = EndDate
              }),
              response =>
              {
                  if (response.Success)
                  {
                      SetCustomers(response.Customers);
                  }
                  else
                  {
                      MessageBoxHelper.ShowError(response.FailureInformation);
                  }
                  IsLoading = false;
              }, this);
        }

        /// <summary>
        /// Merges fetched customers into Customers. Example: with A and B selected and a result of
        /// B, C, D on page 1, both lists are cleared and copies A' and B' go back into both. C and
        /// D are then appended, while B is skipped because it is already selected. Customers ends
        /// as A', B', C, D and _page becomes 2.
        /// </summary>
        private void SetCustomers(IEnumerable<CustomerListInformation> customers)
        {
            // Copies are taken before the clear below, because the clear empties the collection
            // being read.
            var customerVms = new List<CustomerListDataViewModel>();
            foreach (var item in SelectedCustomers)
            {
                var vm = new CustomerListDataViewModel();
                Mapper.Map(item, vm);
                customerVms.Add(vm);
            }

            // It has 2 cases. (1)When user changes filter...clear everything and load a new list of customers ... Page 1
            // (2)Preserve the selected customers ... Page 2 and above
            if (_page == 1)
            {
                Customers.Clear();
                // Clearing fires the change handler with an empty selection, so no ticket fetch
                // runs for the clear itself.
                SelectedCustomers.Clear();
                foreach (var item in customerVms)
                {
                    Customers.Add(item);
                    // The copies replace the earlier entries in SelectedCustomers, and each add
                    // triggers a ticket fetch.
                    SelectedCustomers.Add(item);
                }
            }

            // Materializes the sequence once, so Any and the filter below do not enumerate it
            // twice.
            var theCustomers = customers as IList<CustomerListInformation> ?? customers.ToList();
            // Deferred query that is evaluated on each Contains call, so it sees SelectedCustomers
            // as it is during the loop.
            var selectedIds = SelectedCustomers.Select(c => c.Id);

            // An empty result leaves the page unchanged.
            if (theCustomers.Any()) _page++;

            foreach (
              CustomerListInformation cus in
                theCustomers.Where(c => !selectedIds.Contains(c.Id)))
            {
                var cus1 = cus.ConvertToType<CustomerListInformation, CustomerListDataViewModel>();
                // The currency code is filled in from the cache when the id is found; otherwise it
                // stays as converted.
                var c = CacheCurrencyRepository.Instance.Get(cus1.CurrencyId);
                if (c != null)
                {
                    cus1.CurrencyCode = c.Code;
                }
                Customers.Add(cus1);
            }
            // Images are mapped over the whole list, including the preserved selections.
            var mapper = new CustomerCollectionImageMapper();
            mapper.Map(Customers);
            InvalidateAllActions();
        }

        private void ClearAllCustomers()
        {
            SelectedCustomers.Clear();
        }

        private void SelectAllCustomers()
        {
            // The clear fetches nothing because the selection is empty. Each add then refetches
            // for the growing selection, so 25 customers mean 25 service calls, the last one
            // covering all 25.
            SelectedCustomers.Clear();
            foreach (var customer in Customers)
            {
                SelectedCustomers.Add(customer);
            }
        }

        /// <summary>
        /// Shows all customers.
        /// </summary>
        internal override void ShowAll()
        {
            ShowAllMethod();
        }

        internal override void TriggerSearch()
        {
        }

        internal override void ShowAllParent()
        {
            //not needed
        }
        #endregion
    }
}
