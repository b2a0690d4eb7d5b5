/*
 * Keeps the list of exempt live-feed cameras for a yard being edited, with each row holding an Id,
 * a YardId and a CameraName. LoadFromResponse fills the rows from a GetYardWithOptionsResponse,
 * the add and remove commands change them while the user edits, and AddToRequest copies them into
 * a SaveYardWithOptionsRequest. The rows live in an ObservableCollection, so the view can follow
 * rows being added and removed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Yard
{
    public class LiveFeedExemptDataViewModel : ViewModelWithErrors
    {
        private readonly YardAddViewModel _parent;

        private ICollection<string> _cameraNameList;
        private ICollection<LiveFeedCameraExemptViewModel> _cameraList;
        private LiveFeedCameraExemptViewModel _selectedCamera;
        private Guid _yardId;

        public LiveFeedExemptDataViewModel(YardAddViewModel parent)
        {
            _parent = parent;
            // The yard id is copied once from the parent. Rows added later take this value, even
            // if the parent's Id changes afterwards.
            YardId = _parent.Id;
            CameraList = new ObservableCollection<LiveFeedCameraExemptViewModel>();
            CameraNameList = new ObservableCollection<string>();
            LoadActions();
        }

        private void LoadActions()
        {
            // Both commands ignore their arguments and work only on this model's own state.
            AddCameraRowCommand = new ViewAction(execute: (a, o) => AddCameraRow());
            RemoveCameraRowCommand = new ViewAction(execute: (a, o) => RemoveCameraRow());
        }

        public void LoadFromResponse(GetYardWithOptionsResponse response)
        {
            if (response == null)
            {
                return;
            }

            if (response.LiveFeedCameraExemptData == null)
            {
                return;
            }

            Mapper.Map(response.LiveFeedCameraExemptData, CameraList);
            // The rows are rebuilt so that each response entry becomes exactly one row, in the
            // response's order.
            CameraList.Clear();
            foreach (var x in response.LiveFeedCameraExemptData)
            {
                CameraList.Add(new LiveFeedCameraExemptViewModel() { Id = x.Id, YardId = x.YardId, CameraName = x.CameraName });
            }
        }

        public void AddToRequest(SaveYardWithOptionsRequest request)
        {
            if (request == null)
            {
                return;
            }

            // With no rows, the request's LiveFeedCameraExemptList is left as it was and not
            // replaced.
            if (CameraList == null || !CameraList.Any())
            {
                return;
            }

            Mapper.Map(CameraList, request.LiveFeedCameraExemptList);
            request.LiveFeedCameraExemptList = new List<Service.Contracts.BackOffice.Information.LiveFeedCameraExemptInformation>();
            foreach (var x in CameraList)
            {
                // Only complete rows are sent. For example, with three rows where one still has an
                // empty CameraName, the request gets two entries.
                if (x.Id != Guid.Empty && x.YardId != Guid.Empty && !string.IsNullOrEmpty(x.CameraName))
                {
                    request.LiveFeedCameraExemptList.Add(new Service.Contracts.BackOffice.Information.LiveFeedCameraExemptInformation() { Id = x.Id, YardId = x.YardId, CameraName = x.CameraName });
                }
            }
        }

        private void AddCameraRow()
        {
            // A new row gets a fresh Id from its constructor, and its random YardId is replaced by
            // the yard's id.
            CameraList.Add(new LiveFeedCameraExemptViewModel() { YardId = YardId });
        }

        private void RemoveCameraRow()
        {
            // SelectedCamera may be null or no longer in the list. With the default
            // ObservableCollection, Remove then returns false and nothing changes.
            CameraList.Remove(SelectedCamera);
        }

        public ICollection<string> CameraNameList
        {
            get { return _cameraNameList; }
            set
            {
                // The equality guard means setting the same value again raises no change
                // notification.
                if (_cameraNameList == value) return;
                _cameraNameList = value;
                NotifyChanged("CameraNameList");
            }
        }

        public ICollection<LiveFeedCameraExemptViewModel> CameraList
        {
            get { return _cameraList; }
            set
            {
                if (_cameraList == value) return;
                _cameraList = value;
                NotifyChanged("LiveFeedCameraExemptList");
            }
        }

        public LiveFeedCameraExemptViewModel SelectedCamera
        {
            get { return _selectedCamera; }
            set
            {
                if (_selectedCamera == value) return;
                _selectedCamera = value;
                NotifyChanged("SelectedCamera");
            }
        }

        public Guid YardId
        {
            get { return _yardId; }
            set
            {
                if (_yardId == value) return;
                _yardId = value;
                NotifyChanged("YardId");
            }
        }

        public ViewAction AddCameraRowCommand { get; set; }
        public ViewAction RemoveCameraRowCommand { get; set; }
    }

    public class LiveFeedCameraExemptViewModel : ViewModel
    {
        public Guid Id { get; set; }
        public Guid YardId { get; set; }
        public string CameraName { get; set; }

        /// <summary>
        /// The defaults are non-empty Guids and an empty name. Such a row passes the id checks in
        /// AddToRequest but is dropped until a name is entered.
        /// </summary>
        public LiveFeedCameraExemptViewModel()
        {
            Id = Guid.NewGuid();
            YardId = Guid.NewGuid();
            CameraName = string.Empty;
        }
    }
}
