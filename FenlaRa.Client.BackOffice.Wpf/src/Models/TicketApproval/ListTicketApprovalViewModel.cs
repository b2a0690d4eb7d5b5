/*
 * Drives a searchable list of ticket approval lists. ShowAll fetches every list, with inactive
 * ones when IncludeInactive is set, and TriggerSearch fetches matches for the search text. Both
 * run through a background AsyncWorker call to the back-office service and feed
 * SetApprovalCollection, which removes duplicates, orders and maps the results into
 * ApprovalCollection, then selects the first row. Built with a customer id, it keeps only lists
 * containing that customer and offers Close and Skip. Otherwise it offers Add, Edit and return,
 * and Add and Edit reload the data when their view closes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.TicketApproval
{
    [SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces", Justification = "Design time unknown")]

    public class ListTicketApprovalViewModel : SearchViewModel
    {
        /// <summary>
        /// When set, results are limited to lists that include this customer and the toolbar
        /// switches to Close and Skip; it is only assigned in the constructor.
        /// </summary>
        private Guid? _loadedCustomerId = null;
        public ListTicketApprovalViewModel(Guid? custId = null) : base(AutoCompleteType.Approval, true)
        {
            _loadedCustomerId = custId;
            // LoadActions reads _loadedCustomerId, so the id must be stored before this call.
            LoadActions();
        }

        public bool IncludeInactive { get; set; }

        #region Display Properties

        public string IncludeInactiveDisplay
        {
            get { return Classes.Helper.GetTextOptionsText(TextBindingName.lcFIncludeInactive) + "?"; }
        }

        public string ViewTitle
        {
            get { return Classes.Helper.GetTextOptionsText(TextBindingName.lcApprovalViewTitle); }
        }

        public string FilterDisplay
        {
            get { return Classes.Helper.GetTextOptionsText(TextBindingName.lcFFilter) + ": "; }
        }

        #endregion

        private ObservableCollection<Models.TicketApproval.ApprovalListDataViewModel> _ApprovalCollection = new ObservableCollection<Models.TicketApproval.ApprovalListDataViewModel>();

        public ObservableCollection<Models.TicketApproval.ApprovalListDataViewModel> ApprovalCollection
        {
            get { return _ApprovalCollection; }
            set
            {
                _ApprovalCollection = value;
                NotifyChanged("ApprovalCollection");
            }
        }

        Models.TicketApproval.ApprovalListDataViewModel _selectedApproval;
        public Models.TicketApproval.ApprovalListDataViewModel SelectedApproval
        {
            get { return _selectedApproval; }
            set
            {
                _selectedApproval = value;
                // Re-evaluates action availability so that Edit is enabled only while a row is
                // selected.
                InvalidateAllActions();
                NotifyChanged("SelectedApproval");
            }
        }

        private void LoadActions()
        {
            if (_loadedCustomerId.HasValue)
            {
                Actions.Add(new ViewAction (Helper.GetTextOptionsText(TextBindingName.lcFClose), false, (a, o) => { Controller.CloseViewForModel(this); }, brushResourceKey: "CODE.Framework-Icon-ClosePane"));
                Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.lcFSkip), false, (a, o) =>
                {
                    // Skip clears the selection before closing, so SelectedApproval is null after
                    // the view closes, while Close keeps the current selection.
                    SelectedApproval = null;
                    Controller.CloseViewForModel(this);
                }, brushResourceKey: "CODE.Framework-Icon-ClosePane"));
            }
            else
            {
                // If the Add action returns a ViewResult, the list reloads once that view closes.
                Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.lcFAdd).Text, false, (a, o) => { if (Controller.Action("TicketApproval", "Add").Result is ViewResult result) result.ViewClosed += (s, e) => { RefreshData(); }; }, brushResourceKey: "CODE.Framework-Icon-Add"));
                // Edit passes the selected id and is enabled only while SelectedApproval is
                // non-null.
                Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.lcFEdit).Text, false, (a, o) => { if (Controller.Action("TicketApproval", "ApprovalEdit", new BaseModel<Guid>(SelectedApproval.Id)).Result is ViewResult result) result.ViewClosed += (s, e) => { RefreshData(); }; }, (a, o) => SelectedApproval != null, brushResourceKey: "CODE.Framework-Icon-Edit"));
                Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.lcFReturnToLastScreen), false, (a, o) => { Controller.CloseViewForModel(this); }, brushResourceKey: "CODE.Framework-Icon-ClosePane"));
            }
        }

        /// <summary>
        /// Reloads with the current search when there is search text, otherwise loads all lists.
        /// </summary>
        private void RefreshData()
        {
            if (!string.IsNullOrEmpty(SearchString))
            {
                TriggerSearch();
            }
            else
            {
                ShowAll();
            }
        }
        private void SetApprovalCollection(IEnumerable<ApprovalListBasicInformation> approvalCollection)
        {
            // Clearing first makes each load replace the rows instead of appending to them.
            ApprovalCollection.Clear();
            // Keeps the first item for each Id, then orders by user count, highest first. For
            // example, lists with 5, 2 and 0 users appear in that order, and repeated entries for
            // one Id become a single row.
            foreach (var approval in approvalCollection.GroupBy(itm => itm.Id).Select(itm => itm.First()).OrderByDescending(c => c.Users.Count))
            {
                var appModel = FenlaRa.Client.Helpers.FenlaRaMapper.Map<Models.TicketApproval.ApprovalListDataViewModel>(approval, null);

                if (_loadedCustomerId.HasValue)
                {
                    // In customer mode a list is added only if its mapped Customers contain the
                    // loaded customer id.
                    if (!appModel.Customers.Select(c => c.Id).Contains(_loadedCustomerId.Value))
                        continue;
                }

                ApprovalCollection.Add(appModel);
            }

            // Selects the first row, or null when nothing matched; the setter then re-checks the
            // actions.
            SelectedApproval = ApprovalCollection.FirstOrDefault();
        }
        private static GetTicketApprovalListsResponse GetApprovalLists(GetTicketApprovalListsRequest request)
        {
            var helper = new ServiceHelper();

            // A null or differently typed result is replaced by PopulateNullResponse, so callers
            // can read Success without a null check.
            var response = (helper.Call<IBackOfficeService>(service => service.GetTicketApprovalLists(request), false,
                null) as GetTicketApprovalListsResponse) ?? ServiceHelper.PopulateNullResponse<GetTicketApprovalListsResponse>();

            return response;
        }

        internal override void ShowAll()
        {
            // The service call runs in the background; the callback fills the collection on
            // success or shows the failure as an error status.
            CODE.Framework.Wpf.Mvvm.AsyncWorker.Execute(() => GetApprovalLists(new GetTicketApprovalListsRequest { IncludeInactive = IncludeInactive }), response =>
            {
                if (response.Success)
                {
                    SetApprovalCollection(response.ApprovalList);
                    return;
                }

                Classes.Helpers.StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Error, System.Windows.Threading.DispatcherPriority.ApplicationIdle);
            }, this, ModelStatus.Ready);

        }

        private static SearchTicketApprovalResponse SearchTicketApproval(SearchTicketApprovalRequest request)
        {
            var helper = new ServiceHelper();

            var response = (helper.Call<IBackOfficeService>(service => service.SearchTicketApproval(request), false,
                null) as SearchTicketApprovalResponse) ?? ServiceHelper.PopulateNullResponse<SearchTicketApprovalResponse>();

            return response;
        }

        internal override void TriggerSearch()
        {
            // Make sure there is a value to search in.
            if (string.IsNullOrEmpty(SearchString.Trim()))
                return;

            // Only Search on items longer than 1 characters long.
            var searchTokens = SearchString.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            // Tokens of a single character are dropped; for example "a bc d" keeps only "bc".
            var filtered = searchTokens.Where(t => t.Trim().Length > 1).ToArray();

            // When tokens were dropped, the search text is rewritten and the user is notified. If
            // none remain, no search runs and the current rows stay.
            if (searchTokens.Count != filtered.Length)
            {
                // Something got cleaned up.
                SearchString = string.Join(" ", filtered);

                Controller.Notification("Single letters will be ignored in the search", "", "");
                if (filtered.Length == 0)
                    return;
            }

            // Sends the cleaned SearchString, so the request matches the text now shown to the
            // user.
            CODE.Framework.Wpf.Mvvm.AsyncWorker.Execute(() => SearchTicketApproval(new SearchTicketApprovalRequest { SearchText = SearchString, IncludeInactive = IncludeInactive }), response =>
            {
                if (response.Success)
                {
                    // Search results go through the same de-duplication, ordering and customer
                    // filter as ShowAll.
                    SetApprovalCollection(response.Approvals);
                    return;
                }

                Classes.Helpers.StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Error, System.Windows.Threading.DispatcherPriority.ApplicationIdle);
            }, this, ModelStatus.Ready);

        }

        internal override void ShowAllParent()
        {

        }
    }
}
