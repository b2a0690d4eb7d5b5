/*
 * Loads and edits the peripheral settings of one local computer setting: fingerprint, signature,
 * ID data capture, attached scales and other devices, plus a list of camera groups. The
 * constructor creates the models and commands, then starts one async batch. In that batch, each
 * step's handler copies its response into a model, and each failure handler raises a flag and
 * message for its section. When the batch completes, clones of the models are kept as snapshots.
 * GetSaveProcess compares the live models with those snapshots and returns an update step for each
 * changed section whose load succeeded. Alerts raised by the models open the scale views, keep the
 * signature type flags consistent and create or drop the OCR scanner held in _scan.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Args;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.LocalComputerSettings.Models;
using FenlaRa.Client.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information.Settings;
using FenlaRa.Service.Contracts.BackOffice.Information.Shared;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting;
using ScannerUtility;

namespace FenlaRa.Client.BackOffice.Wpf.Models.LocalComputerSettings.Edit
{
    /// <summary>
    /// The view model providing data to the peripherals view
    /// </summary>
    public class PeripheralsViewModel : ViewModelLite, ILoad
    {
        /// <summary>
        /// Failure flag and message set by GetAttachedScalesListFailed during the load; the other
        /// Failed and FailureInformation field pairs below follow the same pattern for their own
        /// sections.
        /// </summary>
        private bool _attachedScalesListFailed;
        private string _attachedScalesListFailureInformation;
        /// <summary>
        /// Backing store for CameraList; Initialize assigns an ObservableCollection and
        /// HandleGetJpeggerCameraList appends one entry per camera group.
        /// </summary>
        private ICollection<CameraDataViewModel> _cameraList;
        /// <summary>
        /// Set when the camera list request fails; GetSaveProcess then also withholds the
        /// fingerprint and signature update steps.
        /// </summary>
        private bool _didJpeggerFail;
        /// <summary>
        /// Snapshot fields hold clones made by TakeSnapshot once loading ends; they stay null until
        /// then, which is why GetSaveProcess returns early while LoadComplete is false.
        /// </summary>
        private FingerprintModel _fingerprintModelSnapshot;
        private IdDataCaptureModel _idDataCaptureModelSnapshot;
        private string _jpeggerFailureInformation;
        /// <summary>
        /// Becomes true only in OnLoadComplete, after the whole initial load batch has finished.
        /// </summary>
        private bool _loadComplete;
        private string _loadError;
        private OtherDevicesModel _otherDevicesModelSnapshot;
        private ScaleModel _scaleModelSnapshot;
        /// <summary>
        /// OCR scanner, created when OCR is switched on and set back to null when it is switched
        /// off or its initialization result reports failure; both OCR commands refuse to execute
        /// while it is null.
        /// </summary>
        private Scanner _scan;
        private bool _settingFingerprintFailed;
        private string _settingFingerprintFailureInformation;
        /// <summary>
        /// Setting whose peripherals are edited; every get and update request and both scale edit
        /// actions carry this value.
        /// </summary>
        private Guid _settingId;
        private bool _settingIdDataCaptureFailed;
        private string _settingIdDataCaptureFailureInformation;
        private bool _settingOtherDevicesFailed;
        private string _settingOtherDevicesFailureInformation;
        private bool _settingSignatureFailed;
        private string _settingSignatureFailureInformation;
        private SignatureModel _signatureModelSnapshot;

        /// <summary>
        /// Initializes a new instance of the <see cref="PeripheralsViewModel" /> class.
        /// </summary>
        public PeripheralsViewModel(Guid settingId)
        {
            // Initialize has to run before Load, because the load handlers write into the models
            // and CameraList that Initialize creates and would hit null references otherwise.
            _settingId = settingId;
            Initialize();
            // Load only starts the async batch, so the constructor returns before any data arrives
            // and LoadComplete turns true later.
            Load();
        }

        /// <summary>
        ///     Gets or sets a value indicating whether attached scales list failed.
        /// </summary>
        /// <value>
        ///     The attached scales list failed.
        /// </value>
        public bool AttachedScalesListFailed
        {
            get { return _attachedScalesListFailed; }
            set
            {
                _attachedScalesListFailed = value;
                // Like the other failure properties, the setter raises a change notification on
                // every assignment, even when the value is unchanged.
                NotifyChanged("AttachedScalesListFailed");
            }
        }

        /// <summary>
        ///     Gets or sets the attached scales list failure information.
        /// </summary>
        /// <value>
        ///     The attached scales list failure information.
        /// </value>
        public string AttachedScalesListFailureInformation
        {
            get { return _attachedScalesListFailureInformation; }
            set
            {
                _attachedScalesListFailureInformation = value;
                NotifyChanged("AttachedScalesListFailureInformation");
            }
        }

        /// <summary>
        ///     Gets or sets the calibrate ocr command.
        /// </summary>
        /// <value>
        ///     The calibrate ocr command.
        /// </value>
        public ViewActionLite CalibrateOcrCommand { get; set; }

        /// <summary>
        ///     Gets or sets the camera list.
        /// </summary>
        /// <value>
        ///     The camera list.
        /// </value>
        public ICollection<CameraDataViewModel> CameraList
        {
            get { return _cameraList; }
            set
            {
                _cameraList = value;
                NotifyChanged("CameraList");
            }
        }

        /// <summary>
        ///     Gets or sets the clean ocr command.
        /// </summary>
        /// <value>
        ///     The clean ocr command.
        /// </value>
        public ViewActionLite CleanOcrCommand { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether did jpegger fail.
        /// </summary>
        /// <value>
        ///     The did jpegger fail.
        /// </value>
        public bool DidJpeggerFail
        {
            get { return _didJpeggerFail; }
            set
            {
                _didJpeggerFail = value;
                NotifyChanged("DidJpeggerFail");
            }
        }

        /// <summary>
        ///     Gets or sets the fingerprint model.
        /// </summary>
        /// <value>
        ///     The fingerprint model.
        /// </value>
        public FingerprintModel FingerprintModel { get; set; }

        /// <summary>
        ///     Gets or sets the get signature path command.
        /// </summary>
        /// <value>
        ///     The get signature path command.
        /// </value>
        public ViewActionLite GetSignaturePathCommand { get; set; }

        /// <summary>
        ///     Gets or sets the get USB signature application path command.
        /// </summary>
        /// <value>
        ///     The get USB signature application path command.
        /// </value>
        public ViewActionLite GetUsbSignatureApplicationPathCommand { get; set; }

        public ViewActionLite GetFingerprintScannerUsbDirectoryCommand { get; set; }

        public ViewActionLite GetFingerprintScannerUsbCaptureProgramPathCommand { get; set; }

        /// <summary>
        ///     Gets or sets the id data capture model.
        /// </summary>
        /// <value>
        ///     The id data capture model.
        /// </value>
        public IdDataCaptureModel IdDataCaptureModel { get; set; }

        /// <summary>
        ///     Gets or sets the jpegger failure information.
        /// </summary>
        /// <value>
        ///     The jpegger failure information.
        /// </value>
        public string JpeggerFailureInformation
        {
            get { return _jpeggerFailureInformation; }
            set
            {
                _jpeggerFailureInformation = value;
                NotifyChanged("JpeggerFailureInformation");
            }
        }

        /// <summary>
        ///     Gets or sets the labels.
        /// </summary>
        /// <value>
        ///     The labels.
        /// </value>
        public PeripheralsLabels Labels { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether load complete.
        /// </summary>
        /// <value>
        ///     The load complete.
        /// </value>
        public bool LoadComplete
        {
            get { return _loadComplete; }
            set
            {
                _loadComplete = value;
                // Set true only by OnLoadComplete, right before TakeSnapshot, so a true value
                // means the snapshots exist.
                NotifyChanged(() => LoadComplete);
            }
        }

        /// <summary>
        ///     Gets or sets the load error.
        /// </summary>
        /// <value>
        ///     The load error.
        /// </value>
        public string LoadError
        {
            get { return _loadError; }
            set
            {
                _loadError = value;
                // Holds the message from the batch's OnProcessError event; nothing in this class
                // clears it again.
                NotifyChanged(() => LoadError);
            }
        }

        /// <summary>
        ///     Gets or sets the other devices model.
        /// </summary>
        /// <value>
        ///     The other devices model.
        /// </value>
        public OtherDevicesModel OtherDevicesModel { get; set; }

        /// <summary>
        ///     Gets or sets the scale model.
        /// </summary>
        /// <value>
        ///     The scale model.
        /// </value>
        public ScaleModel ScaleModel { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether setting fingerprint failed.
        /// </summary>
        /// <value>
        ///     The setting fingerprint failed.
        /// </value>
        public bool SettingFingerprintFailed
        {
            get { return _settingFingerprintFailed; }
            set
            {
                _settingFingerprintFailed = value;
                NotifyChanged("SettingFingerprintFailed");
            }
        }

        /// <summary>
        ///     Gets or sets the setting fingerprint failure information.
        /// </summary>
        /// <value>
        ///     The setting fingerprint failure information.
        /// </value>
        public string SettingFingerprintFailureInformation
        {
            get { return _settingFingerprintFailureInformation; }
            set
            {
                _settingFingerprintFailureInformation = value;
                NotifyChanged("SettingFingerprintFailureInformation");
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether setting id data capture failed.
        /// </summary>
        /// <value>
        ///     The setting id data capture failed.
        /// </value>
        public bool SettingIdDataCaptureFailed
        {
            get { return _settingIdDataCaptureFailed; }
            set
            {
                _settingIdDataCaptureFailed = value;
                NotifyChanged("SettingIdDataCaptureFailed");
            }
        }

        /// <summary>
        ///     Gets or sets the setting id data capture failure information.
        /// </summary>
        /// <value>
        ///     The setting id data capture failure information.
        /// </value>
        public string SettingIdDataCaptureFailureInformation
        {
            get { return _settingIdDataCaptureFailureInformation; }
            set
            {
                _settingIdDataCaptureFailureInformation = value;
                NotifyChanged("SettingIdDataCaptureFailureInformation");
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether setting other devices failed.
        /// </summary>
        /// <value>
        ///     The setting other devices failed.
        /// </value>
        public bool SettingOtherDevicesFailed
        {
            get { return _settingOtherDevicesFailed; }
            set
            {
                _settingOtherDevicesFailed = value;
                NotifyChanged("SettingOtherDevicesFailed");
            }
        }

        /// <summary>
        ///     Gets or sets the setting other devices failure information.
        /// </summary>
        /// <value>
        ///     The setting other devices failure information.
        /// </value>
        public string SettingOtherDevicesFailureInformation
        {
            get { return _settingOtherDevicesFailureInformation; }
            set
            {
                _settingOtherDevicesFailureInformation = value;
                NotifyChanged("SettingOtherDevicesFailureInformation");
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether setting signature failed.
        /// </summary>
        /// <value>
        ///     The setting signature failed.
        /// </value>
        public bool SettingSignatureFailed
        {
            get { return _settingSignatureFailed; }
            set
            {
                _settingSignatureFailed = value;
                NotifyChanged("SettingSignatureFailed");
            }
        }

        /// <summary>
        ///     Gets or sets the setting signature failure information.
        /// </summary>
        /// <value>
        ///     The setting signature failure information.
        /// </value>
        public string SettingSignatureFailureInformation
        {
            get { return _settingSignatureFailureInformation; }
            set
            {
                _settingSignatureFailureInformation = value;
                NotifyChanged("SettingSignatureFailureInformation");
            }
        }

        /// <summary>
        ///     Gets or sets the signature model.
        /// </summary>
        /// <value>
        ///     The signature model.
        /// </value>
        public SignatureModel SignatureModel { get; set; }

        /// <summary>
        ///     Gets the save process information.
        /// </summary>
        /// <returns></returns>
        public List<AsyncProcessInformation> GetSaveProcess()
        {
            // Each entry wraps one Update method for the caller to run; an empty list means there
            // is nothing to save.
            var list = new List<AsyncProcessInformation>();

            // Before the load completes the snapshots are still null, so no comparison is
            // attempted and nothing is saved.
            if (!LoadComplete)
            {
                return list;
            }
            try
            {
                // Each Compare.Detailed call pairs the snapshot taken after loading with the live
                // model, and a non-empty result means at least one difference. For example, if
                // only SignaturePath was changed, only signatureVariance is non-empty, and the
                // list gets the single UpdateSettingSignature step.
                var fingerprintVariance = Compare.Detailed(_fingerprintModelSnapshot, FingerprintModel);
                var signatureVariance = Compare.Detailed(_signatureModelSnapshot, SignatureModel);
                var idDataCaptureVariance = Compare.Detailed(_idDataCaptureModelSnapshot, IdDataCaptureModel);
                var scaleVariance = Compare.Detailed(_scaleModelSnapshot, ScaleModel);
                var otherDevicesVariance = Compare.Detailed(_otherDevicesModelSnapshot, OtherDevicesModel);

                // Fingerprint changes are queued only when both the fingerprint load and the
                // camera list load succeeded. A section whose load failed is therefore never sent
                // with the values its model was left holding.
                if (fingerprintVariance.Any() && !DidJpeggerFail && !SettingFingerprintFailed)
                {
                    list.Add(new AsyncProcessInformation(UpdateSettingFingerprint));
                }

                // Signature follows the same rule as fingerprint, including the camera list
                // condition.
                if (signatureVariance.Any() && !DidJpeggerFail && !SettingSignatureFailed)
                {
                    list.Add(new AsyncProcessInformation(UpdateSettingSignature));
                }

                // ID data capture and other devices depend only on their own load having
                // succeeded.
                if (idDataCaptureVariance.Any() && !SettingIdDataCaptureFailed)
                {
                    list.Add(new AsyncProcessInformation(UpdateSettingIdDataCapture));
                }

                if (otherDevicesVariance.Any() && !SettingOtherDevicesFailed)
                {
                    list.Add(new AsyncProcessInformation(UpdateSettingOtherDevices));
                }
            }
            catch (Exception exc)
            {
                // An exception while comparing is logged and reported, and any steps already added
                // before it are still returned.
                LoggingMediator.Log(exc, LogEventType.Error);
                StatusMessageHelper.Show("An error occurred while collecting the peripheral save information. View log for details.",
                                         ApplicationStatus.ApplicationError, DispatcherPriority.ApplicationIdle);
            }
            return list;
        }

        /// <summary>
        ///     Loads the data from the server.
        /// </summary>
        public void Load()
        {
            // Each entry names a fetch method, the handler that copies a response into its model,
            // and the handler that records a failure for that section. All six pass true as the
            // last argument.
            var processInfo = new List<AsyncProcessInformation>
                {
                    new AsyncProcessInformation(GetJpeggerCameraList, HandleGetJpeggerCameraList, GetJpeggerCameraListFailed, true),
                    new AsyncProcessInformation(GetSettingIdDataCapture, HandleGetSettingIdDataCaptureResponse, GetSettingIdDataCaptureFailed, true),
                    new AsyncProcessInformation(GetSettingSignature, HandleGetSettingSignatureResponse, GetSettingSignatureFailed, true),
                    new AsyncProcessInformation(GetSettingFingerprint, HandleGetSettingFingerprintResponse, GetSettingFingerprintFailed, true),
                    new AsyncProcessInformation(GetAttachedScalesList, HandleGetAttachedScalesList, GetAttachedScalesListFailed, true),
                    new AsyncProcessInformation(GetSettingOtherDevices, HandleGetSettingOtherDevicesResponse, GetSettingOtherDevicesFailed, true)
                };

            // Both event handlers are attached before Process starts the batch.
            var asyncProcess = new AsyncProcessor(null, processInfo);
            // OnLoadComplete takes the snapshots, so they capture whatever the six handlers wrote
            // into the models.
            asyncProcess.OnProcessComplete += OnLoadComplete;
            // Errors reported by the processor itself go to LoadError, apart from the per-section
            // failure handlers.
            asyncProcess.OnProcessError += OnProcessError;
            asyncProcess.Process();
        }

        /// <summary>
        ///     Called when [load complete].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        public void OnLoadComplete(object sender, EventArgs e)
        {
            // GetSaveProcess checks only this flag, so it relies on the snapshot being taken right
            // after it is set.
            LoadComplete = true;
            TakeSnapshot();

            // Assigns OcrScannerEnabled its own value so that its setter runs once more. During
            // loading, HandleGetSettingIdDataCaptureResponse set this property while BypassAlert
            // was true; by this point BypassAlert is false again.
            IdDataCaptureModel.OcrScannerEnabled = IdDataCaptureModel.OcrScannerEnabled;
        }

        /// <summary>
        ///     Called when [scale re load complete].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        public void OnScaleReLoadComplete(object sender, EventArgs e)
        {
            // Retakes only the scale snapshot and leaves the other snapshots, with any unsaved
            // edits compared against them, as they were.
            _scaleModelSnapshot = ScaleModel.Clone() as ScaleModel;
        }

        /// <summary>
        ///     Reloads the scales.
        /// </summary>
        public void ReloadScales()
        {
            // A single-step batch that passes no failure handler and false as the last argument,
            // unlike the steps of the initial load.
            var processInfo = new List<AsyncProcessInformation> {new AsyncProcessInformation(GetAttachedScalesList, HandleGetAttachedScalesList, null, false)};

            var asyncProcess = new AsyncProcessor(null, processInfo);
            // Only completion is handled here; this batch has no error handler, so LoadError is
            // not touched.
            asyncProcess.OnProcessComplete += OnScaleReLoadComplete;
            asyncProcess.Process();
        }

        /// <summary>
        ///     Takes the snapshot.
        /// </summary>
        public void TakeSnapshot()
        {
            _scaleModelSnapshot = ScaleModel.Clone() as ScaleModel;
            _fingerprintModelSnapshot = FingerprintModel.Clone() as FingerprintModel;
            _signatureModelSnapshot = SignatureModel.Clone() as SignatureModel;
            _idDataCaptureModelSnapshot = IdDataCaptureModel.Clone() as IdDataCaptureModel;
            _otherDevicesModelSnapshot = OtherDevicesModel.Clone() as OtherDevicesModel;
        }

        /// <summary>
        /// Each static wrapper calls the matching IBackOfficeService operation through
        /// ServiceHelper and casts the result with as. A null result, including a result of another
        /// type, is replaced with an object from PopulateNullResponse, so callers never receive
        /// null from these methods.
        /// </summary>
        private static GetAttachedScalesListResponse GetAttachedScalesList(GetAttachedScalesListRequest request)
        {
            var response =
                new ServiceHelper().Call<IBackOfficeService>(service => service.GetAttachedScalesList(request), false, null) as
                GetAttachedScalesListResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetAttachedScalesListResponse>();
            }
            return response;
        }

        /// <summary>
        /// Fetch for the fingerprint section; the instance overload supplies a request built from
        /// _settingId.
        /// </summary>
        private static GetSettingFingerprintResponse GetSettingFingerprint(GetSettingFingerprintRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetSettingFingerprint(request),
                                                                        false, null) as
                           GetSettingFingerprintResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetSettingFingerprintResponse>();
            }
            return response;
        }

        /// <summary>
        /// Fetch for the ID data capture section, called by the instance overload of the same name
        /// during Load.
        /// </summary>
        private static GetSettingIdDataCaptureResponse GetSettingIdDataCapture(GetSettingIdDataCaptureRequest request)
        {
            var response =
                new ServiceHelper().Call<IBackOfficeService>(service => service.GetSettingIdDataCapture(request), false, null) as
                GetSettingIdDataCaptureResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetSettingIdDataCaptureResponse>();
            }
            return response;
        }

        /// <summary>
        /// Fetch for the other devices section, called by the instance overload during Load.
        /// </summary>
        private static GetSettingOtherDevicesResponse GetSettingOtherDevices(GetSettingOtherDevicesRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetSettingOtherDevices(request),
                                                                        false, null) as
                           GetSettingOtherDevicesResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetSettingOtherDevicesResponse>();
            }
            return response;
        }

        /// <summary>
        /// Fetch for the signature section, called by the instance overload during Load.
        /// </summary>
        private static GetSettingSignatureResponse GetSettingSignature(GetSettingSignatureRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetSettingSignature(request), false, null) as
                           GetSettingSignatureResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetSettingSignatureResponse>();
            }
            return response;
        }

        /// <summary>
        /// Save call for fingerprint settings; the step is queued by GetSaveProcess through the
        /// parameterless overload.
        /// </summary>
        private static UpdateSettingFingerprintResponse UpdateSettingFingerprint(UpdateSettingFingerprintRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.UpdateSettingFingerprint(request),
                                                                        false, null) as
                           UpdateSettingFingerprintResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<UpdateSettingFingerprintResponse>();
            }
            return response;
        }

        /// <summary>
        /// Save call for ID data capture settings, reached through the parameterless overload
        /// queued by GetSaveProcess.
        /// </summary>
        private static UpdateSettingIdDataCaptureResponse UpdateSettingIdDataCapture(UpdateSettingIdDataCaptureRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.UpdateSettingIdDataCapture(request),
                                                                        false, null) as
                           UpdateSettingIdDataCaptureResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<UpdateSettingIdDataCaptureResponse>();
            }
            return response;
        }

        /// <summary>
        /// Save call for other device settings, reached through the parameterless overload.
        /// </summary>
        private static UpdateSettingOtherDevicesResponse UpdateSettingOtherDevices(UpdateSettingOtherDevicesRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.UpdateSettingOtherDevices(request),
                                                                        false, null) as
                           UpdateSettingOtherDevicesResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<UpdateSettingOtherDevicesResponse>();
            }
            return response;
        }

        /// <summary>
        /// Save call for signature settings, reached through the parameterless overload.
        /// </summary>
        private static UpdateSettingSignatureResponse UpdateSettingSignature(UpdateSettingSignatureRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.UpdateSettingSignature(request), false, null) as
                           UpdateSettingSignatureResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<UpdateSettingSignatureResponse>();
            }
            return response;
        }

        /// <summary>
        /// Attaches the scale.
        /// </summary>
        private void AttachScale()
        {
            // Opens the AttachedScalesEditAdd view with Guid.Empty as id, while EditScale passes
            // the selected scale's id.
            var sinks = new ViewResultEventSinks();
            sinks.ViewClosed += AttachScaleClosed;
            Controller.Action("LocalComputerSettings", "AttachedScalesEditAdd", new {id = Guid.Empty, settingId = _settingId}, sinks);
        }

        /// <summary>
        /// Attaches the scale closed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ViewResultEventArgs" /> instance containing the event data.</param>
        private void AttachScaleClosed(object sender, ViewResultEventArgs e)
        {
            // The list is not reloaded here; a ReloadScale alert is sent however the view was
            // closed.
            SendAlert(AlertType.ReloadScale);
        }

        /// <summary>
        /// Calibrates the ocr.
        /// </summary>
        private void Calibrate()
        {
            // Returns quietly when there is no scanner or when the scanner reports that it cannot
            // calibrate.
            if (_scan == null || _scan.Initialized.CanCalibrate == false)
            {
                return;
            }

            if (_scan.Initialized.Success)
            {
                // Calibration runs through AsyncWorker; its callback shows either the configured
                // success text or the failure text from the scanner response.
                AsyncWorker.Execute(() => _scan.ScannerCalibration(new ScannerCalibrationRequest()), response =>
                    {
                        if (response.Success)
                        {
                            StatusMessageHelper.Show(FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.ScannerSuccessfulCalibration)
                                                     , ApplicationStatus.ApplicationError, DispatcherPriority.ApplicationIdle);
                        }
                        else
                        {
                            StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.ApplicationError,
                                                     DispatcherPriority.ApplicationIdle);
                        }
                    });
            }
            else
            {
                // A failed initialization is reported and the scanner is dropped, so both OCR
                // commands stay disabled until OCR is switched on again.
                StatusMessageHelper.Show(_scan.Initialized.FailureInformation, ApplicationStatus.ApplicationError, DispatcherPriority.ApplicationIdle);
                _scan = null;
            }
        }

        /// <summary>
        /// Cleans the ocr.
        /// </summary>
        private void CleanOcr()
        {
            // Unlike Calibrate, this guard does not check a capability flag; the command's
            // can-execute check covers CanCleanScanner.
            if (_scan == null)
            {
                return;
            }

            if (_scan.Initialized.Success)
            {
                try
                {
                    // Cleaning runs synchronously on the calling thread; any exception is logged
                    // and its message is shown.
                    _scan.CleanScanner();
                    StatusMessageHelper.Show(FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.ScannerSuccessfulClean), 
                                             ApplicationStatus.ApplicationError, DispatcherPriority.ApplicationIdle);
                }
                catch (Exception exc)
                {
                    LoggingMediator.Log(exc, LogEventType.Error);
                    StatusMessageHelper.Show(exc.Message, ApplicationStatus.ApplicationError, DispatcherPriority.ApplicationIdle);
                }
            }
            else
            {
                // Same handling as Calibrate: the initialization failure is shown and the scanner
                // is discarded.
                StatusMessageHelper.Show(_scan.Initialized.FailureInformation, ApplicationStatus.ApplicationError, DispatcherPriority.ApplicationIdle);
                _scan = null;
            }
        }

        /// <summary>
        /// Edits the scale.
        /// </summary>
        private void EditScale()
        {
            // Does nothing when no scale is selected.
            var selectedScale = ScaleModel.SelectedScale;
            if (selectedScale != null)
            {
                var sinks = new ViewResultEventSinks();
                sinks.ViewClosed += (sender, args) =>
                    {
                        // Reloads only when the closed view's model is an
                        // AttachedScalesEditViewModel. This reload has no failure handler and no
                        // completion handler, so unlike ReloadScales it does not retake the scale
                        // snapshot.
                        if (args.ViewResult.Model is AttachedScalesEditViewModel)
                        {
                            var asyncProcessorList = new List<AsyncProcessInformation>
                                {
                                    new AsyncProcessInformation(GetAttachedScalesList,
                                                                HandleGetAttachedScalesList,
                                                                null,
                                                                false)
                                };

                            var asyncProcess = new AsyncProcessor(null, asyncProcessorList);
                            asyncProcess.Process();
                        }
                    };
                Controller.Action("LocalComputerSettings", "AttachedScalesEditAdd", new {id = selectedScale.Id, settingId = _settingId}, sinks);
            }
        }

        /// <summary>
        /// Gets the attached scales list.
        /// </summary>
        /// <returns></returns>
        private BaseResponse GetAttachedScalesList()
        {
            // Load step for scales; this request type names its field SettingsId, while the other
            // requests use SettingId.
            return GetAttachedScalesList(new GetAttachedScalesListRequest {SettingsId = _settingId});
        }

        /// <summary>
        /// Gets the attached scales list failed.
        /// </summary>
        /// <param name="response">The response.</param>
        private void
            GetAttachedScalesListFailed(BaseResponse response)
        {
            // Records the failure for display; in GetSaveProcess no step is tied to this flag.
            AttachedScalesListFailed = true;
            AttachedScalesListFailureInformation = response.FailureInformation;
        }

        /// <summary>
        /// Gets the jpegger camera list.
        /// </summary>
        /// <returns></returns>
        private BaseResponse GetJpeggerCameraList()
        {
            // The camera host and port come from YardOptions rather than from the setting, and the
            // call goes through Jpegger instead of the back office service.
            return Jpegger.GetJpeggerCameraList(new GetJpeggerCameraListRequest
                {
                    IpAddress = YardOptions.JpeggerIpAddress,
                    IpPort = YardOptions.JpeggerIpPort
                });
        }

        /// <summary>
        /// Gets the jpegger camera list failed.
        /// </summary>
        /// <param name="response">The response.</param>
        private void
            GetJpeggerCameraListFailed(BaseResponse response)
        {
            // This flag also gates the fingerprint and signature save steps in GetSaveProcess.
            DidJpeggerFail = true;
            JpeggerFailureInformation = response.FailureInformation;
        }

        /// <summary>
        /// Gets the setting fingerprint.
        /// </summary>
        /// <returns></returns>
        private BaseResponse GetSettingFingerprint()
        {
            // Load step for the fingerprint section, built from the edited setting id.
            return GetSettingFingerprint(new GetSettingFingerprintRequest {SettingId = _settingId});
        }

        /// <summary>
        /// Gets the setting fingerprint failed.
        /// </summary>
        /// <param name="response">The response.</param>
        private void
            GetSettingFingerprintFailed(BaseResponse response)
        {
            // Blocks the fingerprint save step and keeps the failure text for display.
            SettingFingerprintFailed = true;
            SettingFingerprintFailureInformation = response.FailureInformation;
        }

        /// <summary>
        /// Gets the setting id data capture.
        /// </summary>
        /// <returns></returns>
        private BaseResponse GetSettingIdDataCapture()
        {
            // Load step for the ID data capture section.
            return GetSettingIdDataCapture(new GetSettingIdDataCaptureRequest {SettingId = _settingId});
        }

        /// <summary>
        /// Gets the setting id data capture failed.
        /// </summary>
        /// <param name="response">The response.</param>
        private void
            GetSettingIdDataCaptureFailed(BaseResponse response)
        {
            // Blocks the ID data capture save step and keeps the failure text.
            SettingIdDataCaptureFailed = true;
            SettingIdDataCaptureFailureInformation = response.FailureInformation;
        }

        /// <summary>
        /// Gets the setting other devices.
        /// </summary>
        /// <returns></returns>
        private BaseResponse GetSettingOtherDevices()
        {
            // Load step for the other devices section.
            return GetSettingOtherDevices(new GetSettingOtherDevicesRequest {SettingId = _settingId});
        }

        /// <summary>
        /// Gets the setting other devices failed.
        /// </summary>
        /// <param name="response">The response.</param>
        private void
            GetSettingOtherDevicesFailed(BaseResponse response)
        {
            // Blocks the other devices save step and keeps the failure text.
            SettingOtherDevicesFailed = true;
            SettingOtherDevicesFailureInformation = response.FailureInformation;
        }

        /// <summary>
        /// Gets the setting signature.
        /// </summary>
        /// <returns></returns>
        private BaseResponse GetSettingSignature()
        {
            // Load step for the signature section.
            return GetSettingSignature(new GetSettingSignatureRequest {SettingId = _settingId});
        }

        /// <summary>
        /// Gets the setting signature failed.
        /// </summary>
        /// <param name="response">The response.</param>
        private void
            GetSettingSignatureFailed(BaseResponse response)
        {
            // Blocks the signature save step and keeps the failure text.
            SettingSignatureFailed = true;
            SettingSignatureFailureInformation = response.FailureInformation;
        }

        /// <summary>
        /// Gets the signature path.
        /// </summary>
        private void GetSignaturePath()
        {
            // Shows a Windows Forms folder picker; cancelling leaves SignaturePath unchanged, and
            // a chosen folder becomes a model change that GetSaveProcess will detect.
            var pathBrowser = new System.Windows.Forms.FolderBrowserDialog();
            if (pathBrowser.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }
            SignatureModel.SignaturePath = pathBrowser.SelectedPath;
        }

        /// <summary>
        /// Gets the USB signature application path.
        /// </summary>
        private void GetUsbSignatureApplicationPath()
        {
            // Only files matching *.EXE are offered; cancelling keeps the previous path.
            var pathBrowser = new System.Windows.Forms.OpenFileDialog {Filter = "Executable Program(*.EXE)|*.EXE"};
            if (pathBrowser.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }
            SignatureModel.UsbSignatureApplicationPath = pathBrowser.FileName;
        }

        private void GetFingerprintScannerUsbDirectory()
        {
            // Folder picker for the fingerprint USB directory; cancelling leaves the model
            // untouched.
            var pathBrowser = new System.Windows.Forms.FolderBrowserDialog();
            if (pathBrowser.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }
            FingerprintModel.FingerprintScannerUsbDirectory = pathBrowser.SelectedPath;
        }

        private void GetFingerprintScannerUsbCaptureProgramPath()
        {
            // Executable picker for the fingerprint capture program, with the same filter and
            // cancel behaviour as the signature one.
            var pathBrowser = new System.Windows.Forms.OpenFileDialog { Filter = "Executable Program(*.EXE)|*.EXE" };
            if (pathBrowser.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }
            FingerprintModel.FingerprintScannerUsbCaptureProgramPath = pathBrowser.FileName;
        }

        /// <summary>
        /// Handles the get attached scales list.
        /// </summary>
        /// <param name="response">The response.</param>
        private void HandleGetAttachedScalesList(BaseResponse response)
        {
            // The collection is cleared first, so a response of another type leaves the list empty
            // rather than holding old rows.
            ScaleModel.AttachedScalesCollection.Clear();

            var scalesResponse = response as GetAttachedScalesListResponse;
            if (scalesResponse == null)
            {
                return;
            }

            // Enabled scales (IsDisabled false) sort before disabled ones, and each group is
            // ordered by ScaleNumber. For example, enabled 3, disabled 1 and enabled 2 become
            // enabled 2, enabled 3, disabled 1.
            var attachedScalesCollection = scalesResponse.AttachedScalesList.OrderBy(s => s.IsDisabled).ThenBy(s => s.ScaleNumber);

            // A blank model with none of the fields copied is always put first, and it is wired to
            // ScaleAlert like the real scales.
            var firstItem = new AttachedScaleListModel();
            firstItem.Alert += ScaleAlert;
            ScaleModel.AttachedScalesCollection.Add(firstItem);
            foreach (var attachedScale in attachedScalesCollection)
            {
                var mdl = new AttachedScaleListModel
                    {
                        Id = attachedScale.Id,
                        ScaleCode = attachedScale.ScaleCode,
                        ScaleNumber = attachedScale.ScaleNumber,
                        Make = attachedScale.Make,
                        Model = attachedScale.Model,
                        CommPort = attachedScale.CommPort,
                        ScaleName = attachedScale.ScaleName,
                        SettingsId = attachedScale.SettingsId,
                        IsDisabled = attachedScale.IsDisabled,
                    };
                // Each row routes its EditItem and AddItem alerts to ScaleAlert, which opens the
                // edit or add view.
                mdl.Alert += ScaleAlert;
                ScaleModel.AttachedScalesCollection.Add(mdl);
            }

            // One notification for the collection property is raised after all rows have been
            // added.
            ScaleModel.NotifyChanged(() => ScaleModel.AttachedScalesCollection);
        }

        /// <summary>
        /// Handles the get jpegger camera list.
        /// </summary>
        /// <param name="response">The response.</param>
        private void HandleGetJpeggerCameraList(BaseResponse response)
        {
            // This handler only appends and never clears CameraList; it runs as part of the load
            // batch that the constructor starts once.
            var cameraData = response as GetJpeggerCameraListResponse;
            if (cameraData == null)
            {
                return;
            }

            foreach (var item in cameraData.Cameras)
            {
                // Each group becomes one CameraDataViewModel whose CameraName holds the group
                // name. Its Cameras list copies the name, device, address and credentials of each
                // camera.
                var camList = item.Cameras.Select(camera => new CameraDetailDataViewModel
                        {CameraName = camera.CameraName, DeviceName = camera.DeviceName, IpAddress = camera.IpAddress, Password = camera.Password, Username = camera.Username}).
                    ToList();
                CameraList.Add(new CameraDataViewModel {CameraName = item.GroupName, Cameras = camList});
            }
        }

        /// <summary>
        /// Handles the get setting fingerprint response.
        /// </summary>
        /// <param name="response">The response.</param>
        private void HandleGetSettingFingerprintResponse(BaseResponse response)
        {
            // Copies the nine fingerprint fields. The snapshot starts from these values, so
            // changing which fields are copied changes what GetSaveProcess treats as an edit.
            var fingerprintData = response as GetSettingFingerprintResponse;
            if (fingerprintData == null)
            {
                return;
            }

            FingerprintModel.FingerprintCaptureAtClose = fingerprintData.Information.FingerprintCaptureAtClose;
            FingerprintModel.FingerprintCaptureAtPay = fingerprintData.Information.FingerprintCaptureAtPay;
            FingerprintModel.FingerprintScanner = fingerprintData.Information.FingerprintScanner;
            FingerprintModel.FingerprintScannerInterface = fingerprintData.Information.FingerprintScannerInterface;
            FingerprintModel.FingerprintScannerUsbCaptureProgramPath = fingerprintData.Information.FingerprintScannerUsbCaptureProgramPath;
            FingerprintModel.FingerprintScannerUsbDirectory = fingerprintData.Information.FingerprintScannerUsbDirectory;
            FingerprintModel.ReuseFingerprint = fingerprintData.Information.ReuseFingerprint;
            FingerprintModel.AllowManualFingerprint = fingerprintData.Information.AllowManualFingerprint;
            FingerprintModel.FingerprintScannerIpAddress = fingerprintData.Information.FingerprintScannerIpAddress;
        }

        /// <summary>
        /// Handles the get setting id data capture response.
        /// </summary>
        /// <param name="response">The response.</param>
        private void HandleGetSettingIdDataCaptureResponse(BaseResponse response)
        {
            // Unlike the other handlers, this one also returns when Information is null, which
            // leaves the model at its defaults.
            var idDataCaptureData = response as GetSettingIdDataCaptureResponse;
            if (idDataCaptureData == null || idDataCaptureData.Information == null)
            {
                return;
            }

            // BypassAlert is true for exactly these five assignments and is reset afterwards;
            // OnLoadComplete later reassigns OcrScannerEnabled while the flag is false.
            IdDataCaptureModel.BypassAlert = true;
            IdDataCaptureModel.OcrScannerAutoDetectState = idDataCaptureData.Information.OcrScannerAutoDetectState;
            IdDataCaptureModel.OcrScannerCountry = idDataCaptureData.Information.OcrScannerCountry;
            IdDataCaptureModel.OcrScannerEnabled = idDataCaptureData.Information.OcrScannerEnabled;
            IdDataCaptureModel.OcrScannerRegion = idDataCaptureData.Information.OcrScannerRegion;
            IdDataCaptureModel.OcrScannerState = idDataCaptureData.Information.OcrScannerState;
            IdDataCaptureModel.BypassAlert = false;
        }

        /// <summary>
        /// Handles the get setting other devices response.
        /// </summary>
        /// <param name="response">The response.</param>
        private void HandleGetSettingOtherDevicesResponse(BaseResponse response)
        {
            // Copies the eight other-device fields into the model that the snapshot is later taken
            // from.
            var otherDevicesData = response as GetSettingOtherDevicesResponse;
            if (otherDevicesData == null)
            {
                return;
            }

            OtherDevicesModel.CardEncoderAttached = otherDevicesData.Information.CardEncoderAttached;
            OtherDevicesModel.CardEncoderIpAddress = otherDevicesData.Information.CardEncoderIpAddress;
            OtherDevicesModel.CardEncoderIpPort = otherDevicesData.Information.CardEncoderIpPort;
            OtherDevicesModel.EncodeType = otherDevicesData.Information.EncodeType;
            OtherDevicesModel.EzCashDirectEnabled = otherDevicesData.Information.EzCashDirectEnabled;
            OtherDevicesModel.EzCashEnabled = otherDevicesData.Information.EzCashEnabled;
            OtherDevicesModel.EzCashIpAddress = otherDevicesData.Information.EzCashIpAddress;
            OtherDevicesModel.EzCashIpPort = otherDevicesData.Information.EzCashIpPort;
        }

        /// <summary>
        /// Handles the get setting signature response.
        /// </summary>
        /// <param name="response">The response.</param>
        private void HandleGetSettingSignatureResponse(BaseResponse response)
        {
            var signatureData = response as GetSettingSignatureResponse;
            if (signatureData == null)
            {
                return;
            }

            SignatureModel.MobileSignatureEnabled = signatureData.Information.MobileSignatureEnabled;
            SignatureModel.SignatureAtClose = signatureData.Information.SignatureAtClose;
            SignatureModel.SignatureAtPay = signatureData.Information.SignatureAtPay;
            SignatureModel.SignatureCamera = signatureData.Information.SignatureCamera;
            SignatureModel.SignaturePath = signatureData.Information.SignaturePath;
            SignatureModel.UsbSignatureApplicationPath = signatureData.Information.UsbSignatureApplicationPath;
            SignatureModel.UsbSignatureEnabled = signatureData.Information.UsbSignatureEnabled;
            SignatureModel.AllowManualSignature = signatureData.Information.AllowManualSignature;

            // Fills the choices for the signature type selector from the SignatureType enum via
            // EnumSupport.
            SignatureModel.SignatureTypeCollection =
                new System.Collections.ObjectModel.ObservableCollection<EnumsForBinding<SignatureType>>(EnumSupport.GetEnumForBinding<SignatureType>());
            // The alert handler is attached here rather than in Initialize, once for each run of
            // this handler; the load batch runs it once.
            SignatureModel.Alert += SignatureModelAlert;

            // Derives SignatureType from the two flags. USB is checked last, so when both flags
            // are true the type ends as USB; with neither flag set, SignatureType is not assigned
            // here. The alert handler is already attached at this point, so a TypeChanged alert
            // raised by these assignments reaches SignatureModelAlert.
            if (SignatureModel.MobileSignatureEnabled)
            {
                SignatureModel.SignatureType = SignatureType.Mobile;
            }
            if (SignatureModel.UsbSignatureEnabled)
            {
                SignatureModel.SignatureType = SignatureType.USB;
            }
        }

        private void IdDataCaptureAlert(object sender, AlertEventArgs e)
        {
            // Handles alerts from the ID data capture model; alert types not listed here are
            // ignored.
            switch (e.AlertType)
            {
                case AlertType.OcrScannerEnabledChanged:
                    // Switching OCR on creates a new scanner each time and fills the country and
                    // state lists from it.
                    if (IdDataCaptureModel.OcrScannerEnabled)
                    {
                        _scan = new Scanner(new ScannerInitializationRequest());
                        PopulateOcrCountryState();
                        return;
                    }
                    // Switching OCR off drops the scanner, which disables both OCR commands.
                    if (_scan == null)
                    {
                        return;
                    }
                    _scan = null;
                    break;
                // The country and state reloads query _scan directly, so they depend on an earlier
                // enable having created it.
                case AlertType.ReloadOcrCountry:
                    PopulateOcrCountry();
                    break;
                case AlertType.ReloadOcrState:
                    PopulateOcrState();
                    break;
            }
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        private void Initialize()
        {
            // Labels must exist before the browse commands, which take their caption from
            // Labels.BrowseLabel.
            Labels = new PeripheralsLabels();
            IdDataCaptureModel = new IdDataCaptureModel();
            // Only the ID data capture alert is wired here; the signature alert is wired when its
            // data loads, and scale rows are wired as they are created.
            IdDataCaptureModel.Alert += IdDataCaptureAlert;
            SignatureModel = new SignatureModel();
            FingerprintModel = new FingerprintModel();
            ScaleModel = new ScaleModel();
            OtherDevicesModel = new OtherDevicesModel();

            // An ObservableCollection raises change events when camera groups are appended later
            // by the load handler.
            CameraList = new System.Collections.ObjectModel.ObservableCollection<CameraDataViewModel>();

            GetSignaturePathCommand = new ViewActionLite(a => GetSignaturePath(), null, Labels.BrowseLabel);
            GetUsbSignatureApplicationPathCommand = new ViewActionLite(a => GetUsbSignatureApplicationPath(), null, Labels.BrowseLabel);
            GetFingerprintScannerUsbDirectoryCommand = new ViewActionLite(a => GetFingerprintScannerUsbDirectory(), null, Labels.BrowseLabel);
            GetFingerprintScannerUsbCaptureProgramPathCommand = new ViewActionLite(a => GetFingerprintScannerUsbCaptureProgramPath(), null,
                                                                                   Labels.BrowseLabel);
            // Calibrate can execute only with OCR enabled, a scanner present, an initialization
            // result, and CanCalibrate true on that result.
            CalibrateOcrCommand =
                new ViewActionLite(a => Calibrate(),
                                   o => IdDataCaptureModel.OcrScannerEnabled && _scan != null && _scan.Initialized != null &&
                                        _scan.Initialized.CanCalibrate, Helper.GetTextOptionsText(TextBindingName.Calibrate));
            // Cleaning checks the scanner's own CanCleanScanner rather than a flag on the
            // initialization result.
            CleanOcrCommand =
                new ViewActionLite(a => CleanOcr(),
                                   o => IdDataCaptureModel.OcrScannerEnabled && _scan != null && _scan.Initialized != null && _scan.CanCleanScanner,
                                   Helper.GetTextOptionsText(TextBindingName.CleanScanner));
        }

        /// <summary>
        ///     Called when [process error].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="errorArgs">The <see cref="ErrorArgs" /> instance containing the event data.</param>
        private void OnProcessError(object sender, ErrorArgs errorArgs)
        {
            // Only the message is kept; the per-section failure handlers set their own flags
            // separately.
            LoadError = errorArgs.Message;
        }

        /// <summary>
        ///     Populates the ocr country.
        /// </summary>
        private bool PopulateOcrCountry()
        {
            // The current country is added back first, so the selected value stays in the list
            // even if the scanner's list lacks it.
            IdDataCaptureModel.CountryCollection.Clear();
            if (!string.IsNullOrEmpty(IdDataCaptureModel.OcrScannerCountry))
            {
                IdDataCaptureModel.CountryCollection.Add(IdDataCaptureModel.OcrScannerCountry);
            }
            // Asks the scanner for the countries of the currently selected region.
            var reponse = _scan.GetOcrCountryList(new GetOcrCountryListRequest {RegionId = IdDataCaptureModel.OcrScannerRegion});

            // On failure the message is shown and false is returned, which stops
            // PopulateOcrCountryState before it loads states.
            if (!reponse.Success)
            {
                StatusMessageHelper.Show(reponse.FailureInformation, ApplicationStatus.Locator, DispatcherPriority.ApplicationIdle);
                return false;
            }

            // Adds each country that is not already present, with the current one kept first. For
            // example, a current country of US with a scanner list of CA, US, MX yields US, CA,
            // MX.
            foreach (var item in reponse.CountryList)
            {
                if (IdDataCaptureModel.CountryCollection.All(c => c != item))
                {
                    IdDataCaptureModel.CountryCollection.Add(item);
                }
            }
            return true;
        }

        private void PopulateOcrCountryState()
        {
            // Without a region nothing is loaded at all, and both collections keep their current
            // contents.
            if (string.IsNullOrEmpty(IdDataCaptureModel.OcrScannerRegion))
            {
                return;
            }
            if (PopulateOcrCountry() == false)
            {
                return;
            }
            // States are loaded only after the countries succeed, since the state query uses the
            // selected country.
            PopulateOcrState();
        }

        /// <summary>
        ///     Populates the ocr state.
        /// </summary>
        private void PopulateOcrState()
        {
            // Mirrors PopulateOcrCountry: the current state is kept at the front of the rebuilt
            // list.
            IdDataCaptureModel.StateCollection.Clear();
            if (!string.IsNullOrEmpty(IdDataCaptureModel.OcrScannerState))
            {
                IdDataCaptureModel.StateCollection.Add(IdDataCaptureModel.OcrScannerState);
            }
            // With no country selected the scanner is not queried, and the list holds at most the
            // current state.
            if (string.IsNullOrEmpty(IdDataCaptureModel.OcrScannerCountry))
            {
                return;
            }
            // Asks the scanner for the states of the selected country.
            var reponse = _scan.GetOcrStateList(new GetOcrStateListRequest {CountryId = IdDataCaptureModel.OcrScannerCountry});

            if (!reponse.Success)
            {
                // On failure the message is shown and the list keeps only the current state.
                StatusMessageHelper.Show(reponse.FailureInformation, ApplicationStatus.Locator, DispatcherPriority.ApplicationIdle);
                return;
            }

            // Adds each state not already present, in the order the scanner returns them.
            foreach (var item in reponse.StateList)
            {
                if (IdDataCaptureModel.StateCollection.All(c => c != item))
                {
                    IdDataCaptureModel.StateCollection.Add(item);
                }
            }
        }

        /// <summary>
        /// Scales the alert.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="alertEventArgs">The <see cref="AlertEventArgs" /> instance containing the event data.</param>
        private void ScaleAlert(object sender, AlertEventArgs alertEventArgs)
        {
            // Rows raise EditItem or AddItem; any other alert type is ignored.
            switch (alertEventArgs.AlertType)
            {
                case AlertType.EditItem:
                    EditScale();
                    break;
                case AlertType.AddItem:
                    AttachScale();
                    break;
            }
        }

        /// <summary>
        /// Signatures the model alert.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="AlertEventArgs" /> instance containing the event data.</param>
        private void SignatureModelAlert(object sender, AlertEventArgs e)
        {
            switch (e.AlertType)
            {
                case AlertType.TypeChanged:
                    // The model to update comes from the alert's RefObj, not from the
                    // SignatureModel property.
                    var signatureModel = e.RefObj as SignatureModel;
                    if (signatureModel == null)
                    {
                        return;
                    }

                    // Both flags are cleared first so that at most one stays true, and a type
                    // other than USB or Mobile leaves both false. For example, switching to Mobile
                    // gives MobileSignatureEnabled true and UsbSignatureEnabled false.
                    signatureModel.MobileSignatureEnabled = false;
                    signatureModel.UsbSignatureEnabled = false;
                    switch (signatureModel.SignatureType)
                    {
                        case SignatureType.USB:
                            signatureModel.UsbSignatureEnabled = true;
                            break;
                        case SignatureType.Mobile:
                            signatureModel.MobileSignatureEnabled = true;
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Updates the setting fingerprint.
        /// </summary>
        /// <returns></returns>
        private BaseResponse UpdateSettingFingerprint()
        {
            // Builds the request from the live fingerprint model; the setting to update is named
            // by SettingId on the request, and Information.Id is not taken from the model.
            var informationFingerprint = new SettingFingerprintInformation
                {
                    Id = Guid.Empty,
                    FingerprintCaptureAtClose = FingerprintModel.FingerprintCaptureAtClose,
                    FingerprintCaptureAtPay = FingerprintModel.FingerprintCaptureAtPay,
                    FingerprintScanner = FingerprintModel.FingerprintScanner,
                    FingerprintScannerInterface = FingerprintModel.FingerprintScannerInterface,
                    FingerprintScannerUsbCaptureProgramPath = FingerprintModel.FingerprintScannerUsbCaptureProgramPath,
                    FingerprintScannerUsbDirectory = FingerprintModel.FingerprintScannerUsbDirectory,
                    ReuseFingerprint = FingerprintModel.ReuseFingerprint,
                    AllowManualFingerprint = FingerprintModel.AllowManualFingerprint,
                    FingerprintScannerIpAddress = FingerprintModel.FingerprintScannerIpAddress
                };

            var requestfingerprint = new UpdateSettingFingerprintRequest {SettingId = _settingId, Information = informationFingerprint};
            return UpdateSettingFingerprint(requestfingerprint);
        }

        /// <summary>
        /// Updates the setting id data capture.
        /// </summary>
        /// <returns></returns>
        private BaseResponse UpdateSettingIdDataCapture()
        {
            // Same pattern for ID data capture, sending the five OCR fields that
            // HandleGetSettingIdDataCaptureResponse loads.
            var informationFingerprint = new SettingIdDataCaptureInformation
                {
                    Id = Guid.Empty,
                    OcrScannerAutoDetectState = IdDataCaptureModel.OcrScannerAutoDetectState,
                    OcrScannerCountry = IdDataCaptureModel.OcrScannerCountry,
                    OcrScannerEnabled = IdDataCaptureModel.OcrScannerEnabled,
                    OcrScannerRegion = IdDataCaptureModel.OcrScannerRegion,
                    OcrScannerState = IdDataCaptureModel.OcrScannerState
                };

            var requestfingerprint = new UpdateSettingIdDataCaptureRequest {SettingId = _settingId, Information = informationFingerprint};
            return UpdateSettingIdDataCapture(requestfingerprint);
        }

        /// <summary>
        /// Updates the setting other devices.
        /// </summary>
        /// <returns></returns>
        private BaseResponse UpdateSettingOtherDevices()
        {
            // Sends the eight other-device fields that HandleGetSettingOtherDevicesResponse loads.
            var informationFingerprint = new SettingOtherDevicesInformation
                {
                    Id = Guid.Empty,
                    CardEncoderAttached = OtherDevicesModel.CardEncoderAttached,
                    CardEncoderIpAddress = OtherDevicesModel.CardEncoderIpAddress,
                    CardEncoderIpPort = OtherDevicesModel.CardEncoderIpPort,
                    EncodeType = OtherDevicesModel.EncodeType,
                    EzCashDirectEnabled = OtherDevicesModel.EzCashDirectEnabled,
                    EzCashEnabled = OtherDevicesModel.EzCashEnabled,
                    EzCashIpAddress = OtherDevicesModel.EzCashIpAddress,
                    EzCashIpPort = OtherDevicesModel.EzCashIpPort
                };

            var requestfingerprint = new UpdateSettingOtherDevicesRequest {SettingId = _settingId, Information = informationFingerprint};
            return UpdateSettingOtherDevices(requestfingerprint);
        }

        /// <summary>
        /// Updates the setting signature.
        /// </summary>
        /// <returns></returns>
        private BaseResponse UpdateSettingSignature()
        {
            // Sends the signature fields, including both enabled flags that SignatureModelAlert
            // keeps consistent with the selected type; SignatureType itself is not sent.
            var informationFingerprint = new SettingSignatureInformation
                {
                    Id = Guid.Empty,
                    MobileSignatureEnabled = SignatureModel.MobileSignatureEnabled,
                    SignatureAtClose = SignatureModel.SignatureAtClose,
                    SignatureAtPay = SignatureModel.SignatureAtPay,
                    SignatureCamera = SignatureModel.SignatureCamera,
                    SignaturePath = SignatureModel.SignaturePath,
                    UsbSignatureApplicationPath = SignatureModel.UsbSignatureApplicationPath,
                    UsbSignatureEnabled = SignatureModel.UsbSignatureEnabled,
                    AllowManualSignature = SignatureModel.AllowManualSignature
                };

            var requestfingerprint = new UpdateSettingSignatureRequest {SettingId = _settingId, Information = informationFingerprint};
            return UpdateSettingSignature(requestfingerprint);
        }
    }
}
