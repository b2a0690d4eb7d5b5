/*
 * Base for searchable list screens. It holds the search text, decides when a search is allowed and
 * tracks which yards are selected. Search and Show All record which of them ran last so that
 * RefreshData can repeat it, while the queries themselves are the subclass's TriggerSearch and
 * ShowAll. The yard list comes from the security service, and the current yard starts selected.
 * The multi-yard panel appears only when more than one yard comes back, and
 * YardCollectionLoadedEventHandler fires after each successful load.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models
{
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using CODE.Framework.Core.Utilities;
    using CODE.Framework.Wpf.Mvvm;
    using Classes;
    using Classes.Helpers;
    using Shared;
    using FenlaRa.Service.Contracts.BackOffice;
    using FenlaRa.Service.Contracts.Security;

    /// <summary>
    /// Base of the list and lookup screens: search text, show-all, and the yards the search is
    /// limited to. Unless the screen loads its own yards, the yard list loads on construction;
    /// YardCollectionLoadedEventHandler runs once it has arrived.
    /// </summary>
    public abstract class SearchViewModel : ViewModel
    {
        private string _searchString = string.Empty;
        private string _searchHintText = string.Empty;
        private string _searchDisplay = string.Empty;
        /// <summary>
        /// Collapsed until LoadYardList finds more than one yard; this class never collapses it
        /// again.
        /// </summary>
        private Visibility _multiYardVisibility = Visibility.Collapsed;
        private Visibility _searchVisibility = Visibility.Visible;
        private Visibility _extraSearchStyleVisibility = Visibility.Visible;
        private ObservableCollection<YardListDataViewModel> _selectedYardCollection = new ObservableCollection<YardListDataViewModel>();
        /// <summary>
        /// True after Search and false after Show All; RefreshData uses it to repeat the same kind
        /// of run. It starts false, so a refresh before either action shows all.
        /// </summary>
        private bool _lastWasSearch;

        /// <summary>
        /// Invoked with EventArgs.Empty only at the end of a successful yard load, after both yard
        /// lists are filled.
        /// </summary>
        public EventHandler YardCollectionLoadedEventHandler;

        /// <param name="autoCompleteType">what the search box suggests</param>
        /// <param name="loadsOwnYards">true when the screen fills the yard lists itself</param>
        protected SearchViewModel(AutoCompleteType autoCompleteType, bool loadsOwnYards = false)
        {
            AutoCompleteType = autoCompleteType;
            YardCollection = new ObservableCollection<YardListDataViewModel>();
            // The can-execute check is SearchButtonIsEnabled, so the Search action follows the
            // same length rule as the button's bound state.
            SearchCommand = new ViewAction("Search", false, (a, o) =>
            {
                _lastWasSearch = true;
                TriggerSearch();
            }, (a, o) => SearchButtonIsEnabled);
            ShowAllCommand = new ViewAction("Show All", false, (a, o) =>
            {
                _lastWasSearch = false;
                ShowAll();
            });
            SelectAllYardsCommand = new ViewAction("Select All Yards", false, (a, o) => SelectAllYards());
            ClearAllYardsCommand = new ViewAction("Clear All Yards", false, (a, o) => ClearAllYards());
            // Subclasses that pass loadsOwnYards as true must fill YardCollection and
            // SelectedYardCollection themselves. Otherwise the load starts here, inside the base
            // constructor.
            if (!loadsOwnYards)
            {
                LoadYardList();
            }
        }

        public AutoCompleteType AutoCompleteType { get; private set; }

        public bool AllowOneCharacterSearch { get; set; }

        public bool ShouldHideMultiYard { get; set; }

        public CustomerSearchFilter SelectedCustomerSearchFilter { get; set; }

        public ViewAction SearchCommand { get; set; }

        public ViewAction ShowAllCommand { get; set; }

        public ViewAction SelectAllYardsCommand { get; set; }

        public ViewAction ClearAllYardsCommand { get; set; }

        public string SearchString
        {
            get { return _searchString; }
            set
            {
                // Null becomes empty, so SearchButtonIsEnabled can call Trim safely.
                _searchString = value ?? string.Empty;
                NotifyChanged("SearchString");
                // SearchButtonIsEnabled is computed from this value and has no setter of its own,
                // so its change is announced here.
                NotifyChanged("SearchButtonIsEnabled");
            }
        }

        /// <summary>
        /// A search needs two typed characters, or one where AllowOneCharacterSearch is set.
        /// </summary>
        public bool SearchButtonIsEnabled
        {
            // For example, " a " trims to "a", which has length 1, so it is enabled only when
            // AllowOneCharacterSearch is true; "ab" is always enabled.
            get { return SearchString.Trim().Length >= (AllowOneCharacterSearch ? 1 : 2); }
        }

        public string SearchHintText
        {
            get { return _searchHintText; }
            set
            {
                _searchHintText = value;
                NotifyChanged("SearchHintText");
            }
        }

        public string SearchDisplay
        {
            get { return _searchDisplay; }
            set
            {
                _searchDisplay = value;
                NotifyChanged("SearchDisplay");
            }
        }

        public Visibility MultiYardVisibility
        {
            get { return _multiYardVisibility; }
            set
            {
                _multiYardVisibility = value;
                NotifyChanged("MultiYardVisibility");
            }
        }

        public Visibility SearchVisibility
        {
            get { return _searchVisibility; }
            set
            {
                _searchVisibility = value;
                NotifyChanged("SearchVisibility");
            }
        }

        public Visibility ExtraSearchStyleVisibility
        {
            get { return _extraSearchStyleVisibility; }
            set
            {
                _extraSearchStyleVisibility = value;
                NotifyChanged("ExtraSearchStyleVisibility");
            }
        }

        public ObservableCollection<YardListDataViewModel> YardCollection { get; set; }

        public virtual ObservableCollection<YardListDataViewModel> SelectedYardCollection
        {
            get { return _selectedYardCollection; }
            set
            {
                // Replacing the collection also announces YardListDisplay, because that text is
                // built from this collection.
                _selectedYardCollection = value;
                NotifyChanged("SelectedYardCollection");
                NotifyChanged("YardListDisplay");
            }
        }

        /// <summary>
        /// The selected yard names, comma separated.
        /// </summary>
        public string YardListDisplay
        {
            // Selected yards named North and South give "North, South"; no selected yard gives an
            // empty string.
            get { return string.Join(", ", SelectedYardCollection.Select(y => y.Name)); }
        }

        internal abstract void TriggerSearch();

        internal abstract void ShowAll();

        internal abstract void ShowAllParent();

        /// <summary>
        /// Runs the last search again, or shows all when the last run was not a search.
        /// </summary>
        public void RefreshData()
        {
            // A search is repeated only if the current text still passes the length rule;
            // otherwise ShowAll runs, even if the last action was a search.
            if (_lastWasSearch && SearchButtonIsEnabled)
            {
                TriggerSearch();
            }
            else
            {
                ShowAll();
            }
        }

        /// <summary>
        /// Loads the yards the user may see; the current yard starts selected.
        /// </summary>
        public void LoadYardList()
        {
            AsyncWorker.Execute(() => new ServiceHelper().Call<ISecurityService>(service => service.GetYardsPermission(new GetYardsPermissionRequest())) as GetYardsPermissionResponse ?? ServiceHelper.PopulateNullResponse<GetYardsPermissionResponse>(),
                response =>
                {
                    if (!response.Success)
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                        return;
                    }

                    // Both lists are emptied before refilling, so a reload drops any earlier
                    // selection and reselects only the current yard.
                    YardCollection.Clear();
                    SelectedYardCollection.Clear();
                    // Yards with the same Id are collapsed to the first one, and the rest are
                    // sorted by name; for example, ids 1, 1 and 2 give two rows.
                    foreach (var yard in response.Yards.GroupBy(y => y.Id).Select(y => y.First()).OrderBy(y => y.Name))
                    {
                        var yardModel = new YardListDataViewModel();
                        Mapper.Map(yard, yardModel);
                        YardCollection.Add(yardModel);
                        if (yardModel.Id == YardOptions.YardId)
                        {
                            SelectedYardCollection.Add(yardModel);
                        }
                    }

                    // With a single yard, or when ShouldHideMultiYard is set, the visibility is
                    // left unchanged.
                    if (YardCollection.Count > 1 && !ShouldHideMultiYard)
                    {
                        MultiYardVisibility = Visibility.Visible;
                    }

                    // Announced here because Clear and Add on SelectedYardCollection do not pass
                    // through its setter.
                    NotifyChanged("YardListDisplay");
                    YardCollectionLoadedEventHandler?.Invoke(this, EventArgs.Empty);
                }, this);
        }

        private void SelectAllYards()
        {
            // Cleared first so that yards already selected are not added a second time.
            SelectedYardCollection.Clear();
            foreach (var yard in YardCollection)
            {
                SelectedYardCollection.Add(yard);
            }
            NotifyChanged("YardListDisplay");
        }

        private void ClearAllYards()
        {
            // The text must be refreshed by hand here too, since the collection is emptied in
            // place.
            SelectedYardCollection.Clear();
            NotifyChanged("YardListDisplay");
        }
    }
}
