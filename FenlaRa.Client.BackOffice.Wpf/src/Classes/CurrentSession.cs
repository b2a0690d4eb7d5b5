/*
 * Holds the state of one back-office session and notifies bound views when its item ids, session
 * id, session type or model id change. CloseModel closes the session's view. It runs CloseCallBack
 * when one is set, and otherwise asks the controller to close the view for Model.
 */
using System;
using System.Collections.Generic;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    public class CurrentSession : ViewModelLite
    {
        private List<Guid> _itemIds;
        private Guid _sessionId;
        private SessionType _sessionType;
        private Guid _modelId;

        public CurrentSession()
        {
            // Starts with an empty list so callers can add ids without a null check. Adding to the
            // list raises no change notification; only replacing it does.
            ItemIds = new List<Guid>();
        }

        public List<Guid> ItemIds
        {
            get { return _itemIds; }
            set
            {
                _itemIds = value;
                NotifyChanged("ItemIds");
            }
        }

        public Guid SessionId
        {
            get { return _sessionId; }
            set
            {
                _sessionId = value;
                NotifyChanged("SessionId");
            }
        }

        public SessionType SessionType
        {
            get { return _sessionType; }
            set
            {
                _sessionType = value;
                NotifyChanged("SessionType");
            }
        }

        public Guid ModelId
        {
            get { return _modelId; }
            set
            {
                _modelId = value;
                NotifyChanged("ModelId");
            }
        }

        /// <summary>
        /// Plain auto-properties, so setting IsAdded, Model or CloseCallBack raises no change
        /// notification.
        /// </summary>
        public bool IsAdded { get; set; }

        public ViewModel Model { get; set; }
        public Action CloseCallBack { get; set; }

        public void CloseModel()
        {
            // A set callback takes precedence, and the controller is then never asked to close
            // Model.
            if(CloseCallBack != null)
            {
                CloseCallBack();
                return;
            }
            Controller.CloseViewForModel(Model);
        }
    }
}
