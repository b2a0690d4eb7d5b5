/*
 * Lets a user pick container statuses from a fixed list. The constructor builds one data model per
 * DispatchContainerStatus entry and wraps them in a filterable CollectionViewSource. It then
 * preselects entries whose Value matches any passed-in report option, so the list must be filled
 * before that matching runs. Toolbar actions change the SelectedContainerStatuses collection; Done
 * sets Success and closes the view. The search box filters the visible list by text.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Data;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shared
{
    public class ContainerStatusLookupViewModel : ViewModel, IViewModelExtended
    {
        /// <summary>
        /// availableOptions may be null, in which case no statuses are preselected.
        /// </summary>
        public ContainerStatusLookupViewModel(ObservableCollection<ReportParameterOptionViewModel> availableOptions = null)
        {
            AvailableOptions = availableOptions;
            ContainerStatuses = new ObservableCollection<ContainerStatusDataModel>();
            // Must run before SelectContainerStatusesFromAvailableOptions, which looks up matches
            // in ContainerStatuses.
            ShowAllContainerStatuses();

            Actions.Add(new ViewAction("Select All", false, (a, o) => { SelectAllContainerStatuses(); }, brushResourceKey: "CODE.Framework-Icon-SelectAll"));

            Actions.Add(new ViewAction("Done", false, (a, o) => { OnDone(); }));

            Actions.Add(new ViewAction("Cancel", false, (a, o) => this.Cancel(null)));
            // The filter is applied only when the user runs Search, not on every keystroke in the
            // search box.
            SearchCommand = new ViewAction("Search", false, (a, o) => { ContainerStatusListView.View.Filter = IsValueId; });
            ClearFilterAction = new ViewAction("Clear", false, (action, o) => { ClearFilter(); });
            RemoveSelectedTypeCommand = new ViewAction("Remove Selected", false, (action, o) => { RemoveSelectedType(); });
            SelectContainerStatusesFromAvailableOptions();
        }

        private bool _searchButtonIsEnabled;
        public ObservableCollection<ReportParameterOptionViewModel> AvailableOptions { get; set; }
        public bool IsCancel { get; set; }
        public ViewAction ClearFilterAction { get; set; }
        public ViewAction RemoveSelectedTypeCommand { get; set; }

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
        private string _searchString = string.Empty;

        public string SearchString
        {
            get { return _searchString; }
            set
            {
                // Search is enabled once the trimmed text has two or more characters, so "a "
                // keeps it disabled and "ab" enables it.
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
        private ObservableCollection<ContainerStatusDataModel> _selectedContainerStatus =
            new ObservableCollection<ContainerStatusDataModel>();

        public ObservableCollection<ContainerStatusDataModel> SelectedContainerStatuses
        {
            get { return _selectedContainerStatus; }
            set { _selectedContainerStatus = value; }
        }

        public bool Success { get; set; }

        private CollectionViewSource _containerStatusListView;

        public CollectionViewSource ContainerStatusListView
        {
            get { return _containerStatusListView; }
            set
            {
                _containerStatusListView = value;
                NotifyChanged("ContainerStatusListView");
            }
        }

        public ObservableCollection<ContainerStatusDataModel> ContainerStatuses { get; set; }


        /// <summary>
        /// Reapplies the same filter with an empty search string. Every string contains the empty
        /// string, so every item that passes the type check is shown again.
        /// </summary>
        private void ClearFilter()
        {
            SearchString = string.Empty;
            ContainerStatusListView.View.Filter = IsValueId;
        }

        /// <summary>
        /// Matching is case-insensitive: a search for "open" keeps an item whose Text1 is "Opened".
        /// Items that are not a StandardViewModel are always hidden.
        /// </summary>
        private bool IsValueId(object obj)
        {
            var typeLookupViewModel = obj as StandardViewModel;
            if (typeLookupViewModel == null)
            {
                return false;
            }
            if (typeLookupViewModel.Text1.ToLower().Contains(SearchString.ToLower()))
            {
                return true;
            }
            return false;
        }

        private void OnDone()
        {
            Success = true;
            Controller.CloseViewForModel(this);
        }

        /// <summary>
        /// Walks backwards so that RemoveAt does not shift the items that are still to be checked.
        /// </summary>
        private void RemoveSelectedType()
        {
            for (int i = SelectedContainerStatuses.Count - 1; i >= 0; i--)
            {
                if (SelectedContainerStatuses[i].IsContainerStatuseselectedForDeletion)
                {
                    SelectedContainerStatuses.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Adds every status not already found in the selection, so running it twice adds nothing
        /// new.
        /// </summary>
        private void SelectAllContainerStatuses()
        {
            foreach (ContainerStatusDataModel t in ContainerStatuses)
            {
                if (!SelectedContainerStatuses.Contains(t))
                {
                    SelectedContainerStatuses.Add(t);
                }
            }
        }

        /// <summary>
        /// Options are matched by comparing EnumValue with the Value that ShowAllContainerStatuses
        /// assigned to each item. The already-added check keeps duplicate options from being
        /// selected twice.
        /// </summary>
        private void SelectContainerStatusesFromAvailableOptions()
        {
            if (AvailableOptions != null && AvailableOptions.Any())
            {
                foreach (var availableOption in AvailableOptions)
                {
                    var containerExists = ContainerStatuses.Any(c => c.Value == availableOption.EnumValue);
                    var containerAlreadyAdded = SelectedContainerStatuses.Any(c => c.Value == availableOption.EnumValue);

                    if (containerExists && !containerAlreadyAdded)
                    {
                        SelectedContainerStatuses.Add(ContainerStatuses.FirstOrDefault(c => c.Value == availableOption.EnumValue));
                    }
                }
            }
        }

        private void ShowAllContainerStatuses()
        {
            ContainerStatuses.Clear();
            // Setting the search string to empty also disables the search button through the
            // SearchString setter.
            SearchString = "";
            var containerStatuses = EnumSupport.GetEnumForBinding<DispatchContainerStatus>();
            foreach (var t in containerStatuses)
            {
                var containerStatusDataModel = new ContainerStatusDataModel();
                // Value is overwritten with the item's position in the enum list, so the first
                // status gets 0, the second 1, and so on. Option EnumValue values are compared
                // against these positions.
                int index = containerStatuses.IndexOf(t);
                t.Value = index;
                Mapper.Map(t, containerStatusDataModel);
                ContainerStatuses.Add(containerStatusDataModel);
            }
            // A new CollectionViewSource replaces the old one and raises a change notification, so
            // any filter set on the previous view is dropped.
            ContainerStatusListView = new CollectionViewSource()
            {
                Source = ContainerStatuses
            };
        }
    }
}
