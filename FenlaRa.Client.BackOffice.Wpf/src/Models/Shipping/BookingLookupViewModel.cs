/*
 * Backs a booking picker. On construction it checks one role permission, loads the yards the user
 * may see, and builds the toolbar actions. The base search view model then calls ShowAll or
 * TriggerSearch, which ask the back-office service for bookings on the AsyncWorker, filtered by
 * the selected yards and the IncludeFinished/IncludeVoided flags. Replies are de-duplicated by Id,
 * sorted by status and then booking number, and mapped into BookingCollection with the first row
 * selected. Selecting, clearing or cancelling closes the view, leaving SelectedBooking either set
 * or null.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.Security;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
    public class BookingLookupViewModel : SearchViewModel, IViewModelExtended
    {
        /// <summary>
        /// Set only by LoadRolePermissions, which must run before the constructor decides whether
        /// to add the Add and Edit actions.
        /// </summary>
        private bool _canAddShipment;
        /// <summary>
        /// Optional yard restriction from the constructor: when set, only that yard is listed and
        /// it is preselected; otherwise the yard matching YardOptions.YardId is preselected.
        /// </summary>
        private Guid? _loadedYardId;

        public BookingLookupViewModel(Guid? yardId = null, bool canAddEdit = true)
            : base(AutoCompleteType.Booking, true)
        {
            _loadedYardId = yardId;
            // Must come before the action list is built, because the Add/Edit check reads
            // _canAddShipment.
            LoadRolePermissions();
            // The yard collections are filled in the AsyncWorker callback, not within this call.
            LoadYardList();
            MultiYardVisibility = System.Windows.Visibility.Visible;

            if (canAddEdit && _canAddShipment)
            {
                // Add and Edit are only offered when canAddEdit is true and the user holds the
                // ShipmentAddEdit role.
                Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.BtnBookingNew).Text, execute: (a, o) =>
                {
                    // Refreshing when the add view closes brings the new booking into the list.
                    if (Controller.Action("Shipping", "AddBooking").Result is ViewResult result)
                        result.ViewClosed += (s, e) => RefreshData();
                }, brushResourceKey: "CODE.Framework-Icon-Add"));
                Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.BtnEdit).Text, execute: (a, o) =>
                {
                    // Sends the selected booking's Id; the canExecute below disables this action
                    // when nothing is selected.
                    if (Controller.Action("Shipping", "EditBooking", new { SelectedBooking.Id }).Result is ViewResult result)
                        result.ViewClosed += (s, e) => RefreshData();
                }, canExecute: (a, o) => SelectedBooking != null, brushResourceKey: "CODE.Framework-Icon-Edit"));
            }
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.BtnBookingCreateNew).Text, execute: (a, o) =>
            {
                // Closes the view with no booking chosen.
                ClearSelection();
            }, brushResourceKey: "CODE.Framework-Icon-ClosePane"));
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.BtnSelection).Text, execute: (a, o) =>
            {
                Select();
            }, brushResourceKey: "CODE.Framework-Icon-ClosePane"));
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.BtnCancel).Text, execute: (a, o) =>
            {
                this.Cancel(null);
            }, brushResourceKey: "CODE.Framework-Icon-ClosePane"));
        }
        
        public string ViewTitle => TextOptions.TextList.First(t => (int)t.BindingCodeEnum == 382).Text;

        public string FilterByDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.LblFilterBy).Text;

        public bool IncludeFinished { get; set; }

        public bool IncludeVoided { get; set; }

        public ObservableCollection<BookingListDataViewModel> BookingCollection
        {
            get => _bookingCollection;
            set
            {
                _bookingCollection = value;
                NotifyChanged("BookingCollection");
            }
        }
        private ObservableCollection<BookingListDataViewModel> _bookingCollection = new ObservableCollection<BookingListDataViewModel>();

        public BookingListDataViewModel SelectedBooking
        {
            get => _selectedBooking;
            set
            {
                _selectedBooking = value;
                // Re-evaluates every canExecute, so Edit is enabled or disabled as the selection
                // changes.
                InvalidateAllActions();
                NotifyChanged("SelectedBooking");
            }
        }
        private BookingListDataViewModel _selectedBooking;

        public new bool IsCancel { get; set; }

        private void Select()
        {
            // Without a selection the view stays open.
            if (SelectedBooking == null) 
                return;
            Controller.CloseViewForModel(this);
        }

        private void ClearSelection()
        {
            // The selection is nulled before closing, so the view closes with no booking chosen.
            SelectedBooking = null;
            Controller.CloseViewForModel(this);
        }

        private void LoadRolePermissions()
        {
            var roleList = new List<int>
            {
                (int)RoleType.ShipmentAddEdit
            };

            // Only ShipmentAddEdit is requested. Other identifiers in the reply are ignored, and
            // if the role is missing _canAddShipment stays false.
            var roleResults = Helper.LoadRolesPermissions(roleList);

            foreach (var item in roleResults)
            {
                var item1 = (RoleType)item.RoleIdentifier;
                if (item1 == RoleType.ShipmentAddEdit)
                    _canAddShipment = item.RolePermission;
            }
            InvalidateAllActions();
        }

        private static GetYardsPermissionResponse GetYardsPermission(GetYardsPermissionRequest request)
        {
            // A reply that is null or of another type is replaced by PopulateNullResponse's result
            // before returning.
            var returnValue = new ServiceHelper().Call<ISecurityService>(service => service.GetYardsPermission(request)) as GetYardsPermissionResponse;
            if (returnValue == null)
                returnValue = ServiceHelper.PopulateNullResponse<GetYardsPermissionResponse>();
            return returnValue;
        }

        private void LoadYardList()
        {
            AsyncWorker.Execute(
                () => GetYardsPermission(new GetYardsPermissionRequest()),
                response =>
                {
                    if (response.Success)
                    {
                        // Keeps the first yard for each Id, then keeps only the loaded yard if one
                        // was given. Example: yards A, A, B with _loadedYardId = B lists just B
                        // and selects it; with no id, A and B are listed and the one equal to
                        // YardOptions.YardId is selected.
                        foreach (var listItem in response.Yards.GroupBy(y => y.Id).Select(y=>y.First()).Where(yd => _loadedYardId == null || yd.Id == _loadedYardId.Value))
                        {
                            var item = new YardListDataViewModel();
                            Mapper.Map(listItem, item);
                            YardCollection.Add(item);
                            if(_loadedYardId!=null)
                                SelectedYardCollection.Add(item);
                            else
                            {
                                if (item.Id == YardOptions.YardId)
                                    SelectedYardCollection.Add(item);
                            }
                        }
                        // Raised once, after the whole list has been added.
                        NotifyChanged("YardCollection");

                    }
                    else
                        MessageBoxHelper.ShowError(response.FailureInformation);
                }, this);
        }

        private static GetBookingListResponse GetBookingList(GetBookingListRequest request)
        {
            var returnValue = new ServiceHelper().Call<IBackOfficeService>(service => service.GetBookingList(request)) as GetBookingListResponse;
            if (returnValue == null)
                returnValue = ServiceHelper.PopulateNullResponse<GetBookingListResponse>();
            return returnValue;
        }

        private void ShowAllMethod()
        {
            // Sends both include flags and the Ids of every yard in SelectedYardCollection.
            AsyncWorker.Execute(
                () => GetBookingList(new GetBookingListRequest { IncludeFinished = IncludeFinished, IncludeVoided = IncludeVoided, Yards = SelectedYardCollection.Select(yd => yd.Id).ToList() }),
                response =>
                {
                    if (response.Success)
                    {
                        // Cleared only on success, so a failed call keeps the previous rows.
                        BookingCollection.Clear();
                        // Keeps the first booking for each Id, then sorts by Status and
                        // BookingNumber. Example: (Id 7, status 2), (Id 7, status 1), (Id 3,
                        // status 1) becomes Id 3 followed by Id 7 with status 2.
                        foreach (var listItem in response.Bookings.GroupBy(itm=>itm.Id).Select(itm=>itm.First()).OrderBy(con => con.Status).ThenBy(con => con.BookingNumber))
                        {
                            var item = new BookingListDataViewModel();
                            Mapper.Map(listItem, item);
                            // Status is set after mapping by casting the raw value to
                            // BookingStatus.
                            item.Status = (BookingStatus)listItem.Status;
                            BookingCollection.Add(item);
                            // Leaves the first row selected, which also enables Edit.
                            SelectedBooking = BookingCollection.FirstOrDefault();
                        }
                    }
                }, this);
        }

        private static SearchBookingResponse SearchBooking(SearchBookingRequest request)
        {
            var returnValue = new ServiceHelper().Call<IBackOfficeService>(service => service.SearchBooking(request)) as SearchBookingResponse;
            if (returnValue == null)
                returnValue = ServiceHelper.PopulateNullResponse<SearchBookingResponse>();
            return returnValue;
        }

        private void TriggerSearchMethod()
        {
            // Input that is only whitespace starts no search.
            if (string.IsNullOrEmpty(SearchString.Trim())) return;
            var searchWords = SearchString.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            // Words of one character are dropped. Example: "a 12 b" splits into three words and
            // keeps only "12", so SearchString is rewritten to "12" and the user is notified.
            var goodWords = searchWords.Where(t => t.Trim().Length > 1).ToArray();


            if (searchWords.Count != goodWords.Length)
            {
                SearchString = string.Join(" ", goodWords);
                Controller.Notification("Single letters will be ignored in the search");
                // If every word was a single letter, the search stops after the notice.
                if (goodWords.Length == 0)
                    return;

            }

            // SearchText is the cleaned SearchString, sent with the same yard and include filters
            // as ShowAll.
            AsyncWorker.Execute(
                () => SearchBooking(new SearchBookingRequest { IncludeFinished = IncludeFinished, IncludeVoided = IncludeVoided, SearchText = SearchString, Yards = SelectedYardCollection.Select(yd => yd.Id).ToList() }),
                response =>
                {
                    if (response.Success)
                    {
                        BookingCollection.Clear();
                        foreach (var listItem in response.Bookings.GroupBy(itm => itm.Id).Select(itm => itm.First()).OrderBy(con => con.Status).ThenBy(con => con.BookingNumber))
                        {
                            var item = new BookingListDataViewModel();
                            Mapper.Map(listItem, item);
                            item.Status = (BookingStatus)listItem.Status;
                            BookingCollection.Add(item);
                            SelectedBooking = BookingCollection.FirstOrDefault();
                        }
                    }
                    else
                        MessageBoxHelper.ShowError(response.FailureInformation);
                }, this);
        }

        /// <summary>
        /// The base search view model calls these overrides. They route to the two loaders, and
        /// ShowAllParent does nothing here.
        /// </summary>
        internal override void ShowAll()
        {
            ShowAllMethod();
        }
        internal override void TriggerSearch()
        {
            TriggerSearchMethod();
        }
        internal override void ShowAllParent()
        {
       
        }
    }
}
