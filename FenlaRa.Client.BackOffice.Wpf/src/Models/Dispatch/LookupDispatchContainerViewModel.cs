using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Dispatch
{
    /// <summary>
    /// Lookup Dispatch Container view model object.
    /// </summary>
    public class LookupDispatchContainerViewModel : SearchViewModel, IViewModelExtended
    {
        /// <summary>
        /// The loaded pickup location id.
        /// </summary>
        private Guid? _loadedPickupLocationId;

        /// <summary>
        /// Value indicating if this is a Multi Selection.
        /// </summary>
        private readonly bool _isMultiSelect;

        /// <summary>
        /// The selected container collection.
        /// </summary>
        private ObservableCollection<DispatchContainerListDataViewModel> _selectedContainerCollection = new ObservableCollection<DispatchContainerListDataViewModel>();

        /// <summary>
        /// The dispatch container collection.
        /// </summary>
        private ObservableCollection<DispatchContainerListDataViewModel> _dispatchContainerCollection = new ObservableCollection<DispatchContainerListDataViewModel>();

        /// <summary>
        /// The selected dispatch container.
        /// </summary>
        private DispatchContainerListDataViewModel _selectedDispatchContainer;

        /// <summary>
        /// The container type collection.
        /// </summary>
        private ObservableCollection<ContainerTypeDataViewModel> _containerTypeCollection = new ObservableCollection<ContainerTypeDataViewModel>();

        /// <summary>
        /// The container status list.
        /// </summary>
        private ObservableCollection<EnumExtendedClass<DispatchContainerStatus>> _containerStatusList = new ObservableCollection<EnumExtendedClass<DispatchContainerStatus>>();

        /// <summary>
        /// Gets the status display.
        /// </summary>
        /// <value>The status display.</value>
        public string StatusDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.FilterStatus).Text;

        /// <summary>
        /// Gets the type display.
        /// </summary>
        /// <value>The type display.</value>
        public string TypeDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Type).Text;

        /// <summary>
        /// Gets the filter display.
        /// </summary>
        /// <value>The filter display.</value>
        public string FilterDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Filter).Text + ": ";

        /// <summary>
        /// Loaded To Use Location Id.
        /// </summary>
        private Guid? _loadedToUseLocationId;

        /// <summary>
        /// Initializes a new instance of the <see cref="LookupDispatchContainerViewModel"/> class.
        /// </summary>
        /// <param name="isMulti">if set to <c>true</c> [is multi].</param>
        /// <param name="pickupLocationId">The dispatch pickup location id.</param>
        /// <param name="toUseLocationId">To use location id.</param>
        public LookupDispatchContainerViewModel(bool isMulti = false, Guid? pickupLocationId = null, Guid? toUseLocationId = null) : base(AutoCompleteType.DispatchContainer)
        {
            // The multi-yard selector starts hidden. YardCollectionLoaded keeps it hidden once
            // yards arrive.
            MultiYardVisibility = Visibility.Collapsed;

            _isMultiSelect = isMulti;
            _loadedPickupLocationId = pickupLocationId;
            _loadedToUseLocationId = toUseLocationId;
            // LoadContainerTypes and LoadContainersAtLocation are async void, so the constructor
            // returns before their results arrive. Their failures are reported as status messages
            // rather than thrown to the caller.
            LoadContainerTypes();
            // The status list is filled synchronously here, so it is ready before LoadActions and
            // before any ShowAll or TriggerSearch reads its checked items.
            LoadStatusList();
            // Containers at the pickup location are loaded only when one was passed in. Otherwise
            // the list stays empty until the yard collection arrives and ShowAll runs.
            if (_loadedPickupLocationId.HasValue)
            {
                LoadContainersAtLocation();
            }

            LoadActions();

            // When yards finish loading, the multi-yard selector is hidden and the full list is
            // requested with the current filters.
            YardCollectionLoadedEventHandler += YardCollectionLoaded;
        }

        /// <summary>
        /// Loads the actions.
        /// </summary>
        private void LoadActions()
        {
            // Add and Edit are offered only in single-select mode.
            if (!_isMultiSelect)
            {
                Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.AddDispatchContainer).Text, false, action =>
                {
                    var result = new ViewResultEventSinks();
                    result.ViewClosed += AddRefreshData;
                    // Guid.Empty is passed when no to-use location was supplied to the
                    // constructor.
                    Controller.Action("Dispatch", "DispatchContainerAddModal", new { AddToLocationId = _loadedToUseLocationId ?? Guid.Empty }, result);
                }, null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Add", "", ""));
            }
            if (!_isMultiSelect)
            {
                Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Edit).Text, false, action =>
                {
                    var result = new ViewResultEventSinks();
                    result.ViewClosed += EditRefreshData;
                    Controller.Action("Dispatch", "DispatchContainerEditModal", new { SelectedDispatchContainer.Id }, result);
                }, action => SelectedDispatchContainer != null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Edit", "", ""));
            }

            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Clear).Text, false, action
                            => { ClearSelection(); }, null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-ClosePane", "", ""));

            // Multi-select shows an OK label and single-select shows a Select label, but both run
            // the same Select method.
            if (_isMultiSelect)
            {
                Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Ok).Text, false,
                    action => { Select(); }, null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-ClosePane", "", ""));
            }
            else
            {
                Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Select).Text, false,
                    action => { Select(); }, null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-ClosePane", "", ""));
            }
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Cancel).Text, false,
                action => { this.Cancel(); }, null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-ClosePane", "", ""));
        }

        /// <summary>
        /// Adds the refresh data.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ViewResultEventArgs" /> instance containing the event data.</param>
        private void AddRefreshData(object sender, ViewResultEventArgs e)
        {
            // Closing the modal without an EditDispatchContainerViewModel, or with IsCancel set,
            // leaves this lookup open and unchanged.
            var result = e.ViewResult.Model as EditDispatchContainerViewModel;
            if (result == null) return;
            if (result.IsCancel) return;

            var viewmodel = new DispatchContainerListDataViewModel();
            Mapper.Map(result, viewmodel);
            SelectedDispatchContainer = viewmodel;

            // After a successful add, the lookup itself closes as well.
            Controller.CloseViewForModel(this);
        }

        /// <summary>
        /// Edits the refresh data.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ViewResultEventArgs" /> instance containing the event data.</param>
        private void EditRefreshData(object sender, ViewResultEventArgs e)
        {
            // A canceled edit, or one without a result model, triggers no reload.
            var result = e.ViewResult.Model as EditDispatchContainerViewModel;
            if (result == null) return;
            if (result.IsCancel) return;

            // After a saved edit, the list is reloaded the same way it was produced: by the text
            // search when there is search text, otherwise by ShowAll with the current filters.
            if (!string.IsNullOrEmpty(SearchString))
            {
                TriggerSearch();
            }
            else
            {
                ShowAll();
            }
        }

        /// <summary>
        /// Yards the collection loaded.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void YardCollectionLoaded(object sender, EventArgs e)
        {
            ShouldHideMultiYard = true;
            MultiYardVisibility = Visibility.Collapsed;
            ShowAll();
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is canceled.
        /// </summary>
        /// <value><c>true</c> if this instance is canceled; otherwise, <c>false</c>.</value>
        public bool IsCancel { get; set; }

        /// <summary>
        /// Include Inactive
        /// </summary>
        public bool IncludeInactive { get; set; }

        /// <summary>
        /// Gets the include inactive display.
        /// </summary>
        /// <value>The include inactive display.</value>
        public string IncludeInactiveDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.IncludeInactive).Text + "?";

        /// <summary>
        /// Gets the selected container collection.
        /// </summary>
        /// <value>The selected container collection.</value>
        public ObservableCollection<DispatchContainerListDataViewModel> SelectedContainerCollection
        {
            get { return _selectedContainerCollection; }
            set
            {
                _selectedContainerCollection = value;
                NotifyChanged("SelectedContainerCollection");
            }
        }

        /// <summary>
        /// Gets the dispatch container collection.
        /// </summary>
        /// <value>The container collection.</value>
        public ObservableCollection<DispatchContainerListDataViewModel> DispatchContainerCollection
        {
            get { return _dispatchContainerCollection; }
            set
            {
                _dispatchContainerCollection = value;
                NotifyChanged("DispatchContainerCollection");
            }
        }

        /// <summary>
        /// Gets the selected dispatch container.
        /// </summary>
        /// <value>The selected dispatch container.</value>
        public DispatchContainerListDataViewModel SelectedDispatchContainer
        {
            get { return _selectedDispatchContainer; }
            set
            {
                _selectedDispatchContainer = value;
                // Action availability depends on this value, so the actions are invalidated before
                // the change notification.
                InvalidateAllActions();
                NotifyChanged("SelectedDispatchContainer");
            }
        }

        /// <summary>
        /// Gets the dispatch container status list.
        /// </summary>
        /// <value>The dispatch container status list.</value>
        public List<EnumsForBinding<DispatchContainerStatus>> DispatchContainerStatusList => EnumSupport.GetEnumForBinding<DispatchContainerStatus>();

        /// <summary>
        /// Gets the container type collection.
        /// </summary>
        /// <value>The container type collection.</value>
        public ObservableCollection<ContainerTypeDataViewModel> ContainerTypeCollection
        {
            get { return _containerTypeCollection; }
            set
            {
                _containerTypeCollection = value;
                NotifyChanged("ContainerTypeCollection");
            }
        }

        /// <summary>
        /// Gets the container status list.
        /// </summary>
        /// <value>The container status list.</value>
        public ObservableCollection<EnumExtendedClass<DispatchContainerStatus>> ContainerStatusList
        {
            get { return _containerStatusList; }
            // This setter raises no change notification, so replacing the collection does not
            // refresh existing bindings.
            set { _containerStatusList = value; }
        }

        /// <summary>
        /// Gets the view title to help the model identify it self.
        /// </summary>
        /// <value>View title</value>
        public string ViewTitle => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.DispatchContainers).Text;

        /// <summary>
        /// Selects this instance.
        /// </summary>
        private void Select()
        {
            // The view closes only when something is chosen: a single container in single-select
            // mode, or a non-null collection in multi-select mode.
            if (!_isMultiSelect)
            {
                if (SelectedDispatchContainer == null)
                {
                    return;
                }
            }
            else
            {
                if (SelectedContainerCollection == null)
                {
                    return;
                }
            }
            Controller.CloseViewForModel(this);
        }

        /// <summary>
        /// Clears the selection.
        /// </summary>
        private void ClearSelection()
        {
            // Clearing empties the choice for the current mode and then closes the view, so the
            // caller receives no selection.
            if (!_isMultiSelect)
            {
                SelectedDispatchContainer = null;
            }
            else if (_isMultiSelect)
            {
                SelectedContainerCollection = null;
            }
            Controller.CloseViewForModel(this);
        }

        /// <summary>
        /// Sets the container type collection.
        /// </summary>
        /// <param name="containerTypeCollection">The container type collection.</param>
        private void SetContainerTypeCollection(IEnumerable<ContainerTypeInformation> containerTypeCollection)
        {
            // The bound collection is cleared and refilled in place rather than replaced, so the
            // existing binding keeps the same instance.
            ContainerTypeCollection.Clear();

            // Container types are de-duplicated by Id, keeping the first occurrence, and sorted by
            // Description before they are mapped into the filter list.
            var containerTypes = containerTypeCollection.GroupBy(itm => itm.Id).Select(itm => itm.First()).OrderBy(c => c.Description);

            foreach (var containerType in containerTypes)
            {
                var viewmodel = new ContainerTypeDataViewModel();
                Mapper.Map(containerType, viewmodel);
                ContainerTypeCollection.Add(viewmodel);
            }
        }

        /// <summary>
        /// Gets the dispatch container type list.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>Task&lt;GetDispatchContainerTypeListResponse&gt;.</returns>
        private Task<GetDispatchContainerTypeListResponse> GetDispatchContainerTypeList(GetDispatchContainerTypeListRequest request)
        {
            // The service call runs on a thread-pool thread to keep the UI responsive. A null
            // reply is replaced by a populated failure response, so callers can always read
            // Success.
            return Task.Run(() =>
            {
                var response = new ServiceHelper().Call<IBackOfficeService>(service =>
                    service.GetDispatchContainerTypeList(request)) as GetDispatchContainerTypeListResponse;
                return response ?? ServiceHelper.PopulateNullResponse<GetDispatchContainerTypeListResponse>();
            });
        }

        /// <summary>
        /// Loads the container types.
        /// </summary>
        private async void LoadContainerTypes()
        {
            var response = await GetDispatchContainerTypeList(new GetDispatchContainerTypeListRequest());
            if (response.Success)
            {
                SetContainerTypeCollection(response.ContainerTypes);
            }
            else
            {
                // Errors are shown at ApplicationIdle priority, after pending UI work has been
                // processed.
                StatusMessageHelper.Show(response.FailureInformation, type: ApplicationStatus.Error, priority: DispatcherPriority.ApplicationIdle);
            }
        }

        /// <summary>
        /// Loads the status list.
        /// </summary>
        private void LoadStatusList()
        {
            foreach (var key in DispatchContainerStatusList)
            {
                ContainerStatusList.Add(new EnumExtendedClass<DispatchContainerStatus>(key.ItemType));
            }
            // A non-empty to-use location preselects the Active status filter, so later lists and
            // searches are narrowed to active containers.
            if (_loadedToUseLocationId.HasValue && _loadedToUseLocationId != Guid.Empty)
            {
                var active = ContainerStatusList.FirstOrDefault(x => x.ItemType == DispatchContainerStatus.Active);
                if (active != null) active.IsChecked = true;
            }
        }

        /// <summary>
        /// Loads the containers at location.
        /// </summary>
        private async void LoadContainersAtLocation()
        {
            // This guards against a call without a pickup location, because the request below
            // reads its Value.
            if (!_loadedPickupLocationId.HasValue) return;

            // Only the pickup location filters this request; the status, type and inactive filters
            // are not sent.
            var response = await GetDispatchContainerList(new GetDispatchContainerListRequest { LocationIds = new List<Guid> { _loadedPickupLocationId.Value } });
            if (response.Success)
            {
                SetDispatchContainerCollection(response.Containers);

                // An empty property name raises change notification for every property, so all
                // bindings refresh after the location-specific load.
                NotifyChanged("");
            }
            else
            {
                StatusMessageHelper.Show(response.FailureInformation, type: ApplicationStatus.Error, priority: DispatcherPriority.ApplicationIdle);
            }
        }

        /// <summary>
        /// Sets the dispatch container collection.
        /// </summary>
        /// <param name="dispatchContainerCollection">The dispatch container collection.</param>
        private void SetDispatchContainerCollection(IEnumerable<DispatchContainerListInformation> dispatchContainerCollection)
        {
            // The bound collection is cleared and refilled in place, so any view bound to it keeps
            // seeing the same instance.
            DispatchContainerCollection.Clear();
            // The list is de-duplicated by Id, keeping the first occurrence, and then ordered by
            // UserDispatchContainerNumber. For example, rows with Ids A, B, A become A, B before
            // sorting.
            var multiCollection = dispatchContainerCollection.GroupBy(itm => itm.Id).Select(itm => itm.First()).OrderBy(c => c.UserDispatchContainerNumber);

            foreach (var dispatchContainer in multiCollection)
            {
                var viewmodel = new DispatchContainerListDataViewModel();
                Mapper.Map(dispatchContainer, viewmodel);
                DispatchContainerCollection.Add(viewmodel);
            }

            // The first row is always preselected, or null when the result is empty. Because this
            // goes through the property setter, it also re-evaluates the Edit action's
            // availability.
            SelectedDispatchContainer = DispatchContainerCollection.FirstOrDefault();
        }

        /// <summary>
        /// Gets the dispatch container list.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>Task&lt;GetDispatchContainerListResponse&gt;.</returns>
        private Task<GetDispatchContainerListResponse> GetDispatchContainerList(GetDispatchContainerListRequest request)
        {
            // This works the same way as the type list call: it runs off the UI thread, and a null
            // reply becomes a failure response.
            return Task.Run(() =>
            {
                var response = new ServiceHelper().Call<IBackOfficeService>(service =>
                    service.GetDispatchContainerList(request)) as GetDispatchContainerListResponse;
                return response ?? ServiceHelper.PopulateNullResponse<GetDispatchContainerListResponse>();
            });
        }

        /// <summary>
        /// Shows all.
        /// </summary>
        internal override async void ShowAll()
        {
            // Only checked statuses and types are sent. Empty lists are passed through as they
            // are, and the service decides what an empty filter means.
            var containerStatuses = ContainerStatusList.Where(itm => itm.IsChecked).Select(itm => itm.Value).ToList();
            var containerTypes = ContainerTypeCollection.Where(itm => itm.IsChecked).Select(itm => itm.Id).ToList();

            var response = await GetDispatchContainerList(new GetDispatchContainerListRequest { IncludeInactive = IncludeInactive, ContainerStatuses = containerStatuses, ContainerTypes = containerTypes });
            if (response.Success)
            {
                SetDispatchContainerCollection(response.Containers);
            }
            else
            {
                StatusMessageHelper.Show(response.FailureInformation, type: ApplicationStatus.Error, priority: DispatcherPriority.ApplicationIdle);
            }
        }

        /// <summary>
        /// Searchs the dispatch container.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>Task&lt;SearchDispatchContainerResponse&gt;.</returns>
        private Task<SearchDispatchContainerResponse> SearchDispatchContainer(SearchDispatchContainerRequest request)
        {
            // This also runs off the UI thread, and a null reply becomes a failure response, so
            // TriggerSearch can branch on Success.
            return Task.Run(() =>
            {
                var response = new ServiceHelper().Call<IBackOfficeService>(service =>
                    service.SearchDispatchContainer(request)) as SearchDispatchContainerResponse;
                return response ?? ServiceHelper.PopulateNullResponse<SearchDispatchContainerResponse>();
            });
        }

        /// <summary>
        /// Triggers the search.
        /// </summary>
        internal override async void TriggerSearch()
        {
            // Blank or whitespace-only text sends no request, so the current list stays as it is;
            // this check also dereferences SearchString, so the method expects it to be non-null.
            if (string.IsNullOrEmpty(SearchString.Trim()))
            {
                return;
            }
            var searchItems = SearchString.Split(new[] { " " }, StringSplitOptions.RemoveEmptyEntries).ToList();
            // Only terms of two or more characters survive. For example, "a 40 yd" becomes "40
            // yd": "a" is dropped, and the user is told that single letters were ignored.
            var shortSearchComponentRemoved = searchItems.Where(t => t.Trim().Length > 1).ToArray();
            if (searchItems.Count != shortSearchComponentRemoved.Length)
            {
                // Writing the filtered text back to SearchString means the box shows exactly what
                // is sent to the service in SearchText.
                SearchString = string.Join(" ", shortSearchComponentRemoved);
                Controller.Notification("Single letters will be ignored in the search");
                if (shortSearchComponentRemoved.Length == 0)
                    return;
            }
            var containerStatuses = ContainerStatusList.Where(itm => itm.IsChecked).Select(itm => itm.Value).ToList();
            var containerTypes = ContainerTypeCollection.Where(itm => itm.IsChecked).Select(itm => itm.Id).ToList();

            var response = await SearchDispatchContainer(new SearchDispatchContainerRequest { SearchText = SearchString, IncludeInactive = IncludeInactive, ContainerStatuses = containerStatuses, ContainerTypes = containerTypes });
            if (response.Success)
            {
                SetDispatchContainerCollection(response.Containers);
            }
            else
            {
                StatusMessageHelper.Show(response.FailureInformation, type: ApplicationStatus.Error, priority: DispatcherPriority.ApplicationIdle);
            }
        }

        /// <summary>
        /// Shows all parent.
        /// </summary>
        internal override void ShowAllParent()
        {
        }
    }
}
