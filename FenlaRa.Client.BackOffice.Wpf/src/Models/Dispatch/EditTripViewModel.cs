/*
 * Runs the trip editor. The constructor adds Save, Merge and Cancel, hooks lock release on close,
 * and starts LoadLists. LoadLists fetches the permitted yards, the drivers and the trucks in the
 * background, fills the three lists, and only then calls LoadData. LoadData takes one of three
 * paths: a handed-in trip is locked as it is, an empty id creates a new open trip, and any other
 * id goes through LoadTrip. _hasLock records whether this view holds the trip lock, and Trip's
 * setter refreshes every binding and action state.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.Security;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Dispatch
{
    /// <summary>
    /// Screen model of the trip editor, opened by id (with an optional preset yard) or from a
    /// loaded schedule entry. Loading by id takes the trip's record lock (unless skipLock), a trip
    /// handed in is locked as it opens, and the lock is released when the view closes.
    /// </summary>
    public class EditTripViewModel : IdentifiableViewModel, IViewModelExtended
    {
        /// <summary>
        /// Assigned straight to the field in the constructor, which raises no change notice and
        /// invalidates no actions.
        /// </summary>
        private DispatchTripInformation _trip;
        /// <summary>
        /// Set only after this view has taken the lock, either through LockTrip for a handed-in
        /// trip or through GetTripForEdit reporting the trip as not locked. The Closed handler
        /// unlocks only when this is true, so a view that never locked sends no unlock.
        /// </summary>
        private bool _hasLock;

        public EditTripViewModel(Guid id, Guid? yardId, bool skipLock, CurrentSession session) : this(id, yardId, skipLock, session, null)
        {
        }

        /// <summary>
        /// A trip from a schedule brings its own id and yard and never skips the lock. Passing a
        /// null session leaves CurrentSession as it is.
        /// </summary>
        public EditTripViewModel(DispatchTripInformation trip) : this(trip.Id, trip.YardId, false, null, trip)
        {
        }

        private EditTripViewModel(Guid id, Guid? yardId, bool skipLock, CurrentSession session, DispatchTripInformation trip)
        {
            ModelId = id;
            _trip = trip;
            YardId = yardId;
            SkipLock = skipLock;
            // A null session leaves the inherited CurrentSession in place.
            if (session != null) CurrentSession = session;

            // Save stays disabled until a trip is present, which covers the time while the lists
            // and the trip are still loading.
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Save), false, (a, o) => SaveData(), (a, o) => Trip != null, brushResourceKey: "CODE.Framework-Icon-Save"));
            // Merge needs a trip with a positive TripNumber, so a new trip with no number yet
            // can't be merged.
            Actions.Add(new ViewAction("Merge", false, (a, o) => MergeTrips(), (a, o) => Trip != null && Trip.TripNumber > 0, brushResourceKey: "CODE.Framework-Icon-Link"));
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Cancel), false, (a, o) => this.Cancel(), brushResourceKey: "CODE.Framework-Icon-ClosePane"));

            // Trip.Id is read only when the view closes, and the unlock is sent only if this view
            // took the lock.
            Closed += (s, e) => { if (_hasLock) LockServices.UnlockTrip(Trip.Id); };
            LoadLists();
        }

        public Guid? YardId { get; }
        public bool SkipLock { get; }
        public bool IsCancel { get; set; }

        public DispatchTripInformation Trip
        {
            get { return _trip; }
            private set
            {
                _trip = value;
                InvalidateAllActions();
                // NotifyChanged("") refreshes all bindings, including ViewTitle, which is computed
                // from Trip. InvalidateAllActions checks Save and Merge again.
                NotifyChanged("");
            }
        }

        public ObservableCollection<YardListDataViewModel> YardList { get; } = new ObservableCollection<YardListDataViewModel>();
        public ObservableCollection<DriverListDataViewModel> DriverList { get; } = new ObservableCollection<DriverListDataViewModel>();
        public ObservableCollection<TruckListDataViewModel> TruckList { get; } = new ObservableCollection<TruckListDataViewModel>();
        /// <summary>
        /// A new list is built from the TripStatus enum on each read.
        /// </summary>
        public List<EnumsForBinding<TripStatus>> TripStatusList => EnumSupport.GetEnumForBinding<TripStatus>();

        public string ViewTitle
        {
            // For example, trip 1042 gives the trip caption followed by " # 1042". A missing trip,
            // or one whose number is not positive, shows the caption alone.
            get { return Helper.GetTextOptionsText(TextBindingName.Trip) + (Trip != null && Trip.TripNumber > 0 ? " # " + Trip.TripNumber : string.Empty); }
        }

        /// <summary>
        /// The yard, driver and truck choices load first; the trip follows once they are there.
        /// </summary>
        private void LoadLists()
        {
            // Each result is handled on its own: a failure shows its error and leaves that list
            // empty, while the other lists still fill. Disabled yards are left out.
            AsyncWorker.Execute(() => GetYardsPermission(new GetYardsPermissionRequest()), () => GetDriverList(new GetDriverListRequest()), () => GetTruckList(new GetTruckListRequest()), (r1, r2, r3) =>
            {
                if (r1.Success)
                    foreach (var yard in r1.Yards.Where(y => !y.IsDisabled))
                    {
                        var row = new YardListDataViewModel();
                        Mapper.Map(yard, row);
                        YardList.Add(row);
                    }
                else MessageBoxHelper.ShowError(r1.FailureInformation);

                if (r2.Success)
                    foreach (var driver in r2.Drivers)
                    {
                        var row = new DriverListDataViewModel();
                        Mapper.Map(driver, row);
                        // The shown name is "LastName, FirstName"; for example, LastName A and
                        // FirstName B give "A, B".
                        row.Display = row.LastName + ", " + row.FirstName;
                        DriverList.Add(row);
                    }
                else MessageBoxHelper.ShowError(r2.FailureInformation);

                if (r3.Success)
                    foreach (var truck in r3.Trucks)
                    {
                        var row = new TruckListDataViewModel();
                        Mapper.Map(truck, row);
                        TruckList.Add(row);
                    }
                else MessageBoxHelper.ShowError(r3.FailureInformation);

                // Runs after all three lists are processed, even if some failed, so the trip
                // arrives only once the choices it binds against are in place.
                LoadData();
            }, this);
        }

        private void LoadData()
        {
            if (Trip != null)
            {
                // A trip handed in from a schedule is already loaded: only its lock is taken.
                LockServices.LockTrip(Trip.Id);
                // Set right after LockTrip is called. NotifyChanged("") is needed here because
                // this trip was assigned to the field and never went through the Trip setter.
                _hasLock = true;
                NotifyChanged("");
            }
            else if (ModelId == Guid.Empty)
                Trip = new DispatchTripInformation { YardId = YardId ?? YardOptions.YardId, TripStatus = (int)TripStatus.Open };
            else
                LoadTrip(ModelId);
        }

        private void LoadTrip(Guid id)
        {
            // With SkipLock the trip is read through GetTrip rather than GetTripForEdit, and
            // _hasLock stays false, so closing sends no unlock.
            if (SkipLock)
            {
                AsyncWorker.Execute(() => GetTrip(new GetTripRequest { TripId = id }), response =>
                {
                    if (response.Success) Trip = response.Trip;
                    else MessageBoxHelper.ShowError(response.FailureInformation);
                }, this);
                return;
            }

            AsyncWorker.Execute(() => GetTripForEdit(new GetTripForEditRequest { TripId = id }), response =>
            {
                if (!response.Success)
                {
                    MessageBoxHelper.ShowError(response.FailureInformation);
                    return;
                }
                // A trip held elsewhere is not shown. The error names the holder and workstation,
                // and the view closes without setting _hasLock.
                if (response.ItemLockEnum == ItemLockEnum.ItemIsLocked)
                {
                    MessageBoxHelper.ShowError("Trip " + response.Trip.TripNumber + " is locked by " + response.LockedBy + " on workstation " + response.LockedOnWorkstation);
                    Controller.CloseViewForModel(this);
                    return;
                }
                // This and LoadData are the only places that set _hasLock. It is true before
                // Trip's setter refreshes the screen.
                _hasLock = true;
                Trip = response.Trip;
            }, this);
        }

        private void SaveData()
        {
            // The trip object bound to the editor is sent as it is. On success the view closes,
            // which fires the Closed handler and unlocks the trip. On failure the view stays open
            // so the save can be tried again.
            AsyncWorker.Execute(() => SaveTrip(new SaveTripRequest { Trip = Trip }), response =>
            {
                if (response.Success) Controller.CloseViewForModel(this);
                else MessageBoxHelper.ShowError(response.FailureInformation);
            }, this);
        }

        /// <summary>
        /// Picks another trip in the trip list (which leaves this one out) and merges its tasks and
        /// work orders into this trip, then reloads it.
        /// </summary>
        private void MergeTrips()
        {
            // excludeTripId is passed to the picker, and nothing more runs until the picker view
            // closes.
            Controller.Action("Dispatch", "MergeTrips", new { excludeTripId = Trip.Id }, new ViewResultEventSinks
            {
                ViewClosed = (s, e) =>
                {
                    var picker = e.ViewResult.Model as ListTripsViewModel;
                    // A cancel, an empty selection or an unexpected model ends the merge without
                    // any service call.
                    if (picker == null || picker.IsCancel || picker.SelectedTrip == null) return;
                    // Only the single picked trip goes into MergeTripIds.
                    AsyncWorker.Execute(() => MergeTrip(new MergeTripRequest { TripId = Trip.Id, MergeTripIds = new List<Guid> { picker.SelectedTrip.Id } }), response =>
                    {
                        // The reload goes through the same SkipLock branch as the first load did.
                        if (response.Success) LoadTrip(Trip.Id);
                        else MessageBoxHelper.ShowError(response.FailureInformation);
                    }, this);
                }
            });
        }

        #region Service

        /// <summary>
        /// Each wrapper replaces a null or differently typed reply with PopulateNullResponse's
        /// result, so every callback can read Success without a null check. Yards come from the
        /// security service; the other calls go to the back office service.
        /// </summary>
        private static GetYardsPermissionResponse GetYardsPermission(GetYardsPermissionRequest request)
        {
            return new ServiceHelper().Call<ISecurityService>(service => service.GetYardsPermission(request)) as GetYardsPermissionResponse ?? ServiceHelper.PopulateNullResponse<GetYardsPermissionResponse>();
        }

        private static GetDriverListResponse GetDriverList(GetDriverListRequest request)
        {
            return new ServiceHelper().Call<IBackOfficeService>(service => service.GetDriverList(request)) as GetDriverListResponse ?? ServiceHelper.PopulateNullResponse<GetDriverListResponse>();
        }

        private static GetTruckListResponse GetTruckList(GetTruckListRequest request)
        {
            return new ServiceHelper().Call<IBackOfficeService>(service => service.GetTruckList(request)) as GetTruckListResponse ?? ServiceHelper.PopulateNullResponse<GetTruckListResponse>();
        }

        private static GetTripResponse GetTrip(GetTripRequest request)
        {
            return new ServiceHelper().Call<IBackOfficeService>(service => service.GetTrip(request)) as GetTripResponse ?? ServiceHelper.PopulateNullResponse<GetTripResponse>();
        }

        private static GetTripForEditResponse GetTripForEdit(GetTripForEditRequest request)
        {
            return new ServiceHelper().Call<IBackOfficeService>(service => service.GetTripForEdit(request)) as GetTripForEditResponse ?? ServiceHelper.PopulateNullResponse<GetTripForEditResponse>();
        }

        private static SaveTripResponse SaveTrip(SaveTripRequest request)
        {
            return new ServiceHelper().Call<IBackOfficeService>(service => service.SaveTrip(request)) as SaveTripResponse ?? ServiceHelper.PopulateNullResponse<SaveTripResponse>();
        }

        private static MergeTripResponse MergeTrip(MergeTripRequest request)
        {
            return new ServiceHelper().Call<IBackOfficeService>(service => service.MergeTrip(request)) as MergeTripResponse ?? ServiceHelper.PopulateNullResponse<MergeTripResponse>();
        }

        #endregion
    }
}
