/*
 * Drives a WPF lookup dialog for picking account managers from a user-defined list. Construction
 * fetches all account managers into AccountManager in the background and wraps that collection in
 * a CollectionViewSource for filtering. When report options are passed in, a second background
 * fetch loads those entries by Id and preselects them into SelectedAccountManager. Both fetch
 * callbacks add to AccountManager under listLock and skip Ids already present, so either may
 * finish first without creating duplicates. The view's actions then filter by SearchString, add
 * all or remove flagged selections, and close the view; only Done sets Success to true.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shared
{
    public class AccountManagerLookupViewModel : ViewModel, IViewModelExtended
    {
        #region Constructors
        public AccountManagerLookupViewModel(ObservableCollection<ReportParameterOptionViewModel> availableOptions = null) {
            AvailableOptions = availableOptions;
            AccountManager   = new ObservableCollection<UserDefinedValuesDataModel>();
            // Must follow the creation of AccountManager, because this call clears that collection
            // and wraps it in the view source.
            ShowAllAccountManagers();

            Actions.Add(new ViewAction("Select All", false, (action, o) => { SelectAllAccountManagers(); }, brushResourceKey: "CODE.Framework-Icon-SelectAll"));
            Actions.Add(new ViewAction("Done", false, (action, o) => OnDone()));
            Actions.Add(new ViewAction("Cancel", false, (action, o) => this.Cancel()));

            SearchCommand = new ViewAction("Search", false,
                (action, o) => {
                    // Reassigning Filter makes the view test every item again; IsValueId reads
                    // SearchString at test time, so the current text is what counts.
                    AccountManagerListView.View.Filter = IsValueId;
                });
            ClearFilterAction = new ViewAction("Clear", false,
                (action, o) => {
                    ClearFilter();
                });
            RemoveSelectedManagersCommand = new ViewAction("Remove Selected", false,
                (action, o) => {
                    RemoveSelectedManagers();
                });

            // Runs after ShowAllAccountManagers has started its request, so both requests can be
            // in flight at once.
            LoadSelectedAccountManagers();
        }
        #endregion

        public ObservableCollection<UserDefinedValuesDataModel> AccountManager { get; set; }

        public CollectionViewSource AccountManagerListView {
            get { return accountManagerListView; }
            set {
                accountManagerListView = value;
                NotifyChanged("AccountManagerListView");
            }
        }

        public ObservableCollection<ReportParameterOptionViewModel> AvailableOptions { get; set; }

        public ViewAction ClearFilterAction { get; set; }

        public Visibility ProgressVisibility {
            get { return ShowProgress ? Visibility.Visible : Visibility.Collapsed; }
        }

        public ViewAction RemoveSelectedManagersCommand { get; set; }

        public bool SearchButtonIsEnabled {
            get { return searchButtonIsEnabled; }
            set {
                searchButtonIsEnabled = value;
                NotifyChanged("SearchButtonIsEnabled");
            }
        }

        public string SearchButtonToolTip {
            get { return "Please enter a value in the SearchBox \n to activate button"; }
        }

        public ViewAction SearchCommand { get; set; }

        public string SearchString {
            get { return searchString; }
            set {
                // Length is measured after trimming, but the untrimmed value is stored. For
                // example, " a " trims to "a" (length 1) and leaves Search disabled, while "ab"
                // enables it. Callers must pass a non-null value, because Trim is called on it.
                if (value.Trim().Length < 2) {
                    SearchButtonIsEnabled = false;
                    searchString          = value;
                    NotifyChanged("SearchString");
                    return;
                }
                SearchButtonIsEnabled = true;
                searchString          = value;
                NotifyChanged("SearchString");
            }
        }
        public ViewAction SelectCommand { get; set; }

        /// <summary>
        /// The setter raises no change notification, so a replaced collection is not announced to
        /// bindings.
        /// </summary>
        public ObservableCollection<UserDefinedValuesDataModel> SelectedAccountManager {
            get { return selectedAccountManager; }
            set { selectedAccountManager = value; }
        }

        public bool ShowProgress {
            get { return showProgress; }
            set {
                showProgress = value;
                NotifyChanged("ShowProgress");
                // ProgressVisibility is computed from ShowProgress, so its change is raised here
                // as well.
                NotifyChanged("ProgressVisibility");
            }
        }

        public bool Success { get; set; }
        public bool IsCancel { get; set; }
        #region Fields

        CollectionViewSource accountManagerListView;
        /// <summary>
        /// Guards the check-then-add on AccountManager in both fetch callbacks.
        /// </summary>
        readonly object listLock = new object();
        bool searchButtonIsEnabled;
        string searchString = string.Empty;
        ObservableCollection<UserDefinedValuesDataModel> selectedAccountManager = new ObservableCollection<UserDefinedValuesDataModel>();
        bool showProgress;

        #endregion

        #region Methods

        void ClearFilter()
        {
            // An empty string disables the Search button through the setter, and every Text1
            // contains "", so all StandardViewModel items pass the filter again.
            SearchString = string.Empty;
            AccountManagerListView.View.Filter = IsValueId;
        }

        bool IsValueId(object obj)
        {
            var glAccountValueModel = obj as StandardViewModel;

            if (glAccountValueModel == null) return false;

            // The match is a case-insensitive substring test, because both sides are lowered. For
            // example, "sM" matches Text1 "John Smith". Items that are not a StandardViewModel are
            // hidden.
            if (glAccountValueModel.Text1.ToLower().Contains(SearchString.ToLower()))
            {
                return true;
            }

            return false;
        }

        static GetUserDefinedListByIdsResponse GetUserDefinedListByIds(GetUserDefinedListByIdsRequest request) {
            var serviceHelper = new ServiceHelper();

            var serviceResponse  = serviceHelper.Call<IBackOfficeService>(service => service.GetUserDefinedListByIds(request));
            var typedSoapResponse = serviceResponse as GetUserDefinedListByIdsResponse;

            // The as cast yields null both when the service returns null and when it returns
            // another type, so either case is replaced by the populated fallback.
            if (typedSoapResponse == null) typedSoapResponse = ServiceHelper.PopulateNullResponse<GetUserDefinedListByIdsResponse>();

            return typedSoapResponse;
        }

        void LoadSelectedAccountManagers()
        {
            if (AvailableOptions != null && AvailableOptions.Any()) {
                // Sends one request whose Ids are the GuidValue of every option.
                AsyncWorker.Execute(() => GetUserDefinedListByIds(new GetUserDefinedListByIdsRequest {Ids = AvailableOptions.Select(ao => ao.GuidValue).ToList()}),

                                    (response) => {
                                        if (response.Success) {
                                            foreach (UserDefinedListValueQuickInformation sourceAccountManager in  response.UserDefinedListValuesQuickInformation) {
                                                // This first check skips known entries without
                                                // taking the lock.
                                                var existingAccountManager = AccountManager.FirstOrDefault(c => c.Id == sourceAccountManager.Id);
                                                if (existingAccountManager == null) {
                                                    lock (listLock) {
                                                        var account = new UserDefinedValuesDataModel();
                                                        Mapper.Map(sourceAccountManager, account);
                                                        // The check is repeated inside the lock because the
                                                        // callback in ShowAllAccountManagers may have added
                                                        // the same Id in the meantime.
                                                        if (!AccountManager.Any(am => am.Id == account.Id)) {
                                                            AccountManager.Add(account);
                                                        }
                                                    }
                                                }
                                            }

                                            // Runs after the additions so that options whose
                                            // entries just arrived can be selected; it is skipped
                                            // when the response fails.
                                            SelectAccountManagersFromAvailableOptions();
                                        }
                                        else {
                                            MessageBoxHelper.ShowError(response.FailureInformation);
                                        }
                                    }, this);
            }
        }

        void OnDone() {
            Success = true;
            Controller.CloseViewForModel(this);
        }

        void RemoveSelectedManagers()
        {
            // Iterates backwards so RemoveAt does not shift items that are not yet visited. For
            // example, with three items flagged at indexes 1 and 2, index 2 is removed and then
            // index 1, leaving index 0.
            for (int i = SelectedAccountManager.Count - 1;
                     i >= 0; i--) {
                if (SelectedAccountManager[i].IsAccountManagerSelectedForDeletion) {
                    SelectedAccountManager.RemoveAt(i);
                }
            }
        }

        void SelectAccountManagersFromAvailableOptions()
        {
            if (AvailableOptions != null && AvailableOptions.Any()) {
                foreach (var availableOption in AvailableOptions) {
                    // An option counts as selectable only if its Id is among the loaded
                    // AccountManager entries; options absent from both responses stay unselected.
                    bool availableOptionIsSelectable = AccountManager.Any(c => c.Id == availableOption.GuidValue);
                    bool availableOptionIsSelected   = SelectedAccountManager.Any(c => c.Id == availableOption.GuidValue);
                    if (availableOptionIsSelectable && !availableOptionIsSelected) {
                        // Adds the same instance held in AccountManager, not a new object, and
                        // FirstOrDefault finds it because the selectable check passed.
                        SelectedAccountManager.Add(AccountManager.FirstOrDefault(c => c.Id == availableOption.GuidValue));
                    }
                }
            }
        }

        /// <summary>
        /// Adds every loaded entry whose Id is not already selected, so a second call or prior
        /// preselection leaves no duplicates in SelectedAccountManager.
        /// </summary>
        void SelectAllAccountManagers() {
            foreach (var accountManager in AccountManager) {
                // All returns true on an empty selection, so the first call adds every entry.
                if (SelectedAccountManager.All(c => c.Id != accountManager.Id)) {
                    SelectedAccountManager.Add(accountManager);
                }
            }
        }

        static GetUserDefinedListValuesQuickInformationResponse GetUserDefinedListValuesQuickInformation(GetUserDefinedListValuesQuickInformationRequest request) {
            var serviceHelper = new ServiceHelper();

            var serviceResponse  = serviceHelper.Call<IBackOfficeService>(service => service.GetUserDefinedListValuesQuickInformation(request));
            var typedSoapResponse = serviceResponse as GetUserDefinedListValuesQuickInformationResponse;

            if (typedSoapResponse == null) typedSoapResponse = ServiceHelper.PopulateNullResponse<GetUserDefinedListValuesQuickInformationResponse>();

            return typedSoapResponse;
        }

        void ShowAllAccountManagers() {
            // Clearing discards entries from any earlier load before the new request starts.
            AccountManager.Clear();
            // Setting the empty string also turns SearchButtonIsEnabled off through the setter.
            SearchString = "";
            ShowProgress = true;

            AsyncWorker.Execute(
                                () => GetUserDefinedListValuesQuickInformation(new GetUserDefinedListValuesQuickInformationRequest {UserDefined = UserDefinedType.AccountManager}), (response) => {
                                    if (response.Success) {
                                        foreach (UserDefinedListValueQuickInformation acctManager in response.UserDefinedListValues) {
                                            lock (listLock) {
                                                var newAccountManager = new UserDefinedValuesDataModel();
                                                Mapper.Map(acctManager, newAccountManager);
                                                // Skips Ids that LoadSelectedAccountManagers may
                                                // already have added.
                                                if (AccountManager.All(am => am.Id != newAccountManager.Id)) {
                                                    AccountManager.Add(newAccountManager);
                                                }
                                            }
                                        }
                                    }
                                    else {
                                        MessageBoxHelper.ShowError(response.FailureInformation);
                                    }
                                    // Runs on both success and failure, so the progress indicator
                                    // is always hidden once the response arrives.
                                    ShowProgress = false;
                                });

            // Assigned right away rather than in the callback; the view wraps the same collection,
            // so items the callback adds later appear in it. Replacing the source also drops any
            // filter set on the previous view.
            AccountManagerListView = new CollectionViewSource { Source = AccountManager };
        }

        #endregion
    }
}
