namespace FenlaRa.Client.BackOffice.Wpf.Models.Ach {
    using System;
    using Classes;
    using FenlaRa.Service.Contracts.BackOffice;
    /// <summary>
    /// Defines a log item for a Ach Transfer
    /// </summary>
    public class AchTransferLogDataModel : ViewModelLite {
        private AchTransferFilter _achTransferFilter;
        private string _achTransferFilterDisplay;
        private Guid _checkAccountId;
        private string _checkAccountName;
        private long _endCheckNumber;
        private DateTime _endDate;
        private string _fileName;
        private int _filesCreatedOnDay;
        private Guid _id;
        private long _startCheckNumber;
        private DateTime _startDate;
        private DateTime _transferDate;
        private Guid _userId;
        private string _userName;

        /// <summary>
        /// defines a model instance of AchTransferLog
        /// </summary>
        public AchTransferLogDataModel() {
            // Each new log item gets a fresh Id. Loading an existing entry has to overwrite Id, or
            // it is treated as a different record.
            Id = Guid.NewGuid();
            CheckAccountId = Guid.Empty;
            CheckAccountName = String.Empty;
            // Both the transfer date and the date range default to the current local time, so
            // StartDate equals EndDate until they are set.
            TransferDate = DateTime.Now;
            // Check-number bounds stay at zero while the filter is PaidDateRange. They only carry
            // values under a check-number filter.
            AchTransferFilter = AchTransferFilter.Date;
            StartDate = DateTime.Now;
            EndDate = DateTime.Now;
            StartCheckNumber = 0;
            EndCheckNumber = 0;
            AchTransferFilterDisplay = String.Empty;
            UserName = String.Empty;
            UserId = Guid.Empty;
            FileName = String.Empty;
            // Starts at zero and is filled in from the stored log. It is not counted here.
            FilesCreatedOnDay = 0;
        }

        /// <summary>
        /// Gets or sets the ach transfer filter.
        /// </summary>
        /// <value>The ach transfer filter.</value>
        public AchTransferFilter AchTransferFilter {
            get { return _achTransferFilter; }
            set {
                _achTransferFilter = value;
                // The name passed to NotifyChanged must match the property name exactly, or
                // bindings on this property are not refreshed. This holds for every property in
                // this class.
                NotifyChanged("AchTransferFilter");
            }
        }

        /// <summary>
        /// Gets or sets the ach transfer filter display.
        /// </summary>
        /// <value>The ach transfer filter display.</value>
        public string AchTransferFilterDisplay {
            get { return _achTransferFilterDisplay; }
            set {
                _achTransferFilterDisplay = value;
                NotifyChanged("AchTransferFilterDisplay");
            }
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
        /// Gets or sets the name of the check account.
        /// </summary>
        /// <value>The name of the check account.</value>
        public string CheckAccountName {
            get { return _checkAccountName; }
            set {
                _checkAccountName = value;
                NotifyChanged("CheckAccountName");
            }
        }

        /// <summary>
        /// Gets or sets the end check number.
        /// </summary>
        /// <value>The end check number.</value>
        public long EndCheckNumber {
            get { return _endCheckNumber; }
            set {
                _endCheckNumber = value;
                NotifyChanged("EndCheckNumber");
            }
        }

        /// <summary>
        /// Gets or sets the end date.
        /// </summary>
        /// <value>The end date.</value>
        public DateTime EndDate {
            get { return _endDate; }
            set {
                _endDate = value;
                NotifyChanged("EndDate");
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
        /// Gets or sets the files created on day.
        /// </summary>
        /// <value>The files created on day.</value>
        public int FilesCreatedOnDay {
            get { return _filesCreatedOnDay; }
            set {
                _filesCreatedOnDay = value;
                NotifyChanged("FilesCreatedOnDay");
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
        /// Gets or sets the start check number.
        /// </summary>
        /// <value>The start check number.</value>
        public long StartCheckNumber {
            get { return _startCheckNumber; }
            set {
                _startCheckNumber = value;
                NotifyChanged("StartCheckNumber");
            }
        }

        /// <summary>
        /// Gets or sets the start date.
        /// </summary>
        /// <value>The start date.</value>
        public DateTime StartDate {
            get { return _startDate; }
            set {
                _startDate = value;
                NotifyChanged("StartDate");
            }
        }

        /// <summary>
        /// Gets or sets the transfer date.
        /// </summary>
        /// <value>The transfer date.</value>
        public DateTime TransferDate {
            get { return _transferDate; }
            set {
                _transferDate = value;
                NotifyChanged("TransferDate");
            }
        }

        /// <summary>
        /// Gets or sets the user id.
        /// </summary>
        /// <value>The user id.</value>
        public Guid UserId {
            get { return _userId; }
            set {
                _userId = value;
                NotifyChanged("UserId");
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
