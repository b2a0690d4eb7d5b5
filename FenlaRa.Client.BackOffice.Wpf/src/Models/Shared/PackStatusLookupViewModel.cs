/*
 * Lets a user pick pack statuses for a report parameter. The constructor builds the full status
 * list from the PackStatus enum and wraps it in a filterable collection view. It then preselects
 * the statuses named in the passed options and wires the select-all, done, cancel, search,
 * clear-filter and remove actions. Picks build up in SelectedPackStatus, which holds the same item
 * instances as PackStatus. Done sets Success to true before closing the view.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Client.BackOffice.Wpf.Models.VirtualKeyboard;
using FenlaRa.Service.Contracts.BackOffice;
using CODE.Framework.Core.Utilities;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shared
{
    public class PackStatusLookupViewModel : ViewModel, IViewModelExtended
    {
        /// <summary>
        /// Wraps PackStatus so the search filter can hide items in the list without changing the
        /// collection.
        /// </summary>
        System.Windows.Data.CollectionViewSource _packStatusListView = null;
        bool _searchButtonIsEnabled;
        string _searchString = string.Empty;
        ObservableCollection<PackStatusDataModel> _selectedPackStatus = new ObservableCollection<PackStatusDataModel>();

        public PackStatusLookupViewModel(ObservableCollection<ReportParameterOptionViewModel> availableOptions = null)
        {
            AvailableOptions = availableOptions;

            PackStatus = new ObservableCollection<PackStatusDataModel>();
            // Must run before SelectPackStatusFromAvailableOptions at the end of the constructor,
            // because that method looks each option up in PackStatus.
            ShowAllPackStatuss();

            // Each label is read from TextOptions.TextList with First, which throws if the list
            // has no entry for that binding code.
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.SelectAll).Text, false, (a, o) =>
            {
                // Adds every status not already in SelectedPackStatus.
                SelectAllPackStatuss();
            }, cssClass: "CODE.Framework-Icon-SelectAll"));

            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Done).Text, false, (a, o) =>
            {
                this.OnDone();
            }));

            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Cancel).Text, false, (a, o) => this.Cancel()));

            // Search only installs IsValueId as the view's filter. The filter reads SearchString
            // each time it tests an item, so it uses whatever text is in the box when the button
            // runs.
            SearchCommand = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Search).Text, false, (a, o) => PackStatusListView.View.Filter = IsValueId);
            ClearFilterAction = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ClearFilter).Text, false, (action, o) => ClearFilter());

            RemoveSelectedTypeCommand = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.RemoveSelected).Text, false, (action, o) => RemoveSelectedType());

            // Preselects the statuses given by the caller's options, matched by Value.
            SelectPackStatusFromAvailableOptions();
        }

        public ObservableCollection<ReportParameterOptionViewModel> AvailableOptions { get; set; }

        public ViewAction ClearFilterAction { get; set; }

        public ObservableCollection<PackStatusDataModel> PackStatus { get; set; }

        public System.Windows.Data.CollectionViewSource PackStatusListView
        {
            get
            {
                return this._packStatusListView;
            }
            set
            {
                this._packStatusListView = value;
                NotifyChanged("PackStatusListView");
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
            get { return "Please enter a value in the SearchBox \n to activate button"; }
        }

        public ViewAction SearchCommand { get; set; }

        public string SearchString
        {
            get { return _searchString; }
            set
            {
                // Length is checked after trimming, but the untrimmed text is stored either way.
                // For example, " a " trims to one character and disables the button, while "ab"
                // enables it.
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

        public ObservableCollection<PackStatusDataModel> SelectedPackStatus
        {
            get
            {
                return _selectedPackStatus;
            }
            set
            {
                // Replacing the collection raises no change notification.
                _selectedPackStatus = value;
            }
        }

        public bool Success { get; set; }

        public string ViewTitle
        {
            get
            {
                return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Select).Text;
            }
        }

        public bool IsCancel { get; set; }

        #region Filter Methods

        private void ClearFilter()
        {
            SearchString = string.Empty;
            // With SearchString now empty, the filter lets every StandardViewModel item through,
            // because Contains("") is true.
            PackStatusListView.View.Filter = IsValueId;
        }

        /// <summary>
        /// Items that are not StandardViewModel are always hidden.
        /// </summary>
        private bool IsValueId(object obj)
        {
            StandardViewModel viewModel = obj as StandardViewModel;

            if (viewModel == null)
                return false;

            // Lowering both sides makes the match case-insensitive. For example, "Pac" matches
            // "Packed".
            if (viewModel.Text1.ToLower().Contains(SearchString.ToLower()))
                return true;

            return false;
        }

        #endregion Filter Methods

        private void OnDone()
        {
            Success = true;
            Controller.CloseViewForModel(this);
        }

        private void RemoveSelectedType()
        {
            // Walks from the end so that RemoveAt does not shift the items not yet visited.
            for (int i = SelectedPackStatus.Count - 1; i >= 0; i--)
            {
                if (SelectedPackStatus[i].IsPackStatusSelectedForDeletion)
                {
                    SelectedPackStatus.RemoveAt(i);
                }
            }
        }

        private void SelectAllPackStatuss()
        {
            foreach (var item in PackStatus)
            {
                // Matches on Value, so running select-all twice adds no duplicates.
                if (!SelectedPackStatus.Any(c => c.Value == item.Value))
                {
                    SelectedPackStatus.Add(item);
                }
            }
        }

        #region Help Methods

        private void SelectPackStatusFromAvailableOptions()
        {
            if (AvailableOptions != null && AvailableOptions.Any())
            {
                foreach (var availableOption in AvailableOptions)
                {
                    // Matches each option's EnumValue against the Value that ShowAllPackStatuss
                    // assigned.
                    var hasItem = PackStatus.Any(c => c.Value == availableOption.EnumValue);
                    var hasSelectedItem = SelectedPackStatus.Any(c => c.Value == availableOption.EnumValue);
                    if (hasItem && !hasSelectedItem)
                    {
                        // FirstOrDefault cannot return null here, because hasItem has already
                        // confirmed a match exists.
                        SelectedPackStatus.Add(PackStatus.FirstOrDefault(c => c.Value == availableOption.EnumValue));
                    }
                }
            }
        }


        private void ShowAllPackStatuss()
        {
            PackStatus.Clear();
            // Resetting the text also disables the search button through the SearchString setter.
            SearchString = "";

            var list = EnumSupport.GetEnumForBinding<PackStatus>();
            foreach (var item in list)
            {
                PackStatusDataModel packStatusModel = new PackStatusDataModel();

                // Overwrites each item's Value with its position in the list. For example, the
                // third entry gets 2, and options must use these positions.
                var indexOfPackStatus = list.IndexOf(item);
                item.Value = indexOfPackStatus;

                Mapper.Map(item, packStatusModel);

                PackStatus.Add(packStatusModel);
            }

            // A new view source is made each time and announced, so bindings switch over to it.
            PackStatusListView = new System.Windows.Data.CollectionViewSource() { Source = PackStatus };
        }

        #endregion Helper Methods
    }
}
