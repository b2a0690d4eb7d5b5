/*
 * Backs the buy (purchase ticket) screen: it manages the camera live feed, the pay button and
 * ticket currency changes. The constructor registers the instance in the shared ComputerSettings
 * state and runs the loaders in a fixed order. When a ticket id is given it hides the default
 * buttons and loads that ticket. Only after that are the live feed model and camera list created,
 * so members that touch the live feed check it for null first. Closing the screen unlocks the
 * loaded ticket, clears the shared collections and drops the per-ticket data. Currency changes
 * reach the ticket head through a background service call and then re-price every line item.
 */
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using Microsoft.Win32;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Camera;
using FenlaRa.Client.BackOffice.Wpf.Models.Camera.Models;
using FenlaRa.Client.BackOffice.Wpf.Models.Customer;
using FenlaRa.Client.BackOffice.Wpf.Models.Quote;
using FenlaRa.Client.BackOffice.Wpf.Models.Scrap;
using FenlaRa.Client.BackOffice.Wpf.Models.Shipping;
using FenlaRa.Client.BackOffice.Wpf.Models.VirtualKeyboard;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Commodity;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Customer;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using static FenlaRa.Client.BackOffice.Wpf.Controllers.BuyController;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
    public partial class BuyViewModel : TouchActionViewModel, IViewModelExtended, IHaveKeyboardControl
    {
        public List<CurrentSession> Sessions;
        private bool _isModal;
        private bool _isReloadTicket;
        private bool _missingCertsShown;
        private bool _isShippingMenuOnInLocalComputerSettings;
        private string _busyOverlayText;
        private bool _busyOverlay;
        private ICollection<CameraModel> _cameraCollection;
        private CameraModel _selectedCamera;
        private TicketInformation _loadedTicketInfo;
        private decimal _freightGross;
        private decimal _freightTare;
        private string _puchaseOrderNumber;
        private string _jobNumber;
        private string _bolNumber;
        private string _referenceNumber;
        private bool _printPrices;
        private string _unitOfMeasure;
        private bool _canAddToInventory;
        private FreightRateDataModel _selectedFreightRate;
        private bool _freightExist;
        private bool _advanceExist;
        private Brush _grossButtonBrush;
        private Brush _quantityButtonBrush;
        private Brush _grossButtonText;
        private Brush _quantityButtonText;
        private bool _onMenu;
        private MappingOptions _noIdMap;
        private bool _isFirstSave;
        private bool _canCreateNewTicket;
        private bool _canViewPaidTicket;
        private bool _canChangePrices;
        private bool _isPayTicket;
        private bool _canPayTicket;
        private bool _modifyWO;
        private bool _askForHeldReprint;
        /// <summary>
        /// Reset to 1 by InstantiateProperties each time the view model is built.
        /// </summary>
        public int NextLineNumber;
        public string FormDisclaimer;
        public string PadDisclaimer;
        private string _scaleUom;
        private int _columns = 3;
        private int _rows = 7;
        public ObservableCollection<VehicleIdentificationNumberEditViewModel> VinViewModelList;
        #region PayButton
        private ObservableCollection<LineItemDeductionDataViewModel> _lineItemDeduction = new ObservableCollection<LineItemDeductionDataViewModel>();
        private string _payText;
        private SolidColorBrush _payButtonBrush;
        private bool _payEnabled;
        private bool _updateButtonsEnabled;

        #endregion

        private bool _canUnlockTicket;
        private long _ticketNumber;
        private decimal _totalGrossWeight;
        private decimal _totalExtendedAmount;
        private TicketDataViewModel _ticketInfo;
        private TicketHeaderStatus _closeTicketHeaderStatus;
        private decimal _loadedRewards;
        private Action<Guid> _closeCallBack;
        private LineItemDataViewModel _selectedLineItem;
        private Visibility _defaultButtonsVisibility;
        private Visibility _buyButtonsVisibility;
        private bool _isBuyButtonsVisible;
        private Visibility _buyButtons2Visibility;
        private Visibility _holdButtonsVisibility;
        private Visibility _buyButtonsWeightVisibility;
        private Visibility _priceButtonVisibility;
        private Visibility _editDetailsButtonVisibility;
        private Visibility _unvoidCommodityButtonVisibility;
        private Visibility _removeCommodityButtonVisibility;
        private Visibility _homeButtonVisibility;
        private decimal _truckLoadNetWeight;
        private Visibility _priceVisibility;
        private bool _isGovernmentReportUsedValidation;
        private bool _useAnyValidPurchaseOrders;
        private List<PurchaseOrderListDataViewModel> _purchaseOrders;
        public PurchaseOrderListDataViewModel selectedPurchaseOrder;
        private bool _useAnyValidQuotes;
        private List<QuoteDataModel> _quotes;
        private ScaleViewModel _scaleViewModel;
        private bool _isScaleBeingUsed;
        private string _scaleView;
        private bool _isCameraViewVisible;
        private bool _areDefaultButtonsVisible;
        private bool _isSellSideAvailable;
        private bool _isShippingMenuAvailable;
        private bool _isYardToYardTransferAvailable;
        private PartialView _liveFeedPartialView;
        private bool _hasFreightCommodity;
        private Visibility _quickTicketVisibility = Visibility.Collapsed;
        private Visibility _truckLoadNetWeightVisibility = Visibility.Collapsed;
        private Visibility _closeWeightOnlyButtonVisibility = Visibility.Collapsed;
        /// <summary>
        /// Starts as an empty instance rather than null, so it can be read before any scale has
        /// been chosen.
        /// </summary>
        private ScaleOptionDataViewModel _lastScaleSelected = new ScaleOptionDataViewModel();

        /// <summary>
        /// Keep the call order: LoadTicket runs before LiveFeedViewModel exists. So setting
        /// AreDefaultButtonsVisible to false here skips its live feed logic, because that setter
        /// checks LiveFeedViewModel for null.
        /// </summary>
        public BuyViewModel(Guid? ticketId = null, bool isModal = false)
        {
            IsKeyboardButtonVisible = false;
            _isModal = isModal;
            SetWeightColorsActive();

            // The instance is added to a shared collection that OnClosed clears entirely, not just
            // for this instance.
            ComputerSettings.BuyActive = true;
            ComputerSettings.BuyViewModelCollection.Add(this);

            LoadRolePermissions();
            InstantiateProperties();
            LoadMenuData();
            LoadActions();
            LoadHasFreightCommodity();
            ApplyDefaultLayout(true);

            // Opening an existing ticket hides both the default and quick ticket buttons before
            // the ticket loads.
            if (ticketId != null)
            {
                AreDefaultButtonsVisible = false;
                DefaultButtonsVisibility = Visibility.Collapsed;
                QuickTicketVisibility = Visibility.Collapsed;
                LoadTicket(ticketId.Value);
            }

            #region EVENT_HANDLERS

            Closed += OnClosed;

            #endregion

            LiveFeedViewModel = new LiveFeedViewModel(false);
            // CameraCollection must exist before SetCameras, which adds each fetched camera to it.
            CameraCollection = new ObservableCollection<CameraModel>();
            SetCameras();
        }

        /// <summary>
        /// Runs when the view closes. If a ticket is loaded it is unlocked by id before TicketInfo
        /// is cleared, since the id is read from TicketInfo.
        /// </summary>
        private void OnClosed(object sender, EventArgs e)
        {
            if (this.TicketInfo != null)
                this.UnlockTicket(this.TicketInfo.Id, true);
            this.TicketInfo = null;
            this._onMenu = false;
            ComputerSettings.BuyActive = false;
            // Clears every registered buy view model and scanner edit model, not only this one.
            ComputerSettings.BuyViewModelCollection.Clear();
            ScannerObject.CEditViewModelCollection.Clear();
            // The feed is stopped while LiveFeedViewModel is still set; once it is nulled,
            // StopLiveFeed returns without doing anything.
            StopLiveFeed();
            LiveFeedViewModel = null;
            CameraCollection?.Clear();

            // close dirty objects...
            TicketData = null;
            // Null-conditional clears let close run even if these collections were never created.
            LineItems?.Clear();
            VinViewModelList?.Clear();
            LineItemsDeduction?.Clear();
            TruckWeightData = null;
            TicketCurrencyHandler = null;
        }

        public bool IsSellSideAvailable
        {
            get { return _isSellSideAvailable; }
            set
            {
                _isSellSideAvailable = value;
                NotifyChanged("IsSellSideAvailable");
            }
        }

        public ViewActionLite AddFreightCommand { get; set; }

        public bool IsShippingMenuOnInLocalComputerSettings
        {
            get { return _isShippingMenuOnInLocalComputerSettings; }
            set
            {
                _isShippingMenuOnInLocalComputerSettings = value;
                NotifyChanged("IsShippingMenuOnInLocalComputerSettings");
            }
        }

        public string BusyOverlayText
        {
            get { return _busyOverlayText; }
            set
            {
                _busyOverlayText = value;
                NotifyChanged("BusyOverlayText");
            }
        }

        public bool BusyOverlay
        {
            get { return _busyOverlay; }
            set
            {
                _busyOverlay = value;
                NotifyChanged("BusyOverlay");
            }
        }

        public bool IsKeyboardButtonVisible { get; set; }

        /// <summary>
        /// Hiding the default buttons always stops the feed. Showing them restarts it only when the
        /// feed is not running and the camera view is visible. Nothing happens while
        /// LiveFeedViewModel is null, as during construction.
        /// </summary>
        public bool AreDefaultButtonsVisible
        {
            get { return _areDefaultButtonsVisible; }
            set
            {
                _areDefaultButtonsVisible = value;
                NotifyChanged("AreDefaultButtonsVisible");

                if (LiveFeedViewModel != null)
                {
                    if (!_areDefaultButtonsVisible)
                        StopLiveFeed();
                    else if (LiveFeedViewModel.IsRunning == false && IsCameraViewVisible)
                        StartLiveFeed();
                }
            }
        }

        public PartialView LiveFeedPartialView
        {
            get { return _liveFeedPartialView; }
            set
            {
                _liveFeedPartialView = value;
                NotifyChanged("LiveFeedPartialView");
            }
        }

        /// <summary>
        /// The feed is started or stopped before change notification. Turning the view on with no
        /// selected camera does nothing, because StartLiveFeed returns early.
        /// </summary>
        public bool IsCameraViewVisible
        {
            get { return _isCameraViewVisible; }
            set
            {
                _isCameraViewVisible = value;

                if (_isCameraViewVisible)
                {
                    StartLiveFeed();
                }
                else
                {
                    StopLiveFeed();
                }

                NotifyChanged("IsCameraViewVisible");
            }
        }

        /// <summary>
        /// A new BitmapImage is built on every read. The bundled image is used when the yard option
        /// is off or no custom image bytes are stored; otherwise the stored bytes are decoded.
        /// </summary>
        public BitmapImage BuyBackgroundBitmap
        {
            get
            {
                if (YardOptions.UseBuyBackgroundImage == false || YardOptions.BuyBackgroundImage == null)
                    return new BitmapImage(new Uri(@"/Images/FenlaRaBg_Buy.jpg", UriKind.Relative));
                else
                    return Helper.GetBitmapImageFromByteArray(YardOptions.BuyBackgroundImage);
            }
        }

        public ICommand OpenNewShipmentsCommand { get; set; }
        public ICommand OpenHeldShipmentsCommand { get; set; }
        public ICommand OpenClosedShipmentsCommand { get; set; }
        public ICommand OpenTransfersCommand { get; set; }
        public ICommand OpenAvailableTransfersCommand { get; set; }

        public ICollection<CameraModel> CameraCollection
        {
            get { return _cameraCollection; }
            set
            {
                _cameraCollection = value;
                NotifyChanged("CameraCollection");
            }
        }

        /// <summary>
        /// Every assignment restarts the feed, even reselecting the same camera; assigning null
        /// leaves the feed as it is.
        /// </summary>
        public CameraModel SelectedCamera
        {
            get { return _selectedCamera; }
            set
            {
                _selectedCamera = value;
                NotifyChanged("SelectedCamera");
                StartLiveFeed();
            }
        }
        public LiveFeedViewModel LiveFeedViewModel { get; set; }

        /// <summary>
        /// Asks the service, on a background worker, whether the current yard has a freight
        /// commodity. On failure the error is shown and HasFreightCommodity keeps its previous
        /// value; NoStatusMessage stops the worker from posting its own status.
        /// </summary>
        private void LoadHasFreightCommodity()
        {
            AsyncWorker.Execute(
               () =>
                   GetHasFreightCommodity(new GetHasFreightCommodityRequest() { YardId = YardOptions.YardId }),
               response =>
               {
                   if (!response.Success)
                   {
                       StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Error);
                       return;
                   }
                   HasFreightCommodity = response.HasFreightCommodity;
               },
                modelStatus: ModelStatus.NoStatusMessage

             );
        }

        #region ThirdPartyMethods

        /// <summary>
        /// Builds the list of exempt camera names from the yard options and passes it with the yard
        /// id to get the camera query URL. It then fetches the cameras and adds each one to
        /// CameraCollection with the grid header brush resource keys.
        /// </summary>
        private void SetCameras()
        {
            try
            {
                JpeggerController controller = new JpeggerController();
                IList<string> liveFeedCameraExemptList =
                    YardOptions.LiveFeedCameraExemptList.Select(x => x.CameraName).ToList();
                String publishURL = JpeggerCommands.GetCamerasWithUrlCommand(YardOptions.YardId,
                    liveFeedCameraExemptList);

                foreach (CameraModel camera in controller.Get<CameraModel>(publishURL))
                {
                    camera.Brush = "GridStyle1-Header-BackgroundBrush";
                    camera.ForegroundBrush = "GridStyle1-Header-ForegroundBrush";
                    CameraCollection.Add(camera);
                }
            }

            catch (ArgumentException e)
            {
                LoggingMediator.Log(e);
                StatusMessageHelper.Show(e.Message, ApplicationStatus.Warning);
            }
        }

        /// <summary>
        /// The current feed is stopped before the new one starts, so switching cameras does not
        /// leave the previous stream running.
        /// </summary>
        private void StartLiveFeed()
        {
            if (SelectedCamera == null)
                return;

            if (SelectedCamera != null)
            {
                LiveFeedViewModel.Stop();
                LiveFeedViewModel.Start(SelectedCamera.Camera_Name);
            }
            else
            {
                LiveFeedViewModel.Stop();
            }
        }

        /// <summary>
        /// The null guard matters because OnClosed and the property setters can run when no live
        /// feed model exists.
        /// </summary>
        private void StopLiveFeed()
        {
            if (LiveFeedViewModel == null)
                return;

            LiveFeedViewModel.Stop();
        }

        /// <summary>
        /// Needs a loaded TicketInfo, since the ticket id, number and company names are read from
        /// it. The capture details combine the yard's image capture address, port and location with
        /// the ticket, tagged with the "Manual" event code. They go to the Buy controller's
        /// ManualCameraCapture action with isManual set.
        /// </summary>
        private void ManualPictures()
        {
            var request = new JpeggerCameraCaptureInformation()
            {
                IpAddress = YardOptions.JpeggerIpAddress,
                ReferenceId = TicketInfo.Id,
                IpPort = YardOptions.JpeggerIpPort,
                TicketNumber = TicketInfo.TicketNumber.ToString(),
                YardId = YardOptions.YardId,
                Location = YardOptions.JpeggerLocationCode,
                EventCode = "Manual",
                CustomerName = !string.IsNullOrEmpty(TicketInfo.Company) ? TicketInfo.Company : TicketInfo.PayToCompany //To pass into the foldername subfolder name together with the ticket number.  
            };

            Controller.Action("Buy", "ManualCameraCapture", new { request, isManual = true });
        }

        #endregion

        #region InAvailableProperties

        /// <summary>
        /// Gives the view model fresh, empty ticket state: line numbering restarts at 1, and new
        /// collections, truck weight data and currency handler are created. The update controls are
        /// disabled and the pay button is set from the current ticket and yard options.
        /// </summary>
        private void InstantiateProperties()
        {
            NextLineNumber = 1;
            // MappingOptions to ignore when saving line items to session
            _noIdMap = new MappingOptions() { ExcludedFields = { "Id" } };
            TicketData = new JpeggerCaptureDataModel();
            LineItems = new ObservableCollection<LineItemDataViewModel>();
            VinViewModelList = new ObservableCollection<VehicleIdentificationNumberEditViewModel>();
            LineItemsDeduction = new ObservableCollection<LineItemDeductionDataViewModel>();
            TruckWeightData = new TruckWeightDataViewModel();
            TicketCurrencyHandler = new TicketCurrencyHandlerViewModel();

            EnableUpdateControls(false);
            SetPayButton();

            // Hidden, unlike Collapsed, keeps the price area's layout space while hiding its
            // content.
            if (ComputerSettings.HidePriceOnDisplay)
            {
                PriceVisibility = Visibility.Hidden;
            }

            // creates the "empty" commodity that will be used for freight deduction line items
            FreightDeductionCommodity = new CommodityListDataViewModel();
            // Starts with the freight rate price marked as not overridden.
            FreightRatePriceOverridden = false;
        }

        /// <summary>
        /// Sets the pay button's colour, text and enabled state. If any approval user on the loaded
        /// ticket still needs approval, the button is disabled and shows "Awaiting Approval".
        /// Otherwise it is enabled, and the text is chosen in priority order: cash autopay, then
        /// check autopay, then "Pay Ticket". Example: with both autopay options on, the text is
        /// "Cash AutoPay". With no ticket loaded, the approval check is skipped.
        /// </summary>
        private void SetPayButton()
        {
            if (this.TicketInfo != null && this.TicketInfo.Approvals != null && 
                this.TicketInfo.Approvals.AllUsers.Any(u => this.ApprovalNeeded(u.TicketApproval)))
            {
                PayButtonBrush = (SolidColorBrush)GetBrushFromResource("Item-Background-1");
                PayText = @"Awaiting Approval";
                PayEnabled = false;
                return;
            }

            PayEnabled = true;

            if (YardOptions.EnableCashAutoPay)
            {
                PayText = @"Cash AutoPay";
            }
            else if (YardOptions.EnableCheckAutoPay)
            {
                PayText = @"Check AutoPay";
            }
            else
            {
                PayText = @"Pay Ticket";
            }

            PayButtonBrush = (SolidColorBrush)GetBrushFromResource("Item-Background-4");
        }

        /// <summary>
        /// A null approval never counts as needing approval. Otherwise both conditions must hold:
        /// status is not Approved and no approval date is set. Example: a pending status with
        /// DateApproved filled in returns false.
        /// </summary>
        private bool ApprovalNeeded(ApprovalListTicketInformation u)
        {
            return u == null ? false : u.Status != (int) TicketApprovalStatus.Approved &&
                                       u.DateApproved == null;
        }

        /// <summary>
        /// Handles alerts raised by the ticket currency handler: a currency change re-prices the
        /// ticket, and a newly set ticket id triggers saving of the conversion factor. All other
        /// alert types are ignored.
        /// </summary>
        private void OnTicketCurrencyHandlerAlert(
            object sender,
            AlertEventArgs args)
        {
            AlertType alertType = args.AlertType;

            switch (alertType)
            {
                case AlertType.CurrencyChanged:
                    this.OnTicketCurrencyChange();
                    break;
                case AlertType.TicketIdSet:
                    // now that we have a ticket head id, we can save the currency conversion factor for reference
                    // the conversion factor is no longer tied to the currency.
                    this.TicketCurrencyHandler.LoadTicketHeadCurrencyConversionFactorAtClose();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Returns without changes when no currency is selected; otherwise TicketInfo must be
        /// loaded. The new currency id is written to TicketInfo and the background service update
        /// is started. Each line item is then re-priced through OverridePrice, with isTicketLoad
        /// passed through.
        /// </summary>
        private void OnTicketCurrencyChange(bool isTicketLoad = false)
        {
            if (this.TicketCurrencyHandler.SelectedCurrency == null) { return; }

            // update the ticket head and the line items in the UI with the newly selected currency
            this.TicketInfo.CurrencyId = this.TicketCurrencyHandler.SelectedCurrency.Id;
            this.UpdateTicketHeadCurrency(this.TicketCurrencyHandler.SelectedCurrency.Id);

            foreach (LineItemDataViewModel liVM in this.LineItems)
            {
                // update the line item deductions to have the new amounts so that
                // they will convert properly when the adjustments are converted.
                liVM.ItemDeductions
                    .Where(d => d.TicketItemDeductionStatus == (int)TicketItemDeductionStatus.Closed)
                    .ToList()
                    .ForEach(d => { d.IsEdited = true; });
                this.OverridePrice(false, liVM, true, isTicketLoad);
            }
        }

        /// <summary>
        /// Runs the service call synchronously and casts the result with "as", so a missing or
        /// differently typed reply becomes null. A null reply is replaced by a populated failure
        /// response, so callers can read Success without a null check.
        /// </summary>
        private static UpdateTicketHeadCurrencyResponse UpdateTicketHeadCurrency(
          UpdateTicketHeadCurrencyRequest request)
        {
            UpdateTicketHeadCurrencyResponse response = new ServiceHelper()
               .Call<IBackOfficeService>(
                  service => service.UpdateTicketHeadCurrency(request)) as UpdateTicketHeadCurrencyResponse;

            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<UpdateTicketHeadCurrencyResponse>();
            }

            return response;
        }

        /// <summary>
        /// Runs the static overload on a background worker. Failures are shown as an error status;
        /// success is silent. The ticket id is read from TicketInfo when the worker runs the
        /// request, not when this method is called.
        /// </summary>
        private void UpdateTicketHeadCurrency(
            Guid currencyId)
        {
            AsyncWorker.Execute(
               () =>
                   UpdateTicketHeadCurrency(new UpdateTicketHeadCurrencyRequest()
                   {
                       TicketHeadId = this.TicketInfo.Id,
                       CurrencyId = currencyId
                   }),
               response =>
               {
                   if (!response.Success)
                   {
                       StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Error);
                       return;
                   }
               },
                modelStatus: ModelStatus.NoStatusMessage

             );
        }

        #endregion

    }
}
