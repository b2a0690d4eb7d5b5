/*
 * Holds the editable fields of one drawer as bindable properties, each setter storing its field
 * and raising NotifyChanged with the property's name. The currency, drawer type and yard setters
 * also call SendAlert with AlertType.SelectionChanged after notifying. IsActive and IsDisabled are
 * kept opposite through their backing fields, and InactiveVisible derives a WPF Visibility from
 * IsActive. The constructor sets defaults through the setters, so their notifications and alerts
 * fire during construction.
 */
using System;
using System.Windows;
using FenlaRa.Client.BackOffice.Wpf.Classes;

namespace FenlaRa.Client.BackOffice.Wpf.Models.DrawerMaintenance.Models
{
    public class DrawerModel : ViewModelLite
    {
        private Guid? _currencyId;

        /// <summary>
        /// Nullable, and the constructor starts it at null rather than Guid.Empty like the other
        /// ids.
        /// </summary>
        public Guid? CurrencyId
        {
            get { return _currencyId; }
            set
            {
                _currencyId = value;
                NotifyChanged("CurrencyId");
                // Sent after NotifyChanged, so the new value is already stored when the alert is
                // raised.
                SendAlert(AlertType.SelectionChanged);
            }
        }

        private int _currentDrawerStatus;

        public int CurrentDrawerStatus
        {
            get
            {
                return _currentDrawerStatus;
            }
            set
            {
                _currentDrawerStatus = value;
                NotifyChanged("CurrentDrawerStatus");
            }
        }

        private string _deviceId;

        public string DeviceId
        {
            get
            {
                return _deviceId;
            }
            set
            {
                _deviceId = value;
                NotifyChanged("DeviceId");
            }
        }

        private string _drawerDescription;

        public string DrawerDescription
        {
            get
            {
                return _drawerDescription;
            }
            set
            {
                _drawerDescription = value;
                NotifyChanged("DrawerDescription");
            }
        }

        private string _drawerName;

        public string DrawerName
        {
            get
            {
                return _drawerName;
            }
            set
            {
                _drawerName = value;
                NotifyChanged("DrawerName");
            }
        }

        private Guid _drawerTypeId;

        public Guid DrawerTypeId
        {
            get
            {
                return _drawerTypeId;
            }
            set
            {
                _drawerTypeId = value;
                NotifyChanged("DrawerTypeId");
                SendAlert(AlertType.SelectionChanged);
            }
        }

        private Guid _id;
        public Guid Id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
                NotifyChanged("Id");
            }
        }

        private bool _isMultiUser;

        public bool IsMultiUser
        {
            get
            {
                return _isMultiUser;
            }
            set
            {
                _isMultiUser = value;
                NotifyChanged("IsMultiUser");
            }
        }

        private string _lastAtmSequence;

        public string LastAtmSequence
        {
            get
            {
                return _lastAtmSequence;
            }
            set
            {
                _lastAtmSequence = value;
                NotifyChanged("LastAtmSequence");
            }
        }

        private int _logable;

        public int Logable
        {
            get
            {
                return _logable;
            }
            set
            {
                _logable = value;
                NotifyChanged("Logable");
            }
        }

        private Guid _yardId;

        public Guid YardId
        {
            get { return _yardId; }
            set
            {
                _yardId = value;
                NotifyChanged("YardId");
                SendAlert(AlertType.SelectionChanged);
            }
        }

        private bool _isActive;

        public bool IsActive
        {
            get { return _isActive; }
            set
            {
                _isActive = value;
                // Writes the backing field rather than the IsDisabled property, which keeps the
                // two setters from calling each other endlessly; only IsActive and InactiveVisible
                // are announced from here.
                _isDisabled = !value;
                NotifyChanged("IsActive");
                // InactiveVisible has no setter or field, so its change has to be announced
                // whenever IsActive changes.
                NotifyChanged("InactiveVisible");
            }
        }

        public Visibility InactiveVisible
        {
            get
            {
                // For example, IsActive false gives Visible and IsActive true gives Collapsed.
                if (IsActive)
                {
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
        }

        private bool _isDisabled;

        public bool IsDisabled
        {
            get
            {
                return _isDisabled;
            }
            set
            {
                _isDisabled = value;
                // Routes through the IsActive setter so InactiveVisible is refreshed too; for
                // IsDisabled = true, _isDisabled ends true, IsActive false and InactiveVisible
                // Visible.
                IsActive = !value;
                NotifyChanged("IsDisabled");
            }
        }

        public DrawerModel()
        {
            // Neither IsActive nor IsDisabled is set here, so both start false and InactiveVisible
            // starts Visible until one of them is assigned.
            CurrencyId = null;
            CurrentDrawerStatus = 0;
            DeviceId = String.Empty;
            DrawerDescription = String.Empty;
            DrawerName = String.Empty;
            // DrawerTypeId and YardId go through setters that also call SendAlert, so constructing
            // a model raises selection alerts as well as notifications.
            DrawerTypeId = Guid.Empty;
            Id = Guid.Empty;
            LastAtmSequence = String.Empty;
            Logable = 0;
            YardId = Guid.Empty;
        }
    }
}
