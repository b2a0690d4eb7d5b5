/*
 * Backs an account-type picker. On construction it loads every account type asynchronously into
 * AccountType and exposes that collection through a filterable CollectionViewSource. When
 * pre-selected ids are given, a second async request fetches those types by id, adds any not yet
 * listed, and then copies the matching items into SelectedAccountType. Both load callbacks add to
 * the same collection under _listLock and skip existing Ids, so the order in which the two
 * requests finish cannot create duplicates. The search text drives the view's filter, and Done
 * sets Success before closing.
 */
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Documents;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shared
{
    public class AccountTypeLookupViewModel : ViewModel, IViewModelExtended
    {
        [DataMember]
        public ObservableCollection<UserDefinedValuesDataModel> AccountType { get; set; }

        /// <summary>
        /// Wraps AccountType; ShowAllAccountTypes assigns a new instance, and the setter's
        /// notification lets bindings pick it up.
        /// </summary>
        private CollectionViewSource _accountTypeListView;
        public CollectionViewSource AccountTypeListView
        {
            get
            {
                return this._accountTypeListView;
            }
            set
            {
                this._accountTypeListView = value;
                NotifyChanged("AccountTypeListView");
            }
        }

        private bool _searchButtonIsEnabled;
        public ObservableCollection<ReportParameterOptionViewModel> AvailableOptions { get; set; }
        public ViewAction ClearFilterAction { get; set; }

        /// <summary>
        /// Derived from ShowProgress rather than stored; the ShowProgress setter also raises the
        /// change for this name, so a binding here updates whenever the flag changes.
        /// </summary>
        public Visibility ProgressVisibility
        {
            get
            {
                return ShowProgress ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public ViewAction RemoveSelectedTypeCommand { get; set; }

        public bool SearchButtonIsEnabled
        {
            get
            {
                return this._searchButtonIsEnabled;
            }
            set
            {
                this._searchButtonIsEnabled = value;
                NotifyChanged("SearchButtonIsEnabled");
            }
        }

        public string SearchButtonToolTip
        {
            get
            {
                return "Please enter a value in the SearchBox \n to activate button";
            }
        }

        public ViewAction SearchCommand { get; set; }

        /// <summary>
        /// Held while checking and adding to AccountType in both load callbacks, so the duplicate
        /// test and the Add happen as one step.
        /// </summary>
        public readonly object _listLock = new object();

        private string _searchString = string.Empty;
        public string SearchString
        {
            get
            {
                return this._searchString;
            }
            // Both branches store and announce the value; only the button state differs. Length is
            // counted after trimming, so " a " (one character) keeps the button disabled while
            // "ab" enables it.
            set
            {
                // Don't allow the search until 2 characters have been entered.
                if (value.Trim().Length >= 2)
                {
                    SearchButtonIsEnabled = true;
                    this._searchString = value;
                    NotifyChanged("SearchString");
                }
                else
                {
                    SearchButtonIsEnabled = false;
                    this._searchString = value;
                    NotifyChanged("SearchString");
                }
            }
        }

        public ViewAction SelectCommand { get; set; }

        private ObservableCollection<UserDefinedValuesDataModel> _selectedAccountType = new ObservableCollection<UserDefinedValuesDataModel>();
        public ObservableCollection<UserDefinedValuesDataModel> SelectedAccountType
        {
            get
            {
                return this._selectedAccountType;
            }
            set
            {
                this._selectedAccountType = value;
            }
        }

        private bool _showProgress;
        public bool ShowProgress
        {
            get
            {
                return this._showProgress;
            }
            set
            {
                this._showProgress = value;
                NotifyChanged("ShowProgress");
                NotifyChanged("ProgressVisibility");
            }
        }

        public bool Success { get; set; }

        public bool IsCancel { get; set; }

        /// <summary>
        /// Starts the full load first, then builds the actions; pre-selected ids come from each
        /// option's GuidValue and are fetched only if at least one option was passed.
        /// </summary>
        public AccountTypeLookupViewModel(ObservableCollection<ReportParameterOptionViewModel> availableOptions = null)
        {
            AvailableOptions = availableOptions;
            AccountType = new ObservableCollection<UserDefinedValuesDataModel>();

            ShowAllAccountTypes();
            LoadActions();
            if (AvailableOptions != null && AvailableOptions.Any())
            {
                // Preload any "Already Selected" Account Types
                LoadSelectedAccountTypes(AvailableOptions.Select(ao => ao.GuidValue).ToList());
            }
        }

        /// <summary>
        /// Same start-up as the other constructor, but it always requests the given ids and leaves
        /// AvailableOptions null.
        /// </summary>
        public AccountTypeLookupViewModel(List<Guid> preSelectedIds)
        {
            AvailableOptions = null;
            AccountType = new ObservableCollection<UserDefinedValuesDataModel>();

            ShowAllAccountTypes();
            LoadActions();
            LoadSelectedAccountTypes(preSelectedIds);
        }

        /// <summary>
        /// Select All, Done and Cancel go into the Actions list, while search, clear and remove are
        /// exposed as separate properties for the view to bind.
        /// </summary>
        private void LoadActions()
        {
            this.Actions.Add(new ViewAction("Select All", false, delegate
            { SelectAllAccountTypes(); return; }, brushResourceKey: "CODE.Framework-Icon-SelectAll"));
            this.Actions.Add(new ViewAction("Done", false, (a, o) => OnDone()));
            this.Actions.Add(new ViewAction("Cancel", false, (a, o) => this.Cancel()));
            // Assigning a new Filter makes the view run the predicate again; SearchString is read
            // as each item is tested, not when this command is created.
            SearchCommand = new ViewAction("Search", false, delegate {
              AccountTypeListView.View.Filter = new Predicate<object>(IsValueId);
            });
            ClearFilterAction = new ViewAction("Clear", false, delegate (IViewAction action, Object o)
            { ClearFilter(); return; });
            RemoveSelectedTypeCommand = new ViewAction("Remove Selected", false, delegate (IViewAction action, Object o) { RemoveSelectedType(); return; });
        }

        private void ClearFilter()
        {
            // Clearing the text first means the reapplied predicate tests against an empty string,
            // which every Text1 contains, so all items show again.
            SearchString = string.Empty;
            AccountTypeListView.View.Filter = new Predicate<object>(IsValueId);
        }

        private bool IsValueId(object obj)
        {
            // Items that are not StandardViewModel are hidden. Matching is a case-insensitive
            // substring test: with SearchString "ECK", an item whose Text1 is "Checking" passes
            // because "checking" contains "eck".
            var value = obj as StandardViewModel;
            if (value == null)
                return false;
            var allowSearch = value.Text1.ToLower().Contains(SearchString.ToLower());

            return allowSearch;
        }

        private static GetUserDefinedListByIdsResponse GetUserDefinedListByIds(GetUserDefinedListByIdsRequest request)
        {
            // A null result, or one of another type, is replaced by the object from
            // PopulateNullResponse, so the callback can read Success without a null check.
            var response = new ServiceHelper().Call<IBackOfficeService>(s => s.GetUserDefinedListByIds(request), false) as GetUserDefinedListByIdsResponse;
            return response ?? ServiceHelper.PopulateNullResponse<GetUserDefinedListByIdsResponse>();
        }

        private void LoadSelectedAccountTypes(List<Guid> preSelectedIds)
        {
            AsyncWorker.Execute<GetUserDefinedListByIdsResponse>(() =>
             {
                 var input = new GetUserDefinedListByIdsRequest { Ids = preSelectedIds };

                 return GetUserDefinedListByIds(input);
             },
             response =>
             {
                 if (response.Success)
                 {
                     foreach (var sourceAccountType in response.UserDefinedListValuesQuickInformation)
                     {
                         // Types already loaded by ShowAllAccountTypes are skipped; the Id is
                         // checked again inside the lock so the test and the Add cannot be split
                         // by the other loader.
                         var dontShow = AccountType.FirstOrDefault(c => c.Id == sourceAccountType.Id);
                         if (dontShow == null)
                         {
                             lock (_listLock)
                             {
                                 var acctType = new UserDefinedValuesDataModel();
                                 Mapper.Map(sourceAccountType, acctType);
                                 if (AccountType.All(type => type.Id != acctType.Id))
                                 {
                                     AccountType.Add(acctType);
                                 }
                             }
                         }
                     }

                     // Preset any Account Types that were already selected
                     SelectAccountTypesFromPreSelected(preSelectedIds);
                 }
                 else
                 {
                     MessageBoxHelper.ShowError(response.FailureInformation);
                 }
             },
             this);
        }

        private void OnDone()
        {
            // Success is set before closing, so code reading the model after the view closes sees
            // the confirmed result.
            Success = true;
            Controller.CloseViewForModel(this);
        }

        private void RemoveSelectedType()
        {
            // Walks backwards so RemoveAt never shifts an index not yet visited: with three items
            // where indexes 1 and 2 are flagged, i=2 and then i=1 are removed and index 0 stays.
            for (int i = SelectedAccountType.Count - 1; i >= 0; i--)
            {
                if (SelectedAccountType[i].IsAccountTypeSelectedForDeletion)
                {
                    SelectedAccountType.RemoveAt(i);
                }
            }
        }

        private void SelectAccountTypesFromPreSelected(List<Guid> preSelectedIds)
        {
            // Null or empty input does nothing. An id is selected only if its type is already in
            // AccountType and not yet selected; ids with no loaded type are skipped.
            if (preSelectedIds != null && preSelectedIds.Any())
            {
                //Set selected as already selected Ids
                foreach (Guid id in preSelectedIds)
                {
                    var inAvailableOptions = AccountType.Any(c => c.Id == id);
                    var inSelectedOptions = SelectedAccountType.Any(c => c.Id == id);
                    if (inAvailableOptions && !inSelectedOptions)
                    {
                        SelectedAccountType.Add(AccountType.FirstOrDefault(c => c.Id == id));
                    }
                }
            }

        }

        private void SelectAllAccountTypes()
        {
            // Selects by Id, so items already chosen, including those added from pre-selected ids,
            // are not added twice.
            foreach (var acctType in AccountType)
            {
                if (SelectedAccountType.All(c => c.Id != acctType.Id))
                {
                    SelectedAccountType.Add(acctType);
                }
            }
        }

        private static GetUserDefinedListValuesQuickInformationResponse GetUserDefinedListValuesQuickInformation(GetUserDefinedListValuesQuickInformationRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(s => s.GetUserDefinedListValuesQuickInformation(request), false) as GetUserDefinedListValuesQuickInformationResponse;
            return response ?? ServiceHelper.PopulateNullResponse<GetUserDefinedListValuesQuickInformationResponse>();
        }

        private void ShowAllAccountTypes()
        {
            // Resetting the search text here also disables the search button. ShowProgress stays
            // true until the callback runs, on success or failure.
            AccountType.Clear();
            SearchString = "";
            ShowProgress = true;

            AsyncWorker.Execute<GetUserDefinedListValuesQuickInformationResponse>(() =>
            {
                var input = new GetUserDefinedListValuesQuickInformationRequest { UserDefined = UserDefinedType.AccountType };

                return GetUserDefinedListValuesQuickInformation(input);
            },
            response =>
            {
                if (response.Success)
                {
                    foreach (var accountType in response.UserDefinedListValues)
                    {
                        lock (_listLock)
                        {
                            var acctType = new UserDefinedValuesDataModel();
                            Mapper.Map(accountType, acctType);

                            // Compares the source item's Id; the mapped copy is added only when no
                            // loaded type has that Id yet.
                            if (AccountType.All(type => type.Id != accountType.Id))
                            {
                                AccountType.Add(acctType);
                            }
                        }
                    }
                }
                else
                {
                    MessageBoxHelper.ShowError(response.FailureInformation);
                }

                ShowProgress = false;
            });
            // Created right after the request starts, not in the callback; it wraps the same
            // AccountType instance, so items added when the response arrives appear in the view.
            AccountTypeListView = new CollectionViewSource { Source = AccountType };
        }
    }
}
