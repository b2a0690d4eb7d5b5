/*
 * Drives a location list screen that acts either as a full list or, when built as a lookup, as a
 * picker limited to active locations. The constructor records the mode and an optional fixed yard,
 * loads at once when a yard is given, then registers actions whose add and edit views call
 * RefreshData when they close. ShowAll and TriggerSearch both gather yard ids from
 * SelectedYardCollection plus the fixed yard and call the back-office service through AsyncWorker.
 * On success they replace Locations with name-sorted results; on failure they show the service's
 * failure text as a status message.
 */
#region namespaces

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;

#endregion

namespace FenlaRa.Client.BackOffice.Wpf.Models.Location
{
    public class LocationListViewModel : SearchViewModel, IViewModelExtended
    {
        #region Fields

        /// <summary>
        /// True when built as a lookup. It picks the modal add and edit views, adds the Select and
        /// Cancel actions, and limits results to active locations.
        /// </summary>
        private readonly bool _activeOnly;
        /// <summary>
        /// Yard fixed by the caller. When set, it is appended to each request's yard list after the
        /// user's picks, so two selected yards plus this one send three ids.
        /// </summary>
        private Guid? _loadedYardId;
        public Brush ParentImageBrush;

        private ObservableCollection<LocationListDataModel> _locations =
            new ObservableCollection<LocationListDataModel>();
        private Visibility _yardSelectionVisibility;
        #endregion

        #region Constructors

        public LocationListViewModel(bool isLookup = false, Guid? yardId = null) : base(AutoCompleteType.Location, yardId.HasValue)
        {
            _activeOnly = isLookup;
            _loadedYardId = yardId;
            // With a fixed yard the yard picker is collapsed and the list loads right away, before
            // Initialize adds the actions. The load itself runs asynchronously.
            if (_loadedYardId != null)
            {
                YardSelectionVisibility = Visibility.Collapsed;
                // ShowAllMethod reads _activeOnly and _loadedYardId, so both must be assigned
                // before this call, as they are above.
                ShowAllMethod();
            }


            //Add Actions
            Initialize();
        }

        #endregion

        #region Properties

        /// <summary>Gets or sets a value indicating whether this object is cancel.</summary>
        /// <value>true if this object is cancel, false if not.</value>
        public bool IsCancel { get; set; }

        /// <summary>Gets the title of the view.</summary>
        public string ViewTitle
        {
            get
            {
                {
                    return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Locations).Text;
                }
            }
        }

        public string ShowAllDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.AllControlText).Text; }
        }

        #endregion

        #region Command Properties

        /// <summary>Gets or sets the edit command.</summary>
        public ViewAction EditCommand { get; set; }

        /// <summary>Gets or sets the yard selection visibility.</summary>
        public Visibility YardSelectionVisibility
        {
            get { return _yardSelectionVisibility; }
            set { _yardSelectionVisibility = value; }
        }

        #endregion

        #region Data Collections Summary List

        /// <summary>Gets or sets the items.</summary>
        public ObservableCollection<LocationListDataModel> Locations
        {
            get { return _locations; }
            set
            {
                _locations = value;
                NotifyChanged("Locations");
            }
        }

        /// <summary>Gets or sets the selected list item.</summary>
        public LocationListDataModel SelectedLocation { get; set; }

        #endregion

        #region Public Actions

        /// <summary>Initializes this instance.</summary>
        private void Initialize()
        {
            //Add Actions
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Add).Text, false, (a, o) =>
            {
                // A close handler is attached only when the controller returns a ViewResult, so
                // the list refreshes after the add view closes. Any other result leaves the list
                // as it is.
                var closeResult = Controller.Action("Location", _activeOnly ? "AddModal" : "Add");
                var r = closeResult.Result as ViewResult;
                if (r != null) r.ViewClosed += (s, e) => { RefreshData();};
            }, null, "", "", "", 0, false, false, default(ViewActionSignificance), null, "CODE.Framework-Icon-Add"));

            if (_activeOnly)
            {
                Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Select).Text, false, (a, o) =>
                {
                    if (SelectedLocation == null) return;
                    // Select does nothing until a row is chosen. After closing, SelectedLocation
                    // still holds that row.
                    Controller.CloseViewForModel(this);
                }));
                Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Edit).Text,false, (a,o) =>
                {
                    if (SelectedLocation == null) return;
                    var closeResult = Controller.Action("Location", "EditModal", new ActionParameters<Guid>(SelectedLocation.Id));
                    var r = closeResult.Result as ViewResult;
                    if (r != null) r.ViewClosed += (s,e) => { RefreshData();};
                }));
                Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Cancel).Text, false, (a,o) => this.Cancel()));
            }
            else
            {
                Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Back).Text,false, (a,o) => Controller.CloseViewForModel(this), null, "", "", "", 0, false, false, default(ViewActionSignificance), null, "CODE.Framework-Icon-ClosePane"));
            }
            // EditCommand is built in both modes and always opens the non-modal Edit view with the
            // selected Id. This differs from the modal edit action added only for lookups.
            EditCommand = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Edit).Text, false, (a,o) =>
            {
                if (SelectedLocation == null) return;
                var closeResult = Controller.Action("Location", "Edit", new ActionParameters<Guid>(SelectedLocation.Id));
                var r = closeResult.Result as ViewResult;
                if (r != null) r.ViewClosed += (s,e) => { RefreshData();};
            });
        }

        private void SetLocationCollection(IEnumerable<LocationListInformation> locationCollection)
        {
            // Replaces the whole collection rather than editing the current one. The Locations
            // setter raises the change notice, so bindings switch to the new instance.
            Locations = locationCollection.ConvertToObservableType<LocationListInformation, LocationListDataModel>();
        }


        private static GetLocationListResponse GetLocationList(GetLocationListRequest request)
        {
            var response =
                new ServiceHelper().Call<IBackOfficeService>(service => service.GetLocationList(request)) as
                    GetLocationListResponse;
            // A result that is null or not a GetLocationListResponse is swapped for what
            // ServiceHelper.PopulateNullResponse builds. The callback then reads Success from it
            // instead of testing for null.
            return response ?? ServiceHelper.PopulateNullResponse<GetLocationListResponse>();
        }

        #endregion

        #region Public methods

        internal override void ShowAll()
        {
            ShowAllMethod();
        }

        private void ShowAllMethod()
        {
            // Clears the search text so the search box shows no filter while the full list loads.
            SearchString = "";
            var yardList = SelectedYardCollection.Select(yd => yd.Id).ToList();
            if(_loadedYardId != null) yardList.Add((Guid)_loadedYardId);
            // The request carries _activeOnly, so a lookup asks the service for active locations
            // only, while the full list asks for all of them.
            AsyncWorker.Execute(() => GetLocationList(new GetLocationListRequest{ActiveOnly = _activeOnly, YardIds = yardList}),
                response =>
                {
                  
                    if (response.Success)
                    {
                        // Sorting by Name happens on the client before the collection is replaced.
                        SetLocationCollection(response.Locations.OrderBy(l => l.Name));
                    }
                    else StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.BusyInformation);
                },
                this);
        }

        internal override void TriggerSearch()
        {
            TriggerSearchMethod();
        }
        
        internal override void ShowAllParent()
        {
            
        }

        private static SearchLocationResponse SearchLocation(SearchLocationRequest request)
        {
            var response =
                new ServiceHelper().Call<IBackOfficeService>(service => service.SearchLocation(request)) as
                    SearchLocationResponse;
            return response ?? ServiceHelper.PopulateNullResponse<SearchLocationResponse>();
        }

        private void TriggerSearchMethod()
        {
            var yardList = SelectedYardCollection.Select(yd => yd.Id).ToList();
            if (_loadedYardId != null) yardList.Add((Guid)_loadedYardId);
            // Empty or whitespace-only text ends the search without a request and leaves the
            // current list unchanged. The yard ids above are gathered even then.
            if (string.IsNullOrEmpty(SearchString.Trim())) return;
            // Search sends no active-only flag, so a lookup drops the disabled locations that Show
            // all would hide.
            AsyncWorker.Execute(() => SearchLocation(new SearchLocationRequest{SearchText = SearchString, Yards = yardList}),
                response =>
                {
                    if (response.Success)
                    {
                        // Outside lookup mode every row is kept; in lookup mode rows with
                        // IsDisabled set are dropped. For example, rows A (enabled) and B
                        // (disabled) give only A in a lookup, and both A and B otherwise.
                        SetLocationCollection(response.Locations.Where(l => !_activeOnly || !l.IsDisabled).OrderBy(l => l.Name));
                    }
                    else StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.BusyInformation);
                },
                this);
        }

        #endregion
    }
}
