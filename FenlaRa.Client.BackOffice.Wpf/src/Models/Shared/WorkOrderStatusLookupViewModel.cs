/*
 * Lets the user pick one or more work order statuses in a lookup view and reports whether the
 * choice was confirmed. The full list is built from the WorkOrderStatus enum and wrapped in a
 * CollectionViewSource, which the search and clear commands filter by a text match on
 * SearchString. Chosen items are kept in a separate selected collection. Construction fills the
 * list first and only then pre-selects statuses matching the passed-in options, because that
 * matching looks items up in the built list.
 */
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Service.Contracts.BackOffice;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shared
{
    /// <summary>
    /// Select All, Done and Cancel go into the inherited Actions list, while the search, clear and
    /// remove commands are exposed as separate properties for individual binding.
    /// </summary>
    public class WorkOrderStatusLookupViewModel : ViewModel, IViewModelExtended
    {
        /// <summary>
        /// May be null, in which case no statuses are pre-selected.
        /// </summary>
        public ObservableCollection<ReportParameterOptionViewModel> AvailableOptions { get; set; }
        public bool IsCancel { get; set; }

        public ViewAction ClearFilterAction { get; set; }

        public ViewAction RemoveSelectedTypeCommand { get; set; }

        private bool _searchButtonIsEnabled;
        public bool SearchButtonIsEnabled
        {
            get { return _searchButtonIsEnabled; }
            set
            {
                _searchButtonIsEnabled = value;
                NotifyChanged("SearchButtonIsEnabled");
            }
        }

        public string SearchButtonToolTip
        {
            get { return "Please enter a value in the SearchBox \n to activate button"; }
        }

        public ViewAction SearchCommand { get; set; }

        /// <summary>
        /// Starts empty, so the first filter applied keeps every StandardViewModel item.
        /// </summary>
        private string _searchString = string.Empty;
        public string SearchString
        {
            get
            {
                return _searchString;
            }
            set
            {
                // Two non-blank characters are needed to enable search: "ab" enables it, " a "
                // trims to "a" and disables it. In both cases the untrimmed text is stored and
                // announced.
                if (value.Trim().Length >= 2)
                {
                    SearchButtonIsEnabled = true;
                    _searchString = value;
                    NotifyChanged("SearchString");
                }
                else
                {
                    SearchButtonIsEnabled = false;
                    _searchString = value;
                    NotifyChanged("SearchString");
                }
            }
        }

        public ViewAction SelectCommand { get; set; }

        /// <summary>
        /// Within this class, items are added only from WorkOrderStatuses, so Contains and removal
        /// act on those same instances.
        /// </summary>
        private ObservableCollection<WorkOrderStatusDataModel> _selectedWorkOrderStatus = new ObservableCollection<WorkOrderStatusDataModel>();
        public ObservableCollection<WorkOrderStatusDataModel> SelectedWorkOrderStatuses
        {
            get { return _selectedWorkOrderStatus; }
            set { _selectedWorkOrderStatus = value; }
        }

        /// <summary>
        /// Set true only by Done, so a caller reading it after the view closes can tell
        /// confirmation apart from Cancel.
        /// </summary>
        public bool Success { get; set; }

        /// <summary>
        /// ShowAllWorkOrderStatuses replaces this whole object, so the setter notifies to make the
        /// view rebind.
        /// </summary>
        private CollectionViewSource _WorkOrderStatusListView;

        public CollectionViewSource WorkOrderStatusListView
        {
            get { return _WorkOrderStatusListView; }
            set
            {
                _WorkOrderStatusListView = value;
                NotifyChanged("WorkOrderStatusListView");
            }
        }
        
      

        public ObservableCollection<WorkOrderStatusDataModel> WorkOrderStatuses { get; set; }

        //**********************************Constructor******************************************
        public WorkOrderStatusLookupViewModel(ObservableCollection<ReportParameterOptionViewModel> availableOptions = null)
        {
            // WorkOrderStatuses must exist before ShowAllWorkOrderStatuses clears and fills it,
            // and the pre-selection at the end needs that filled list.
            AvailableOptions = availableOptions;
            WorkOrderStatuses = new ObservableCollection<WorkOrderStatusDataModel>();
            ShowAllWorkOrderStatuses();

            //****************************View Actions***************************
                    Actions.Add(new ViewAction("Select All", false,
                            (action, o) =>
                            {
                                SelectAllWorkOrderStatuses();
                            },
                             null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-SelectAll", "", "", 10000, ' ', System.Windows.Input.Key.None, System.Windows.Input.ModifierKeys.None, ' ', false, false, ""));

                    Actions.Add(new ViewAction("Done", false,
                            (action, o) =>
                            {
                               OnDone();
                            },
                            null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "", "", "", 10000, ' ', System.Windows.Input.Key.None, System.Windows.Input.ModifierKeys.None, ' ', false, false, ""));

                Actions.Add(new ViewAction("Cancel", false,
                      (a, o) => this.Cancel(),
                      null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "", "", "", 10000, ' ', System.Windows.Input.Key.None, System.Windows.Input.ModifierKeys.None, ' ', false, false, ""));

            SearchCommand =
         new ViewAction("Search", false, (a, o) =>
         {
             // Assigning a predicate makes the view re-evaluate every item against the current
             // SearchString.
             WorkOrderStatusListView.View.Filter = IsValueId;
         },
          null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "", "", "", 10000, ' ', System.Windows.Input.Key.None, System.Windows.Input.ModifierKeys.None, ' ', false, false, "");

            ClearFilterAction =
          new ViewAction("Clear", false, (action, o) => this.ClearFilter(),
           null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "", "", "", 10000, ' ', System.Windows.Input.Key.None,
                    System.Windows.Input.ModifierKeys.None, ' ', false, false, "");


            RemoveSelectedTypeCommand =
         new ViewAction("Remove Selected", false, (action, o) => RemoveSelectedType(),
          null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "", "", "", 10000, ' ', System.Windows.Input.Key.None,
                   System.Windows.Input.ModifierKeys.None, ' ', false, false, "");


            // Runs last so options can be matched against the complete status list.
            SelectWorkOrderStatusesFromAvailableOptions();
        }

        #region Methods
        private void ClearFilter()
        {
            SearchString = string.Empty;
            // With SearchString empty, Contains("") is true for every StandardViewModel item, so
            // reapplying the filter shows all of them again.
            WorkOrderStatusListView.View.Filter = IsValueId;
        }

        /// <summary>
        /// Items that are not StandardViewModel are always hidden. Matching ignores case, so a
        /// search for "PE" keeps an item whose Text1 is "Open".
        /// </summary>
        private bool IsValueId(object obj)
        {
                if (obj is StandardViewModel)
                {
                    if (((StandardViewModel)obj).Text1.ToLower().Contains(SearchString.ToLower()))
                        return true;

                    return false;
                }

            return false;
        }

        private void OnDone()
        {
            Success = true;
            // Closing comes after Success is set, so anything reacting to the close already sees
            // the confirmed state.
            CODE.Framework.Wpf.Mvvm.Controller.CloseViewForModel(this);
        }

        private void RemoveSelectedType()
        {
            // Walking backward means RemoveAt only shifts items already visited. A forward loop
            // would skip the element after each removed one.
            for (int i = SelectedWorkOrderStatuses.Count - 1; i >= 0; i--)
            {
                if (SelectedWorkOrderStatuses[i].IsWorkOrderStatuseselectedForDeletion == true)
                {
                    SelectedWorkOrderStatuses.RemoveAt(i);
                }
            }
        }

        private void SelectAllWorkOrderStatuses()
        {
            foreach (var selected in WorkOrderStatuses)
            {
                // Prevents duplicates when Select All runs again or after statuses were
                // pre-selected.
                if (!SelectedWorkOrderStatuses.Contains(selected))
                    SelectedWorkOrderStatuses.Add(selected);
            }
        }

        private void SelectWorkOrderStatusesFromAvailableOptions()
        {
            if (AvailableOptions != null)
            {
                foreach (var availableOption in AvailableOptions)
                {
                    // Value holds the item's position in the enum list, so an option with
                    // EnumValue 2 selects the third status. Options with no matching status are
                    // ignored, and statuses already selected are skipped.
                    var addMyOption = WorkOrderStatuses.Any(c => c.Value == availableOption.EnumValue);

                    var isAlreadySelected =
                        SelectedWorkOrderStatuses.Any(c => c.Value == availableOption.EnumValue);
                    if (addMyOption && !isAlreadySelected)
                    {
                        // This cannot yield null, because the Any check above confirmed that a
                        // match exists.
                        SelectedWorkOrderStatuses.Add(WorkOrderStatuses.FirstOrDefault(
                            c => c.Value == availableOption.EnumValue));
                    }
                }
            }
        }

        private void ShowAllWorkOrderStatuses()
        {
            // Clearing first keeps repeated calls from duplicating entries.
            WorkOrderStatuses.Clear();
            // Also disables the search button, since an empty string is shorter than two
            // characters.
            SearchString = "";
            var workOrderStatuses = EnumSupport.GetEnumForBinding<WorkOrderStatus>();
            foreach (var itemtype in workOrderStatuses)
            {
                var newWorkOrderStatus = new WorkOrderStatusDataModel();
                // IndexOf returns the first position that matches, so with distinct entries the
                // third item gets 2. The index is written before mapping so the copy carries it.
                var index = workOrderStatuses.IndexOf(itemtype);

                itemtype.Value = index;
                Mapper.Map(itemtype, newWorkOrderStatus);
                WorkOrderStatuses.Add(newWorkOrderStatus);
            }

        
            // The new source has no filter, so all statuses show until a search is run, and the
            // setter notifies the view.
            WorkOrderStatusListView = new CollectionViewSource() { Source = WorkOrderStatuses };
        }

        #endregion
    }
}
