/*
 * Looks up ticket approval lists from the back-office service and fills ApprovalCollection, either
 * with every list or with the matches for the current search text. The constructor's optional
 * customer id switches the lookup into a per-customer mode: that mode adds an Add action, swaps
 * which of the Single/Multiple sections is visible and drops lists already linked to that
 * customer. ShowAll and TriggerSearch each start a background service call through AsyncWorker,
 * and its callback hands the returned rows to SetApprovalCollection or shows the failure as a
 * status message. Closing the Add modal reloads through RefreshData, which picks search or
 * show-all from the current SearchString.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.Helpers;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.TicketApproval
{
    public class TicketApprovalLookupViewModel : SearchViewModel
    {
        private ObservableCollection<ApprovalListDataViewModel> _ApprovalCollection = new ObservableCollection<ApprovalListDataViewModel>();
        private ObservableCollection<ApprovalListDataViewModel> _selectedApprovals = new ObservableCollection<ApprovalListDataViewModel>();

        /// <summary>
        /// Null means the plain lookup; a value means approvals are being picked for that customer,
        /// which drives both visibility properties, the Add action and the row filter in
        /// SetApprovalCollection.
        /// </summary>
        private Guid? _loadedCustomerId;

        /// <summary>
        /// Initializes a new instance of the <see cref="TicketApprovalLookupViewModel" /> class.
        /// </summary>
        public TicketApprovalLookupViewModel(Guid? custId=null) : base(AutoCompleteType.Approval, true)
        {
            _loadedCustomerId = custId;

            // Both visibility properties are computed from _loadedCustomerId, so they are raised
            // only after it has been assigned.
            NotifyChanged("SingleVisibility");
            NotifyChanged("MultipleVisibility");

            LoadActions();
        }

        public Visibility SingleVisibility
        {
            get
            {
                return _loadedCustomerId == null ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public Visibility MultipleVisibility
        {
            get
            {
                // Always the opposite of SingleVisibility, so exactly one of the two sections is
                // visible.
                return _loadedCustomerId == null ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        public bool IncludeInactive { get; set; }

        public string IncludeInactiveDisplay
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.InactiveQ) + "?";
            }
        }

        public string ViewTitle
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.TicketApprovalLabel);
            }
        }

        public string FilterDisplay
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.Filter) + ": ";
            }
        }

        /// <summary>
        /// Observable list of approvals
        /// </summary>
        /// <value>Approval collection</value>
        public ObservableCollection<ApprovalListDataViewModel> ApprovalCollection
        {
            get { return _ApprovalCollection; }
            set
            {
                _ApprovalCollection = value;
                NotifyChanged("ApprovalCollection");
            }
        }


        /// <summary>
        /// Gets or sets the currently selected approval.
        /// </summary>
        /// <value>The selected approval.</value>
        public ApprovalListDataViewModel SelectedApproval { get; set; }

        /// <summary>
        /// Gets or sets the selected approvals.
        /// </summary>
        /// <value>The selected approvals.</value>
        public ObservableCollection<ApprovalListDataViewModel> SelectedApprovals
        {
            get { return _selectedApprovals; }
            set
            {
                _selectedApprovals = value;
                // Actions are invalidated before the change notification so their state is
                // re-evaluated against the replaced selection.
                InvalidateAllActions();
                NotifyChanged("SelectedApprovals");
            }
        }

        /// <summary>
        /// Loads the actions.
        /// </summary>
        private void LoadActions()
        {
            // The Add action exists only in per-customer mode; the Cancel and Select actions are
            // added in both modes.
            if (_loadedCustomerId.HasValue)
            {
                Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Add).Text, false, (action, record) =>
                {
                    // If the action result is not a ViewResult, no close handler is attached and
                    // the list is not refreshed afterwards.
                    var v = Controller.Action("TicketApproval", "AddModal", null).Result as ViewResult;
                    if (v != null)
                    {
                        // Reloads once the modal closes so that lists created in it can appear.
                        v.ViewClosed += (s, e) => RefreshData();
                    }

                }, null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Add"));
            }

            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.CancelButton), false, (action, record) => Controller.CloseViewForModel(this), null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-ClosePane"));
            // Select closes the view and keeps both selections, so the caller can read
            // SelectedApprovals and SelectedApproval.
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.SelectButton), false, (action, record) => Controller.CloseViewForModel(this), null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-ClosePane"));
        }


        private void RefreshData()
        {
            // A whitespace-only SearchString takes the search branch, where TriggerSearchMethod
            // returns early, so nothing is reloaded.
            if (!string.IsNullOrEmpty(SearchString)) TriggerSearch();
            else ShowAll();
        }

        private void SetApprovalCollection(IEnumerable<ApprovalListBasicInformation> approvalCollection)
        {
            ApprovalCollection.Clear();
            // The selection is emptied along with the rows so it never holds items that are no
            // longer shown; it can be null because the property setter accepts null.
            if (SelectedApprovals != null) SelectedApprovals.Clear();
            // Rows are de-duplicated by Id, keeping the first occurrence, then ordered by user
            // count, highest first. For input A(1 user), A(4 users), B(3 users), A keeps its
            // 1-user record, giving the order B then A.
            foreach (var itm in approvalCollection.GroupBy(itm => itm.Id).Select(itm => itm.First()).OrderByDescending(c => c.Users.Count()))
            {
                var approvalVm = FenlaRaMapper.Map<ApprovalListDataViewModel>(itm);

                if (_loadedCustomerId.HasValue)
                {
                    // In per-customer mode, lists that already contain the customer are skipped,
                    // so only lists it could still be added to remain.
                    if (approvalVm.Customers.Select(c => c.Id).Contains(_loadedCustomerId.Value)) continue;
                }

                ApprovalCollection.Add(approvalVm);
            }
        }


        private static GetTicketApprovalListsResponse GetApprovalLists(GetTicketApprovalListsRequest request)
        {
            // A null result, or one of another type, is replaced by
            // ServiceHelper.PopulateNullResponse, so the callback reads Success from that object
            // instead of dereferencing null.
            return (new ServiceHelper().Call<IBackOfficeService>(service => service.GetTicketApprovalLists(request)) as GetTicketApprovalListsResponse) ?? ServiceHelper.PopulateNullResponse<GetTicketApprovalListsResponse>();
        }

        private void ShowAllMethod()
        {
            // The first delegate makes the service call and the second receives its response;
            // IncludeInactive is read when the call starts, so later toggles need another load.
            AsyncWorker.Execute(
                () => GetApprovalLists(new GetTicketApprovalListsRequest { IncludeInactive = IncludeInactive }),
                response =>
                {
                    if (response.Success)
                    {
                        SetApprovalCollection(response.ApprovalList);
                    }
                    else StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Error,
                        DispatcherPriority.ApplicationIdle);
                }, this);
        }

        private static SearchTicketApprovalResponse SearchTicketApproval(SearchTicketApprovalRequest request)
        {
            return (new ServiceHelper().Call<IBackOfficeService>(service => service.SearchTicketApproval(request)) as SearchTicketApprovalResponse) ?? ServiceHelper.PopulateNullResponse<SearchTicketApprovalResponse>();
        }

        private void TriggerSearchMethod()
        {
            // Whitespace-only text starts no search and leaves the current rows in place.
            if (string.IsNullOrEmpty(SearchString.Trim())) return;

            //Remove single character words from search
            var split = SearchString.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            // Words of one character are dropped. For "a ab c" the split gives three words and the
            // filter keeps only "ab".
            var newSplit = split.Where(t => t.Trim().Length > 1).ToArray();
            if (split.Count != newSplit.Length)
            {
                // The filtered text is written back so the request sends it. For "a ab c" this
                // gives "ab", and the user is told single letters are ignored.
                SearchString = string.Join(" ", newSplit);
                Controller.Notification("Single letters will be ignored in the search");
                // When every word was a single letter, as in "a b", SearchString becomes empty and
                // no request is made.
                if (newSplit.Length == 0)
                    return;
            }

            AsyncWorker.Execute(
            () => SearchTicketApproval(new SearchTicketApprovalRequest { SearchText = SearchString, IncludeInactive = IncludeInactive }),
            response =>
            {
                if (response.Success)
                {
                    // Search results go through the same de-duplication, ordering and customer
                    // filter as the show-all path.
                    SetApprovalCollection(response.Approvals);
                }
                else StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Error,
                    DispatcherPriority.ApplicationIdle);
            }, this);
        }


        #region Overrides of SearchViewModel

        internal override void ShowAll()
        {
            ShowAllMethod();
        }

        internal override void TriggerSearch()
        {
            TriggerSearchMethod();
        }

        internal override void ShowAllParent()
        {
        }

        #endregion
    }
}
