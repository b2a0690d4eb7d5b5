/*
 * Keeps a paged list of shipments that the user can show in full or search, and loads a thumbnail
 * for each row on a background thread. ShowAll and TriggerSearch start a new query: they restart
 * the image thread, reset the page to 1 and make a new query id. LoadExtendedList or Search then
 * fetches one page of TAKE rows off the UI thread. Each page is appended to ShipmentList and each
 * row is queued for LoadImages. LoadImages fetches images from Jpegger two at a time and hands
 * them back to the UI thread through the dispatcher. NextPageCommand repeats whichever query mode
 * is active, and the shared _page, _paginatedId and _isLoading fields keep the two modes from
 * mixing.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
    using Classes;
    using Classes.Helpers;
    using CODE.Framework.Core.Utilities;
    using CODE.Framework.Services.Client;
    using CODE.Framework.Wpf.Mvvm;
    using Helpers.Extensions;
    using Repositories;
    using Service.Contracts.BackOffice;
    using Service.Contracts.BackOffice.RequestAndResponse.Other;
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Media.Imaging;

    public class ShipmentsListViewModel : SearchViewModel
    {
        /// <summary>
        /// Identifies the current query and is sent with every page request; a reply whose request
        /// carries an older id is ignored, so a slow reply cannot overwrite a newer list.
        /// </summary>
        private Guid _paginatedId;
        /// <summary>
        /// One-based page to request next; it is increased after each page is appended and reset to
        /// 1 when a new query starts.
        /// </summary>
        private short _page;
        private const short TAKE = 25;
        /// <summary>
        /// Producer/consumer queue between SetShipmentList on the UI thread and LoadImages on the
        /// image thread; it is replaced on every restart because a completed BlockingCollection
        /// cannot accept items again.
        /// </summary>
        private BlockingCollection<ShipmentIdentification> _imageLoadQueue;//for the image stuff
        private readonly object _padLock = new object();
        /// <summary>
        /// Stops a second page request from starting while one is awaited, for example when
        /// NextPageCommand fires repeatedly during scrolling.
        /// </summary>
        private bool _isLoading;
        /// <summary>
        /// Records which query NextPage repeats: true for the full extended list, false for the
        /// text search.
        /// </summary>
        private bool _isShowAll;
        public bool FromBuy;
        protected bool FromDispatch;
        protected Guid? CustomerId;
        /// <summary>
        /// True when no shipment status was given; in that case InitializeActions adds Select and
        /// Reset actions for picking a shipment.
        /// </summary>
        protected bool Islookup;
        /// <summary>
        /// Set by Clear so the caller that opened this list can tell that the user reset the
        /// selection rather than cancelled.
        /// </summary>
        public bool IsClear;
        private BitmapImage _bitmapImage;
        public ViewActionLite NextPageCommand { get; set; }
        private string _filterString;
        private int _selectedSortType;
        private ObservableCollection<ShipmentExtendedListDataViewModel> _shipmentList;
        private CancellationTokenSource _cts;
        private Thread _shipmentImageLoadThread;

        /// <summary>
        /// Builds the actions first and then starts the image thread, which blocks on the empty
        /// queue. The first load waits for YardCollectionLoadedEventHandler because every request
        /// sends the ids in SelectedYardCollection.
        /// </summary>
        public ShipmentsListViewModel(ShipmentStatus? shipmentType = null, Guid? customerId = null
            ,bool showAll = false) : base(AutoCompleteType.Shipment, false)
        {
            ShipmentType = shipmentType;
            CustomerId = customerId;
            Islookup = !shipmentType.HasValue;
            InitializeComponents();
            ShipmentList = new ObservableCollection<ShipmentExtendedListDataViewModel>();
            _paginatedId = Guid.NewGuid();
            _page = 1;
            _imageLoadQueue = new BlockingCollection<ShipmentIdentification>();
            _cts = new CancellationTokenSource();
            _shipmentImageLoadThread = new Thread(LoadImages)
            {
                Name = "ShipmentListViewModel - Load Images"
            };
            _shipmentImageLoadThread.Start();
            YardCollectionLoadedEventHandler += ShowAllOnIntialization;
            Closing += OnClosing;
        }

        /// <summary>
        /// Teardown order matters. CompleteAdding ends the consuming enumeration and Cancel stops
        /// Parallel.ForEach. Join waits for the thread to leave, and only then are the queue and
        /// token source disposed, so the thread never touches them after disposal.
        /// </summary>
        private void OnClosing(object sender, EventArgs eventArgs)
        {
            _imageLoadQueue.CompleteAdding();
            _cts.Cancel();
            _shipmentImageLoadThread.Join();
            _imageLoadQueue.Dispose();
            _cts.Dispose();
        }

        /// <summary>
        /// Unsubscribes itself so that only the first yard load triggers ShowAll; later yard
        /// changes do not reload the list through this handler.
        /// </summary>
        private void ShowAllOnIntialization(object sender, EventArgs e)
        {
            if (YardCollectionLoadedEventHandler != null)
                YardCollectionLoadedEventHandler -= ShowAllOnIntialization;
            ShowAll();
        }

        #region Properties

        public string ViewTitle { get; set; }
        public ShipmentStatus? ShipmentType { get; set; }
        public List<string> SortList { get; set; }
        /// <summary>
        /// Indexes 0 to 5 select date, shipment number or company name, ascending then descending.
        /// Any other index leaves the current sort unchanged. Items must be assigned before a value
        /// is set.
        /// </summary>
        public int SelectedSortType
        {
            get { return _selectedSortType; }
            set
            {
                _selectedSortType = value;
                ApplySortListType(value);
                NotifyChanged("SelectedSortType");
            }
        }

        /// <summary>
        /// Refreshing Items re-runs the view's filter; the constructor sets an empty string before
        /// Items exists, so the null check on Items skips the refresh there.
        /// </summary>
        public string FilterString
        {
            get { return _filterString; }
            set
            {
                _filterString = value;
                if (value != null && Items != null)
                {
                    Items.Refresh();
                }
            }
        }

        public ICollectionView Items { get; set; }
        public ObservableCollection<ShipmentExtendedListDataViewModel> ShipmentList
        {
            get
            {
                return _shipmentList;
            }
            set
            {
                _shipmentList = value;
                NotifyChanged("ShipmentList");
            }
        }
        public ShipmentExtendedListDataViewModel SelectedShipment { get; set; }
        public ViewAction OpenShipmentCmd { get; set; }
        public ViewAction EditCommand { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Repeats the active query for the next _page; the query id is unchanged, so the reply is
        /// appended rather than replacing the list.
        /// </summary>
        private void NextPage()
        {
            if (_isShowAll)
            {
                LoadExtendedList();
                return;
            }
            Search();
        }

        /// <summary>
        /// Runs on the dedicated image thread. GetConsumingEnumerable blocks while the queue is
        /// empty and ends once CompleteAdding is called and the queue is drained. At most two
        /// thumbnails load at once. The catches let the thread end quietly when the queue is
        /// completed, disposed or cancelled during a restart or close.
        /// </summary>
        private void LoadImages()
        {
            try
            {
                var po = new ParallelOptions { CancellationToken = _cts.Token, MaxDegreeOfParallelism = 2 };
                Parallel.ForEach(_imageLoadQueue.GetConsumingEnumerable(), po, (shipmentIdentification, state) =>
                {
                    if (po.CancellationToken.IsCancellationRequested)
                    {
                        state.Stop();
                        return;
                    }
                    // Only successful responses that contain an image are posted; BeginInvoke
                    // moves the update to the UI thread because ShipmentList and the row's image
                    // are bound to the view.
                    var response = GetThumbnailImage(shipmentIdentification);
                    if (response.Success && response.Image != null)
                        System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action<Buy.ImageResponse<ShipmentIdentification>>(SetShipmentImage), response);
                });
            }
            catch (AggregateException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            catch (OperationCanceledException)
            {
            }
        }

        /// <summary>
        /// Matches the row by ShipmentNumber. If a new query has already replaced ShipmentList, no
        /// row matches and the image is dropped.
        /// </summary>
        private void SetShipmentImage(Buy.ImageResponse<ShipmentIdentification> response)
        {
            lock (_padLock)
            {
                var shipment = ShipmentList.FirstOrDefault(i => i.ShipmentNumber == response.Information.ShipmentNumber);
                if (shipment != null)
                    shipment.ShipmentImage = response.Image;
            }
        }

        /// <summary>
        /// Looks up the yard's location code, using an empty string when the yard is not cached. It
        /// asks Jpegger for the shipment's image list, with or without the location code according
        /// to YardOptions. It then walks the list in order, skipping entries whose Flip_Flags do
        /// not parse as a byte or have bit 3 set. The first remaining entry is the only one tried.
        /// Any exception is logged and returned as a failure without Information.
        /// </summary>
        private Buy.ImageResponse<ShipmentIdentification> GetThumbnailImage(ShipmentIdentification shipment)
        {
            var response = new Buy.ImageResponse<ShipmentIdentification> { Information = shipment };

            try
            {
                var yardCodeInfo = CacheYardLocationCodeRepository.Instance.Get(shipment.YardId);
                var yardLocationCode = yardCodeInfo != null ? yardCodeInfo.LocationCode : "";

                var cmd = YardOptions.JpeggerUseLocationCode
                    ? JpeggerCommands.GetShipmentImagesByLocationCommand(shipment.ShipmentNumber.ToString(), yardLocationCode, YardOptions.YardId)
                    : JpeggerCommands.GetShipmentImagesCommand(shipment.ShipmentNumber.ToString(), YardOptions.YardId);
                var jpeggerController = new JpeggerController();
                var imageResults = jpeggerController.Get<ShipmentImageModel>(cmd);
                foreach (var image in imageResults)
                {
                    byte imgFlags;
                    var res = byte.TryParse(image.Flip_Flags, out imgFlags);
                    if (res)
                    {
                        var helper = new Helpers.BitHelper();
                        var isInternal = helper.IsBitSet(imgFlags, 3);
                        if (isInternal == false)
                        {
                            var data = jpeggerController.GetImage(image.Blob_Id, true);
                            if (data != null && data.Count() > 0)
                            {
                                var imageHelper = new Classes.Helpers.ImageHelper();
                                response.Image = imageHelper.GetBitmapImage(data);
                                response.Success = true;
                            }
                            // Stops at the first entry that passes the flag test even when its
                            // blob data is empty; in that case Success stays false and no image is
                            // shown.
                            break;
                        }
                    }
                }
                return response;
            }
            catch (Exception ex)
            {
                LoggingMediator.Log(ex, LogEventType.Exception);
                return new Buy.ImageResponse<ShipmentIdentification>
                {
                    Success = false,
                    FailureInformation = ex.Message
                };
            }
        }

        /// <summary>
        /// Builds one row view model per result and appends it, then queues the shipment for its
        /// thumbnail. The IsAddingCompleted check and the ObjectDisposedException catch cover a
        /// queue that is being torn down by a restart or close.
        /// </summary>
        private void SetShipmentList(IEnumerable<ShipmentListCustomTileInformation> shipments)
        {
            foreach (var ship in shipments)
            {
                var data = new ShipmentExtendedListDataViewModel
                {
                    Id = ship.Id,
                    ContractId = ship.ContractId,
                    Date = ship.DateInFilter,
                    CompanyName = ship.CompanyName,
                    ShipmentNumber = ship.ShipmentNumber,
                    InternalShipmentNumber = ship.InternalShipmentNumber,
                    Description1 = ship.Text1,
                    Description2 = ship.Text2,
                    Description3 = ship.Text3,
                    Description4 = ship.Text4
                };
                ShipmentList.Add(data);
                try
                {
                    if (!_imageLoadQueue.IsAddingCompleted)
                        _imageLoadQueue.TryAdd(new ShipmentIdentification { Id = ship.Id, ShipmentNumber = ship.ShipmentNumber, YardId = ship.YardId });
                }
                catch (ObjectDisposedException)
                {
                }
            }
        }

        /// <summary>
        /// Only Inbound and Complete set a title; any other status, or none, leaves ViewTitle null.
        /// First throws if the text option is missing.
        /// </summary>
        private void AssignViewName()
        {
            if (ShipmentType == ShipmentStatus.Inbound)
                ViewTitle = TextOptions.TextList.First(t => t.BindingCodeEnum == Service.Contracts.BackOffice.TextBindingName.InsSortInbound).Text;
            if (ShipmentType == ShipmentStatus.Complete)
                ViewTitle = TextOptions.TextList.First(t => t.BindingCodeEnum == Service.Contracts.BackOffice.TextBindingName.InsSortOutbound).Text;
        }

        private void ApplySortListType(int index)
        {
            if (index == 0)
            {
                Items.SortDescriptions.Clear();
                Items.SortDescriptions.Add(new SortDescription("Date", ListSortDirection.Ascending));
            }
            if (index == 1)
            {
                Items.SortDescriptions.Clear();
                Items.SortDescriptions.Add(new SortDescription("Date", ListSortDirection.Descending));
            }
            if (index == 2)
            {
                Items.SortDescriptions.Clear();
                Items.SortDescriptions.Add(new SortDescription("ShipmentNumber", ListSortDirection.Ascending));
            }
            if (index == 3)
            {
                Items.SortDescriptions.Clear();
                Items.SortDescriptions.Add(new SortDescription("ShipmentNumber", ListSortDirection.Descending));
            }
            if (index == 4)
            {
                Items.SortDescriptions.Clear();
                Items.SortDescriptions.Add(new SortDescription("CompanyName", ListSortDirection.Ascending));
            }
            if (index == 5)
            {
                Items.SortDescriptions.Clear();
                Items.SortDescriptions.Add(new SortDescription("CompanyName", ListSortDirection.Descending));
            }
        }

        /// <summary>
        /// When opened from Buy, the list closes right after the edit view opens. Otherwise the
        /// list stays open and reloads when the edit view closes, so edited values appear.
        /// </summary>
        protected virtual void EditShipment()
        {
            if (SelectedShipment == null)
                return;
            if (FromBuy)
            {
                Controller.Action("Shipping", "EditShipment", new { id = SelectedShipment.Id });
                Controller.CloseViewForModel(this);
                return;
            }
            var res = Controller.Action("Shipping", "EditShipment", new { id = SelectedShipment.Id }).Result as ViewResult;
            if (res != null)
            {
                res.ViewClosed += (s, e) =>
                {
                    RefreshList();
                };
            }
        }

        /// <summary>
        /// Compares in lower case. CompanyName is lowered on the row itself and restored on both
        /// return paths, so the row keeps its displayed casing. An empty FilterString matches every
        /// row, because Contains with an empty string is true.
        /// </summary>
        private bool FilterShipmentList(object item)
        {
            var shipment = item as ShipmentExtendedListDataViewModel;
            if (shipment == null)
                return false;

            var backup = shipment.CompanyName;
            shipment.CompanyName = shipment.CompanyName.ToLower();
            if (shipment.CompanyName.Contains(FilterString.ToLower())
                || shipment.ShipmentNumberString.Contains(FilterString.ToLower()))
            {
                shipment.CompanyName = backup;
                return true;
            }

            shipment.CompanyName = backup;
            return false;
        }

        private void InitializeComponents()
        {
            InitializeBasicComponents();
            InitializeActions();
        }

        private void InitializeBasicComponents()
        {
            AssignViewName();
            FilterString = string.Empty;
        }

        /// <summary>
        /// Adds toolbar actions in order: Edit, then Select and Reset for lookups, then Pictures
        /// when the computer settings allow it, then Cancel. OpenShipmentCmd and NextPageCommand
        /// are separate commands for the view to bind.
        /// </summary>
        protected virtual void InitializeActions()
        {
            Actions.Add(new ViewAction(Classes.Helper.GetTextOptionsText(Service.Contracts.BackOffice.TextBindingName.AppEdit)
                ,false, (a,o) => EditShipment(), null, "", "", "",0,false, false,ViewActionSignificance.Normal,null,
                "CODE.Framework-Icon-Edit"));

            if (Islookup)
            {
                Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == Service.Contracts.BackOffice.TextBindingName.ShipmentSelect).Text
                           , false, (a, o) => Select()));
                Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == Service.Contracts.BackOffice.TextBindingName.AppReset).Text
                           , false, (a, o) => Clear()));
            }

            if (ComputerSettings.AllowSellPictureAccess)
            {
                Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == Service.Contracts.BackOffice.TextBindingName.CustomerPictures).Text
           , false, (a, o) => ViewPicture(),
           (a, o) => ComputerSettings.AllowSellPictureAccess,
           iconPath: "CODE.Framework-Icon-Pictures"));
            }
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == Service.Contracts.BackOffice.TextBindingName.AppCancel).Text
                          , false, (a, o) => Controller.CloseViewForModel(this), iconPath: "CODE.Framework-Icon-ClosePane"));

            OpenShipmentCmd = new ViewAction(Classes.Helper.GetTextOptionsText(Service.Contracts.BackOffice.TextBindingName.AppEdit)
                , false, (a, o) => EditShipment());
            NextPageCommand = new ViewActionLite(new Action<object>(a => NextPage()));
        }

        /// <summary>
        /// Closes only when a row is selected; the caller reads SelectedShipment after the view
        /// closes.
        /// </summary>
        protected void Select()
        {
            if (SelectedShipment == null)
                return;
            Controller.CloseViewForModel(this);
        }

        protected void Clear()
        {
            SelectedShipment = null;
            IsClear = true;
            Controller.CloseViewForModel(this);
        }

        /// <summary>
        /// Runs the blocking service call on the thread pool so the UI thread stays free. A null or
        /// mistyped reply is replaced with a populated null response, so callers can always read
        /// Success.
        /// </summary>
        private Task<GetShipmentExtendedListResponse> GetShipmentExtendedList(GetShipmentExtendedListRequest request)
        {
            return Task.Run(() =>
            {
                var response =
                        new Classes.ServiceHelper().Call((Service.Contracts.BackOffice.IBackOfficeService service) => service.GetShipmentExtendedList(request))
                            as GetShipmentExtendedListResponse;
                if (response == null)
                    response = Classes.ServiceHelper.PopulateNullResponse<GetShipmentExtendedListResponse>();
                return response;
            });
        }

        /// <summary>
        /// Async void, so the code after the await resumes on the caller's context, normally the UI
        /// thread. Example: after two successful pages _page is 3, so the next call sends Page 3
        /// with Take 25 and the current _paginatedId.
        /// </summary>
        private async void LoadExtendedList()
        {
            if (_isLoading)
                return;
            _isLoading = true;
            var request = new GetShipmentExtendedListRequest
            {
                IsByCustomer = CustomerId.IsValid(),
                CustomerId =  CustomerId,
                Status = ShipmentType,
                SettingsId = ComputerSettings.SettingsId,
                YardIds = SelectedYardCollection.Select(yd => yd.Id).ToList(),
                LooseOnly = FromDispatch,
                NoCarrier = FromDispatch,
                Page = _page,
                Take = TAKE,
                PaginatedId = _paginatedId
            };
            var res = await GetShipmentExtendedList(request);
            // A newer ShowAll or search has changed _paginatedId while this request was pending,
            // so this reply belongs to an old query and is discarded.
            if (request.PaginatedId != _paginatedId)
                return;
            if (res.Success && res.PaginatedId == _paginatedId)
            {
                if (!string.IsNullOrEmpty(res.FailureInformation))
                    StatusMessageHelper.Show(res.FailureInformation);
                // The first page replaces the collection instead of clearing it, so rows from the
                // previous query leave in one change.
                if (_page == 1)
                    ShipmentList = new ObservableCollection<ShipmentExtendedListDataViewModel>();
                if (!res.Shipments.Any() && res.TotalPages == 0)
                {
                    StatusMessageHelper.Show(Classes.Helper.GetTextOptionsText(TextBindingName.AppNoRecords));
                    return;
                }
                SetShipmentList(res.CustomShipmentInfo);
                _page++;
            }
            else
            {
                StatusMessageHelper.Show(res.FailureInformation, CODE.Framework.Wpf.Mvvm.ApplicationStatus.Error);
            }

            _isLoading = false;
        }

        /// <summary>
        /// Reloads in the current mode: with no search text the whole list is shown, otherwise the
        /// search runs again from page 1.
        /// </summary>
        public void RefreshList()
        {
            if (string.IsNullOrEmpty(SearchString))
                ShowAll();
            else
                TriggerSearch();
        }

        /// <summary>
        /// The image thread restarts first so thumbnails still queued for the old rows are
        /// discarded. The new id invalidates any reply still in flight, and clearing _isLoading
        /// lets this request start even while an older one is awaited.
        /// </summary>
        private void ShowAllMethod()
        {
            RestartImageThreads();
            _page = 1;
            _paginatedId = Guid.NewGuid();
            _isShowAll = true;
            _isLoading = false;
            LoadExtendedList();
        }

        /// <summary>
        /// Stops and disposes the current queue, token source and thread in the same order as
        /// OnClosing, then starts a fresh set, because a completed queue and a cancelled token
        /// cannot be reused.
        /// </summary>
        private void RestartImageThreads()
        {
            _imageLoadQueue.CompleteAdding();
            _cts.Cancel();
            _shipmentImageLoadThread.Join();
            _imageLoadQueue.Dispose();
            _cts.Dispose();
            _cts = new CancellationTokenSource();
            _imageLoadQueue = new BlockingCollection<ShipmentIdentification>();
            _shipmentImageLoadThread = new Thread(LoadImages)
            {
                Name = "ShipmentListViewModel - Load Images"
            };
            _shipmentImageLoadThread.Start();
        }
        /// <summary>
        /// Same pattern as GetShipmentExtendedList, for the text search call.
        /// </summary>
        private Task<SearchShipmentResponse> SearchShipment(SearchShipmentRequest request)
        {
            return Task.Run(() =>
            {
                var response =
                        new Classes.ServiceHelper().Call((Service.Contracts.BackOffice.IBackOfficeService service) => service.SearchShipment(request)) 
                            as SearchShipmentResponse;
                if (response == null)
                    response = Classes.ServiceHelper.PopulateNullResponse<SearchShipmentResponse>();
                return response;
            });
        }

        /// <summary>
        /// Like ShowAllMethod, but switches NextPage to the search mode before requesting page 1.
        /// </summary>
        private void TriggerSearchMethod()
        {
            RestartImageThreads();
            _page = 1;
            _paginatedId = Guid.NewGuid();
            _isShowAll = false;
            _isLoading = false;
            Search();
        }

        /// <summary>
        /// Sends SearchString with the same paging, yard, status and customer fields as
        /// LoadExtendedList; FromDispatch restricts results to loose shipments without a carrier.
        /// </summary>
        private async void Search()
        {
            if (_isLoading)
                return;
            _isLoading = true;
            var request = new SearchShipmentRequest
            {
                IsByCustomer = CustomerId.IsValid(),
                CustomerId = CustomerId,
                SearchText = SearchString,
                SettingsId = ComputerSettings.SettingsId,
                Yards = SelectedYardCollection.Select(yd => yd.Id).ToList(),
                Status = ShipmentType,
                LooseOnly = FromDispatch,
                NoCarrier = FromDispatch,
                Page = _page,
                Take = TAKE,
                PaginatedId = _paginatedId
            };
            var res = await SearchShipment(request);
            // Like LoadExtendedList, a late reply from an earlier search is dropped by comparing
            // the request id with the current _paginatedId.
            if (request.PaginatedId != _paginatedId)
                return;
            // On success the first page replaces the list and later pages are appended; on failure
            // the service message is shown as an error.
            if (res.Success)
            {
                if (!string.IsNullOrEmpty(res.FailureInformation))
                    StatusMessageHelper.Show(res.FailureInformation);
                if (_page == 1)
                    ShipmentList = new ObservableCollection<ShipmentExtendedListDataViewModel>();
                if (!res.CustomShipmentInfo.Any() && res.TotalPages == 0)
                {
                    StatusMessageHelper.Show("No shipments were found.");
                    return;
                }
                SetShipmentList(res.CustomShipmentInfo);
                _page++;
            }
            else
            {
                StatusMessageHelper.Show(res.FailureInformation, CODE.Framework.Wpf.Mvvm.ApplicationStatus.Error);
            }
            _isLoading = false;
        }

        /// <summary>
        /// Passes the ids of every loaded row, not only the selected one, so pictures for all
        /// shipments currently in the list are shown.
        /// </summary>
        protected void ViewPicture()
        {
            Jpegger.ViewPicturesByShipmentId(ShipmentList.Select(ship => ship.Id).ToList());
        }

        /// <summary>
        /// Called by the base search view model; starts a fresh full listing.
        /// </summary>
        internal override void ShowAll()
        {
            ShowAllMethod();
        }

        /// <summary>
        /// Called by the base search view model; starts a fresh text search from page 1.
        /// </summary>
        internal override void TriggerSearch()
        {
            TriggerSearchMethod();
        }
        internal override void ShowAllParent()
        {
            //not used
        }

        #endregion
    }
}
