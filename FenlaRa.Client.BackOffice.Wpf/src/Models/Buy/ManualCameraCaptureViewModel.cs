/*
 * Lets the user pick a Jpegger camera and trigger one manual capture, tagged with the ticket,
 * event, reference and customer from the capture information passed in. The two constructors set
 * up different modes. The first loads a camera list asynchronously into CameraList and exposes
 * Take Picture as TakePictureCommand. The live-feed one fills CameraCollection synchronously,
 * selects its first camera and puts Take Picture in Actions. In both modes Take Picture is gated
 * on a flag that only the SelectedCamera setter raises, and that setter also restarts the live
 * feed on the newly chosen camera. A successful capture stops the feed and closes the view, while
 * a failed one leaves the view open.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
    #region

    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;

    using FenlaRa.Client.BackOffice.Wpf.Classes;
    using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
    using FenlaRa.Client.BackOffice.Wpf.Models.Camera;
    using FenlaRa.Client.BackOffice.Wpf.Models.Camera.Models;
    using FenlaRa.Service.Contracts.BackOffice;

    using CODE.Framework.Core.Utilities;
    using CODE.Framework.Wpf.Mvvm;

    #endregion

    public class ManualCameraCaptureViewModel : ViewModel, IViewModelExtended
    {
        #region Fields

        /// <summary>
        /// Cameras offered in live-feed mode; the second constructor creates this empty and
        /// SetCameras fills it, while the first constructor leaves it unset.
        /// </summary>
        private ICollection<CameraModel> _cameraCollection;

        private CameraModel _selectedCamera;

        /// <summary>
        /// Camera rows for the non-live mode, rebuilt by LoadCameraList each time it runs.
        /// </summary>
        private ObservableCollection<CameraDetailDataViewModel> _cameraList = new ObservableCollection<CameraDetailDataViewModel>();

        private ObservableCollection<CameraDataViewModel> _cameraGroupList = new ObservableCollection<CameraDataViewModel>();

        /// <summary>
        /// Gates both Take Picture actions; it becomes true the first time a non-null camera is
        /// selected, and nothing in this class sets it back to false.
        /// </summary>
        private bool _cameraSelected = false;

        /// <summary>
        ///     The camera capture information.
        /// </summary>
        private JpeggerCameraCaptureInformation _cameraCaptureInformation;

        #endregion

        #region Constructors and Destructors

        public ManualCameraCaptureViewModel(JpeggerCameraCaptureInformation captureData)
        {
            // The list only arrives later through the async callback, so CameraList is still empty
            // when the constructor returns.
            this.LoadCameraList();
            this._cameraCaptureInformation = captureData;
            // Exposed as a property rather than added to Actions; its can-execute reads the
            // selection flag, so it stays disabled until SelectedCamera receives a non-null value.
            this.TakePictureCommand = new ViewAction(
                "Take Picture",
                false,
                (a, o) => { this.CameraCapture(); },
                (a, o) => this._cameraSelected);

            this.Actions.Add(
                new ViewAction(
                    "Cancel",
                    false,
                    (a, o) => { ViewModelExtensions.Cancel(this); }));
        }

        /// <summary>
        /// Live-feed mode. The feed view model must exist before SetCameras and InitializeLiveFeed
        /// run, because selecting the first camera starts its feed at once.
        /// </summary>
        public ManualCameraCaptureViewModel(JpeggerCameraCaptureInformation captureData, bool isLiveFeedVersion)
        {
            this._cameraCaptureInformation = captureData;
            this.LiveFeedViewModel = new LiveFeedViewModel(false);
            // Must be created before SetCameras, which adds to this collection rather than
            // replacing it.
            this.CameraCollection = new ObservableCollection<CameraModel>();
            this.SetCameras();
            // Selects the first camera, which through the setter enables Take Picture and starts
            // the feed. With no cameras, null is selected, so no feed starts and Take Picture
            // stays disabled.
            this.InitializeLiveFeed();

            this.Actions.Add(
                new ViewAction(
                    "Take Picture",
                    false,
                    (a, o) => { this.CameraCapture(); },
                    (a, o) => this._cameraSelected));

            this.Actions.Add(
                new ViewAction(
                    "Cancel",
                    false,
                    (a, o) =>
                        {
                            // The running feed is stopped before the cancel path closes the view.
                            this.StopLiveFeed();
                            ViewModelExtensions.Cancel(this);
                        }));
        }

        #endregion

        #region Public Properties

        public ICollection<CameraModel> CameraCollection
        {
            get
            {
                return this._cameraCollection;
            }

            set
            {
                this._cameraCollection = value;
                this.NotifyChanged("CameraCollection");
            }
        }

        public CameraModel SelectedCamera
        {
            get
            {
                return this._selectedCamera;
            }

            // A non-null value marks a camera as chosen, raises change notification, re-evaluates
            // every action's can-execute so that Take Picture becomes enabled, and switches the
            // feed. A null value is stored with none of these side effects.
            set
            {
                this._selectedCamera = value;
                if (this._selectedCamera != null)
                {
                    this._cameraSelected = true;
                    this.NotifyChanged("SelectedCamera");
                    this.InvalidateAllActions();

                    this.StartLiveFeed();
                }
            }
        }

        #endregion

        #region Properties

        /// <summary>
        ///     Gets or sets the take picture command.
        /// </summary>
        public ViewAction TakePictureCommand { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether is cancel.
        /// </summary>
        public bool IsCancel { get; set; }

        /// <summary>
        ///     Gets the event display text.
        /// </summary>
        public string EventDisplay
        {
            get
            {
                // For example, event code SCALE and ticket 1042 give "Capture Event: SCALE
                // Ticket #: 1042", with five spaces between the two parts.
                return "Capture Event: " + this._cameraCaptureInformation.EventCode + "     Ticket #: "
                      + this._cameraCaptureInformation.TicketNumber;
            }
        }

        /// <summary>
        ///     Live feed view model
        /// </summary>
        public LiveFeedViewModel LiveFeedViewModel { get; set; }

        /// <summary>
        ///     Gets or sets the internal Jpegger cameras.
        /// </summary>
        public ObservableCollection<CameraDetailDataViewModel> CameraList
        {
            get
            {
                return this._cameraList;
            }

            set
            {
                this._cameraList = value;
                this.NotifyChanged("CameraList");
            }
        }

        /// <summary>
        ///     Gets or sets the Jpegger camera groups.
        /// </summary>
        public ObservableCollection<CameraDataViewModel> CameraGroupList
        {
            get
            {
                return this._cameraGroupList;
            }

            set
            {
                this._cameraGroupList = value;
                this.NotifyChanged("CameraGroupList");
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Sends one capture request for the selected camera and returns quietly if none is
        /// selected.
        /// </summary>
        private void CameraCapture()
        {
            if (this.SelectedCamera == null)
            {
                return;
            }

            // A fresh request is built rather than reusing the passed-in information. Ticket,
            // event, reference and customer come from that information; the Jpegger address, port,
            // location and yard come from YardOptions; the camera name comes from the selection.
            var request = new JpeggerCameraCaptureInformation
                              {
                                  SpecifyJpeggerTable = "Images",
                                  ReferenceId = this._cameraCaptureInformation.ReferenceId,
                                  CameraName = this.SelectedCamera.Camera_Name,
                                  IpAddress = YardOptions.JpeggerIpAddress,
                                  IpPort = YardOptions.JpeggerIpPort,
                                  TicketNumber = this._cameraCaptureInformation.TicketNumber,
                                  Location = YardOptions.JpeggerLocationCode,
                                  EventCode = this._cameraCaptureInformation.EventCode,
                                  CustomerName = this._cameraCaptureInformation.CustomerName,
                                  YardId = YardOptions.YardId
                              };

            // On failure the view stays open so the user can retry or cancel. On success the feed
            // is stopped before the view is closed.
            if (!Jpegger.JpeggerCamera(request, false, false))
            {
                    MessageBoxHelper.Show("Jpegger Camera Capture failed. Check configuration.");
                }
                else
            {
                    StatusMessageHelper.Show("Manual Capture Successfully Completed.", ApplicationStatus.Information);

                // Close current view.
                this.StopLiveFeed();
                Controller.CloseViewForModel(this);
            }
        }

        /// <summary>
        /// Fills CameraList from the Jpegger camera list. The request runs through AsyncWorker, and
        /// the response is applied in the second delegate.
        /// </summary>
        private void LoadCameraList()
        {
            this.CameraList.Clear();

            // Retrieve all cameras
            AsyncWorker.Execute(
                () => Jpegger.GetJpeggerCameraList(
                    new GetJpeggerCameraListRequest
                        {
                            IpAddress = YardOptions.JpeggerIpAddress,
                            IpPort = YardOptions.JpeggerIpPort
                        }),
                response =>
                    {
                        // Entries with exactly one camera are listed as individual cameras, and
                        // entries with more are listed as one group row. Entries with no cameras
                        // appear in neither loop. For example, an entry holding camera Dock,
                        // another holding Dock again and a group Scale of three cameras yield two
                        // rows: Dock, and Scale with the device name Grouped Cameras.
                        if (response.Success)
                        {
                            // Add all non-grouped cameras
                            foreach (
                                var jpeggerCamera in response.Cameras.Where(x => x.Cameras.Count() == 1))
                            {
                                // Cameras with an empty device name are dropped before the rows
                                // are built.
                                foreach (
                                    CameraDetailDataViewModel camera in
                                        jpeggerCamera.Cameras.Where(d => d.DeviceName != string.Empty)
                                            .Select(
                                                e =>
                                                new CameraDetailDataViewModel
                                                    {
                                                        CameraName = e.CameraName,
                                                        DeviceName = e.DeviceName,
                                                        IpAddress = e.IpAddress,
                                                        Password = e.Password,
                                                        Username = e.Username
                                                    }).ToList())

                                {
                                    // Removes duplicates by camera name, keeping the first
                                    // occurrence.
                                    if (CameraList.FirstOrDefault(x => x.CameraName == camera.CameraName) == null)
                                    {
                                        this.CameraList.Add(camera);
                                    }
                                }
                            }

                            // Now add groups
                            foreach (
                                var jpeggerCameraGroup in response.Cameras.Where(x => x.Cameras.Count() > 1))
                            {
                                // Group rows carry the group name and a fixed device-name label,
                                // with no address or credentials.
                                this.CameraList.Add(
                                    new CameraDetailDataViewModel
                                        {
                                            CameraName = jpeggerCameraGroup.GroupName,
                                            DeviceName = "Grouped Cameras"
                                        });

                            }

                            
                        }

                            // Checked whether or not Success is set, so failure text is shown even
                            // alongside a successful list.
                            if (
                                !string.IsNullOrEmpty(response.FailureInformation))
                            {
                                MessageBoxHelper.ShowError(response.FailureInformation);
                            }
                    },
                this);
        }

        private void InitializeLiveFeed()
        {
            this.SelectedCamera = this.CameraCollection.FirstOrDefault();
        }

        /// <summary>
        /// Fills CameraCollection synchronously from a Jpegger query for this yard that leaves out
        /// the camera names in the live-feed exempt list.
        /// </summary>
        private void SetCameras()
        {
            try
            {
                var jhelper = new JpeggerController();

                // Pull cameras to exempt.
                var exemptCameraList =
                    YardOptions.LiveFeedCameraExemptList.Select(x => x.CameraName).ToList();

                var command = JpeggerCommands.GetCamerasWithUrlCommand(YardOptions.YardId, exemptCameraList);

                foreach (var camera in jhelper.Get<CameraModel>(command))
                {
                    // Each camera is given the grid header brush resource keys before it is added.
                    camera.Brush = "GridStyle1-Header-BackgroundBrush";
                    camera.ForegroundBrush = "GridStyle1-Header-ForegroundBrush";
                    this.CameraCollection.Add(camera);
                }
            }
            catch (ArgumentException ex)
            {
                // Only ArgumentException is caught here; it is logged and shown as a status
                // message. Cameras added before the error stay in the collection, and other
                // exceptions reach the constructor's caller.
                LoggingMediator.Log(ex);
                StatusMessageHelper.Show(ex.Message, ApplicationStatus.Information);
            }
        }

        private void StartLiveFeed()
        {
            if (this.SelectedCamera == null || this.LiveFeedViewModel == null)
            {
                return;
            }

            // Stopping first means a camera switch replaces the running feed rather than adding a
            // second. In the first constructor's mode, no feed view model exists, so the method
            // returns above.
            this.LiveFeedViewModel.Stop();
            this.LiveFeedViewModel.Start(this.SelectedCamera.Camera_Name);
        }

        /// <summary>
        /// Stops the feed when the view closes after a capture or a cancel.
        /// </summary>
        private void StopLiveFeed()
        {
            // Returns quietly in the non-live mode, where no feed view model exists, so capture
            // and cancel can call this in both modes.
            if (this.LiveFeedViewModel == null)
            {
                return;
            }

            this.LiveFeedViewModel.Stop();
        }

        #endregion
    }
}
