/*
 * Loads, edits and saves the imaging settings for one setting id. The constructor builds the
 * model, labels, camera list and browse commands, then Load runs two async processes. One fetches
 * camera groups from the Jpegger service at the configured address and fills CameraList. The other
 * fetches the stored imaging settings and copies them into Model. On completion a clone of Model
 * is kept as a snapshot, and GetSaveProcess compares it with Model to queue an update only when
 * something changed; the camera-info command matches a role's chosen camera name against the
 * loaded groups and opens the detail view.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Args;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Views;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information.Settings;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting;
using ApplicationController = CODE.Framework.Wpf.Mvvm.Controller;
using FolderBrowserDialog = System.Windows.Forms.FolderBrowserDialog;
using AsyncProcessInformation = FenlaRa.Service.Contracts.BackOffice.Information.Shared.AsyncProcessInformation;
using ViewActionLite = FenlaRa.Client.BackOffice.Wpf.Classes.ViewActionLite;

namespace FenlaRa.Client.BackOffice.Wpf.Models.LocalComputerSettings.Edit
{
    public class ImagingViewModel : ViewModelLite, ILoad
    {
        /// <summary>
        /// Identifies the setting record; it is sent in both the read request and the update
        /// request.
        /// </summary>
        private Guid _settingId;
        private ICollection<CameraDataViewModel> _cameraList;
        private bool _loadComplete;
        /// <summary>
        /// Copy of Model taken once loading completes; GetSaveProcess diffs against it, and it
        /// stays null until then.
        /// </summary>
        private ImagingModel _imagingModelSnapshot;
        private string _loadError;

        #region Commands

        public ViewActionLite GetViewerProgramPathCommand { get; set; } 
        public ViewActionLite GetMobilePicturesDirectoryCommand { get; set; } 
        public ViewActionLite GetFormPdfDirectoryCommand { get; set; }
        public ViewActionLite GetCameraInfoCommand { get; set; }

        #endregion

        #region Properties

        public ImagingLabels Labels { get; set; }
        public ImagingModel Model { get; set; }

        public ImagingViewModel(Guid settingId)
        {
            _settingId = settingId;
            // Initialize must run before Load, because the load handlers write into Model and
            // CameraList, which would otherwise still be null.
            Initialize();
            Load();
        }

        public ICollection<CameraDataViewModel> CameraList
        {
            get { return _cameraList; }
            set
            {
                _cameraList = value;
                NotifyChanged(() => CameraList);
            }
        }

        private void Initialize()
        {
            Model = new ImagingModel();
            Labels = new ImagingLabels();
            CameraList = new ObservableCollection<CameraDataViewModel>();

            // Commands are built after Labels is created because their captions are read from it
            // at this point.
            GetViewerProgramPathCommand = new ViewActionLite(o => GetViewerProgramPath(), null, Labels.BrowseLabel);
            GetMobilePicturesDirectoryCommand = new ViewActionLite(o => GetMobilePicturesDirectory(), null, Labels.BrowseLabel);
            GetFormPdfDirectoryCommand = new ViewActionLite(o => GetFormPdfDirectory(), null, Labels.BrowseLabel);
            // Unlike the browse commands, this one passes the command parameter through, so the
            // view must bind a SettingsCameraType value as the parameter.
            GetCameraInfoCommand = new ViewActionLite(GetCameraInfo, null, Labels.CameraInformationLabel);
        }

        private void GetCameraInfo(object obj)
        {
            try
            {
                // A null parameter does nothing; a parameter of another type throws at the cast,
                // and the catch below only logs it.
                if (obj == null) return;
                var type = (SettingsCameraType)obj;

                CameraDataViewModel camera = null;

                // Each case compares the camera name stored in the model for that role with
                // CameraName, which holds group names from the Jpegger list. For example,
                // Model.DocumentCamera "Front" picks the first group named "Front". An unlisted
                // enum value or no match leaves camera null.
                switch (type)
                {
                    case SettingsCameraType.DocumentCamera:
                        camera = CameraList.FirstOrDefault(c => c.CameraName == Model.DocumentCamera);
                        break;
                    case SettingsCameraType.IdentificationCamera:
                        camera = CameraList.FirstOrDefault(c => c.CameraName == Model.IdentificationCamera);
                        break;
                    case SettingsCameraType.CameraPdf:
                        camera = CameraList.FirstOrDefault(c => c.CameraName == Model.CameraPdf);
                        break;
                    case SettingsCameraType.CloseTicketCamera:
                        camera = CameraList.FirstOrDefault(c => c.CameraName == Model.CloseTicketCamera);
                        break;
                    case SettingsCameraType.PayTicketCamera:
                        camera = CameraList.FirstOrDefault(c => c.CameraName == Model.PayTicketCamera);
                        break;
                    case SettingsCameraType.CustomerFaceImageCamera:
                        camera = CameraList.FirstOrDefault(c => c.CameraName == Model.CustomerFaceImageCamera);
                        break;
                    case SettingsCameraType.MobilePicturesCamera:
                        camera = CameraList.FirstOrDefault(c => c.CameraName == Model.MobilePicturesCamera);
                        break;
                }

                // The argument's static type is CameraDataViewModel, so overload resolution calls
                // the other overload rather than recursing into this one.
                GetCameraInfo(camera);
            }
            catch (Exception exception)
            {
                LoggingMediator.Log(exception,LogEventType.Error);
            }
        }

        private void GetCameraInfo(CameraDataViewModel camera)
        {
            // A role with no matching group, or a null selection, only shows a status message and
            // opens nothing.
            if (camera == null)
            {
                StatusMessageHelper.Show("No camera information found", ApplicationStatus.Ready, DispatcherPriority.ApplicationIdle);
                return;
            }

            // The group is handed to the Camera/CameraDetail action wrapped in an anonymous object
            // whose property is named camera.
            ApplicationController.Action("Camera", "CameraDetail", new{camera}, null); 
        }



        private void GetViewerProgramPath()
        {
            // The filter pairs the display text with the pattern after the bar, so only .EXE files
            // are listed.
            var dialog = new OpenFileDialog { Filter = "Executable Program(*.EXE)|*.EXE" };

            // Cancelling or closing the dialog leaves the existing path unchanged.
            if (dialog.ShowDialog() != DialogResult.OK) return;

            Model.ViewerProgramPath = dialog.FileName;
        }

        private void GetMobilePicturesDirectory()
        {
            // As with the other browse actions, Model changes only when the user confirms with OK.
            var dialog = new FolderBrowserDialog();

            if (dialog.ShowDialog() != DialogResult.OK) return;

            Model.MobilePicturesDirectory = dialog.SelectedPath;
        }

        private void GetFormPdfDirectory()
        {
            var dialog = new FolderBrowserDialog();

            if (dialog.ShowDialog() != DialogResult.OK) return;

            Model.FormPdfDirectory = dialog.SelectedPath;
        }

        #endregion
        #region Update, Load, Take Snapshot, when Load complete

        public void Load()
        {
            // Both processes go to one AsyncProcessor; each pairs a service call with the handler
            // that applies its response.
            List<AsyncProcessInformation> processList = new List<AsyncProcessInformation>
                                      {
                                          new AsyncProcessInformation(GetJpeggerCameraList,
                                                                      HandleGetJpeggerCameraList),
                                          new AsyncProcessInformation(GetSettingImaging,
                                                                      HandleGetSettingImagingResponse)
                                      };

            var asyncProcessor = new AsyncProcessor(null, processList);

            // Handlers are attached before Process is called so they are in place when it reports
            // completion or an error.
            asyncProcessor.OnProcessComplete += OnLoadComplete;
            asyncProcessor.OnProcessError += OnProcessError;
            asyncProcessor.Process();
        }

        public string LoadError
        {
            get { return _loadError; }
            set
            {
                _loadError = value;
                NotifyChanged("LoadError");
            }
        }

        private void OnProcessError(object sender, ErrorArgs args)
        {
            // The error text is exposed through LoadError for the view; LoadComplete is not set
            // here.
            LoadError = args.Message;
        }

        public void OnLoadComplete(object sender, EventArgs e)
        {
            // LoadComplete is set before the snapshot is taken.
            LoadComplete = true;
            TakeSnapshot();
        }

        public void TakeSnapshot()
        {
            // The snapshot is taken after both handlers have filled Model, so later differences
            // reflect only user edits.
            _imagingModelSnapshot = Model.Clone() as ImagingModel;
        }

        public bool LoadComplete
        {
            get { return _loadComplete; }
            set
            {
                _loadComplete = value;
                NotifyChanged(() => LoadComplete);
            }
        }

        #endregion
        #region Get, Handle, Update

        private BaseResponse GetSettingImaging()
        {
            return GetSettingImaging(new GetSettingImagingRequest() { SettingId = _settingId });
        }

        private static GetSettingImagingResponse GetSettingImaging(GetSettingImagingRequest request)
        {
            var response = new ServiceHelper().Call(service => service.GetSettingImaging(request)) as GetSettingImagingResponse;
            // A null or wrongly typed service result falls back to
            // ServiceHelper.PopulateNullResponse.
            return response ?? ServiceHelper.PopulateNullResponse<GetSettingImagingResponse>();
        }

        public List<AsyncProcessInformation> GetSaveProcess()
        {
            var result = new List<AsyncProcessInformation>();

            // Before loading completes, no update is queued, so a half-filled Model or a null
            // snapshot is never saved.
            if (!LoadComplete) return result;

            // Any difference at all queues a single update process with no response handler; no
            // differences yields an empty list.
            if (Compare.Detailed(_imagingModelSnapshot, Model).Any())
                result.Add(new AsyncProcessInformation(UpdateSettingImaging));

            return result;
        }
        private void HandleGetSettingImagingResponse(BaseResponse response)
        {
            var settingImaging = response as GetSettingImagingResponse;

            // A response of another type, or null, leaves Model untouched.
            if (settingImaging == null) return;

            // These 16 assignments must stay in step with the fields sent back in
            // UpdateSettingImaging, or a setting would load but not save, or the reverse.
            Model.AllowBuyPictureAccess = settingImaging.Information.AllowBuyPictureAccess;
            Model.AllowSellPictureAccess = settingImaging.Information.AllowSellPictureAccess;
            Model.AllowTagPictureAccess = settingImaging.Information.AllowTagPictureAccess;
            Model.CameraPdf = settingImaging.Information.CameraPdf;
            Model.CaptureProgramPath = settingImaging.Information.CaptureProgramPath;
            Model.CloseTicketCamera = settingImaging.Information.CloseTicketCamera;
            Model.CustomerFaceImageCamera = settingImaging.Information.CustomerFaceImageCamera;
            Model.DocumentCamera = settingImaging.Information.DocumentCamera;
            Model.IdentificationCamera = settingImaging.Information.IdentificationCamera;
            Model.MobilePicturesCamera = settingImaging.Information.MobilePicturesCamera;
            Model.MobilePicturesDirectory = settingImaging.Information.MobilePicturesDirectory;
            Model.MobilePicturesEnabled = settingImaging.Information.MobilePicturesEnabled;
            Model.PayTicketCamera = settingImaging.Information.PayTicketCamera;
            Model.ViewerProgramPath = settingImaging.Information.ViewerProgramPath;
            Model.FormPdfDirectory = settingImaging.Information.FormPdfDirectory;
            Model.DoesCashierCameraPause = settingImaging.Information.DoesCashierCameraPause;
        }

        private BaseResponse UpdateSettingImaging()
        {
            // The full set of settings is sent, not only the fields that changed.
            var information = new SettingImagingInformation
            {
                AllowBuyPictureAccess = Model.AllowBuyPictureAccess,
                AllowSellPictureAccess = Model.AllowSellPictureAccess,
                AllowTagPictureAccess = Model.AllowTagPictureAccess,
                CameraPdf = Model.CameraPdf,
                CaptureProgramPath = Model.CaptureProgramPath,
                CloseTicketCamera = Model.CloseTicketCamera,
                CustomerFaceImageCamera = Model.CustomerFaceImageCamera,
                DocumentCamera = Model.DocumentCamera,
                IdentificationCamera = Model.IdentificationCamera,
                MobilePicturesCamera = Model.MobilePicturesCamera,
                MobilePicturesDirectory = Model.MobilePicturesDirectory,
                MobilePicturesEnabled = Model.MobilePicturesEnabled,
                PayTicketCamera = Model.PayTicketCamera,
                ViewerProgramPath = Model.ViewerProgramPath,
                FormPdfDirectory = Model.FormPdfDirectory,
                DoesCashierCameraPause = Model.DoesCashierCameraPause
            };

            var request = new UpdateSettingImagingRequest
                              {
                                  SettingId = _settingId,
                                  Information = information
                              };

            return UpdateSettingImaging(request);
        }

        private static UpdateSettingImagingResponse UpdateSettingImaging(UpdateSettingImagingRequest request)
        {
            var response =
                new ServiceHelper().Call(service => service.UpdateSettingImaging(request)) as
                UpdateSettingImagingResponse;
            return response ?? ServiceHelper.PopulateNullResponse<UpdateSettingImagingResponse>();
        }

        private BaseResponse GetJpeggerCameraList()
        {
            // The service address and port come from YardOptions, not from the setting being
            // edited.
            return Jpegger.GetJpeggerCameraList(new GetJpeggerCameraListRequest
            {
                IpAddress = YardOptions.JpeggerIpAddress,
                IpPort = YardOptions.JpeggerIpPort
            });
        }

        private void HandleGetJpeggerCameraList(BaseResponse response)
        {
            var settingCameraList = response as GetJpeggerCameraListResponse;

            if (settingCameraList == null) return;
            // Groups are added in GroupName order and appended to CameraList without clearing it
            // first.
            foreach (var camera in settingCameraList.Cameras.OrderBy(c => c.GroupName))
            {
                // Each device in the group keeps its name, device name, address and credentials
                // for the detail view.
                var displayList = camera.Cameras.Select(camera1 => new CameraDetailDataViewModel
                {
                    CameraName =
                        camera1.CameraName,
                    DeviceName = camera1.DeviceName,
                    IpAddress = camera1.IpAddress,
                    Password = camera1.Password,
                    Username = camera1.Username
                }).ToList();

                // The group name becomes CameraName, which is the value GetCameraInfo matches the
                // model's camera fields against.
                CameraList.Add(new CameraDataViewModel
                {
                    CameraName = camera.GroupName,
                    Cameras = displayList
                });
            }
        }
        #endregion
    }
}
