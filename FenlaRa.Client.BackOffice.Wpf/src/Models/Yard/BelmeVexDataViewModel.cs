/*
 * Holds the editable settings for the belmevex service of one yard: login, facility registration
 * number, service type, a search flag, a URL and a list of camera rows. The constructor reads the
 * parent's Id for YardId, fills every property with a non-null starting value and wires two
 * commands that add or remove camera rows. The view binds straight to these properties, and each
 * setter raises a change notification only when the value actually differs. Camera rows are
 * separate view models kept in an observable collection, so row edits happen in place rather than
 * through the CameraList setter.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Yard
{
    /// <summary>
    /// View model for the belmevex reporting service settings, covering login, facility
    /// registration, service type and the camera list.
    /// </summary>
    public class BelmeVexDataViewModel : ViewModelWithErrors
    {
        /// <summary>
        /// Backing field for BelmeVexServiceTypes; it is filled once in InitializeData.
        /// </summary>
        private ICollection<EnumsForBinding<BelmeVexServiceType>> _belmeVexServiceTypes;
        /// <summary>
        /// Owning yard view model; this class reads it only once, to copy its Id into YardId.
        /// </summary>
        private readonly YardAddViewModel _parent;

        public BelmeVexDataViewModel(YardAddViewModel parent)
        {
            // _parent must be assigned before InitializeData runs, because InitializeData reads
            // _parent.Id.
            _parent = parent;
            InitializeData();
            LoadActions();
        }

        private void InitializeData()
        {
            // Each new instance gets its own Guid, so two settings objects created for the same
            // yard never share an Id.
            Id = Guid.NewGuid();
            YardId = _parent.Id;
            // Strings start as string.Empty rather than null, so bound text boxes and equality
            // checks in the setters never see null at first.
            UserName = string.Empty;
            Password = string.Empty;
            FacilityRegNumber = string.Empty;
            BelmeVexServiceType = BelmeVexServiceType.None;
            DoNotBuySearchEnabled = false;
            Url = string.Empty;
            // Both lists are ObservableCollections, so rows added or removed by the commands reach
            // the grid through collection events without the CameraList setter firing again.
            CameraList = new ObservableCollection<BelmeVexServiceCameraViewModel>();
            CameraNameList = new ObservableCollection<string>();
            // Copies the binding entries for every BelmeVexServiceType value into an observable
            // list for the service type picker.
            BelmeVexServiceTypes = new ObservableCollection<EnumsForBinding<BelmeVexServiceType>>(EnumSupport.GetEnumForBinding<BelmeVexServiceType>());
        }

        private void LoadActions()
        {
            // Both commands ignore their action and parameter arguments and act only on this view
            // model's state.
            AddCameraRowCommand = new ViewAction(viewAction: (a, o) => AddCameraRow());

            RemoveCameraRowCommand = new ViewAction(viewAction: (a, o) => RemoveCameraRow());
        }

        private void AddCameraRow()
        {
            // A new row starts with a fresh Guid and an empty camera name.
            CameraList.Add(new BelmeVexServiceCameraViewModel());
        }

        private void RemoveCameraRow()
        {
            // Removes whichever row is currently selected; if SelectedCamera is not in the list,
            // Remove returns false and the list stays as it was.
            CameraList.Remove(SelectedCamera);
        }

        private ICollection<string> _cameraNameList;
        /// <summary>
        /// Collection setters compare by reference, so assigning the same instance raises no
        /// notification; the string passed to NotifyChanged must match the property name for
        /// bindings to update.
        /// </summary>
        public ICollection<string> CameraNameList
        {
            get { return _cameraNameList; }
            set
            {
                if (_cameraNameList == value)
                {
                    return;
                }

                _cameraNameList = value;
                NotifyChanged("CameraNameList");
            }
        }

        private ICollection<BelmeVexServiceCameraViewModel> _cameraList;
        public ICollection<BelmeVexServiceCameraViewModel> CameraList
        {
            get { return _cameraList; }
            set
            {
                if (_cameraList == value)
                {
                    return;
                }

                _cameraList = value;
                NotifyChanged("CameraList");
            }
        }

        private BelmeVexServiceCameraViewModel _selectedCamera;
        /// <summary>
        /// Set by the view's grid selection; RemoveCameraRowCommand depends on it.
        /// </summary>
        public BelmeVexServiceCameraViewModel SelectedCamera
        {
            get { return _selectedCamera; }
            set
            {
                if (_selectedCamera == value)
                {
                    return;
                }

                _selectedCamera = value;
                NotifyChanged("SelectedCamera");
            }
        }


        private Guid _id;
        public Guid Id
        {
            get { return _id; }
            set
            {
                if (_id == value)
                {
                    return;
                }

                _id = value;
                NotifyChanged("Id");
            }
        }

        private Guid _yardId;
        public Guid YardId
        {
            get { return _yardId; }
            set
            {
                if (_yardId == value)
                {
                    return;
                }

                _yardId = value;
                NotifyChanged("YardId");
            }
        }

        private string _userName;
        public string UserName
        {
            get { return _userName; }
            set
            {
                if (_userName == value)
                {
                    return;
                }

                _userName = value;
                NotifyChanged("UserName");
            }
        }

        private string _password;
        public string Password
        {
            get { return _password; }
            set
            {
                if (_password == value)
                {
                    return;
                }

                _password = value;
                NotifyChanged("Password");
            }
        }

        private string _facilityRegNumber;
        public string FacilityRegNumber
        {
            get { return _facilityRegNumber; }
            set
            {
                if (_facilityRegNumber == value)
                {
                    return;
                }

                _facilityRegNumber = value;
                NotifyChanged("FacilityRegNumber");
            }
        }

        private BelmeVexServiceType _belmeVexServiceType;
        public BelmeVexServiceType BelmeVexServiceType
        {
            get { return _belmeVexServiceType; }
            set
            {
                if (_belmeVexServiceType == value)
                {
                    return;
                }

                _belmeVexServiceType = value;
                NotifyChanged("BelmeVexServiceType");
            }
        }

        private bool _doNotBuySearchEnabled;
        public bool DoNotBuySearchEnabled
        {
            get { return _doNotBuySearchEnabled; }
            set
            {
                if (_doNotBuySearchEnabled == value)
                {
                    return;
                }

                _doNotBuySearchEnabled = value;
                NotifyChanged("DoNotBuySearchEnabled");
            }
        }

        private string _url;
        public string Url
        {
            get { return _url; }
            set
            {
                if (_url == value)
                {
                    return;
                }

                _url = value;
                NotifyChanged("Url");
            }
        }

        /// <summary>
        /// Options for the service type picker, built from the enum in InitializeData.
        /// </summary>
        public ICollection<EnumsForBinding<BelmeVexServiceType>> BelmeVexServiceTypes
        {
            get { return _belmeVexServiceTypes; }
            set
            {
                if (_belmeVexServiceTypes == value)
                {
                    return;
                }

                _belmeVexServiceTypes = value;
                NotifyChanged("BelmeVexServiceTypes");
            }
        }

        /// <summary>
        /// Plain auto-properties with no change notification; they are assigned in the constructor
        /// before any binding can read them.
        /// </summary>
        public ViewAction AddCameraRowCommand { get; set; }

        public ViewAction RemoveCameraRowCommand { get; set; }
    }

    /// <summary>
    /// One camera row: its Id is generated on construction and CameraName starts empty. Both are
    /// auto-properties, so editing CameraName raises no change notification from this class.
    /// </summary>
    public class BelmeVexServiceCameraViewModel : ViewModel
    {
        public Guid Id { get; set; }
        public string CameraName { get; set; }

        public BelmeVexServiceCameraViewModel()
        {
            Id = Guid.NewGuid();
            CameraName = string.Empty;
        }
    }
}
