/*
 * Lists bookings for the selected yards and lets the user add or edit a booking or add a shipment
 * to one. The constructor first loads role permissions, then registers the toolbar actions and
 * starts the first load. Both loading paths, show-all and text search, follow the same steps:
 * build a request from IncludeFinished, IncludeVoided and yard ids, and run the service call on
 * AsyncWorker. On success the callback clears BookingCollection, drops duplicate Ids, sorts by
 * status then booking number, maps each entry into a BookingListDataViewModel and selects the
 * first one. The add, edit and add-shipment actions open other views through Controller and call
 * RefreshData once those views close.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Core.Utilities.Extensions;
using CODE.Framework.Wpf.Mvvm;
using Standard = CODE.Framework.Wpf.Mvvm.StandardViewModel;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
    /// <summary>
    /// ViewModel used to display booking list
    /// </summary>
    public class BookingListViewModel : SearchViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BookingListViewModel"/> class.
        /// </summary>
        public BookingListViewModel()
            : base(AutoCompleteType.Booking, false)
        {
            // Must run before the actions below are built, because _canAddShipment, set here,
            // decides whether the add-shipment action is registered at all.
            LoadRolePermissions();

            #region Add Booking

            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Add).Text, false, (a, o) =>
            {
                // Only a ViewResult gets a ViewClosed handler, so the list reloads after the
                // add-booking view closes; any other result type is ignored.
                var result = Controller.Action("Shipping", "AddBooking").Result as ViewResult;
                if (result != null)
                    result.ViewClosed += (s, e) => { RefreshData(); };
            })
            { IconName = StandardIconNames.Add });

            #endregion

            #region Edit Booking

            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Edit).Text,
            false, (a, o) =>
            {
                // Sends the selected booking's Id as an anonymous-object parameter; the
                // can-execute delegate below keeps this action disabled while SelectedBooking is
                // null.
                var result = Controller.Action("Shipping", "EditBooking", new { SelectedBooking.Id }).Result as ViewResult;
                if (result != null)
                    result.ViewClosed += (s, e) => { RefreshData(); };
            },
            (a, o) => SelectedBooking != null)
            {IconName = StandardIconNames.Edit });

            #endregion

            #region Add Shipment To Booking

            // Checked once at construction, so the action exists only if the permission was
            // granted when the model was built; its can-execute also re-checks the flag and
            // requires a selection.
            if (_canAddShipment)
            {
                Actions.Add(new ViewAction(TextOptions.TextList.First(t => (int)t.BindingCodeEnum == (int)TextBindingName.AddShipment).Text,
                    false, (a, o) => { AddShipment(); },
                    (a, o) => _canAddShipment && SelectedBooking != null)
                {
                    IconName = StandardIconNames.Add
                });
            }
            #endregion

            #region Close pane

            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ClosePane).Text, false, (a, o) =>
            {
                // Asks the controller to close whichever view is showing this model.
                Controller.CloseViewForModel(this);
            })
            { IconName = StandardIconNames.ClosePane });

            #endregion

            // Initial load: the list is filled as soon as the model is constructed, without
            // waiting for a search.
            ShowAllMethod();
        }

        /// <summary>
        /// Indicates whether the search part of the display is to be visible
        /// </summary>
        /// <value><c>true</c> if [search visible]; otherwise, <c>false</c>.</value>
        public bool IsSearchCriteriaVisible
        {
            get
            {
                // Constant, so the search criteria area is always shown for this list.
                return true;
            }
        }

        /// <summary>
        /// Read into both the show-all and the search request; setting it raises no change
        /// notification and does not reload the list.
        /// </summary>
        public bool IncludeFinished
        {
            get;
            set;
        }

        /// <summary>
        /// Returns Text to bind to the checkbox
        /// </summary>
        public string IncludeFinishedDisplay
        {
            // First throws InvalidOperationException if TextOptions has no entry for this binding
            // code, so the label depends on that text being loaded.
            get { return TextOptions.TextList.First(t => (int)t.BindingCodeEnum == (int)TextBindingName.IncludeFinished).Text + "?"; }
        }

        public bool IncludeVoided
        {
            get;
            set;
        }

        public string IncludeVoidedDisplay
        {
            get { return TextOptions.TextList.First(t => (int)t.BindingCodeEnum == (int)TextBindingName.IncludeVoid).Text + "?"; }
        }

        public string ViewTitle
        {
            get { return TextOptions.TextList.First(t => (int)t.BindingCodeEnum == (int)TextBindingName.BookingList).Text; }
        }

        public string FilterByDisplay
        {
            get
            {
                return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.FilterBy).Text;
            }
        }


        /// <summary>
        /// Starts as an empty collection rather than null, so the load callbacks can call Clear
        /// before any assignment.
        /// </summary>
        private ObservableCollection<BookingListDataViewModel> _bookingCollection = new ObservableCollection<BookingListDataViewModel>();
        public ObservableCollection<BookingListDataViewModel> BookingCollection
        {
            get
            {
                return _bookingCollection;
            }
            set
            {
                _bookingCollection = value;
                NotifyChanged("BookingCollection");
            }
        }

        private BookingListDataViewModel _selectedBooking;
        public BookingListDataViewModel SelectedBooking
        {
            get
            {
                return _selectedBooking;
            }
            set
            {
                _selectedBooking = value;
                // Re-evaluates every action's can-execute, so Edit and Add Shipment become enabled
                // or disabled to match the new selection.
                InvalidateAllActions();
                NotifyChanged("SelectedBooking");
            }
        }

        /// <summary>
        /// Whether or not the current user is allowed to add a shipment to an exisiting booking
        /// </summary>
        private bool _canAddShipment = default(bool);

        /// <summary>
        /// Loads the permissions for the current user for this page
        /// </summary>
        private void LoadRolePermissions()
        {
            var roleIds = new List<int>();
            roleIds.Add((int)RoleType.Shipment_Maintenance);

            // Only Shipment_Maintenance is requested and handled below; entries for any other role
            // type fall through the switch.
            var rolePermissions = Helper.LoadRolesPermissions(roleIds);

            foreach (var item in rolePermissions)
            {
                var roleType = (RoleType)item.RoleIdentifier;
                switch (roleType)
                {
                    case RoleType.Shipment_Maintenance:
                        // If several entries share this role, the last one in the returned
                        // sequence wins.
                        _canAddShipment = item.RolePermission;
                        break;
                }
            }
            InvalidateAllActions();
        }

        /// <summary>
        /// Gets the booking list.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>Returns a GetBookingListResponse</returns>
        private static GetBookingListResponse GetBookingList(GetBookingListRequest request)
        {
            // The as-cast turns a missing or wrongly typed reply into null, which is then replaced
            // by a populated null response, so callers can read Success without a null check.
            var response = new ServiceHelper().Call<IBackOfficeService>(
                service => service.GetBookingList(request)) as GetBookingListResponse;

            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetBookingListResponse>();

            return response;
        }

        /// <summary>
        /// Performs the show all action.
        /// </summary>
        private void ShowAllMethod()
        {
            // Fallback yard list holding only the current yard from YardOptions, used when the
            // user has selected no yards.
            var yardList = new List<Guid>();
            yardList.Add(YardOptions.YardId);

            // The first delegate runs the service call; the second receives its response as the
            // callback, and this model is passed with ModelStatus.Critical.
            AsyncWorker.Execute(
           () =>
           {
               return GetBookingList(new GetBookingListRequest
                                 {
                                     IncludeFinished = IncludeFinished,
                                     IncludeVoided = IncludeVoided,
                                     Yards = SelectedYardCollection.Any() ? SelectedYardCollection.Select(yd => yd.Id).ToList() : yardList

                                 });
           }, response =>
           {
               // On failure nothing is shown and the existing rows stay in place, unlike the
               // search path, which reports the error.
               if (response.Success)
               {
                   BookingCollection.Clear();

                   // Keeps the first entry per Id, then sorts; for entries with Ids A, A, B only
                   // the first A and B remain, ordered by Status and then BookingNumber.
                   var results = response.Bookings.GroupBy(itm => itm.Id).Select(itm => itm.First()).ToList().
                       OrderBy(con => con.Status).ThenBy(con => con.BookingNumber);

                   foreach (var bookingEntry in results)
                   {
                       var bookingViewModel = new BookingListDataViewModel();
                       Mapper.Map(bookingEntry, bookingViewModel);
                       // Status is set explicitly after mapping, casting the response's status
                       // value to BookingStatus.
                       bookingViewModel.Status = (BookingStatus)bookingEntry.Status;
                       BookingCollection.Add(bookingViewModel);

                       // Assigned on every iteration, but it is always the first row, and each
                       // assignment invalidates the actions again.
                       SelectedBooking = BookingCollection.FirstOrDefault();
                   }
               }
           }, this, ModelStatus.Critical);
        }

        /// <summary>
        /// Searches the booking list.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>SearchBookingResponse.</returns>
        private static SearchBookingResponse SearchBooking(SearchBookingRequest request)
        {
            // Same null-to-default handling as GetBookingList, so the search callback can rely on
            // Success.
            var response = new ServiceHelper().Call<IBackOfficeService>(
                service => service.SearchBooking(request)) as SearchBookingResponse;

            if (response == null)
                response = ServiceHelper.PopulateNullResponse<SearchBookingResponse>();

            return response;
        }

        /// <summary>
        /// Performs the search action
        /// </summary>
        private void TriggerSearchMethod()
        {
            // A blank or whitespace-only search string ends here without calling the service.
            if (string.IsNullOrEmpty(SearchString.Trim())) return;

            // Example: for "ab c de" the terms are ab, c and de; c is dropped, SearchString
            // becomes "ab de" and a notice is shown. For "a b" no terms survive and the method
            // returns after the notice.
            var searchTerms = SearchString.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            var validTerms = searchTerms.Where(t => t.Trim().Length > 1).ToArray();
            if (searchTerms.Count != validTerms.Length)
            {
                SearchString = string.Join(" ", validTerms);
                Controller.Notification("Single letters will be ignored in the search");
                if (validTerms.Length == 0)
                    return;
            }

            AsyncWorker.Execute(
            () =>
            {
                return SearchBooking(new SearchBookingRequest
                {
                    IncludeFinished = IncludeFinished,
                    IncludeVoided = IncludeVoided,
                    SearchText = SearchString,
                    Yards = SelectedYardCollection.Select(yd => yd.Id).ToList(),

                });

            }, response =>
            {
                if (response.Success)
                {
                    BookingCollection.Clear();

                    var results = response.Bookings.GroupBy(itm => itm.Id).Select(itm => itm.First()).ToList().
                       OrderBy(con => con.Status).ThenBy(con => con.BookingNumber);

                    foreach (var bookingEntry in results)
                    {
                        var bookingViewModel = new BookingListDataViewModel();
                        Mapper.Map(bookingEntry, bookingViewModel);
                        bookingViewModel.Status = (BookingStatus)bookingEntry.Status;
                        BookingCollection.Add(bookingViewModel);

                        SelectedBooking = BookingCollection.FirstOrDefault();
                    }

                }
                else
                {
                    // Shows the service's failure text in an error box and leaves the current rows
                    // as they are.
                    MessageBoxHelper.ShowError(response.FailureInformation);

                }

            }, this, ModelStatus.Critical);
        }


        /// <summary>
        /// Adds a shipment to the selected booking
        /// </summary>
        private void AddShipment()
        {
            // Guards against calls made while nothing is selected; the action's can-execute also
            // checks for a selection.
            if (SelectedBooking == null)
            {
                Controller.Notification("Please select booking\r\nto add shipment to.");
                return;
            }

            // Opens the contract list modal with the booking's ship-to id and its id and number;
            // the list reloads when that view closes.
            var result = Controller.Action("Shipping", "ContractListModal", new
            {
                SelectedShipToId = SelectedBooking.ShipToId,
                BookingInformation = new UserDefinedListValueInformation
                {
                    Id = SelectedBooking.Id,
                    CodeValue = SelectedBooking.BookingNumber
                }
            }).Result as ViewResult;

            if (result != null)
                result.ViewClosed += (s, e) => { RefreshData(); };
        }

        #region Class Methods

        /// <summary>
        /// Shows all the records without filter
        /// </summary>
        internal override void ShowAll()
        {
            // Sends the base class's show-all request to the same loading code that the
            // constructor uses.
            ShowAllMethod();
        }

        /// <summary>
        /// Performs the system trigger search.
        /// </summary>
        internal override void TriggerSearch()
        {
            // Sends the base class's search request to TriggerSearchMethod, which checks the
            // search terms before anything is fetched.
            TriggerSearchMethod();
        }

        /// <summary>
        /// Show All Permissions for The parent Yard Permission
        /// </summary>
        internal override void ShowAllParent()
        {
        }

        #endregion
    }
}
