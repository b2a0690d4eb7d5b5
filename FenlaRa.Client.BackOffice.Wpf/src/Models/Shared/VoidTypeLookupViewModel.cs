using System;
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
    /// <summary>
    /// Void Type LookUp View Model Class
    /// </summary>
    /// <seealso cref="CODE.Framework.Wpf.Mvvm.ViewModel" />
    public class VoidTypeLookupViewModel : ViewModel, IViewModelExtended
    {
        #region Fields and Properties

        private string _searchString = string.Empty;
        private bool _searchButtonIsEnabled;
        private CollectionViewSource _voidTypeListView;
        private ObservableCollection<VoidTypeDataModel> _selectedVoidType = new ObservableCollection<VoidTypeDataModel>();

        /// <summary>
        /// Gets or sets the CLEAR FILTER action.
        /// </summary>
        /// <value>
        /// The CLEAR FILTER action.
        /// </value>
        public ViewAction ClearFilterAction { get; set; }


        /// <summary>
        /// Gets or sets the remove selected type command.
        /// </summary>
        /// <value>
        /// The remove selected type command.
        /// </value>
        public ViewAction RemoveSelectedTypeCommand { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [search button is enabled].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [search button is enabled]; otherwise, <c>false</c>.
        /// </value>
        public bool SearchButtonIsEnabled
        {
            get { return _searchButtonIsEnabled; }
            set
            {
                _searchButtonIsEnabled = value;
                NotifyChanged("SearchButtonIsEnabled");
            }
        }
        /// <summary>
        /// Gets the search button tool tip.
        /// </summary>
        public string SearchButtonToolTip
        {
            get { return "Please enter a value in the SearchBox \n to activate button"; }
        }
        /// <summary>
        /// Gets or sets the search command.
        /// </summary>
        /// <value>
        /// The search command.
        /// </value>
        public ViewAction SearchCommand { get; set; }
        /// <summary>
        /// Gets or sets the search value.
        /// </summary>
        /// <value>
        /// The search value.
        /// </value>
        public string SearchString
        {
            get { return _searchString; }
            set
            {
                // Searching needs at least two non-blank characters; shorter input is still stored
                // but the search button is disabled. A null value throws here.
                if (value.Trim().Length < 2)
                {
                    SearchButtonIsEnabled = false;
                    _searchString = value;
                    NotifyChanged("SearchString");
                    return;
                }
                else
                {
                    SearchButtonIsEnabled = true;
                    _searchString = value;
                    NotifyChanged("SearchString");
                }
            }
        }
        /// <summary>
        /// Gets or sets the select command.
        /// </summary>
        /// <value>
        /// The select command.
        /// </value>
        public ViewAction SelectCommand { get; set; }

        /// <summary>
        /// Gets or sets the selected void types.
        /// </summary>
        /// <value>
        /// The selected void types.
        /// </value>
        public ObservableCollection<VoidTypeDataModel> SelectedVoidTypes
        {
            get { return _selectedVoidType; }
            set { _selectedVoidType = value; }
        }

        /// <summary>
        /// Gets or sets whether this view was successfully completed and closed.
        /// </summary>
        /// <value>
        ///   <c>true</c> if success; otherwise, <c>false</c>.
        /// </value>
        public bool Success { get; set; }
        /// <summary>
        /// Gets or sets the void type list view.
        /// </summary>
        /// <value>
        /// The void type list view.
        /// </value>
        public CollectionViewSource VoidTypeListView
        {
            get { return _voidTypeListView; }
            set
            {
                _voidTypeListView = value;
                NotifyChanged("VoidTypeListView");
            }
        }

        /// <summary>
        /// Gets or sets the void types.
        /// </summary>
        /// <value>
        /// The void types.
        /// </value>
        public ObservableCollection<VoidTypeDataModel> VoidTypes { get; set; }
        #endregion
        /// <summary>
        /// Gets or sets the available Options.
        /// </summary>
        /// <value>
        /// The available Options.
        /// </value>
        public ObservableCollection<ReportParameterOptionViewModel> AvailableOptions { get; set; }

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="VoidTypeLookupViewModel" /> class.
        /// </summary>
        /// <param name="availableOptions">The available options.</param>
        public VoidTypeLookupViewModel(ObservableCollection<ReportParameterOptionViewModel> availableOptions = null)
        {
            AvailableOptions = availableOptions;
            VoidTypes = new ObservableCollection<VoidTypeDataModel>();
            // Builds VoidTypes before the preselection below, which matches options against this
            // list.
            ShowAllVoidTypes();
            Actions.Add(new ViewAction("Select All", false,
                                       (a, o) => SelectAllVoidTypes()) { Icon = "CODE.Framework-Icon-SelectAll", Order = 10000 });
            Actions.Add(new ViewAction("Done", false,
                                       (a, o) => OnDone()) { Icon = "", Order = 10000 });
            Actions.Add(new ViewAction("Cancel", false,
                                       (a, o) => this.Cancel()) { Icon = "", Order = 10000 });

            SearchCommand = new ViewAction("Search", false,
                                       (a, o) => VoidTypeListView.View.Filter = IsValueId) { Icon = "", Order = 10000 };
            ClearFilterAction = new ViewAction("Clear", false,
                                               (action, o) => ClearFilter());

            RemoveSelectedTypeCommand = new ViewAction("Remove Selected", false,
                                                       (action, o) => RemoveSelectedType());
            SelectVoidTypesFromAvailableOptions();
        }
        #endregion
        /// <summary>
        /// Gets a value indicating whether this instance is cancel.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is cancel; otherwise, <c>false</c>.
        /// </value>
        public bool IsCancel { get; set; }

        #region Commands

        #region Clear

        /// <summary>
        /// Clears the filter.
        /// </summary>
        private void ClearFilter()
        {
            // An empty search string matches every item, so reapplying the filter shows the full
            // list again.
            SearchString = string.Empty;
            VoidTypeListView.View.Filter = IsValueId;
        }

        #endregion

        #region IsValueId

        /// <summary>
        /// Determines whether the specified object is valid.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <returns>
        ///   <c>true</c> if the specified object is valid; otherwise, <c>false</c>.
        /// </returns>
        private bool IsValueId(object obj)
        {
            var model = obj as StandardViewModel;
            if (model == null) return false;
            // Case-insensitive substring match on the display text.
            if (model.Text1.ToLower().Contains(SearchString.ToLower()))
                return true;
            return false;
        }

        #endregion

        #region Done

        /// <summary>
        /// Called when [done].
        /// </summary>
        private void OnDone()
        {
            Success = true;
            Controller.CloseViewForModel(this);
        }
        #endregion

        /// <summary>
        /// Removes Selected Void Types.
        /// </summary>
        private void RemoveSelectedType()
        {
            // Walks backwards so removing an item does not shift the indexes still to be visited.
            for (int i = SelectedVoidTypes.Count - 1; i >= 0; i--)
            {
                if (SelectedVoidTypes[i].IsVoidTypeSelectedForDeletion)
                {
                    SelectedVoidTypes.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Selects all void types.
        /// </summary>
        private void SelectAllVoidTypes()
        {
            foreach (var voidTypes in VoidTypes)
            {
                // Skips types already chosen, so Select All never adds duplicates.
                if (SelectedVoidTypes.Contains(voidTypes)) continue;
                SelectedVoidTypes.Add(voidTypes);
            }
        }

        #endregion

        #region Load

        /// <summary>
        /// Preselects the types the report already has, matched by enum value; unknown values and
        /// ones already selected are skipped.
        /// </summary>
        private void SelectVoidTypesFromAvailableOptions()
        {
            if (AvailableOptions != null && AvailableOptions.Any())
            {
                foreach (var availableOption in AvailableOptions)
                {
                    var isFoundInVoidTypes = VoidTypes.Any(c => c.Value == availableOption.EnumValue);
                    var isAlreadySelected = SelectedVoidTypes.Any(c => c.Value == availableOption.EnumValue);
                    if (isFoundInVoidTypes && isAlreadySelected == false)
                    {
                        SelectedVoidTypes.Add(VoidTypes.FirstOrDefault(c => c.Value == availableOption.EnumValue));
                    }
                }
            }
        }

        /// <summary>
        /// Shows all void types.
        /// </summary>
        private void ShowAllVoidTypes()
        {
            VoidTypes.Clear();
            SearchString = "";
            var loadEnums = EnumSupport.GetEnumForBinding<VoidType>();
            foreach (var option in loadEnums)
            {
                var model = new VoidTypeDataModel();
                // Value is set to the position in the enum list, not the enum's numeric value; it
                // must line up with EnumValue in the report options.
                var index = loadEnums.IndexOf(option);
                option.Value = index;
                Mapper.Map(option, model);
                this.VoidTypes.Add(model);
            }

            // A new source replaces the old one, so any filter applied earlier is dropped.
            VoidTypeListView = new CollectionViewSource { Source = this.VoidTypes };
        }
        #endregion
    }
}
