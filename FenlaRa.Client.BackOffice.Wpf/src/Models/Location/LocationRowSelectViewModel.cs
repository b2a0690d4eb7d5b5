/*
 * Lets the user view, add and save locations and their rows for one yard. The constructor
 * registers the toolbar actions and two add commands, starts LoadLists, and wraps LocationRowList
 * in a filtered, name-sorted CollectionViewSource. LoadLists fetches every location with its rows
 * from the back-office service through AsyncWorker and fills LocationList and LocationRowList.
 * Selecting a location re-runs the filter so the row view shows only that location's rows.
 * AddLocationRow and AddRow append to the local collections after duplicate checks, and Save sends
 * the locations not flagged Deactivated, each with its rows, to the service.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Views;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Location
{
    public class LocationRowSelectViewModel : ViewModel, IViewModelExtended
    {
        public ViewAction AddLocationCommand { get; set; }
        public ViewAction AddRowCommand { get; set; }

        /// <summary>
        /// Each display property looks up its label by binding code in TextOptions.TextList; First
        /// throws InvalidOperationException if no entry has that code.
        /// </summary>
        public string DescriptionDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ListDescription).Text; }
        }

        public bool IsCancel { get; set; }

        public string IsDisabledDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.DisableCheckbox).Text; }
        }

        public string LocationDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Location).Text; }
        }

        public ObservableCollection<LocationListDataModel> LocationList
        {
            get { return _locationList; }
            set { _locationList = value; }
        }

        public CollectionViewSource LocationModelView { get; set; }

        public ObservableCollection<LocationRowDataLookupViewModel> LocationRowList
        {
            get { return _locationRowList; }
            set { _locationRowList = value; }
        }

        public string NameDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Name).Text; }
        }

        public string NewLocation { get; set; }
        public string NewRow { get; set; }

        public string RowDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.RowDisplay).Text; }
        }


        /// <summary>
        /// The view filters on this value, so the setter refreshes the view to re-run
        /// LocationModelFilter, then invalidates actions so the Close and Edit can-execute checks,
        /// which need a selection, are evaluated again.
        /// </summary>
        public LocationListDataModel SelectedLocation
        {
            get { return _selectedLocation; }
            set
            {
                _selectedLocation = value;
                LocationModelView.View.Refresh();
                NotifyChanged("SelectedLocation");
                InvalidateAllActions();
            }
        }

        public LocationRowDataLookupViewModel SelectedLocationRow { get; set; }

        public string ViewTitle
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.LocationEdit).Text; }
        }

        private LocationListDataModel _selectedLocation;
        private ObservableCollection<LocationListDataModel> _locationList = new ObservableCollection<LocationListDataModel>();
        private ObservableCollection<LocationRowDataLookupViewModel> _locationRowList = new ObservableCollection<LocationRowDataLookupViewModel>();
        private Guid _yardId;

        /// <summary>
        /// Lists start loading before LocationModelView exists; the response handler assigns the
        /// view's Source again after filling the rows.
        /// </summary>
        public LocationRowSelectViewModel(Guid yardId)
        {
            _yardId = yardId;

            // Close and Edit are only enabled while a location is selected; Save, Clear and Cancel
            // have no can-execute condition.
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Close).Text, false,
                                       (a, o) => Controller.CloseViewForModel(this), (a, o) => SelectedLocation != null));

            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Edit).Text, false,
                (a, o) =>
                {

                    // When the controller hands back a view result for the modal edit, both lists
                    // are reloaded once that view closes, so edits made there show up here.
                    var result = Controller.Action("Location", "EditModal", new { id = SelectedLocation.Id }).Result as ViewResult;
                    if (result != null)
                        result.ViewClosed += (s, e) => RefreshData();
                }, (a, o) => SelectedLocation != null));

            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Save).Text, false,
                (a, o) => Save()));

            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Clear).Text, false,
                (a, o) => ClearSelections()));

            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Cancel).Text, false, (a, o) => this.Cancel()));

            // Although labelled with the AddRow text, this command creates a new location through
            // AddLocationRow.
            AddLocationCommand = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.AddRow).Text, false,
                                    (a, o) => AddLocationRow());

            AddRowCommand = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.AddRow).Text, false,
                                        (a, o) => AddRow());

            LoadLists();

            LocationModelView = new CollectionViewSource();


            // The view's source is the row collection, not the locations; rows are sorted by Name
            // and narrowed to the selected location by the filter.
            LocationModelView.Filter += LocationModelFilter;
            LocationModelView.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));
            LocationModelView.Source = LocationRowList;
        }

        private static GetLocationListWithRowResponse GetLocationListWithRow(GetLocationListWithRowRequest request)
        {
            GetLocationListWithRowResponse response;

            // If the call yields null or a response of another type, the substitute from
            // PopulateNullResponse is returned, so callers can read Success without a null check.
            response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetLocationListWithRow(request)) as GetLocationListWithRowResponse ??
                           ServiceHelper.PopulateNullResponse<GetLocationListWithRowResponse>();

            return response;
        }

        private static SaveLocationsQuickInfoResponse SaveLocationsQuickInfo(SaveLocationsQuickInfoRequest request)
        {
            SaveLocationsQuickInfoResponse response;

            response = new ServiceHelper().Call<IBackOfficeService>(service => service.SaveLocationsQuickInfo(request)) as SaveLocationsQuickInfoResponse ??
                           ServiceHelper.PopulateNullResponse<SaveLocationsQuickInfoResponse>();

            return response;
        }

        /// <summary>
        /// Adds a location only locally; nothing reaches the service until Save runs.
        /// </summary>
        private void AddLocationRow()
        {

            if (string.IsNullOrEmpty(NewLocation))
            {
                Controller.Notification(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.NameBlank).Text.Replace("<br>", Environment.NewLine));
                return;
            }
            
            // The name check ignores case: with "Yard A" already listed, entering "yard a" is
            // rejected with the name-exists notice.
            if (!LocationList.Any(x => x.Name.ToLowerInvariant() == NewLocation.ToLowerInvariant()))
            {
                var newLocation =
                    new LocationListDataModel
                    {
                        Id = Guid.NewGuid(),
                        Name = NewLocation,
                        YardId = _yardId,
                        Deactivated = false,
                        IsDisabled = false
                    };
                LocationList.Add(newLocation);
                // The new location has Deactivated false, so AddRow accepts rows for it and Save
                // includes it.
                SelectedLocation = newLocation;
                NewLocation = string.Empty;
                NewRow = string.Empty;
            }
            else
            {
                Controller.Notification(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.LocationNameExists).Text.Replace("<br>", Environment.NewLine));
                return;
            }
            

        }

        /// <summary>
        /// Adds a row to the selected location locally; returns silently when no location is
        /// selected.
        /// </summary>
        private void AddRow()
        {
            if (SelectedLocation == null) return;

            // Locations loaded from the service are flagged Deactivated in LoadLists, so this
            // branch rejects new rows for them and only accepts rows for locations added in this
            // view.
            if (SelectedLocation.Deactivated == true)
            {
                Controller.Notification(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.AreaLockedError).Text.Replace("<br>", Environment.NewLine));
                return;
            }

            if (string.IsNullOrEmpty(NewRow))
            {
                Controller.Notification(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.NameBlank).Text.Replace("<br>", Environment.NewLine));
                return;
            }

            // Row names must be unique per location, ignoring case: "R1" may exist under two
            // locations, but adding "r1" where "R1" already exists under the selected location is
            // refused.
            if (!LocationRowList.Any(x => SelectedLocation != null && (x.Name.ToLowerInvariant() == NewRow.ToLowerInvariant() && x.LocationId == SelectedLocation.Id)))
            {
                var newRow =
                    new LocationRowDataLookupViewModel(SelectedLocation.Id)
                    {
                        Id = Guid.NewGuid(),
                        Name = NewRow,
                        Activated = true
                    };
                LocationRowList.Add(newRow);
                // Refresh re-runs the filter so the new row appears under the selected location.
                LocationModelView.View.Refresh();
                NewLocation = string.Empty;
                NewRow = string.Empty;
            }
            else

            {
                Controller.Notification(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.RowExistsError).Text.Replace("<br>", Environment.NewLine));
                return;
            }
            
        }

        private void ClearSelections()
        {
            // Going through the SelectedLocation setter refreshes the view; with no selection the
            // filter leaves every row accepted, so all rows become visible.
            SelectedLocation = null;
            SelectedLocationRow = null;

            // SelectedLocationRow is a plain auto-property, so the change has to be announced by
            // hand for bindings to clear.
            NotifyChanged("SelectedLocationRow");
        }

        private void LoadLists()
        {
            // Both lists are emptied at once, before the service replies, so a reload never
            // duplicates entries.
            LocationList.Clear();
            LocationRowList.Clear();

            AsyncWorker.Execute(() =>
            {
                // ActiveOnly false asks for inactive locations as well as active ones.
                GetLocationListWithRowResponse response = GetLocationListWithRow(new GetLocationListWithRowRequest(){YardId = _yardId, ActiveOnly = false});
                return response;
            }, response =>
            {
                if (response.Success)
                {
                    foreach (var location in response.LocationList)
                    {
                        var newLocation = new LocationListDataModel();
                        Mapper.Map(location, newLocation);
                        // Every loaded location is marked Deactivated after mapping; Save then
                        // skips it and AddRow refuses rows for it.
                        newLocation.Deactivated = true;

                        foreach (var rowInformation in location.Rows)
                        {
                            // Each row gets its parent location's Id here, because the filter and
                            // Save match rows to locations by LocationId.
                            LocationRowDataLookupViewModel newLocationRow = new LocationRowDataLookupViewModel(location.Id);
                            Mapper.Map(rowInformation, newLocationRow);
                            LocationRowList.Add(newLocationRow);
                        }
                        LocationList.Add(newLocation);
                    }

                    LocationModelView.Source = LocationRowList;

                    // Selecting the first location, or null for an empty list, filters the row
                    // view and refreshes action states.
                    SelectedLocation = LocationList.FirstOrDefault();
                }
                else
                {
                    MessageBoxHelper.ShowError(response.FailureInformation);
                }
            }, this, ModelStatus.Saving);

        }

        /// <summary>
        /// Rows pass only when their LocationId equals the selected location's Id; with no
        /// selection Accepted keeps its default of true and every row is shown.
        /// </summary>
        private void LocationModelFilter(object sender, FilterEventArgs e)
        {
            if (e.Item == null) return;
            var row = (LocationRowDataLookupViewModel)e.Item;
            if (SelectedLocation != null)
            {
                e.Accepted = row.LocationId == SelectedLocation.Id;
                NotifyChanged("LocationModelView.View");
            }
        }

        private void RefreshData()
        {
            LoadLists();
        }

        /// <summary>
        /// Builds the whole request from the local collections first, then sends it through
        /// AsyncWorker; the lists are not reloaded after a successful save.
        /// </summary>
        private void Save()
        {

            SaveLocationsQuickInfoRequest request = new SaveLocationsQuickInfoRequest();

            // Only locations whose Deactivated is not true are sent: with two loaded locations and
            // one added in this view, the request carries just the added one.
            foreach (var loc in LocationList.Where(loc => loc.Deactivated != true))
            {
                var newLocation = new LocationListWithRowInformation();
                Mapper.Map(loc, newLocation);

                // Rows are attached to their location by matching LocationId to the mapped
                // location's Id.
                foreach (var row in LocationRowList.Where(row => row.LocationId == newLocation.Id))
                {
                    LocationRowInformation newRow = new LocationRowInformation();
                    Mapper.Map(row, newRow);
                    newLocation.Rows.Add(newRow);
                }

                request.Locations.Add(newLocation);
            }

            AsyncWorker.Execute(() =>
            {
                SaveLocationsQuickInfoResponse response = SaveLocationsQuickInfo(request);
                return response;
            }, response =>
            {
                // Success shows a status message; a failure shows the service's failure
                // information in an error box.
                if (response.Success)
                {

                    StatusMessageHelper.Show(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.LocationsSaved).Text);

                }
                else
                {
                    MessageBoxHelper.ShowError(response.FailureInformation);
                }
            }, this, ModelStatus.Saving);
        }

    }

}
