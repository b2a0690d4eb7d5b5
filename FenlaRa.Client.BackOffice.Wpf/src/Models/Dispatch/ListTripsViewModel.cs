/*
 * Lists trips between StartDate and EndDate for the selected yards, loading through ShowAll when
 * the yards arrive or through TriggerSearch for a text search. With an ExcludeTripId it acts as a
 * picker: only Select and Cancel are offered, that trip is left out of the rows, and IsCancel
 * tells the caller which action closed it. Without one, Add and Edit open the trip editor and call
 * RefreshData when the editor closes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Dispatch
{
    /// <summary>
    /// Screen model of the trip list: the trips of the selected yards between two dates, opening
    /// the trip editor. Opened as the merge picker it leaves out one trip, and the caller reads the
    /// picked trip from SelectedTrip once the view closes without IsCancel.
    /// </summary>
    public class ListTripsViewModel : SearchViewModel, IViewModelExtended
    {
        /// <summary>
        /// Picker mode reads this after the view closes, and Edit uses it to open the editor.
        /// </summary>
        private TripListDataViewModel _selectedTrip;

        public ListTripsViewModel(Guid? excludeTripId) : base(AutoCompleteType.Trip)
        {
            ExcludeTripId = excludeTripId;
            // The date window starts at seven days before today and ends seven days after it, both
            // at midnight.
            StartDate = DateTime.Today.AddDays(-7);
            EndDate = DateTime.Today.AddDays(7);
            LoadActions();
            YardCollectionLoadedEventHandler += (s, e) => ShowAll();
        }

        /// <summary>
        /// A non-null value switches the screen into picker mode; a null value excludes no trip.
        /// </summary>
        public Guid? ExcludeTripId { get; }

        /// <summary>
        /// Set to true only by the picker's Cancel action; Select closes the view with it still
        /// false.
        /// </summary>
        public bool IsCancel { get; set; }

        public string ViewTitle
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Trips); }
        }

        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        public ObservableCollection<TripListDataViewModel> TripCollection { get; } = new ObservableCollection<TripListDataViewModel>();

        public TripListDataViewModel SelectedTrip
        {
            get { return _selectedTrip; }
            set
            {
                _selectedTrip = value;
                // Re-evaluates the actions so that Select and Edit follow the selection.
                InvalidateAllActions();
                NotifyChanged("SelectedTrip");
            }
        }

        private void LoadActions()
        {
            // Picker mode returns early, so it never gets the Add, Edit or Close actions.
            if (ExcludeTripId.HasValue)
            {
                // Select only closes the view; the caller takes the trip from SelectedTrip.
                Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Select), false, (a, o) => Controller.CloseViewForModel(this), (a, o) => SelectedTrip != null, brushResourceKey: "CODE.Framework-Icon-ClosePane"));
                Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Cancel), false, (a, o) =>
                {
                    // Set before closing so the flag is already true when the caller handles the
                    // close.
                    IsCancel = true;
                    Controller.CloseViewForModel(this);
                }, brushResourceKey: "CODE.Framework-Icon-ClosePane"));
                return;
            }

            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.AddNew), false, (a, o) =>
            {
                var view = Controller.Action("Dispatch", "TripAdd").Result as ViewResult;
                if (view != null) view.ViewClosed += (s, e) => RefreshData();
            }, brushResourceKey: "CODE.Framework-Icon-Add"));

            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Edit), false, (a, o) =>
            {
                // The editor is opened with skipLock set to false.
                var view = Controller.Action("Dispatch", "TripEdit", new { id = SelectedTrip.Id, skipLock = false }).Result as ViewResult;
                if (view != null) view.ViewClosed += (s, e) => RefreshData();
            }, (a, o) => SelectedTrip != null, brushResourceKey: "CODE.Framework-Icon-Edit"));

            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Close), false, (a, o) => Controller.CloseViewForModel(this), brushResourceKey: "CODE.Framework-Icon-ClosePane"));
        }

        private void SetTripCollection(IEnumerable<DispatchTripListInformation> trips)
        {
            TripCollection.Clear();
            // Comparing each Guid with the nullable ExcludeTripId keeps every trip when it is
            // null; duplicate Ids then collapse to their first occurrence.
            foreach (var trip in trips.Where(t => t.Id != ExcludeTripId).GroupBy(t => t.Id).Select(t => t.First()))
            {
                var row = new TripListDataViewModel();
                Mapper.Map(trip, row);
                TripCollection.Add(row);
            }
            // An empty result leaves the selection null, which disables Select and Edit.
            SelectedTrip = TripCollection.FirstOrDefault();
        }

        internal override void ShowAll()
        {
            // The list request sets SkipSessionValidation, but the search request below does not.
            var request = new GetTripListRequest { StartDate = StartDate, EndDate = EndDate, YardIds = SelectedYardCollection.Select(y => y.Id).ToList(), SkipSessionValidation = true };
            AsyncWorker.Execute(() => GetTripList(request), response =>
            {
                if (response.Success) SetTripCollection(response.Trips);
                else StatusMessageHelper.Show(response.FailureInformation);
            }, this);
        }

        internal override void TriggerSearch()
        {
            // Search uses the same date window and yards as ShowAll, with the search text trimmed.
            var request = new SearchTripRequest { SearchText = SearchString.Trim(), StartDate = StartDate, EndDate = EndDate, YardIds = SelectedYardCollection.Select(y => y.Id).ToList() };
            AsyncWorker.Execute(() => SearchTrip(request), response =>
            {
                if (response.Success) SetTripCollection(response.Trips);
                else StatusMessageHelper.Show(response.FailureInformation);
            }, this);
        }

        /// <summary>
        /// Left empty for this screen.
        /// </summary>
        internal override void ShowAllParent()
        {
        }

        private static GetTripListResponse GetTripList(GetTripListRequest request)
        {
            return new ServiceHelper().Call<IBackOfficeService>(service => service.GetTripList(request)) as GetTripListResponse ?? ServiceHelper.PopulateNullResponse<GetTripListResponse>();
        }

        private static SearchTripResponse SearchTrip(SearchTripRequest request)
        {
            return new ServiceHelper().Call<IBackOfficeService>(service => service.SearchTrip(request)) as SearchTripResponse ?? ServiceHelper.PopulateNullResponse<SearchTripResponse>();
        }
    }
}
