/*
 * Lists records that are locked across eight kinds (tickets, shipments, packs, sent transfers,
 * bookings, pack lists, work orders, trips) and lets the user unlock selected ones or all of them
 * at once. On construction it reads a license flag and the unlock permissions. It then runs a
 * chain of asynchronous service loads, each starting the next on success and ending in LoadView,
 * which merges the typed lists into LockedList behind a filtered, sorted CollectionViewSource.
 * LockingItem picks which kind the filter, Select All and Unlock act on. Unlocking copies matching
 * items from SelectedList into a typed list and calls the service, after which Refresh clears
 * everything and restarts the load chain.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

#endregion

namespace FenlaRa.Client.BackOffice.Wpf.Models.UnLock
{
    /// <summary>
    ///     Unlock Multiple Items View Model Class
    /// </summary>
    public class UnlockMultipleItemsViewModel : ViewModel
    {
        #region Fields

        /// <summary>
        /// The eight per-kind unlock permissions stay false until LoadRolePermissions assigns them.
        /// UnLock checks the flag for the current LockingItem and does nothing for that kind when
        /// it is false, and _unlockAll is the conjunction of all eight.
        /// </summary>
        private bool _canUnlockBookings;

        private bool _canUnlockPackList;

        private bool _canUnlockPacks;

        private bool _canUnlockShipments;

        private bool _canUnlockTickets;

        private bool _canUnlockTransfers;

        private bool _canUnlockTrips;

        private bool _canUnlockWorkOrders;

        /// <summary>
        /// There is one typed list per kind, holding the view models from the last successful load
        /// of that kind. Each load callback clears its list before refilling it, and LoadView
        /// copies all eight into LockedList.
        /// </summary>
        private List<LockedBookingDataViewModel> _lockedBookingList = new List<LockedBookingDataViewModel>();

        /// <summary>
        /// The merged collection used as ItemView's Source. It is typed as object because items of
        /// all eight view model types sit side by side in it, and ItemFilter decides which of them
        /// are visible.
        /// </summary>
        private ObservableCollection<object> _lockedList = new ObservableCollection<object>();

        private List<LockedPackDataViewModel> _lockedPackList = new List<LockedPackDataViewModel>();

        private List<LockedPackListDataViewModel> _lockedPackListList = new List<LockedPackListDataViewModel>();

        private List<LockedShipmentDataViewModel> _lockedShipmentList = new List<LockedShipmentDataViewModel>();

        private List<LockedTicketDataViewModel> _lockedTicketList = new List<LockedTicketDataViewModel>();

        private List<LockedTransferSentDataViewModel> _lockedTransferSentList = new List<LockedTransferSentDataViewModel>();

        private List<LockedTripDataViewModel> _lockedTripList = new List<LockedTripDataViewModel>();

        private List<LockedWorkOrderDataViewModel> _lockedWorkOrderList = new List<LockedWorkOrderDataViewModel>();

        /// <summary>
        /// The current kind, read by ItemFilter, SelectAllItem and UnLock. It keeps the enum's
        /// default value until something assigns LockingItem.
        /// </summary>
        private LockingItems _lockingItem;

        /// <summary>
        /// True only when the license list has a Dock entry whose HasLicense is set. It is passed
        /// to the constructor of every data view model the load chain creates, so it must be set
        /// before the first load callback runs.
        /// </summary>
        private bool _multi;

        /// <summary>
        /// The typed selection lists are scratch lists. UnLock clears the one for the current kind
        /// and refills it from SelectedList just before the matching unlock method reads it; the
        /// lists for other kinds are left untouched.
        /// </summary>
        private List<LockedBookingDataViewModel> _selectedBookingList = new List<LockedBookingDataViewModel>();

        /// <summary>
        /// May hold items of several kinds at once. The Unlock action is enabled while it has any
        /// item, and every change to it re-evaluates all actions through the handler wired in the
        /// constructor.
        /// </summary>
        private ObservableCollection<object> _selectedList = new ObservableCollection<object>();

        private List<LockedPackDataViewModel> _selectedPackList = new List<LockedPackDataViewModel>();

        private List<LockedPackListDataViewModel> _selectedPackListList = new List<LockedPackListDataViewModel>();

        private List<LockedShipmentDataViewModel> _selectedShipmentList = new List<LockedShipmentDataViewModel>();

        private List<LockedTicketDataViewModel> _selectedTicketList = new List<LockedTicketDataViewModel>();

        private List<LockedTransferSentDataViewModel> _selectedTransferSentList = new List<LockedTransferSentDataViewModel>();

        private List<LockedTripDataViewModel> _selectedTripList = new List<LockedTripDataViewModel>();

        private List<LockedWorkOrderDataViewModel> _selectedWorkOrderList = new List<LockedWorkOrderDataViewModel>();

        /// <summary>
        /// True only when all eight permission flags are true. It alone decides whether the Unlock
        /// All action can execute.
        /// </summary>
        private bool _unlockAll;

        #endregion

        #region Constructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="UnlockMultipleItemsViewModel" /> class.
        /// </summary>
        public UnlockMultipleItemsViewModel()
        {
            // Subscribed before any load, so every add, remove or clear on SelectedList, including
            // those from SelectAllItem, UnSelectAllItem and Refresh, re-runs the action checks.
            // The handler is attached to this collection instance only, and assigning a different
            // collection through the setter does not move it.
            SelectedList.CollectionChanged += SelectedListCollectionChanged;
            // License and permissions are read first. _multi must be known before load callbacks
            // build view models, and _unlockAll must be set before the actions are queried.
            LoadModuleLicense();
            LoadRolePermissions();

            // The view source is created before any load because the LockingItem setter, LoadItem
            // and LoadView all go through ItemView. It has no Source until LoadView assigns
            // LockedList, so its View stays null until then.
            ItemView = new CollectionViewSource();
            ItemView.Filter += ItemFilter;
            // Rows are sorted ascending by a property named Number on each item. Because
            // LockedList mixes types, only the kind that passes the filter is visible and sorted
            // at any one time.
            ItemView.SortDescriptions.Add(new SortDescription("Number", ListSortDirection.Ascending));

            // Starts the load chain: tickets, shipments, packs, sent transfers, bookings, pack
            // lists, work orders, trips, then LoadView. Each step is launched from the previous
            // step's success callback, so the loads run one after another and a failure stops the
            // rest.
            LoadLockedTickets();

            // The actions are added after the load has been started. The Unlock check reads
            // SelectedList and the Unlock All check reads _unlockAll, and both are already set up
            // at this point.
            InitializeComponents();
        }

        /// <summary>
        /// Runs on every change to SelectedList. InvalidateAllActions makes the framework re-query
        /// each action's can-execute check, which for Unlock is SelectedList.Any().
        /// </summary>
        private void SelectedListCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            SelectedList = SelectedList;
            InvalidateAllActions();
        }

        #endregion

        #region Properties

        /// <summary>
        ///     Gets text based on Translation.
        /// </summary>
        /// <value>The caption.</value>
        public string FilterDisplay
        {
            get
            {
                // Enumerable.First throws InvalidOperationException when TextOptions.TextList has
                // no GenericFilterLabel entry, so that entry must exist before the view reads this
                // property.
                return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.GenericFilterLabel).Text;
            }
        }

        /// <summary>
        ///     Gets or sets the item view.
        /// </summary>
        /// <value>The item view.</value>
        public CollectionViewSource ItemView { get; set; }

        /// <summary>
        ///     Gets or sets the locked booking list.
        /// </summary>
        /// <value>The locked booking list.</value>
        public List<LockedBookingDataViewModel> LockedBookingList
        {
            get
            {
                return _lockedBookingList;
            }
            set
            {
                // The list setters replace the reference without raising change notification. The
                // load callbacks, LoadView and Refresh all go through these properties, so a
                // replaced list is the one they fill, copy and clear from then on.
                _lockedBookingList = value;
            }
        }

        /// <summary>
        ///     Gets or sets the locked list.
        /// </summary>
        /// <value>The locked list.</value>
        public ObservableCollection<object> LockedList
        {
            get
            {
                return _lockedList;
            }
            set
            {
                // Replacing LockedList does not update ItemView. Its Source keeps the previous
                // collection until the next LoadView assigns the property's current value.
                _lockedList = value;
            }
        }

        /// <summary>
        ///     Gets or sets the locked pack list.
        /// </summary>
        /// <value>The locked pack list.</value>
        public List<LockedPackDataViewModel> LockedPackList
        {
            get
            {
                return _lockedPackList;
            }
            set
            {
                _lockedPackList = value;
            }
        }

        /// <summary>
        ///     Gets or sets the locked pack list list.
        /// </summary>
        /// <value>The locked packlist list.</value>
        public List<LockedPackListDataViewModel> LockedPackListList
        {
            get
            {
                return _lockedPackListList;
            }
            set
            {
                _lockedPackListList = value;
            }
        }

        /// <summary>
        ///     Gets or sets the locked shipment list.
        /// </summary>
        /// <value>The locked shipment list.</value>
        public List<LockedShipmentDataViewModel> LockedShipmentList
        {
            get
            {
                return _lockedShipmentList;
            }
            set
            {
                _lockedShipmentList = value;
            }
        }

        /// <summary>
        ///     Gets or sets the locked ticket list.
        /// </summary>
        /// <value>The locked ticket list.</value>
        public List<LockedTicketDataViewModel> LockedTicketList
        {
            get
            {
                return _lockedTicketList;
            }
            set
            {
                _lockedTicketList = value;
            }
        }

        /// <summary>
        ///     Gets or sets the locked transfer sent list.
        /// </summary>
        /// <value>The locked transfer sent list.</value>
        public List<LockedTransferSentDataViewModel> LockedTransferSentList
        {
            get
            {
                return _lockedTransferSentList;
            }
            set
            {
                _lockedTransferSentList = value;
            }
        }

        /// <summary>
        ///     Gets or sets the locked trip list.
        /// </summary>
        /// <value>The locked trip list.</value>
        public List<LockedTripDataViewModel> LockedTripList
        {
            get
            {
                return _lockedTripList;
            }
            set
            {
                _lockedTripList = value;
            }
        }

        /// <summary>
        ///     Gets or sets the locked work order list.
        /// </summary>
        /// <value>The locked work order list.</value>
        public List<LockedWorkOrderDataViewModel> LockedWorkOrderList
        {
            get
            {
                return _lockedWorkOrderList;
            }
            set
            {
                _lockedWorkOrderList = value;
            }
        }

        /// <summary>
        ///     Gets or sets the locking item.
        /// </summary>
        /// <value>The locking item.</value>
        public LockingItems LockingItem
        {
            get
            {
                return _lockingItem;
            }
            set
            {
                // Changing the kind leaves SelectedList as it is. Select All replaces the
                // selection with items of the new kind, and Clear empties it.
                _lockingItem = value;
                // Re-runs ItemFilter over every item, so the grid shows only records of the newly
                // chosen type. Before LoadView sets Source there is no view and nothing to filter.
                ItemView.View?.Refresh();
            }
        }

        /// <summary>
        ///     Gets the locking items list.
        /// </summary>
        /// <value>The locking items list.</value>
        public List<EnumsForBinding<LockingItems>> LockingItemsList
        {
            get
            {
                // A new list is built by EnumSupport on every read. LoadRolePermissions raises
                // change notification for this property once the permissions are known.
                return EnumSupport.GetEnumForBinding<LockingItems>();
            }
        }

        /// <summary>
        ///     Gets or sets the search command.
        /// </summary>
        /// <value>The search command.</value>
        public ViewAction SearchCommand { get; set; }

        /// <summary>
        ///     Gets or sets the selected booking list.
        /// </summary>
        /// <value>The selected booking list.</value>
        public List<LockedBookingDataViewModel> SelectedBookingList
        {
            get
            {
                return _selectedBookingList;
            }
            set
            {
                _selectedBookingList = value;
            }
        }

        /// <summary>
        ///     Gets or sets the selected list.
        /// </summary>
        /// <value>The selected list.</value>
        public ObservableCollection<object> SelectedList
        {
            get
            {
                return _selectedList;
            }
            set
            {
                // Assigning a new collection here does not move the CollectionChanged subscription
                // made in the constructor, which stays on the instance created by the field
                // initializer.
                _selectedList = value;
            }
        }

        /// <summary>
        ///     Gets or sets the selected pack list.
        /// </summary>
        /// <value>The selected pack list.</value>
        public List<LockedPackDataViewModel> SelectedPackList
        {
            get
            {
                return _selectedPackList;
            }
            set
            {
                _selectedPackList = value;
            }
        }

        /// <summary>
        ///     Gets or sets the selected pack list list.
        /// </summary>
        /// <value>The selected packlist list.</value>
        public List<LockedPackListDataViewModel> SelectedPackListList
        {
            get
            {
                return _selectedPackListList;
            }
            set
            {
                _selectedPackListList = value;
            }
        }

        /// <summary>
        ///     Gets or sets the selected shipment list.
        /// </summary>
        /// <value>The selected shipment list.</value>
        public List<LockedShipmentDataViewModel> SelectedShipmentList
        {
            get
            {
                return _selectedShipmentList;
            }
            set
            {
                _selectedShipmentList = value;
            }
        }

        /// <summary>
        ///     Gets or sets the selected ticket list.
        /// </summary>
        /// <value>The selected ticket list.</value>
        public List<LockedTicketDataViewModel> SelectedTicketList
        {
            get
            {
                return _selectedTicketList;
            }
            set
            {
                _selectedTicketList = value;
            }
        }

        /// <summary>
        ///     Gets or sets the selected transfer sent list.
        /// </summary>
        /// <value>The selected transfer sent list.</value>
        public List<LockedTransferSentDataViewModel> SelectedTransferSentList
        {
            get
            {
                return _selectedTransferSentList;
            }
            set
            {
                _selectedTransferSentList = value;
            }
        }

        /// <summary>
        ///     Gets or sets the selected trip list.
        /// </summary>
        /// <value>The selected trip list.</value>
        public List<LockedTripDataViewModel> SelectedTripList
        {
            get
            {
                return _selectedTripList;
            }
            set
            {
                _selectedTripList = value;
            }
        }

        /// <summary>
        ///     Gets or sets the selected work order list.
        /// </summary>
        /// <value>The selected work order list.</value>
        public List<LockedWorkOrderDataViewModel> SelectedWorkOrderList
        {
            get
            {
                return _selectedWorkOrderList;
            }
            set
            {
                _selectedWorkOrderList = value;
            }
        }

        #endregion

        #region Data Methods

        /// <summary>
        ///     Gets all locked bookings.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>GetAllLockedBookingsResponse.</returns>
        private static GetAllLockedBookingsResponse GetAllLockedBookings(GetAllLockedBookingsRequest request)
        {
            // Each data method runs one IBackOfficeService call through a fresh ServiceHelper.
            // When the call result is null or is not the expected response type, the as cast
            // yields null and PopulateNullResponse supplies a response of that type instead.
            // Callers then read Success and FailureInformation on whatever comes back, without a
            // null check.
            return new ServiceHelper().Call((IBackOfficeService service) => service.GetAllLockedBookings(request)) as
                   GetAllLockedBookingsResponse ?? ServiceHelper.PopulateNullResponse<GetAllLockedBookingsResponse>();
        }

        /// <summary>
        ///     Gets all locked pack lists.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>GetAllLockedPackListsResponse.</returns>
        private static GetAllLockedPackListsResponse GetAllLockedPackLists(GetAllLockedPackListsRequest request)
        {
            // Follows the same call-and-fallback shape as GetAllLockedBookings. The request is
            // built with no properties set by its caller, LoadLockedPackList.
            return new ServiceHelper().Call((IBackOfficeService service) => service.GetAllLockedPackLists(request)) as
                   GetAllLockedPackListsResponse ??
                   ServiceHelper.PopulateNullResponse<GetAllLockedPackListsResponse>();
        }

        /// <summary>
        ///     Gets all locked packs.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>GetAllLockedPacksResponse.</returns>
        private static GetAllLockedPacksResponse GetAllLockedPacks(GetAllLockedPacksRequest request)
        {
            return new ServiceHelper().Call((IBackOfficeService service) => service.GetAllLockedPacks(request)) as
                   GetAllLockedPacksResponse ??
                   ServiceHelper.PopulateNullResponse<GetAllLockedPacksResponse>();
        }

        /// <summary>
        ///     Gets all locked shipments.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>GetAllLockedShipmentsResponse.</returns>
        private static GetAllLockedShipmentsResponse GetAllLockedShipments(GetAllLockedShipmentsRequest request)
        {
            return new ServiceHelper().Call((IBackOfficeService service) => service.GetAllLockedShipments(request)) as
                   GetAllLockedShipmentsResponse ??
                   ServiceHelper.PopulateNullResponse<GetAllLockedShipmentsResponse>();
        }

        /// <summary>
        ///     Gets all locked tickets.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>GetAllLockedTicetsResponse.</returns>
        private static GetAllLockedTicetsResponse GetAllLockedTicets(GetAllLockedTicketsRequest request)
        {
            // Used by LoadLockedTickets, the first step of the load chain. Unlike the other load
            // responses, its records are read from a property named TicketList.
            return new ServiceHelper().Call((IBackOfficeService service) => service.GetAllLockedTicets(request)) as
                   GetAllLockedTicetsResponse ?? ServiceHelper.PopulateNullResponse<GetAllLockedTicetsResponse>();
        }

        /// <summary>
        ///     Gets all locked transfer sents.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>GetAllLockedTransferSentResponse.</returns>
        private static GetAllLockedTransferSentResponse GetAllLockedTransferSent(
            GetAllLockedTransferSentRequest request)
        {
            return new ServiceHelper().Call((IBackOfficeService service) => service.GetAllLockedTransferSent(request)) as
                   GetAllLockedTransferSentResponse ??
                   ServiceHelper.PopulateNullResponse<GetAllLockedTransferSentResponse>();
        }

        /// <summary>
        ///     Gets all locked work orders.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>GetAllLockedWorkOrdersResponse.</returns>
        private static GetAllLockedWorkOrdersResponse GetAllLockedWorkOrders(GetAllLockedWorkOrdersRequest request)
        {
            return new ServiceHelper().Call((IBackOfficeService service) => service.GetAllLockedWorkOrders(request)) as
                   GetAllLockedWorkOrdersResponse ??
                   ServiceHelper.PopulateNullResponse<GetAllLockedWorkOrdersResponse>();
        }

        /// <summary>
        ///     Gets all locked trips.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>GetAllLockedTripsResponse.</returns>
        private static GetAllLockedTripsResponse GetAllLockedTrips(GetAllLockedTripsRequest request)
        {
            return new ServiceHelper().Call((IBackOfficeService service) => service.GetAllLockedTrips(request)) as
                   GetAllLockedTripsResponse ?? ServiceHelper.PopulateNullResponse<GetAllLockedTripsResponse>();
        }

        /// <summary>
        ///     Unlocks all bookings.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>UnlockAllBookingsResponse.</returns>
        private static UnlockAllBookingsResponse UnlockAllBookings(UnlockAllBookingsRequest request)
        {
            // The unlock-all wrappers take a request built with no properties set. They are called
            // only from the instance UnlockAll methods through AsyncWorker, which run after the
            // Reset confirmation.
            return new ServiceHelper().Call(
                (IBackOfficeService service) => service.UnlockAllBookings(request)) as UnlockAllBookingsResponse ??
                   ServiceHelper.PopulateNullResponse<UnlockAllBookingsResponse>();
        }

        /// <summary>
        ///     Unlocks all pack lists.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>UnlockAllPackListsResponse.</returns>
        private static UnlockAllPackListsResponse UnlockAllPackLists(UnlockAllPackListsRequest request)
        {
            return new ServiceHelper().Call(
                (IBackOfficeService service) => service.UnlockAllPackLists(request)) as UnlockAllPackListsResponse ??
                   ServiceHelper.PopulateNullResponse<UnlockAllPackListsResponse>();
        }

        /// <summary>
        ///     Unlocks all packs.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>UnlockAllPacksResponse.</returns>
        private static UnlockAllPacksResponse UnlockAllPacks(UnlockAllPacksRequest request)
        {
            return new ServiceHelper().Call(
                (IBackOfficeService service) => service.UnlockAllPacks(request)) as UnlockAllPacksResponse ??
                   ServiceHelper.PopulateNullResponse<UnlockAllPacksResponse>();
        }

        /// <summary>
        ///     Unlocks all shipments.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>UnlockAllShipmentsResponse.</returns>
        private static UnlockAllShipmentsResponse UnlockAllShipments(UnlockAllShipmentsRequest request)
        {
            return new ServiceHelper().Call(
                (IBackOfficeService service) => service.UnlockAllShipments(request)) as UnlockAllShipmentsResponse ??
                   ServiceHelper.PopulateNullResponse<UnlockAllShipmentsResponse>();
        }

        /// <summary>
        ///     Unlocks all tickets.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>UnlockAllTicketsResponse.</returns>
        private static UnlockAllTicketsResponse UnlockAllTickets(UnlockAllTicketsRequest request)
        {
            return new ServiceHelper().Call(
                (IBackOfficeService service) => service.UnlockAllTickets(request)) as UnlockAllTicketsResponse ??
                   ServiceHelper.PopulateNullResponse<UnlockAllTicketsResponse>();
        }

        /// <summary>
        ///     Unlocks all transfer sents.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>UnlockAllTransferSentResponse.</returns>
        private static UnlockAllTransferSentResponse UnlockAllTransferSent(UnlockAllTransferSentRequest request)
        {
            return new ServiceHelper().Call(
                       (IBackOfficeService service) => service.UnlockAllTransferSent(request)) as
                   UnlockAllTransferSentResponse ?? ServiceHelper.PopulateNullResponse<UnlockAllTransferSentResponse>();
        }

        /// <summary>
        ///     Unlocks all trip.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>UnlockAllTripsResponse.</returns>
        private static UnlockAllTripsResponse UnlockAllTrips(UnlockAllTripsRequest request)
        {
            return new ServiceHelper().Call((IBackOfficeService service) => service.UnlockAllTrips(request)) as
                   UnlockAllTripsResponse ?? ServiceHelper.PopulateNullResponse<UnlockAllTripsResponse>();
        }

        /// <summary>
        ///     Unlocks all work orders.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>UnlockAllWorkOrdersResponse.</returns>
        private static UnlockAllWorkOrdersResponse UnlockAllWorkOrders(UnlockAllWorkOrdersRequest request)
        {
            return new ServiceHelper().Call((IBackOfficeService service) => service.UnlockAllWorkOrders(request)) as
                   UnlockAllWorkOrdersResponse ??
                   ServiceHelper.PopulateNullResponse<UnlockAllWorkOrdersResponse>();
        }

        /// <summary>
        ///     Unlocks the booking.
        /// </summary>
        /// <param name="request">The request.</param>
        private static UnlockBookingResponse UnlockBooking(UnlockBookingRequest request)
        {
            // The single-item wrappers are called directly by the instance overloads that take a
            // Guid, not through AsyncWorker, so each one waits for its service answer. Overload
            // resolution picks this static version because its argument is a request object rather
            // than a Guid.
            return new ServiceHelper().Call((IBackOfficeService service) => service.UnlockBooking(request)) as
                   UnlockBookingResponse ?? ServiceHelper.PopulateNullResponse<UnlockBookingResponse>();
        }

        /// <summary>
        ///     Unlocks the pack.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>UnlockPackResponse.</returns>
        private static UnlockPackResponse UnlockPack(UnlockPackRequest request)
        {
            return new ServiceHelper().Call((IBackOfficeService service) => service.UnlockPack(request)) as
                   UnlockPackResponse ?? ServiceHelper.PopulateNullResponse<UnlockPackResponse>();
        }

        /// <summary>
        ///     Unlocks the packlist.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>UnlockPackListResponse.</returns>
        private static UnlockPackListResponse UnlockPackList(UnlockPackListRequest request)
        {
            return new ServiceHelper().Call((IBackOfficeService service) => service.UnlockPackList(request)) as
                   UnlockPackListResponse ?? ServiceHelper.PopulateNullResponse<UnlockPackListResponse>();
        }

        /// <summary>
        ///     Unlocks the shipment.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>UnlockShipmentResponse.</returns>
        private static UnlockShipmentResponse UnlockShipment(UnlockShipmentRequest request)
        {
            return new ServiceHelper().Call((IBackOfficeService service) => service.UnlockShipment(request)) as
                   UnlockShipmentResponse ?? ServiceHelper.PopulateNullResponse<UnlockShipmentResponse>();
        }

        /// <summary>
        ///     Unlocks the tickets.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>UnlockTicketsResponse.</returns>
        private static UnlockTicketsResponse UnlockTickets(UnlockTicketsRequest request)
        {
            // Tickets are the only kind unlocked through one batched request holding every
            // selected id. That request is sent from the instance UnlockTickets through
            // AsyncWorker.
            return new ServiceHelper().Call((IBackOfficeService service) => service.UnlockTickets(request)) as
                   UnlockTicketsResponse ?? ServiceHelper.PopulateNullResponse<UnlockTicketsResponse>();
        }

        /// <summary>
        ///     Unlocks the transfer sent.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>UnlockTransferSentResponse.</returns>
        private static UnlockTransferSentResponse UnlockTransferSent(UnlockTransferSentRequest request)
        {
            return new ServiceHelper().Call((IBackOfficeService service) => service.UnlockTransferSent(request)) as
                   UnlockTransferSentResponse ?? ServiceHelper.PopulateNullResponse<UnlockTransferSentResponse>();
        }

        /// <summary>
        ///     Unlocks the trip.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>UnlockTripResponse.</returns>
        private static UnlockTripResponse UnlockTrip(UnlockTripRequest request)
        {
            return new ServiceHelper().Call((IBackOfficeService service) => service.UnlockTrip(request)) as
                   UnlockTripResponse ?? ServiceHelper.PopulateNullResponse<UnlockTripResponse>();
        }

        /// <summary>
        ///     Unlocks the work order.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>UnlockWorkOrderResponse.</returns>
        private static UnlockWorkOrderResponse UnlockWorkOrder(UnlockWorkOrderRequest request)
        {
            return new ServiceHelper().Call((IBackOfficeService service) => service.UnlockWorkOrder(request)) as
                   UnlockWorkOrderResponse ?? ServiceHelper.PopulateNullResponse<UnlockWorkOrderResponse>();
        }

        #endregion

        #region Methods

        /// <summary>
        ///     Initializes the components.
        /// </summary>
        private void InitializeComponents()
        {
            // Unlock can execute while SelectedList holds at least one item of any kind. Its
            // execute delegate ignores both arguments and calls UnLock.
            Actions.Add(new ViewAction(
                "Unlock",
                false,
                (a, o) =>
                {
                    UnLock();
                },
                (a, o) => SelectedList.Any(),
                string.Empty,
                string.Empty,
                string.Empty,
                0,
                false,
                false,
                ViewActionSignificance.Normal,
                null,
                "CODE.Framework-Icon-Login"));

            // Unlock All is enabled only while _unlockAll holds every unlock permission. A
            // confirmation in Reset stands between the click and the service calls.
            Actions.Add(new ViewAction(
                "Unlock All",
                false,
                (a, o) =>
                {
                    Reset();
                },
                (a, o) => _unlockAll,
                string.Empty,
                string.Empty,
                string.Empty,
                0,
                false,
                false,
                ViewActionSignificance.Normal,
                null,
                "CODE.Framework-Icon-DisableUpdates"));

            // Clear and Select All pass null instead of a can-execute delegate. They only rewrite
            // SelectedList and never contact the service.
            Actions.Add(new ViewAction(
                "Clear",
                false,
                (a, o) =>
                {
                    UnSelectAllItem();
                },
                null,
                string.Empty,
                string.Empty,
                string.Empty,
                0,
                false,
                false,
                ViewActionSignificance.Normal,
                null,
                "CODE.Framework-Icon-Undo"));

            Actions.Add(new ViewAction(
                "Select All",
                false,
                (a, o) =>
                {
                    SelectAllItem();
                },
                null,
                string.Empty,
                string.Empty,
                string.Empty,
                0,
                false,
                false,
                ViewActionSignificance.Normal,
                null,
                "CODE.Framework-Icon-SelectAll"));

            // Refresh drops every list and the selection, then restarts the full load chain from
            // tickets.
            Actions.Add(new ViewAction(
                "Refresh",
                false,
                (a, o) =>
                {
                    Refresh();
                },
                null,
                string.Empty,
                string.Empty,
                string.Empty,
                0,
                false,
                false,
                ViewActionSignificance.Normal,
                null,
                "CODE.Framework-Icon-Refresh"));

            // The captions for Close and Search come from TextOptions through First, which throws
            // when the binding code has no entry. The captions of the other actions are literal
            // strings.
            Actions.Add(new ViewAction(
                TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.GenericClose).Text,
                false,
                (a, o) =>
                {
                    Controller.CloseViewForModel(this);
                },
                null,
                string.Empty,
                string.Empty,
                string.Empty,
                0,
                false,
                false,
                ViewActionSignificance.Normal,
                null,
                "CODE.Framework-Icon-ClosePane"));

            // SearchCommand is kept outside Actions. It only re-runs the filter and sort through
            // LoadItem and never reloads data from the service.
            SearchCommand = new ViewAction(
                TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.GenericSearch).Text,
                false,
                (a, o) => LoadItem());
        }

        /// <summary>
        ///     Items the filter.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="FilterEventArgs" /> instance containing the event data.</param>
        private void ItemFilter(object sender, FilterEventArgs e)
        {
            // ItemFilter runs once per item in LockedList whenever the view is built or refreshed.
            // A null item returns early and leaves Accepted as it was.
            if (e.Item == null) return;

            // Each case accepts an item only if it is the view model type of the current kind. The
            // explicit cast throws InvalidCastException for any other type, and the catch turns
            // that into a rejection. A successful cast always gives a non-null item because null
            // returned above. Example: with LockingItem set to Packs, a LockedPackDataViewModel is
            // shown and a LockedTripDataViewModel is hidden.
            switch (LockingItem)
            {
                case LockingItems.Tickets:
                    try
                    {
                        LockedTicketDataViewModel itm = (LockedTicketDataViewModel)e.Item;
                        e.Accepted = itm != null;
                    }

                    catch (Exception)
                    {
                        e.Accepted = false;
                    }

                    break;
                case LockingItems.Packs:
                    try
                    {
                        LockedPackDataViewModel itm = (LockedPackDataViewModel)e.Item;
                        e.Accepted = itm != null;
                    }

                    catch (Exception)
                    {
                        e.Accepted = false;
                    }

                    break;
                case LockingItems.Shipments:
                    try
                    {
                        LockedShipmentDataViewModel itm = (LockedShipmentDataViewModel)e.Item;
                        e.Accepted = itm != null;
                    }

                    catch (Exception)
                    {
                        e.Accepted = false;
                    }

                    break;
                case LockingItems.Transfer_Sent:
                    try
                    {
                        LockedTransferSentDataViewModel itm = (LockedTransferSentDataViewModel)e.Item;
                        e.Accepted = itm != null;
                    }

                    catch (Exception)
                    {
                        e.Accepted = false;
                    }

                    break;

                case LockingItems.Bookings:
                    try
                    {
                        LockedBookingDataViewModel itm = (LockedBookingDataViewModel)e.Item;
                        e.Accepted = itm != null;
                    }

                    catch (Exception)
                    {
                        e.Accepted = false;
                    }

                    break;
                case LockingItems.PackList:
                    try
                    {
                        LockedPackListDataViewModel itm = (LockedPackListDataViewModel)e.Item;
                        e.Accepted = itm != null;
                    }

                    catch (Exception)
                    {
                        e.Accepted = false;
                    }

                    break;
                case LockingItems.Work_Orders:
                    try
                    {
                        LockedWorkOrderDataViewModel itm = (LockedWorkOrderDataViewModel)e.Item;
                        e.Accepted = itm != null;
                    }

                    catch (Exception)
                    {
                        e.Accepted = false;
                    }

                    break;
                case LockingItems.Trips:
                    try
                    {
                        LockedTripDataViewModel itm = (LockedTripDataViewModel)e.Item;
                        e.Accepted = itm != null;
                    }

                    catch (Exception)
                    {
                        e.Accepted = false;
                    }

                    break;
                // Any LockingItem value outside the eight listed kinds hides every row.
                default:
                    e.Accepted = false;
                    break;
            }

            // Change notification for ItemView is raised from inside the filter, so it fires once
            // for each item filtered, whether the item was accepted or not.
            NotifyChanged("ItemView");
        }

        /// <summary>
        ///     Loads the item.
        /// </summary>
        private void LoadItem()
        {
            // Before LoadView has set a Source, View is null and this does nothing. Otherwise the
            // filter and sort run again over the current LockedList without contacting the
            // service.
            ItemView.View?.Refresh();
        }

        /// <summary>
        ///     Loads the locked booking.
        /// </summary>
        private void LoadLockedBooking()
        {
            // The fifth step of the load chain, after sent transfers. The service call runs
            // through AsyncWorker, and the callback refills LockedBookingList and then starts the
            // pack-list load.
            AsyncWorker.Execute(
                () => GetAllLockedBookings(new GetAllLockedBookingsRequest()),
                response =>
                {
                    if (response.Success)
                    {
                        // Clearing just before refilling keeps the list equal to the latest
                        // response, even when this step runs again after Refresh.
                        LockedBookingList.Clear();
                        foreach (BookingUnlockViewerInformation booking in response.LockedBookings)
                        {
                            // Each record gets a new view model built with the license flag.
                            // Mapper.Map copies the record's values into the view model's Booking
                            // object, whose Id is later sent by UnlockBooking.
                            LockedBookingDataViewModel viewModel = new LockedBookingDataViewModel(_multi);
                            Mapper.Map(booking, viewModel.Booking);
                            LockedBookingList.Add(viewModel);
                        }

                        // Only a successful response continues the chain. The else branch shows
                        // the failure and stops there, so the remaining kinds are not loaded and
                        // LoadView is not reached.
                        LoadLockedPackList();
                    }
                    else
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                },
                this);
        }

        /// <summary>
        ///     Loads the locked pack list.
        /// </summary>
        private void LoadLockedPackList()
        {
            // The sixth step, after bookings. It refills LockedPackListList and continues with
            // work orders only on success.
            AsyncWorker.Execute(
                () => GetAllLockedPackLists(new GetAllLockedPackListsRequest()),
                response =>
                {
                    if (response.Success)
                    {
                        LockedPackListList.Clear();
                        foreach (PackListUnlockViewerInformation packList in response.LockedPackLists)
                        {
                            LockedPackListDataViewModel viewModel = new LockedPackListDataViewModel(_multi);
                            Mapper.Map(packList, viewModel.PackList);
                            LockedPackListList.Add(viewModel);
                        }

                        LoadLockedWorkOrders();
                    }
                    else
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                },
                this);
        }

        /// <summary>
        ///     Loads the locked pack.
        /// </summary>
        private void LoadLockedPacks()
        {
            // The third step, after shipments. It refills LockedPackList and continues with sent
            // transfers only on success.
            AsyncWorker.Execute(
                () => GetAllLockedPacks(new GetAllLockedPacksRequest()),
                response =>
                {
                    if (response.Success)
                    {
                        LockedPackList.Clear();
                        foreach (PackUnlockViewerInformation pack in response.LockedPacks)
                        {
                            LockedPackDataViewModel viewModel = new LockedPackDataViewModel(_multi);
                            Mapper.Map(pack, viewModel.Pack);
                            LockedPackList.Add(viewModel);
                        }

                        LoadLockedTransferSent();
                    }
                    else
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                },
                this);
        }

        /// <summary>
        ///     Loads the locked shipment.
        /// </summary>
        private void LoadLockedShipments()
        {
            // The second step, after tickets. It refills LockedShipmentList and continues with
            // packs only on success.
            AsyncWorker.Execute(
                () => GetAllLockedShipments(new GetAllLockedShipmentsRequest()),
                response =>
                {
                    if (response.Success)
                    {
                        LockedShipmentList.Clear();
                        foreach (ShipmentUnlockViewerInformation shipment in response.LockedShipments)
                        {
                            LockedShipmentDataViewModel viewModel = new LockedShipmentDataViewModel(_multi);
                            Mapper.Map(shipment, viewModel.Shipment);
                            LockedShipmentList.Add(viewModel);
                        }

                        LoadLockedPacks();
                    }
                    else
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                },
                this);
        }

        /// <summary>
        ///     Loads the locked tickets.
        /// </summary>
        private void LoadLockedTickets()
        {
            // The first step of the chain, started by the constructor and by Refresh. Each step
            // after it is reached only through the success branch of the one before.
            AsyncWorker.Execute(
                () => GetAllLockedTicets(new GetAllLockedTicketsRequest()),
                response =>
                {
                    if (response.Success)
                    {
                        LockedTicketList.Clear();
                        foreach (TicketUnlockViewerInformation ticket in response.TicketList)
                        {
                            LockedTicketDataViewModel viewModel = new LockedTicketDataViewModel(_multi);
                            Mapper.Map(ticket, viewModel.Ticket);
                            LockedTicketList.Add(viewModel);
                        }

                        // Shipments are requested only after the ticket list has been rebuilt,
                        // which keeps every step in the same fixed order and lets one failure halt
                        // the remaining loads.
                        LoadLockedShipments();
                    }
                    else
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                },
                this);
        }

        /// <summary>
        ///     Loads the locked transfer sent.
        /// </summary>
        private void LoadLockedTransferSent()
        {
            // The fourth step, after packs. It refills LockedTransferSentList and continues with
            // bookings only on success.
            AsyncWorker.Execute(
                () => GetAllLockedTransferSent(new GetAllLockedTransferSentRequest()),
                response =>
                {
                    if (response.Success)
                    {
                        LockedTransferSentList.Clear();
                        foreach (TransferSentUnlockViewerInformation transfer in response.LockedTransfers)
                        {
                            LockedTransferSentDataViewModel viewModel = new LockedTransferSentDataViewModel(_multi);
                            Mapper.Map(transfer, viewModel.TransferSent);
                            LockedTransferSentList.Add(viewModel);
                        }

                        LoadLockedBooking();
                    }
                    else
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                },
                this);
        }

        /// <summary>
        ///     Loads the locked work orders.
        /// </summary>
        private void LoadLockedWorkOrders()
        {
            // The seventh step, after pack lists. It refills LockedWorkOrderList and continues
            // with trips only on success.
            AsyncWorker.Execute(
                () => GetAllLockedWorkOrders(new GetAllLockedWorkOrdersRequest()),
                response =>
                {
                    if (response.Success)
                    {
                        LockedWorkOrderList.Clear();
                        foreach (WorkOrderUnlockViewerInformation workOrder in response.LockedWorkOrders)
                        {
                            LockedWorkOrderDataViewModel viewModel = new LockedWorkOrderDataViewModel(_multi);
                            Mapper.Map(workOrder, viewModel.WorkOrder);
                            LockedWorkOrderList.Add(viewModel);
                        }

                        LoadLockedTrips();
                    }
                    else
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                },
                this);
        }

        /// <summary>
        ///     Loads the locked trips.
        /// </summary>
        private void LoadLockedTrips()
        {
            // The last load step. After LockedTripList is refilled it calls LoadView, so the grid
            // is rebuilt only when all eight loads in this run have succeeded.
            AsyncWorker.Execute(
                () => GetAllLockedTrips(new GetAllLockedTripsRequest()),
                response =>
                {
                    if (response.Success)
                    {
                        LockedTripList.Clear();
                        foreach (TripUnlockViewerInformation trip in response.LockedTrips)
                        {
                            LockedTripDataViewModel viewModel = new LockedTripDataViewModel(_multi);
                            Mapper.Map(trip, viewModel.Trip);
                            LockedTripList.Add(viewModel);
                        }

                        LoadView();
                    }
                    else
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                },
                this);
        }

        /// <summary>
        ///     Loads the module license.
        /// </summary>
        private void LoadModuleLicense()
        {
            // Looks up the Dock module in the license list. A missing entry and an entry without
            // HasLicense both leave _multi false.
            LicenseModuleInformation dock =
                YardOptions.LicenseList.FirstOrDefault(t => t.SoftwareType == SoftwareModule.Dock);
            if (dock != null && dock.HasLicense)
            {
                _multi = true;
            }
            else
            {
                _multi = false;
            }
        }

        /// <summary>
        ///     Loads the role permissions.
        /// </summary>
        private void LoadRolePermissions()
        {
            // The eight unlock role ids are requested in one Helper.LoadRolesPermissions call.
            // Each returned entry is matched back to its flag by casting RoleIdentifier to
            // RoleType.
            List<int> roleIdentifiers = new List<int>();
            roleIdentifiers.Add((int)RoleType.Unlock_Ticket);
            roleIdentifiers.Add((int)RoleType.Unlock_Pack);
            roleIdentifiers.Add((int)RoleType.Unlock_Shipment);
            roleIdentifiers.Add((int)RoleType.Unlock_Transfer);
            roleIdentifiers.Add((int)RoleType.Unlock_Booking);
            roleIdentifiers.Add((int)RoleType.Unlock_PackList);
            roleIdentifiers.Add((int)RoleType.Unlock_WorkOrder);
            roleIdentifiers.Add((int)RoleType.Unlock_Trip);

            // A role the helper does not return leaves its flag false, and an identifier outside
            // the eight cases falls through the switch without effect.
            foreach (var role in Helper.LoadRolesPermissions(roleIdentifiers))
            {
                switch ((RoleType)role.RoleIdentifier)
                {
                    case RoleType.Unlock_Ticket:
                        _canUnlockTickets = role.RolePermission;
                        break;
                    case RoleType.Unlock_Shipment:
                        _canUnlockShipments = role.RolePermission;
                        break;

                    case RoleType.Unlock_Pack:
                        _canUnlockPacks = role.RolePermission;
                        break;

                    case RoleType.Unlock_Transfer:
                        _canUnlockTransfers = role.RolePermission;
                        break;

                    case RoleType.Unlock_Booking:
                        _canUnlockBookings = role.RolePermission;
                        break;
                    case RoleType.Unlock_PackList:
                        _canUnlockPackList = role.RolePermission;
                        break;

                    case RoleType.Unlock_Trip:
                        _canUnlockTrips = role.RolePermission;
                        break;

                    case RoleType.Unlock_WorkOrder:
                        _canUnlockWorkOrders = role.RolePermission;
                        break;
                }
            }

            // Example: if every flag is true except _canUnlockTrips, _unlockAll is false and
            // Unlock All stays disabled, while Unlock still works for the other seven kinds.
            _unlockAll = _canUnlockPacks && _canUnlockShipments && _canUnlockTickets && _canUnlockTransfers &&
                         _canUnlockBookings && _canUnlockPackList && _canUnlockTrips && _canUnlockWorkOrders;

            // The kind list is announced again and all actions are re-queried, so bound controls
            // and the Unlock All check pick up the new permission state.
            NotifyChanged("LockingItemsList");

            InvalidateAllActions();
        }

        /// <summary>
        ///     Loads the view.
        /// </summary>
        private void LoadView()
        {
            // Rebuilds the merged collection from scratch in a fixed kind order, tickets first and
            // trips last. The sort on Number then orders whatever the filter lets through.
            LockedList.Clear();

            LockedTicketList.ForEach(itm => LockedList.Add(itm));
            LockedShipmentList.ForEach(itm => LockedList.Add(itm));
            LockedPackList.ForEach(itm => LockedList.Add(itm));
            LockedTransferSentList.ForEach(itm => LockedList.Add(itm));
            LockedBookingList.ForEach(itm => LockedList.Add(itm));
            LockedPackListList.ForEach(itm => LockedList.Add(itm));
            LockedWorkOrderList.ForEach(itm => LockedList.Add(itm));
            LockedTripList.ForEach(itm => LockedList.Add(itm));

            // On the first run this assignment creates the View, and the View.Refresh below
            // depends on it. On later runs Source already holds this same collection.
            ItemView.Source = LockedList;
            ItemView.View.Refresh();
        }

        /// <summary>
        ///     Refreshes this view.
        /// </summary>
        private void Refresh()
        {
            // Clearing SelectedList raises CollectionChanged, which disables Unlock until
            // something is selected again. LockedList is emptied at once, so the grid stays empty
            // until the chain reaches LoadView.
            LockedList.Clear();
            SelectedList.Clear();

            LockedTicketList.Clear();
            SelectedTicketList.Clear();

            LockedShipmentList.Clear();
            SelectedShipmentList.Clear();

            LockedPackList.Clear();
            SelectedPackList.Clear();

            LockedTransferSentList.Clear();
            SelectedTransferSentList.Clear();

            LockedBookingList.Clear();
            SelectedBookingList.Clear();

            LockedPackListList.Clear();
            SelectedPackListList.Clear();

            LockedTripList.Clear();
            SelectedTripList.Clear();

            LockedWorkOrderList.Clear();
            SelectedWorkOrderList.Clear();

            // Reloads every kind from the service. If any step fails, the merged list stays empty
            // until a later Refresh succeeds.
            LoadLockedTickets();
        }

        /// <summary>
        ///     Resets this instance.
        /// </summary>
        private void Reset()
        {
            // Only a Yes answer calls UnLockAll; a No or Cancel answer changes nothing.
            MessageBoxHelper.Show(
                "Reset All will unlock all locked items (tickets, packs, shipments, transfers etc.) in the database. This action cannot be undone. Are you sure you want to unlock?",
                "Reset All Locks",
                MessageBoxButtons.YesNoCancel,
                MessageBoxImages.Question,
                r =>
                {
                    if (r.ModelMessageBox.Result == MessageBoxResults.Yes)
                    {
                        UnLockAll();
                    }
                });
        }

        /// <summary>
        ///     Selects all items.
        /// </summary>
        private void SelectAllItem()
        {
            // Replaces the selection with every loaded item of the current kind, taken from the
            // typed list rather than from the filtered view. Each Add raises CollectionChanged, so
            // the actions are re-checked once per item. For a LockingItem outside the eight cases,
            // the selection is left empty.
            SelectedList.Clear();
            switch (LockingItem)
            {
                case LockingItems.Tickets:
                    foreach (LockedTicketDataViewModel item in LockedTicketList)
                    {
                        SelectedList.Add(item);
                    }

                    break;
                case LockingItems.Packs:
                    foreach (LockedPackDataViewModel item in LockedPackList)
                    {
                        SelectedList.Add(item);
                    }

                    break;
                case LockingItems.Shipments:
                    foreach (LockedShipmentDataViewModel item in LockedShipmentList)
                    {
                        SelectedList.Add(item);
                    }

                    break;
                case LockingItems.Transfer_Sent:
                    foreach (LockedTransferSentDataViewModel item in LockedTransferSentList)
                    {
                        SelectedList.Add(item);
                    }

                    break;

                case LockingItems.Bookings:
                    foreach (LockedBookingDataViewModel item in LockedBookingList)
                    {
                        SelectedList.Add(item);
                    }

                    break;
                case LockingItems.PackList:
                    foreach (LockedPackListDataViewModel item in LockedPackListList)
                    {
                        SelectedList.Add(item);
                    }

                    break;
                case LockingItems.Work_Orders:
                    foreach (LockedWorkOrderDataViewModel item in LockedWorkOrderList)
                    {
                        SelectedList.Add(item);
                    }

                    break;
                case LockingItems.Trips:
                    foreach (LockedTripDataViewModel item in LockedTripList)
                    {
                        SelectedList.Add(item);
                    }

                    break;
            }

            // The explicit notification tells bindings about the SelectedList property itself, on
            // top of the change events the collection raised for each item.
            NotifyChanged("SelectedList");
        }

        /// <summary>
        ///     Unlocks this instance.
        /// </summary>
        private void UnLock()
        {
            // Only the current type is processed, and only with that type's unlock permission.
            // Selected items of other types are filtered out by the "as" checks and stay locked.
            switch (LockingItem)
            {
                case LockingItems.Tickets:
                    if (!_canUnlockTickets) break;
                    // The scratch list is cleared first so items from an earlier unlock of this
                    // kind are not sent again. The as casts then keep only items of this kind.
                    SelectedTicketList.Clear();
                    foreach (var item in SelectedList)
                    {
                        LockedTicketDataViewModel viewModel = item as LockedTicketDataViewModel;
                        if (viewModel != null)
                        {
                            SelectedTicketList.Add(viewModel);
                        }
                    }

                    // Tickets go out as one batched asynchronous request. Every other kind is
                    // unlocked one item at a time, with each call waiting for its answer on the
                    // calling thread.
                    UnlockTickets();
                    break;
                case LockingItems.Shipments:
                    if (!_canUnlockShipments) break;
                    SelectedShipmentList.Clear();
                    foreach (var item in SelectedList)
                    {
                        LockedShipmentDataViewModel viewModel = item as LockedShipmentDataViewModel;
                        if (viewModel != null)
                        {
                            SelectedShipmentList.Add(viewModel);
                        }
                    }

                    UnlockShipments();
                    break;
                case LockingItems.Packs:
                    if (!_canUnlockPacks) break;
                    SelectedPackList.Clear();
                    foreach (var item in SelectedList)
                    {
                        LockedPackDataViewModel viewModel = item as LockedPackDataViewModel;
                        if (viewModel != null)
                        {
                            SelectedPackList.Add(viewModel);
                        }
                    }

                    UnlockPacks();
                    break;
                case LockingItems.Transfer_Sent:
                    if (!_canUnlockTransfers) break;
                    SelectedTransferSentList.Clear();
                    foreach (var item in SelectedList)
                    {
                        LockedTransferSentDataViewModel viewModel = item as LockedTransferSentDataViewModel;
                        if (viewModel != null)
                        {
                            SelectedTransferSentList.Add(viewModel);
                        }
                    }

                    UnlockTransferSent();
                    break;
                case LockingItems.Bookings:
                    if (!_canUnlockBookings) break;
                    SelectedBookingList.Clear();
                    foreach (var item in SelectedList)
                    {
                        LockedBookingDataViewModel viewModel = item as LockedBookingDataViewModel;
                        if (viewModel != null)
                        {
                            SelectedBookingList.Add(viewModel);
                        }
                    }

                    UnlockBookings();
                    break;
                case LockingItems.PackList:
                    if (!_canUnlockPackList) break;
                    SelectedPackListList.Clear();
                    foreach (var item in SelectedList)
                    {
                        LockedPackListDataViewModel viewModel = item as LockedPackListDataViewModel;
                        if (viewModel != null)
                        {
                            SelectedPackListList.Add(viewModel);
                        }
                    }

                    UnlockPackLists();
                    break;
                case LockingItems.Work_Orders:
                    if (!_canUnlockWorkOrders) break;
                    SelectedWorkOrderList.Clear();
                    foreach (var item in SelectedList)
                    {
                        LockedWorkOrderDataViewModel viewModel = item as LockedWorkOrderDataViewModel;
                        if (viewModel != null)
                        {
                            SelectedWorkOrderList.Add(viewModel);
                        }
                    }

                    UnlockWorkOrders();
                    break;
                case LockingItems.Trips:
                    if (!_canUnlockTrips) break;
                    SelectedTripList.Clear();
                    foreach (var item in SelectedList)
                    {
                        LockedTripDataViewModel viewModel = item as LockedTripDataViewModel;
                        if (viewModel != null)
                        {
                            SelectedTripList.Add(viewModel);
                        }
                    }

                    UnlockTrips();
                    break;
            }
        }

        /// <summary>
        ///     Unlocks all.
        /// </summary>
        private void UnLockAll()
        {
            // Each of the eight bulk requests is handed to AsyncWorker, and its result is handled
            // in that call's callback. This method does not wait on them, so the view is closed
            // right after they are issued, and any failure is reported by that call's own
            // callback.
            UnlockAllTickets();
            UnlockAllShipments();
            UnlockAllPacks();
            UnlockAllTransferSent();
            UnlockAllBookings();
            UnlockAllPackLists();
            UnlockAllWorkOrders();
            UnlockAllTrips();
            Controller.CloseViewForModel(this);
        }

        /// <summary>
        ///     Unlocks all bookings.
        /// </summary>
        private void UnlockAllBookings()
        {
            // The bulk unlock callbacks report only failures. Success shows nothing, and no reload
            // follows because UnLockAll closes the view.
            AsyncWorker.Execute(
                () => UnlockAllBookings(new UnlockAllBookingsRequest()),
                response =>
                {
                    if (!response.Success)
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                },
                this);
        }

        /// <summary>
        ///     Unlocks all pack lists.
        /// </summary>
        private void UnlockAllPackLists()
        {
            AsyncWorker.Execute(
                () => UnlockAllPackLists(new UnlockAllPackListsRequest()),
                response =>
                {
                    if (!response.Success)
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                },
                this);
        }

        /// <summary>
        ///     Unlocks all packs.
        /// </summary>
        private void UnlockAllPacks()
        {
            AsyncWorker.Execute(
                () => UnlockAllPacks(new UnlockAllPacksRequest()),
                response =>
                {
                    if (!response.Success)
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                },
                this);
        }

        /// <summary>
        ///     Unlocks all shipments.
        /// </summary>
        private void UnlockAllShipments()
        {
            AsyncWorker.Execute(
                () => UnlockAllShipments(new UnlockAllShipmentsRequest()),
                response =>
                {
                    if (!response.Success)
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                },
                this);
        }

        /// <summary>
        ///     Unlocks all tickets.
        /// </summary>
        private void UnlockAllTickets()
        {
            AsyncWorker.Execute(
                () => UnlockAllTickets(new UnlockAllTicketsRequest()),
                response =>
                {
                    if (!response.Success)
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                },
                this);
        }

        /// <summary>
        ///     Unlocks all transfers.
        /// </summary>
        private void UnlockAllTransferSent()
        {
            AsyncWorker.Execute(
                () => UnlockAllTransferSent(new UnlockAllTransferSentRequest()),
                response =>
                {
                    if (!response.Success)
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                },
                this);
        }

        /// <summary>
        ///     Unlocks all trips.
        /// </summary>
        private void UnlockAllTrips()
        {
            AsyncWorker.Execute(
                () => UnlockAllTrips(new UnlockAllTripsRequest()),
                response =>
                {
                    if (!response.Success)
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                },
                this);
        }

        /// <summary>
        ///     Unlocks all work orders.
        /// </summary>
        private void UnlockAllWorkOrders()
        {
            AsyncWorker.Execute(
                () => UnlockAllWorkOrders(new UnlockAllWorkOrdersRequest()),
                response =>
                {
                    if (!response.Success)
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                },
                this);
        }

        /// <summary>
        ///     Unlocks the booking.
        /// </summary>
        /// <param name="bkId">The bk identifier.</param>
        private void UnlockBooking(Guid bkId)
        {
            // Waits for the service answer. A failure shows an error box and returns, and the
            // caller's loop carries on with the next id.
            UnlockBookingResponse response = UnlockBooking(new UnlockBookingRequest
                                                           {
                                                               BookingId = bkId
                                                           });
            if (!response.Success)
            {
                MessageBoxHelper.ShowError(response.FailureInformation);
            }
        }

        /// <summary>
        ///     Unlocks the bookings.
        /// </summary>
        private void UnlockBookings()
        {
            // Each selected booking is unlocked with its own service call, in selection order. The
            // status message and Refresh follow the loop whatever each call returned; items that
            // failed have already shown their own error box.
            foreach (LockedBookingDataViewModel item in SelectedBookingList)
            {
                UnlockBooking(item.Booking.Id);
            }

            StatusMessageHelper.Show(
                "Booking successfully unlocked");
            // Refresh clears the selection and reloads every kind, so the grid afterwards shows
            // what the service reports as locked.
            Refresh();
        }

        /// <summary>
        ///     Unlocks the pack.
        /// </summary>
        /// <param name="packId">The package identifier.</param>
        private void UnlockPack(Guid packId)
        {
            // Sends one pack id per request and shows the failure information when the service
            // does not report success.
            UnlockPackResponse response = UnlockPack(new UnlockPackRequest
                                                     {
                                                         PackId = packId
                                                     });
            if (!response.Success)
            {
                MessageBoxHelper.ShowError(response.FailureInformation);
            }
        }

        /// <summary>
        ///     Unlocks the pack list.
        /// </summary>
        /// <param name="plId">The identifier.</param>
        private void UnlockPackList(Guid plId)
        {
            // Sends one pack-list id per request. It is called in a loop by UnlockPackLists, one
            // call per selected pack list.
            UnlockPackListResponse response = UnlockPackList(new UnlockPackListRequest
                                                             {
                                                                 PackListId = plId
                                                             });
            if (!response.Success)
            {
                MessageBoxHelper.ShowError(response.FailureInformation);
            }
        }

        /// <summary>
        ///     Unlocks the pack lists.
        /// </summary>
        private void UnlockPackLists()
        {
            foreach (LockedPackListDataViewModel item in SelectedPackListList)
            {
                UnlockPackList(item.PackList.Id);
            }

            StatusMessageHelper.Show(
                "PackList successfully unlocked");
            Refresh();
        }

        /// <summary>
        ///     Unlocks the packs.
        /// </summary>
        private void UnlockPacks()
        {
            // Follows the same per-item pattern as UnlockBookings, using each selected pack's Id,
            // then shows the status and reloads.
            foreach (LockedPackDataViewModel item in SelectedPackList)
            {
                UnlockPack(item.Pack.Id);
            }

            StatusMessageHelper.Show(
                "Packs successfully unlocked");
            Refresh();
        }

        /// <summary>
        ///     Unlocks the shipment.
        /// </summary>
        /// <param name="shpId">The SHP identifier.</param>
        private void UnlockShipment(Guid shpId)
        {
            // Sends one shipment id per request, waits for the answer, and shows the failure
            // information when it is not a success.
            UnlockShipmentResponse response = UnlockShipment(new UnlockShipmentRequest
                                                             {
                                                                 ShipmentId = shpId
                                                             });
            if (!response.Success)
            {
                MessageBoxHelper.ShowError(response.FailureInformation);
            }
        }

        /// <summary>
        ///     Unlocks the shipments.
        /// </summary>
        private void UnlockShipments()
        {
            // Follows the same per-item pattern as UnlockBookings, using each selected shipment's
            // Id, then shows the status and reloads.
            foreach (LockedShipmentDataViewModel item in SelectedShipmentList)
            {
                UnlockShipment(item.Shipment.Id);
            }

            StatusMessageHelper.Show(
                "Shipments successfully unlocked");
            Refresh();
        }

        /// <summary>
        ///     Unlock Tickets.
        /// </summary>
        private void UnlockTickets()
        {
            // Collects the id of every selected ticket into one request before the single
            // asynchronous call. If no tickets are selected, the request goes out carrying no ids.
            UnlockTicketsRequest request = new UnlockTicketsRequest();
            foreach (LockedTicketDataViewModel item in SelectedTicketList)
            {
                request.TicketIds.Add(item.Ticket.Id);
            }

            AsyncWorker.Execute(
                () => UnlockTickets(request),
                response =>
                {
                    // The status is shown and the data reloaded only on success. On failure the
                    // lists and the selection stay as they were, so the same tickets can be sent
                    // again.
                    if (response.Success)
                    {
                        StatusMessageHelper.Show(
                            "Tickets successfully unlocked");
                        Refresh();
                    }
                    else
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                },
                this);
        }

        /// <summary>
        ///     Unlock Transfer.
        /// </summary>
        private void UnlockTransferSent()
        {
            // Follows the same per-item pattern as UnlockBookings, using each selected sent
            // transfer's Id, then shows the status and reloads.
            foreach (LockedTransferSentDataViewModel item in SelectedTransferSentList)
            {
                UnlockTransferSent(item.TransferSent.Id);
            }

            StatusMessageHelper.Show(
                "Transfers successfully unlocked");
            Refresh();
        }

        /// <summary>
        ///     Unlocks the transfer sent.
        /// </summary>
        /// <param name="trnId">The TRN identifier.</param>
        private void UnlockTransferSent(Guid trnId)
        {
            UnlockTransferSentResponse response = UnlockTransferSent(new UnlockTransferSentRequest
                                                                     {
                                                                         TransferSentId = trnId
                                                                     });
            if (!response.Success)
            {
                MessageBoxHelper.ShowError(response.FailureInformation);
            }
        }

        /// <summary>
        ///     Unlocks the work order.
        /// </summary>
        /// <param name="shpId">The work order identifier.</param>
        private void UnlockWorkOrder(Guid shpId)
        {
            // The work order and trip requests carry the id in a property named Id, unlike the
            // kind-specific id names on the other single-item requests.
            UnlockWorkOrderResponse response = UnlockWorkOrder(new UnlockWorkOrderRequest
                                                               {
                                                                   Id = shpId
                                                               });
            if (!response.Success)
            {
                MessageBoxHelper.ShowError(response.FailureInformation);
            }
        }

        /// <summary>
        ///     Unlocks the work orders.
        /// </summary>
        private void UnlockWorkOrders()
        {
            foreach (LockedWorkOrderDataViewModel item in SelectedWorkOrderList)
            {
                UnlockWorkOrder(item.WorkOrder.Id);
            }

            StatusMessageHelper.Show(
                "WorkOrders successfully unlocked");
            Refresh();
        }

        /// <summary>
        ///     Unlocks the trip.
        /// </summary>
        /// <param name="shpId">The trip identifier.</param>
        private void UnlockTrip(Guid shpId)
        {
            // Sends one trip id per request. It is called in a loop by UnlockTrips, one call per
            // selected trip.
            UnlockTripResponse response = UnlockTrip(new UnlockTripRequest
                                                     {
                                                         Id = shpId
                                                     });
            if (!response.Success)
            {
                MessageBoxHelper.ShowError(response.FailureInformation);
            }
        }

        /// <summary>
        ///     Unselects the item.
        /// </summary>
        private void UnSelectAllItem()
        {
            // Empties the selection, which disables Unlock through the CollectionChanged handler.
            // Nothing is sent to the service.
            SelectedList.Clear();

            NotifyChanged("SelectedList");
        }

        /// <summary>
        ///     Unlocks the trips.
        /// </summary>
        private void UnlockTrips()
        {
            // Follows the same per-item pattern as UnlockBookings, using each selected trip's Id,
            // then shows the status and reloads.
            foreach (LockedTripDataViewModel item in SelectedTripList)
            {
                UnlockTrip(item.Trip.Id);
            }

            StatusMessageHelper.Show(
                "Trips successfully unlocked");
            Refresh();
        }

        #endregion
    }
}
