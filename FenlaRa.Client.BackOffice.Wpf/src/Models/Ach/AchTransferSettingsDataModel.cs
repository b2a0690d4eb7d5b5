namespace FenlaRa.Client.BackOffice.Wpf.Models.Ach {
    using System;
    using System.IO;
    using System.Reflection;
    using Classes;
    using FenlaRa.Service.Contracts.BackOffice;

    /// <summary>
    /// Defines the settings stored to the database regarding NACHA transfers
    /// </summary>
    public class AchTransferSettingsDataModel : ViewModelLite {
        private Guid _checkAccountId;
        private bool _datePrefix;
        private string _fileFolderLocation;
        private string _fileName;
        private string _ftpHost;
        private Guid _id;
        private bool _isSecureFtp;
        private string _password;
        private int _port;
        private string _userName;

        /// <summary>
        /// defines a model instance of Settings
        /// </summary>
        public AchTransferSettingsDataModel() {
            // A fresh Id is created here too. Settings loaded from the database must replace it so
            // they update the stored row instead of adding a new one.
            Id = Guid.NewGuid();
            CheckAccountId = Guid.Empty;
            // The output folder defaults to the directory that holds the executing assembly, which
            // may not be writable for the user.
            FileFolderLocation = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // Default base name for the generated file. DatePrefix starts off, so the date is not
            // added to the name.
            FileName = "NachaFile";
            DatePrefix = false;
            FtpHost = String.Empty;
            UserName = String.Empty;
            Password = String.Empty;
            // Port zero and an empty host mean FTP is not configured yet. Any code that sends the
            // file must treat these as unset.
            Port = 0;
            IsSecureFtp = false;
        }

        /// <summary>
        /// Gets or sets the check account id.
        /// </summary>
        /// <value>The check account id.</value>
        public Guid CheckAccountId {
            get { return _checkAccountId; }
            set {
                _checkAccountId = value;
                NotifyChanged("CheckAccountId");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [date prefix].
        /// </summary>
        /// <value><c>true</c> if [date prefix]; otherwise, <c>false</c>.</value>
        public bool DatePrefix {
            get { return _datePrefix; }
            set {
                _datePrefix = value;
                NotifyChanged("DatePrefix");
            }
        }

        /// <summary>
        /// Gets or sets the file folder location.
        /// </summary>
        /// <value>The file folder location.</value>
        public string FileFolderLocation {
            get { return _fileFolderLocation; }
            set {
                _fileFolderLocation = value;
                NotifyChanged("FileFolderLocation");
            }
        }

        /// <summary>
        /// Gets or sets the name of the file.
        /// </summary>
        /// <value>The name of the file.</value>
        public string FileName {
            get { return _fileName; }
            set {
                _fileName = value;
                NotifyChanged("FileName");
            }
        }

        /// <summary>
        /// Gets or sets the FTP host.
        /// </summary>
        /// <value>The FTP host.</value>
        public string FtpHost {
            get { return _ftpHost; }
            set {
                _ftpHost = value;
                NotifyChanged("FtpHost");
            }
        }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        public Guid Id {
            get { return _id; }
            set {
                _id = value;
                NotifyChanged("Id");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is secure FTP.
        /// </summary>
        /// <value><c>true</c> if this instance is secure FTP; otherwise, <c>false</c>.</value>
        public bool IsSecureFtp {
            get { return _isSecureFtp; }
            set {
                _isSecureFtp = value;
                NotifyChanged("IsSecureFtp");
            }
        }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        /// <value>The password.</value>
        public string Password {
            // The FTP password is kept here as plain text and is raised through NotifyChanged like
            // any other bound field.
            get { return _password; }
            set {
                _password = value;
                NotifyChanged("Password");
            }
        }

        /// <summary>
        /// Gets or sets the port.
        /// </summary>
        /// <value>The port.</value>
        public int Port {
            get { return _port; }
            set {
                _port = value;
                NotifyChanged("Port");
            }
        }

        /// <summary>
        /// Gets or sets the name of the user.
        /// </summary>
        /// <value>The name of the user.</value>
        public string UserName {
            get { return _userName; }
            set {
                _userName = value;
                NotifyChanged("UserName");
            }
        }
    }
}
