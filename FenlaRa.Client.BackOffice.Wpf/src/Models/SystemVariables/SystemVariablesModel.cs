/*
 * Holds the editable system-wide settings that the system-variables view model loads and saves:
 * one property per stored setting, plus the current customer number. Every setter except
 * LastModified's stores its value and raises a change notice under the property's own name.
 * Because of that, bound fields refresh when the view model assigns values after a load.
 */
#region

using System;
using FenlaRa.Client.BackOffice.Wpf.Classes;

#endregion

namespace FenlaRa.Client.BackOffice.Wpf.Models.SystemVariables
{
    public class SystemVariablesModel : ViewModelLite
    {
        #region Private Properties

        /// <summary>
        /// Edited customer number. The view model compares it with the last server value to keep
        /// unsaved edits and to reject smaller numbers.
        /// </summary>
        private long _currentCustomerNumber;
        private string _databaseName;
        /// <summary>
        /// Plain text; null means no password. It is encrypted only when the save request is built.
        /// </summary>
        private string _emailPassword;
        /// <summary>
        /// Kept and sent as text; nothing here parses it as a number.
        /// </summary>
        private string _emailPort;
        private string _emailServer;
        private string _emailUsername;
        private string _generalLedgerFileName;
        private bool _renumberPacksOff;
        private string _updatePath;
        private string _updateUrl;
        private bool _isReplicatedEnvironment;

        #endregion

        #region Constructor

        /// <summary>
        /// The defaults match what a missing setting produces on load: empty strings, false flags,
        /// 0 and a null password. LastModified takes the local time at creation.
        /// </summary>
        public SystemVariablesModel()
        {
            CurrentCustomerNumber = 0;
            DatabaseName = string.Empty;
            EmailPassword = null;
            EmailPort = string.Empty;
            EmailServer = string.Empty;
            GeneralLedgerFileName = string.Empty;
            LastModified = DateTime.Now;
            RenumberPacksOff = false;
            UpdatePath = string.Empty;
            UpdateUrl = string.Empty;
            IsReplicatedEnvironment = false;
        }

        #endregion

        #region Autoloaded Properties

        public long CurrentCustomerNumber
        {
            get { return _currentCustomerNumber; }
            set
            {
                _currentCustomerNumber = value;
                NotifyChanged( "CurrentCustomerNumber" );
            }
        }

        public string DatabaseName
        {
            get { return _databaseName; }
            set
            {
                _databaseName = value;
                NotifyChanged( "DatabaseName" );
            }
        }

        public string EmailPassword
        {
            get { return _emailPassword; }
            set
            {
                _emailPassword = value;
                NotifyChanged( "EmailPassword" );
            }
        }

        public string EmailPort
        {
            get { return _emailPort; }
            set
            {
                _emailPort = value;
                NotifyChanged( "EmailPort" );
            }
        }

        public string EmailServer
        {
            get { return _emailServer; }
            set
            {
                _emailServer = value;
                NotifyChanged( "EmailServer" );
            }
        }

        public string EmailUsername
        {
            get { return _emailUsername; }
            set
            {
                _emailUsername = value;
                NotifyChanged( "EmailUsername" );
            }
        }

        public string GeneralLedgerFileName
        {
            get { return _generalLedgerFileName; }
            set
            {
                _generalLedgerFileName = value;
                NotifyChanged( "GeneralLedgerFileName" );
            }
        }

        public bool IsReplicatedEnvironment
        {
            get { return _isReplicatedEnvironment;}
            set
            {
                _isReplicatedEnvironment = value;
                NotifyChanged("IsReplicatedEnvironment");
            }
        }

        /// <summary>
        /// Raises no change notice, and the view model's load and save neither set nor send it.
        /// </summary>
        public DateTime LastModified { get; set; }

        public bool RenumberPacksOff
        {
            get { return _renumberPacksOff; }
            set
            {
                _renumberPacksOff = value;
                NotifyChanged( "RenumberPacksOff" );
            }
        }

        public string UpdatePath
        {
            get { return _updatePath; }
            set
            {
                _updatePath = value;
                NotifyChanged( "UpdatePath" );
            }
        }

        public string UpdateUrl
        {
            get { return _updateUrl; }
            set
            {
                _updateUrl = value;
                NotifyChanged( "UpdateUrl" );
            }
        }

        #endregion
    }
}
