/*
 * A lookup dialog for choosing customer industries from a searchable list. The constructor starts
 * two asynchronous service calls. One loads every customer industry value into CustomerIndustry,
 * which a CollectionViewSource wraps for filtering. The other loads the values whose ids appear in
 * AvailableOptions, adds any that are missing from the list, and then puts those values into
 * SelectedCustomerIndustry. Both callbacks add to the same collection under _listLock and skip any
 * id already present, so each id appears once. Done sets Success before closing the view; Remove
 * Selected drops flagged entries from the selection.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Linq.Expressions;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shared
{
    public class CustomerIndustryLookupViewModel : ViewModel, IViewModelExtended
    {
        #region Constructor

        /// <summary>
        /// availableOptions may be null, and then no preselection request is sent. Entries are
        /// matched by their GuidValue against industry ids.
        /// </summary>
        public CustomerIndustryLookupViewModel(ObservableCollection<ReportParameterOptionViewModel> availableOptions = null)
        {
            AvailableOptions = availableOptions;

            CustomerIndustry = new ObservableCollection<UserDefinedValuesDataModel>();

            // Runs before the actions are created and before LoadSelectedCustomerIndustries, so
            // CustomerIndustryListView already exists when Search or Clear can set its filter.
            ShowAllCustomerIndustries();

            Actions.Add(new ViewAction("Select All", execute: (a, o) => SelectAllCustomerIndustries(), brushResourceKey: "CODE.Framework-Icon-SelectAll"));
            Actions.Add(new ViewAction("Done", execute: (a, o) => OnDone()));
            Actions.Add(new ViewAction("Cancel", execute: (a, o) => this.Cancel(null)));

            // Assigning Filter makes the view reapply IsValueId with the current SearchString.
            SearchCommand = new ViewAction("Search", execute: (a, o) => CustomerIndustryListView.View.Filter = IsValueId);
            ClearFilterAction = new ViewAction("Clear", execute: (action, o) => ClearFilter());

            RemoveSelectedIndustriesCommand = new ViewAction("Remove Selected", execute: (action, o) => RemoveSelectedIndustries());

            LoadSelectedCustomerIndustries();
        }

        #endregion

        #region Fields

        /// <summary>
        /// Guards the check-then-add steps on CustomerIndustry in both load callbacks.
        /// </summary>
        private readonly object _listLock = new object();

        private string _searchString = String.Empty;

        /// <summary>
        /// Initialized at declaration, so SelectedCustomerIndustry is never null unless a caller
        /// assigns null.
        /// </summary>
        private ObservableCollection<UserDefinedValuesDataModel> _selectedCustomerIndustry = new ObservableCollection<UserDefinedValuesDataModel>();

        #endregion

        #region Properties

        public ObservableCollection<UserDefinedValuesDataModel> CustomerIndustry { get; set; }

        private CollectionViewSource _customerIndustryListView;
        public CollectionViewSource CustomerIndustryListView
        {
            get { return _customerIndustryListView; }
            set { _customerIndustryListView = value; NotifyChanged("CustomerIndustryListView"); }
        }

        public ObservableCollection<ReportParameterOptionViewModel> AvailableOptions { get; set; }

        public ViewAction ClearFilterAction { get; set; }

        public Visibility ProgressVisibility
        {
            get
            {
                if (ShowProgress)
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }

        public ViewAction RemoveSelectedIndustriesCommand { get; set; }

        private bool _searchButtonIsEnabled;
        public bool SearchButtonIsEnabled
        {
            get { return _searchButtonIsEnabled; }
            set { _searchButtonIsEnabled = value; NotifyChanged("SearchButtonIsEnabled"); }
        }

        public string SearchButtonToolTip
        {
            get
            {
                return "Please enter a value in the SearchBox \n to activate button";
            }
        }

        public ViewAction SearchCommand { get; set; }

        public string SearchString
        {
            get { return _searchString; }
            set
            {
                // Search is enabled only when the trimmed text has at least two characters. For
                // example, " a " trims to "a" (length 1) and disables it, while "ab" enables it.
                // The untrimmed value is stored in both cases.
                if (value.Trim().Length < 2)
                {
                    SearchButtonIsEnabled = false;
                    _searchString = value;
                    NotifyChanged("SearchString");
                }
                else
                {
                    SearchButtonIsEnabled = true;
                    _searchString = value;
                    NotifyChanged("SearchString");
                }
            }
        }

        public ViewAction SelectCommand { get; set; }

         public ObservableCollection<UserDefinedValuesDataModel> SelectedCustomerIndustry
        {
            get { return _selectedCustomerIndustry; }
            set { _selectedCustomerIndustry = value; }
        }

        private bool _showProgress;
        public bool ShowProgress
        {
            get
            {
                return _showProgress;
            }
            set
            {
                // ProgressVisibility is derived from this flag, so both property names are raised
                // together.
                _showProgress = value;
                NotifyChanged("ShowProgress");
                NotifyChanged("ProgressVisibility");
            }
        }

        public bool Success { get; set; }

        public bool IsCancel { get; set; }

        #endregion

        #region Methods

         /// <summary>
         /// Resetting SearchString to empty and then reassigning the filter makes every item that
         /// is a StandardViewModel pass, because any string contains the empty string.
         /// </summary>
         private void ClearFilter()
        {
            this.SearchString = string.Empty;
            this.CustomerIndustryListView.View.Filter = IsValueId;
        }

        /// <summary>
        /// Items that are not a StandardViewModel are always hidden. The match is a
        /// case-insensitive substring test on Text1. For example, SearchString "con" matches a
        /// Text1 of "Construction".
        /// </summary>
        private bool IsValueId(object obj)
        {
            var act = obj as StandardViewModel;

            if (act == null)
                return false;

            if (act.Text1.ToLower().Contains(SearchString.ToLower()))
                return true;

            return false;

        }

         /// <summary>
         /// A null service result is replaced with the response from PopulateNullResponse, so
         /// callbacks can read Success without a null check.
         /// </summary>
         private static GetUserDefinedListByIdsResponse GetUserDefinedListByIds(GetUserDefinedListByIdsRequest request)
         {
             var response =
                 new ServiceHelper().Call<IBackOfficeService>(service => service.GetUserDefinedListByIds(request)) as
                 GetUserDefinedListByIdsResponse;

             if (response == null)
             {
                 response = ServiceHelper.PopulateNullResponse<GetUserDefinedListByIdsResponse>();
             }

             return response;
         }

         private void LoadSelectedCustomerIndustries()
         {

             // Skipped when there are no options, so no request is sent with an empty id list.
             if (AvailableOptions != null && AvailableOptions.Any())
             {
                 AsyncWorker.Execute(() => GetUserDefinedListByIds(new GetUserDefinedListByIdsRequest
                {
                    Ids = AvailableOptions.Select(ao => ao.GuidValue).ToList()
                }), response =>
                {
                    if (response.Success)
                    {
                        foreach (var sourceCustomerIndustry in response.UserDefinedListValuesQuickInformation)
                        {
                            // The list may already hold these values from the full load, so only
                            // ids not yet present are mapped.
                            if (CustomerIndustry.FirstOrDefault(c => c.Id == sourceCustomerIndustry.Id) == null)
                            {
                                lock (_listLock)
                                {
                                    var customerIndustry = new UserDefinedValuesDataModel();

                                    Mapper.Map(sourceCustomerIndustry, customerIndustry);

                                    // Repeats the id test while holding _listLock, so a value
                                    // added between the outer check and taking the lock is not
                                    // added twice.
                                    if (!CustomerIndustry.Any(am => am.Id == customerIndustry.Id))
                                    {
                                        CustomerIndustry.Add(customerIndustry);
                                    }
                                }
                            }
                        }

                        // Runs only after the returned values have been added, so every id the
                        // service returned can be found in CustomerIndustry when it is selected.
                        SelectCustomerIndustriesFromAvailableOptions();
                    }
                    else
                    {
                        FenlaRa.Client.BackOffice.Wpf.Classes.Helpers.MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                }, this);
             }
         }

        private void OnDone()
        {
            Success = true;
            Controller.CloseViewForModel(this);
        }

        private void RemoveSelectedIndustries()
        {
            // Walks backward so that RemoveAt does not shift the entries not yet visited. With
            // three entries and index 1 removed, index 0 is still checked next.
            for (var i = SelectedCustomerIndustry.Count - 1; i >= 0; i-- )
            {
                if (SelectedCustomerIndustry[i].IsCustomerIndustrySelectedForDeletion)
                {
                    SelectedCustomerIndustry.RemoveAt(i);
                }
            }
        }

         /// <summary>
         /// An option is added to the selection only when its id is in CustomerIndustry and not
         /// already selected. Options with no matching industry are ignored.
         /// </summary>
         private void SelectCustomerIndustriesFromAvailableOptions()
         {
             if (AvailableOptions != null && AvailableOptions.Any())
             {
                 foreach (var availableOption in AvailableOptions)
                 {
                     bool customerIndustry = CustomerIndustry.Any(c => c.Id == availableOption.GuidValue);
                     bool selectedCustomerIndustry = SelectedCustomerIndustry.Any(c => c.Id == availableOption.GuidValue);

                     if (customerIndustry && !selectedCustomerIndustry)
                     {
                         SelectedCustomerIndustry.Add(CustomerIndustry.FirstOrDefault(c => c.Id == availableOption.GuidValue));
                     }
                 }
             }
         }

        private void SelectAllCustomerIndustries()
        {
            foreach (var allIndustry in CustomerIndustry)
            {
                // Compares by id, so clicking Select All again adds nothing new.
                if (SelectedCustomerIndustry.All(s => s.Id != allIndustry.Id))
                {
                    SelectedCustomerIndustry.Add(allIndustry);
                }
            }
        }

         private static GetUserDefinedListValuesQuickInformationResponse GetUserDefinedListValuesQuickInformation(GetUserDefinedListValuesQuickInformationRequest request)
         {
             var response =
                 new ServiceHelper().Call<IBackOfficeService>(
                     service => service.GetUserDefinedListValuesQuickInformation(request)) as
                 GetUserDefinedListValuesQuickInformationResponse;

             if (response == null)
             {
                 response = ServiceHelper.PopulateNullResponse<GetUserDefinedListValuesQuickInformationResponse>();
             }

             return response;
         }

         private void ShowAllCustomerIndustries()
         {
             // Clearing first and resetting SearchString gives a fresh, unfiltered load each time
             // this runs.
             CustomerIndustry.Clear();

             SearchString = "";
             ShowProgress = true;
             AsyncWorker.Execute(() => GetUserDefinedListValuesQuickInformation(new GetUserDefinedListValuesQuickInformationRequest
                 { UserDefined = UserDefinedType.CustomerIndustry }),
                                 response =>
                                 {
                                     if (response.Success)
                                     {
                                         foreach (var sourceCustomerIndustry in response.UserDefinedListValues)
                                         {
                                             lock (_listLock)
                                             {
                                                 var newCustomerIndustry = new UserDefinedValuesDataModel();

                                                 Mapper.Map(sourceCustomerIndustry, newCustomerIndustry);

                                                 // The full list and the by-id load can return the
                                                 // same value, and this id check keeps it from being
                                                 // added twice.
                                                 if (CustomerIndustry.All(am => am.Id != newCustomerIndustry.Id))
                                                 {
                                                     CustomerIndustry.Add(newCustomerIndustry);
                                                 }
                                             }
                                         }
                                     }
                                     else
                                     {
                                         FenlaRa.Client.BackOffice.Wpf.Classes.Helpers.MessageBoxHelper.ShowError(response.FailureInformation);
                                     }
                                     // Runs after both success and failure, so the progress
                                     // indicator is always hidden once the response is handled.
                                     ShowProgress = false;
                                 });

             // The view wraps the same ObservableCollection that the callback fills, so values
             // added after this line still show up in the bound list.
             CustomerIndustryListView = new CollectionViewSource { Source = CustomerIndustry };
         }
        #endregion
    }
}
