/*
 * Backs a WPF screen that configures and runs report templates of one template type, working with
 * a back-office service for templates, fields, generation logs and report rows. The constructor
 * fixes the type, builds the tabs and output formats, and starts loading templates. Choosing a
 * template resets state and loads its fields and first log page, and the Select Template action
 * copies its saved settings into the bindable properties. Create Output validates input and may
 * ask whether to move the auto-run dates. It then runs queued steps on a worker: write the file,
 * upload it by FTP or SFTP, optionally save the date range, and log the run.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Authentication;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using System.Xml;
using System.Xml.Linq;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using Microsoft.Win32;
using Renci.SshNet;
using Renci.SshNet.Common;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Email;
using FenlaRa.Client.BackOffice.Wpf.Models.Email.Models;
using FenlaRa.Client.BackOffice.Wpf.Models.GovernmentReporting.Model;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.BackOffice.Wpf.Models.Yard;
using FenlaRa.Client.Helpers.Extensions;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.Information.GovernmentReport;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.GovernmentReport;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;
using WinForms = System.Windows.Forms;

namespace FenlaRa.Client.BackOffice.Wpf.Models.GovernmentReporting
{
    using Helpers = FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;

    #region GenerateReportViewModel

    public class GenerateReportViewModel : ViewModel
    {
        #region Variables

        /// <summary>
        /// Page size sent as Take when fetching generation log pages. With _page starting at 1,
        /// each successful fetch moves on by one page of 15 rows.
        /// </summary>
        private const short TAKE = 15;
        private ObservableCollection<EmailListModel> _emailListCollection;
        /// <summary>
        /// Default enclosing character. LoadSelectedTemplate overwrites it from the saved template,
        /// and CreateOutput blanks it when EnclosedDelimiters is None, just before writing the
        /// file.
        /// </summary>
        private string _enclodeFieldsCharacter = "\"";

        private EnclosedDelimiters _enclosedDelimiters;
        private DateTime _endDate;
        private DateTime _endTime;
        private bool _excludeCustomersExemptFromCity;
        private bool _excludeCustomersExemptFromState;
        private bool _excludeExemptCommodities;
        private FieldDelimiters _fieldDelimiter;
        /// <summary>
        /// Default separator for text output. CreateOutput replaces it with a tab, an empty string
        /// or a space for the Tab, None and Blank delimiter choices, so after such a run this bound
        /// value no longer holds the user's character.
        /// </summary>
        private string _fieldDelimiterCharacter = ",";
        private Visibility _governmentTemplateTypeVisibility;
        /// <summary>
        /// Set by SetHasDateBeenManuallyChanged when a date or time setter runs on an auto-run
        /// template outside template loading. CreateOutputAsync then asks whether the run should
        /// update the stored auto-run dates. LoadSelectedTemplate resets it to false.
        /// </summary>
        private bool _hasDateBeenManuallyChanged;
        /// <summary>
        /// Replaced almost at once: the constructor's Initialize call runs ClearData, which sets
        /// HostIp to an empty string, so this initial value is never seen on screen.
        /// </summary>
        private string _hostIp = "ftp://ftp.reports.example";
        private bool _ignoreVoidedCheckTransferStatus;
        private bool _includeAutomobilePurchasesOnly;
        private bool _includeTransferredTransactions;
        private bool _includeVoidedChecks;
        /// <summary>
        /// True while a template is selected, as set by the SelectedTemplate setter. Most view
        /// actions use it as their enabled predicate, so they stay disabled until a template is
        /// chosen.
        /// </summary>
        private bool _isActive;
        private bool _isAutoRun;
        private bool _isCsvDefaultHeaders;
        private bool _isCsvNoHeaders;
        private Visibility _isCsvSelected = Visibility.Collapsed;
        private bool _isCsvUserDefinedHeaders;
        private bool _isEnclosedDelimiterEnabled = true;
        private bool _isFieldDelimiterEnabled = true;
        private bool _isFixedLength;
        private bool _isIssued;
        private bool _isKeepSameFileSelected;
        /// <summary>
        /// Re-entrancy guard for LoadLogCollection. It stops a second page request from starting
        /// while one is still in flight, and is cleared in the completion callback on success or
        /// failure.
        /// </summary>
        private bool _isLogLoading;
        private bool _isSecureFtp;
        private Visibility _isTextSelected = Visibility.Collapsed;
        /// <summary>
        /// True only while LoadSelectedTemplate pushes saved values into the date and time setters,
        /// so those assignments are not recorded as manual date changes.
        /// </summary>
        private bool _isTemplateLoading;
        private bool _isTransmitViaFtp;
        private bool _isUserdForValidation;
        private Visibility _isXmlSelected = Visibility.Collapsed;
        private ObservableCollection<GovernmentReportGenerationLogTile> _logCollection;
        private string _mainView;
        private string _outputFilePath = string.Empty;
        private SelectionOutputType _outputType;
        /// <summary>
        /// Next 1-based log page to request. ReloadLogCollection and LoadSelectedTemplate reset it
        /// to 1, and SetLogCollection replaces the collection on page 1 instead of appending to it.
        /// </summary>
        private short _page = 1;
        private string _password = string.Empty;
        private int _portNumber;
        private Visibility _posiPayCheckTemplateTypeVisibility;
        private PosiPayReportRangeType? _posiPayReportRange;
        private string _reportBaseXPath;
        private string _reportFileName;
        private ObservableCollection<TemplateDataViewModel> _reportTemplates;
        private GovernmentReportGenerationLogTile _selectedLog;
        private OutputSelectionViewModel _selectedOutputList;
        private ObservableCollection<ReportFieldInformation> _selectedReportFields;
        private GovernmentReportTabItem _selectedTabItem;
        private TemplateDataViewModel _selectedTemplate;
        /// <summary>
        /// Template type passed to the constructor. It picks the view title, filters which
        /// templates SetReportTemplates shows and is passed to the add-template view. It is
        /// separate from _templateType, which follows the currently selected template.
        /// </summary>
        private GovernmentReportTemplateType _selectedTemplateType;
        private DateTime _startDate;
        private DateTime _startTime;
        private ObservableCollection<GovernmentReportTabItem> _tabItems;
        /// <summary>
        /// Follows the selected template. ClearData derives IsIssued, PosiPayReportRange and the
        /// PosiPay visibility from it, and a change of value clears the current data.
        /// </summary>
        private GovernmentReportTemplateType _templateType;
        private DateTime _transferDate;
        /// <summary>
        /// Answer from the auto-run prompt in CreateOutputAsync. When true, BuildProcessCalls
        /// queues the step that saves the start and end range back to the template.
        /// </summary>
        private bool _updateAutoRunDates;
        private bool _useThresholdValues;
        private string _userName = string.Empty;
        /// <summary>
        /// Yards that reports and saved settings apply to. ClearData replaces the instance, so
        /// anything holding the previous collection stops seeing changes after a reset.
        /// </summary>
        private ObservableCollection<Guid> _yardIds;
        private string _yardName = string.Empty;

        #endregion

        #region Constructors

        public GenerateReportViewModel(GovernmentReportTemplateType templateType)
        {
            // Stored before anything else because the title below and the template filter in
            // SetReportTemplates both read it.
            _selectedTemplateType = templateType;

            Labels = new GenerateReportLabels();
            ViewTitle = _selectedTemplateType == GovernmentReportTemplateType.PosiPayCheck
                ? Labels.PosiPayReportingLabel
                : Labels.GovernmentReportingLabel;

            // Tabs come first: selecting the General tab runs SetView, which builds every
            // ViewAction. RefreshActions, called from the SelectedTemplate setter, needs those
            // actions to exist.
            LoadTabItems();
            // Initialize has to run before InitializeOutputList, because its ClearData call
            // creates the YardIds collection that InitializeOutputList adds the default yard to.
            // During this first ClearData, OutputSelectionList is still null, so no output format
            // is selected yet.
            Initialize();
            InitializeOutputList();
            // Asynchronous. ReportTemplates stays empty until the service reply arrives and
            // SetReportTemplates replaces it with the filtered list.
            LoadReportTemplates();

            //Once we enter the screen we have to clear the images that were used in ticket validation.
            TicketListImages.ClearImages();
        }

        #endregion

        #region Properties

        public string ViewTitle { get; set; }

        public GenerateReportLabels Labels { get; set; }

        public ViewAction AddNewTemplateAction { get; set; }

        public ViewAction BrowseOutputFilePathAction { get; set; }

        public ObservableCollection<TemplateYardDataViewModel> CheckNumbers { get; set; }

        /// <summary>
        /// Visible only for a non-null range other than Date_Range. The PosiPayReportRange setter
        /// raises its change notification, so the check-number grid appears as soon as
        /// Check_Number_Range is chosen.
        /// </summary>
        public Visibility CheckRangeVisibility
        {
            get
            {
                if (PosiPayReportRange.HasValue && PosiPayReportRange != PosiPayReportRangeType.Date_Range)
                {
                    return Visibility.Visible;
                }

                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Placeholder help text for the date tokens that CreateFileName substitutes in
        /// ReportFileName.
        /// </summary>
        public string DateFieldsDisplay
        {
            get { return "Date: <YYYY> <YY> <MM> <DD>"; }
        }

        public ViewAction DeleteTemplateAction { get; set; }

        public ObservableCollection<EmailListModel> EmailListCollection
        {
            get { return _emailListCollection; }
            set
            {
                _emailListCollection = value;
                NotifyChanged("EmailListCollection");
            }
        }

        public string EnclodeFieldsCharacter
        {
            get { return _enclodeFieldsCharacter; }
            set
            {
                _enclodeFieldsCharacter = value;
                NotifyChanged("EnclodeFieldsCharacter");
            }
        }

        public IEnumerable<EnumInformation> EnclosedDelimiterList
        {
            // Sorted by display text, so the drop-down shows the choices alphabetically rather
            // than in enum order.
            get { return EnumHelper.GetEnumInformation<EnclosedDelimiters>().OrderBy(x => x.DisplayText); }
        }

        /// <summary>
        /// Gets or sets the enclosed fields setter
        /// </summary>
        public EnclosedDelimiters EnclosedDelimiters
        {
            get { return _enclosedDelimiters; }
            set
            {
                _enclosedDelimiters = value;
                NotifyChanged("EnclosedDelimiters");
                // Calls the EnclosedDelimiters overload, which disables the enclosing-character
                // box when None is chosen.
                EnableOrDisableFieldDelimiterBox(EnclosedDelimiters);
            }
        }

        /// <summary>
        /// Stores the value, then rebuilds _endDate from its day and _endTime's time of day,
        /// dropping milliseconds. For example, setting a day at 09:00 while EndTime holds 17:30:15
        /// stores that day at 17:30:15, so the time field keeps control of the time part.
        /// </summary>
        public DateTime EndDate
        {
            get { return _endDate; }
            set
            {
                _endDate = value;
                SetHasDateBeenManuallyChanged();
                var date = _endDate;
                var time = _endTime.TimeOfDay;
                _endDate = new DateTime(date.Year, date.Month, date.Day, time.Hours, time.Minutes, time.Seconds);
                NotifyChanged("EndDate");
                NotifyChanged("EndDateTime");
            }
        }

        /// <summary>
        /// Combines EndDate's day with EndTime's time of day to the whole second. Requests, logs
        /// and saved ranges use this value, not EndDate alone.
        /// </summary>
        public DateTime EndDateTime
        {
            get
            {
                var date = EndDate;
                var time = EndTime.TimeOfDay;
                return new DateTime(date.Year, date.Month, date.Day, time.Hours, time.Minutes, time.Seconds);
            }
        }

        /// <summary>
        /// Rebuilds _endTime on _endDate's day, so after either setter runs both fields carry the
        /// same day and EndDateTime is consistent.
        /// </summary>
        public DateTime EndTime
        {
            get { return _endTime; }
            set
            {
                _endTime = value;
                SetHasDateBeenManuallyChanged();
                var date = _endDate;
                var time = _endTime.TimeOfDay;
                _endTime = new DateTime(date.Year, date.Month, date.Day, time.Hours, time.Minutes, time.Seconds);
                NotifyChanged("EndTime");
                NotifyChanged("EndDateTime");
            }
        }

        public bool ExcludeCustomersExemptFromCity
        {
            get { return _excludeCustomersExemptFromCity; }
            set
            {
                _excludeCustomersExemptFromCity = value;
                NotifyChanged("ExcludeCustomersExemptFromCity");
            }
        }

        public bool ExcludeCustomersExemptFromState
        {
            get { return _excludeCustomersExemptFromState; }
            set
            {
                _excludeCustomersExemptFromState = value;
                NotifyChanged("ExcludeCustomersExemptFromState");
            }
        }

        public bool ExcludeExemptCommodities
        {
            get { return _excludeExemptCommodities; }
            set
            {
                _excludeExemptCommodities = value;
                NotifyChanged("ExcludeExemptCommodities");
            }
        }

        /// <summary>
        /// Gets or sets the field delimiter setter
        /// </summary>
        public FieldDelimiters FieldDelimiter
        {
            get { return _fieldDelimiter; }
            set
            {
                _fieldDelimiter = value;
                NotifyChanged("FieldDelimiter");
                // Calls the FieldDelimiters overload, which disables the custom character box for
                // Tab, None and Blank because CreateOutput supplies those characters itself.
                EnableOrDisableFieldDelimiterBox(FieldDelimiter);
            }
        }

        public string FieldDelimiterCharacter
        {
            get { return _fieldDelimiterCharacter; }
            set
            {
                _fieldDelimiterCharacter = value;
                NotifyChanged("FieldDelimiterCharacter");
            }
        }

        public IEnumerable<EnumInformation> FieldDelimiterList
        {
            get { return EnumHelper.GetEnumInformation<FieldDelimiters>().OrderBy(x => x.DisplayText); }
        }

        /// <summary>
        /// Mirrors GovernmentTemplateTypeVisibility, so the FTP settings hide whenever the PosiPay
        /// check panel is visible.
        /// </summary>
        public Visibility FtpVisibility
        {
            get { return GovernmentTemplateTypeVisibility; }
        }

        public ViewActionLite GetNextLogPageCommand { get; set; }

        /// <summary>
        /// Inverse of PosiPayCheckTemplateTypeVisibility. Hidden counts as not Visible, so it also
        /// returns Visible in that case.
        /// </summary>
        public Visibility GovernmentTemplateTypeVisibility
        {
            get
            {
                if (PosiPayCheckTemplateTypeVisibility == Visibility.Visible)
                {
                    return Visibility.Collapsed;
                }

                return Visibility.Visible;
            }
        }

        public string HostIp
        {
            get { return _hostIp; }
            set
            {
                _hostIp = value;
                NotifyChanged("HostIp");
            }
        }

        public bool IgnoreVoidedCheckTransferStatus
        {
            get { return _ignoreVoidedCheckTransferStatus; }
            set
            {
                _ignoreVoidedCheckTransferStatus = value;
                NotifyChanged("IgnoreVoidedCheckTransferStatus");
            }
        }

        public bool IncludeAutomobilePurchasesOnly
        {
            get { return _includeAutomobilePurchasesOnly; }
            set
            {
                _includeAutomobilePurchasesOnly = value;
                NotifyChanged("IncludeAutomobilePurchasesOnly");
            }
        }

        public bool IncludeTransferredTransactions
        {
            get { return _includeTransferredTransactions; }
            set
            {
                _includeTransferredTransactions = value;
                NotifyChanged("IncludeTransferredTransactions");
            }
        }

        public bool IncludeVoidedChecks
        {
            get { return _includeVoidedChecks; }
            set
            {
                _includeVoidedChecks = value;
                NotifyChanged("IncludeVoidedChecks");
            }
        }

        public bool IsActive
        {
            get { return _isActive; }
            set
            {
                _isActive = value;
                NotifyChanged("IsActive");
            }
        }

        public bool IsAutoRun
        {
            get { return _isAutoRun; }
            set
            {
                _isAutoRun = value;
                NotifyChanged("IsAutoRun");
            }
        }

        public bool IsCsvDefaultHeaders
        {
            get { return _isCsvDefaultHeaders; }
            set
            {
                _isCsvDefaultHeaders = value;
                NotifyChanged("IsCsvDefaultHeaders");
            }
        }

        public bool IsCsvNoHeaders
        {
            get { return _isCsvNoHeaders; }
            set
            {
                _isCsvNoHeaders = value;
                NotifyChanged("IsCsvNoHeaders");
            }
        }

        public Visibility IsCsvSelected
        {
            get { return _isCsvSelected; }
            set
            {
                _isCsvSelected = value;
                NotifyChanged("IsCsvSelected");
            }
        }

        public bool IsCsvUserDefinedHeaders
        {
            get { return _isCsvUserDefinedHeaders; }
            set
            {
                _isCsvUserDefinedHeaders = value;
                NotifyChanged("IsCsvUserDefinedHeaders");
            }
        }

        public bool IsEnclosedDelimiterEnabled
        {
            get { return _isEnclosedDelimiterEnabled; }
            set
            {
                _isEnclosedDelimiterEnabled = value;
                NotifyChanged("IsEnclosedDelimiterEnabled");
            }
        }

        public bool IsFieldDelimiterEnabled
        {
            get { return _isFieldDelimiterEnabled; }
            set
            {
                _isFieldDelimiterEnabled = value;
                NotifyChanged("IsFieldDelimiterEnabled");
            }
        }

        public bool IsFixedLength
        {
            get { return _isFixedLength; }
            set
            {
                _isFixedLength = value;
                NotifyChanged("IsFixedLength");
            }
        }

        public bool IsIssued
        {
            get { return _isIssued; }
            set
            {
                _isIssued = value;
                NotifyChanged("IsIssued");
            }
        }

        public bool IsKeepSameFileSelected
        {
            get { return _isKeepSameFileSelected; }
            set
            {
                _isKeepSameFileSelected = value;
                NotifyChanged("IsKeepSameFileSelected");
            }
        }

        public bool IsSecureFtp
        {
            get { return _isSecureFtp; }
            set
            {
                _isSecureFtp = value;

                // The port is switched only when it is 0 or one of the two default ports, so a
                // custom port survives toggling. For example, 21 becomes 22 when secure is turned
                // on, while 2222 is left alone.
                if (PortNumber == 0 || PortNumber == 21 || PortNumber == 22)
                {
                    if (_isSecureFtp)
                    {
                        PortNumber = 22;
                    }
                    else
                    {
                        PortNumber = 21;
                    }
                }

                NotifyChanged("IsSecureFtp");
            }
        }

        public Visibility IsTextSelected
        {
            get { return _isTextSelected; }
            set
            {
                _isTextSelected = value;
                NotifyChanged("IsTextSelected");
            }
        }

        public bool IsTransmitViaFtp
        {
            get { return _isTransmitViaFtp; }
            set
            {
                _isTransmitViaFtp = value;
                NotifyChanged("IsTransmitViaFtp");
            }
        }

        public bool IsUsedForValidation
        {
            get { return _isUserdForValidation; }
            set
            {
                _isUserdForValidation = value;
                NotifyChanged("IsUsedForValidation");
            }
        }

        public Visibility IsXmlSelected
        {
            get { return _isXmlSelected; }
            set
            {
                _isXmlSelected = value;
                NotifyChanged("IsXmlSelected");
            }
        }

        public ObservableCollection<GovernmentReportGenerationLogTile> LogCollection
        {
            get { return _logCollection; }
            set
            {
                _logCollection = value;
                NotifyChanged("LogCollection");
            }
        }

        public string MainView
        {
            get { return _mainView; }
            set
            {
                _mainView = value;
                NotifyChanged("MainView");
            }
        }
        public string OutputFilePath
        {
            get { return _outputFilePath; }
            set
            {
                _outputFilePath = value;
                NotifyChanged("OutputFilePath");
            }
        }

        public ObservableCollection<OutputSelectionViewModel> OutputSelectionList { get; set; }

        public SelectionOutputType OutputType
        {
            get { return _outputType; }
            set
            {
                _outputType = value;
                NotifyChanged("OutputType");
            }
        }

        public string Password
        {
            get { return _password; }
            set
            {
                _password = value;
                NotifyChanged("Password");
            }
        }

        public int PortNumber
        {
            get { return _portNumber; }
            set
            {
                _portNumber = value;
                NotifyChanged("PortNumber");
            }
        }

        public Visibility PosiPayCheckTemplateTypeVisibility
        {
            get { return _posiPayCheckTemplateTypeVisibility; }
            set
            {
                _posiPayCheckTemplateTypeVisibility = value;
                NotifyChanged("PosiPayCheckTemplateTypeVisibility");
                // Also raises the two derived properties, because their getters read this value
                // and bindings would otherwise stay stale.
                NotifyChanged("GovernmentTemplateTypeVisibility");
                NotifyChanged("FtpVisibility");
            }
        }

        public PosiPayReportRangeType? PosiPayReportRange
        {
            get { return _posiPayReportRange; }
            set
            {
                _posiPayReportRange = value;
                // SetPosiPayRange runs before the notification. For Check_Number_Range it calls
                // the service synchronously to fill CheckNumbers. For any other value, including
                // null, it moves StartDate and EndDate to today.
                SetPosiPayRange();
                NotifyChanged("PosiPayReportRange");
                NotifyChanged("CheckRangeVisibility");
            }
        }

        public List<PosiPayReportRangeType> PosiPayReportRangeTypeList
        {
            get
            {
                return
                    EnumSupport.GetEnumForBinding<PosiPayReportRangeType>().Select(items => items.ItemType)
                        .ToList();
            }
        }

        /// <summary>
        /// Steps that Process runs in order. BuildProcessCalls rebuilds the queue for each run so
        /// nothing from an earlier run is carried over.
        /// </summary>
        private ConcurrentQueue<Func<BaseResponse>> ProcessCalls { get; set; }

        public string ReportBaseXPath
        {
            get { return _reportBaseXPath; }
            set
            {
                _reportBaseXPath = value;
                NotifyChanged("ReportBaseXPath");
            }
        }

        public string ReportFileName
        {
            get { return _reportFileName; }
            set
            {
                _reportFileName = value;
                NotifyChanged("ReportFileName");
            }
        }

        public ObservableCollection<TemplateDataViewModel> ReportTemplates
        {
            get { return _reportTemplates; }
            set
            {
                _reportTemplates = value;
                NotifyChanged("ReportTemplates");
            }
        }

        public ViewAction SelectAllYardCommand { get; set; }

        public GovernmentReportGenerationLogTile SelectedLog
        {
            get { return _selectedLog; }
            set
            {
                _selectedLog = value;

                // Copies the log's range into the four date fields. Setting a date and then its
                // time leaves StartDateTime and EndDateTime equal to the log's values to the
                // second. On an auto-run template these assignments also count as manual date
                // changes.
                if (_selectedLog != null)
                {
                    StartDate = _selectedLog.StartDate;
                    StartTime = _selectedLog.StartDate;
                    EndDate = _selectedLog.EndDate;
                    EndTime = _selectedLog.EndDate;
                }
                NotifyChanged("SelectedLog");
            }
        }

        public OutputSelectionViewModel SelectedOutputList
        {
            get { return _selectedOutputList; }
            set
            {
                _selectedOutputList = value;
                NotifyChanged("SelectedOutputList");
                // Updates the format-specific visibilities before copying the format code into
                // OutputType, which GetExtension reads when building upload file names.
                SetVisibilityForTextAndCsvReport();
                OutputType = value.CodeValue;
            }
        }

        public ObservableCollection<ReportFieldInformation> SelectedReportFields
        {
            get { return _selectedReportFields; }
            set
            {
                _selectedReportFields = value;
                NotifyChanged("SelectedReportFields");
            }
        }

        public GovernmentReportTabItem SelectedTabItem
        {
            get { return _selectedTabItem; }
            set
            {
                _selectedTabItem = value;
                NotifyChanged("SelectedTabItem");
                // SetView swaps the view path and rebuilds the action list for the chosen tab.
                SetView();
            }
        }

        public TemplateDataViewModel SelectedTemplate
        {
            get { return _selectedTemplate; }
            set
            {
                _selectedTemplate = value;
                if (_selectedTemplate != null)
                {
                    // Adopting the template's type may clear data already. ClearData then runs
                    // again below, so the defaults that depend on the type are computed from the
                    // new one.
                    TemplateType = _selectedTemplate.TemplateType;
                }
                NotifyChanged("SelectedTemplate");
                ClearData();
                // Loads fields synchronously on the calling thread. Saved transfer settings are
                // not loaded here; that happens in LoadSelectedTemplate through the Select
                // Template action. Clearing the selection with null resets the data, leaves
                // IsActive false and skips the log reload.
                LoadReportFieldsForSelectedTemplate();
                IsActive = _selectedTemplate != null;
                ReloadLogCollection();
                RefreshActions();
            }
        }

        public ViewAction SelectReportFieldsAction { get; set; }

        public ViewAction SelectTemplateAction { get; set; }

        public ViewAction SelectYardCommand { get; set; }

        public DateTime StartDate
        {
            get { return _startDate; }
            set
            {
                // Stores the value, then rebuilds _startDate with the current start time of day,
                // so only the day part of the assigned value is kept.
                _startDate = value;
                SetHasDateBeenManuallyChanged();
                NotifyChanged("StartDate");
                NotifyChanged("StartDateTime");
                var date = _startDate;
                var time = _startTime.TimeOfDay;
                _startDate = new DateTime(date.Year, date.Month, date.Day, time.Hours, time.Minutes, time.Seconds);
            }
        }

        public DateTime StartDateTime
        {
            get
            {
                var date = StartDate;
                var time = StartTime.TimeOfDay;
                return new DateTime(date.Year, date.Month, date.Day, time.Hours, time.Minutes, time.Seconds);
            }
        }

        public DateTime StartTime
        {
            get { return _startTime; }
            set
            {
                _startTime = value;
                SetHasDateBeenManuallyChanged();
                var date = _startDate;
                var time = _startTime.TimeOfDay;
                // Rebuilds _startTime on _startDate's day so that StartDateTime combines matching
                // parts.
                _startTime = new DateTime(date.Year, date.Month, date.Day, time.Hours, time.Minutes, time.Seconds);
                NotifyChanged("StartTime");
                NotifyChanged("StartDateTime");
            }
        }

        public ObservableCollection<GovernmentReportTabItem> TabItems
        {
            get { return _tabItems; }
            set
            {
                _tabItems = value;
                NotifyChanged("TabItems");
            }
        }

        public GovernmentReportTemplateType TemplateType
        {
            get { return _templateType; }
            set
            {
                // ClearData runs before the new value is stored, so it reads the previous type
                // when setting IsIssued, PosiPayReportRange and the PosiPay visibility. Callers
                // such as the SelectedTemplate setter call ClearData again afterwards.
                if (value != _templateType)
                {
                    ClearData();
                }
                _templateType = value;

                NotifyChanged("TemplateType");
            }
        }

        public List<GovernmentReportTemplateType> TemplateTypeList
        {
            get
            {
                return
                    EnumSupport.GetEnumForBinding<GovernmentReportTemplateType>().Select(items => items.ItemType)
                        .ToList();
            }
        }

        /// <summary>
        /// Name of the file the last CreateOutput call wrote, after placeholder and extension
        /// handling. UploadFiletoFtp reads it to find the file to send.
        /// </summary>
        public string TempReportFileName { get; set; }

        public ViewAction TestConnectionAction { get; set; }

        public string TimeFieldsDisplay
        {
            get { return "Time: <hh> <mm> <ss>"; }
        }

        public DateTime TransferDate
        {
            get { return _transferDate; }
            set
            {
                _transferDate = value;
                NotifyChanged("TransferDate");
            }
        }

        public string UserName
        {
            get { return _userName; }
            set
            {
                _userName = value;
                NotifyChanged("UserName");
            }
        }

        public bool UseThresholdValues
        {
            get { return _useThresholdValues; }
            set
            {
                _useThresholdValues = value;
                NotifyChanged("UseThresholdValues");
            }
        }

        public ObservableCollection<Guid> YardIds
        {
            get { return _yardIds; }
            set
            {
                _yardIds = value;
                NotifyChanged("YardIds");
            }
        }

        public string YardName
        {
            get { return _yardName; }
            set
            {
                _yardName = value;
                NotifyChanged("YardName");
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Records the run's combined start and end against the selected template. It then inserts
        /// a tile at the top of LogCollection whatever the service returned, and passes the service
        /// response on as the final result of Process.
        /// </summary>
        private BaseResponse AddGovernmentReportGenerationLog()
        {
            var log = new GovernmentReportGenerationLogInformation
            {
                Id = Guid.NewGuid(),
                TemplateId = SelectedTemplate.Id,
                StartDate = StartDateTime,
                EndDate = EndDateTime,
                DateCreated = DateTime.Now
            };

            var response = AddGovernmentReportGenerationLog(new AddGovernmentReportGenerationLogRequest
            {
                Log = log
            });

            ServiceHelper.ProcessType(log, false);

            Action addAction = () => LogCollection.Insert(0, log.ConvertToType<GovernmentReportGenerationLogInformation, GovernmentReportGenerationLogTile>());
            // Process runs on a worker thread, so the insert is marshalled to the UI thread.
            // Invoke blocks the worker until the dispatcher runs it at ApplicationIdle priority.
            Application.Current.Dispatcher.Invoke(addAction, DispatcherPriority.ApplicationIdle);

            return response;
        }

        private static AddGovernmentReportGenerationLogResponse AddGovernmentReportGenerationLog(AddGovernmentReportGenerationLogRequest request)
        {
            // Every static service wrapper below follows this pattern: call the back-office
            // service and cast the result. When the call returns null or another type,
            // PopulateNullResponse supplies the response instead.
            var response =
                   (new ServiceHelper().Call<IBackOfficeService>(
                       service => service.AddGovernmentReportGenerationLog(request)) as
                       AddGovernmentReportGenerationLogResponse ??
                   ServiceHelper.PopulateNullResponse<AddGovernmentReportGenerationLogResponse>());
            return response;
        }

        private void AddNewTemplate()
        {
            // Opens the add-template dialog for the screen's template type. The close handler
            // below does the work, because the view result completes later.
            var result =
                Controller.Action("GovernmentReporting", "AddNewTemplate",
                                  new {TemplateType = _selectedTemplateType}).Result as
                ViewResult;
            if (result != null)
            {
                result.ViewClosed += (s, e) =>
                    {
                        var model = e.ViewResult.Model as GetTemplateNameViewModel;
                        // A dialog closed without saving is ignored. A null model falls through to
                        // the next test, which also requires a model, so it does nothing.
                        if (model != null && model.Saved == false)
                        {
                            return;
                        }

                        if (model != null && !string.IsNullOrEmpty(model.TemplateName))
                        {
                            ClearData();
                            // The template gets a fresh Guid and is added only to the local
                            // ReportTemplates list; no service call is made here. Selecting it
                            // then loads fields and logs for that new Id.
                            var info =
                                new TemplateDataViewModel
                                {
                                    Id = Guid.NewGuid(),
                                    TemplateName = model.TemplateName,
                                    TemplateType = model.TemplateType
                                };
                            TemplateType = model.TemplateType;
                            // The TemplateType setter clears data using the old type, so this
                            // second call resets the type-dependent defaults with the new one.
                            ClearData();
                            ReportTemplates.Add(info);
                            SelectedTemplate = info;
                        }
                    };
            }
        }

        private void BrowseFilePath()
        {
            var dialog = new WinForms.FolderBrowserDialog();
            // Cancelling the folder dialog leaves the current OutputFilePath unchanged.
            if (dialog.ShowDialog() != WinForms.DialogResult.OK)
            {
                return;
            }

            OutputFilePath = dialog.SelectedPath;
        }

        private void BuildProcessCalls()
        {
            // Order matters. CreateOutput writes the file and sets TempReportFileName, the upload
            // reads that file, the optional range save comes next, and the log entry is written
            // last. Process stops at the first failing step.
            ProcessCalls = new ConcurrentQueue<Func<BaseResponse>>();
            ProcessCalls.Enqueue(CreateOutput);
            ProcessCalls.Enqueue(UploadFiletoFtp);
            if (_updateAutoRunDates)
            {
                ProcessCalls.Enqueue(SaveGovernmentReportTransferDateRange);
            }
            ProcessCalls.Enqueue(AddGovernmentReportGenerationLog);
        }

        private void ClearData()
        {
            // Resets all per-template state. The collections get new instances, not cleared ones,
            // so any references held elsewhere keep their old contents.
            ReportBaseXPath = string.Empty;
            SelectedReportFields = new ObservableCollection<ReportFieldInformation>();
            LogCollection = new ObservableCollection<GovernmentReportGenerationLogTile>();
            EmailListCollection = new ObservableCollection<EmailListModel>();
            YardIds = new ObservableCollection<Guid>();

            // These setters also re-enable the custom character boxes through
            // EnableOrDisableFieldDelimiterBox.
            FieldDelimiter = FieldDelimiters.SingleCharacter;
            EnclosedDelimiters = EnclosedDelimiters.SingleCharacter;

            StartDate = DateTime.Now;
            StartTime = DateTime.Now;
            ReportFileName = string.Empty;
            EndDate = DateTime.Now;
            EndTime = DateTime.Now;
            TransferDate = DateTime.Now;
            OutputFilePath = string.Empty;
            IsKeepSameFileSelected = false;
            // With the port still 0 on first construction, the IsSecureFtp setter moves it to 21;
            // the explicit assignment below then sets 21 in every case.
            IsSecureFtp = false;
            IsTransmitViaFtp = false;
            HostIp = string.Empty;
            UserName = string.Empty;
            Password = string.Empty;
            PortNumber = 21;

            ExcludeCustomersExemptFromCity = false;
            ExcludeCustomersExemptFromState = false;
            ExcludeExemptCommodities = false;
            IsAutoRun = false;
            IsIssued = TemplateType == GovernmentReportTemplateType.PosiPayCheck;
            IncludeTransferredTransactions = false;
            IncludeVoidedChecks = false;
            IgnoreVoidedCheckTransferStatus = false;
            // This setter runs SetPosiPayRange. Null and Date_Range both reset StartDate and
            // EndDate to today, after the assignments above.
            PosiPayReportRange = TemplateType != GovernmentReportTemplateType.PosiPayCheck
                                     ? null
                                     : PosiPayReportRangeType.Date_Range;
            PosiPayCheckTemplateTypeVisibility = _templateType == GovernmentReportTemplateType.PosiPayCheck
                                                     ? Visibility.Visible
                                                     : Visibility.Collapsed;
            // CheckNumbers is an auto-property without notification, so the view is told of the
            // change explicitly at the end of this method.
            CheckNumbers = null;

            // Null during the constructor's Initialize call, because InitializeOutputList runs
            // afterwards. At other times this selects the first format, which is Text.
            if (OutputSelectionList != null)
            {
                SelectedOutputList = OutputSelectionList.FirstOrDefault();
            }

            NotifyChanged("CheckNumbers");
        }

        private void client_ErrorOccurred(object sender, ExceptionEventArgs e)
        {
            // Handler for SFTP client errors raised during UploadFiletoFtp. It passes the
            // exception details to the framework's logging mediator.
            CODE.Framework.Core.Utilities.LoggingMediator.Log(e);
        }

        private void ClientOnHostKeyReceived(object sender, HostKeyEventArgs e)
        {
        }

        private static CopyGovernmentReportTemplateResponse CopyGovernmentReportTemplate(
            CopyGovernmentReportTemplateRequest request)
        {
            var response =
                   (new ServiceHelper().Call<IBackOfficeService>(
                       service => service.CopyGovernmentReportTemplate(request)) as
                       CopyGovernmentReportTemplateResponse ??
                   ServiceHelper.PopulateNullResponse<CopyGovernmentReportTemplateResponse>());
            return response;
        }

        private void CopyTemplate()
        {
            if (SelectedTemplate == null)
            {
                return;
            }

            // Proposes a default name made of the current name, the word Copy and the current
            // time. The copy itself is made in GetCopyTemplateNameClosed once the user confirms or
            // edits the name.
            var newName = string.Format("{0} - {1} {2}", SelectedTemplate.TemplateName, "Copy", DateTime.Now);

            var sinks = new ViewResultEventSinks();
            sinks.ViewClosed += GetCopyTemplateNameClosed;
            Controller.Action("Shared", "StringChange", new { InitialValue = newName, StringType = "Template Name" },
                              sinks);
        }

        private void GetCopyTemplateNameClosed(object sender, ViewResultEventArgs e)
        {
            var result = e.ViewResult.Model as StringChangeViewModel;
            if (result == null || result.IsCancel)
            {
                return;
            }

            // SelectedTemplate.Id is read when the worker runs, not when the dialog closed. On
            // success the screen rebuilds: Initialize replaces the template list and YardIds,
            // InitializeOutputList re-adds the default yard, the templates reload and the
            // selection is cleared.
            AsyncWorker.Execute(() => CopyGovernmentReportTemplate(new CopyGovernmentReportTemplateRequest
            {
                TemplateId = SelectedTemplate.Id,
                TemplateName = result.Value
            }), response =>
            {
                if (!response.Success)
                {
                    Helpers.StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Warning);
                    return;
                }

                Helpers.StatusMessageHelper.Show(Helper.GetTextOptionsText(Service.Contracts.BackOffice.TextBindingName.SaveSuccess), ApplicationStatus.Idle);
                Initialize();
                InitializeOutputList();
                LoadReportTemplates();
                SelectedTemplate = null;
            }, this);
        }

        /// <summary>
        /// Writes a workbook with the OpenXML SDK, one worksheet per dictionary entry, named by the
        /// key and filled with that entry's rows.
        /// </summary>
        private static void Create(string path, Dictionary<string, List<OpenXmlElement>> sets)
        {
            using (var spreadsheetDocument = SpreadsheetDocument.Create(path, SpreadsheetDocumentType.Workbook))
            {
                var workbookPart = spreadsheetDocument.AddWorkbookPart();
                workbookPart.Workbook = new Workbook();

                var sheets = workbookPart.Workbook.AppendChild(new Sheets());

                foreach (var set in sets)
                {
                    var workSheetPart = workbookPart.AddNewPart<WorksheetPart>();

                    workSheetPart.Worksheet = new Worksheet(new SheetData(set.Value));
                    workSheetPart.Worksheet.Save();

                    var sheet = new Sheet
                    {
                        Id = workbookPart.GetIdOfPart(workSheetPart),
                        SheetId = (uint) (sheets.Count() + 1),
                        Name = set.Key
                    };
                    sheets.AppendChild(sheet);
                }

                workbookPart.Workbook.Save();
            }
        }

        private string CreateFileName()
        {
            // Replaces each token in ReportFileName with the current time. <hh> uses 12-hour
            // format, so at 14:05:09 the tokens <hh>, <mm> and <ss> become 02, 05 and 09. An
            // extension is then added by UpdateExtensionOfBrowseFilePath if the name has no dot.
            var fileName = ReportFileName;
            fileName = fileName.Replace("<YYYY>", DateTime.Now.ToString("yyyy"));
            fileName = fileName.Replace("<YY>", DateTime.Now.ToString("yy"));
            fileName = fileName.Replace("<MM>", DateTime.Now.ToString("MM"));
            fileName = fileName.Replace("<DD>", DateTime.Now.ToString("dd"));
            fileName = fileName.Replace("<hh>", DateTime.Now.ToString("hh"));
            fileName = fileName.Replace("<mm>", DateTime.Now.ToString("mm"));
            fileName = fileName.Replace("<ss>", DateTime.Now.ToString("ss"));
            fileName = UpdateExtensionOfBrowseFilePath(fileName);
            return fileName;
        }

        private BaseResponse CreateOutput()
        {
            var response = new CreateOutputResponse();
            var request = new GovernmentReportOutputRequest();

            // Mapper copies matching properties from this view model onto the request. The
            // combined dates, the template id and the yards are then set explicitly, so those
            // values do not depend on the mapping.
            Mapper.Map(this, request);
            request.StartDate = StartDateTime;
            request.EndDate = EndDateTime;
            request.SelectedTemplateId = SelectedTemplate.Id;

            foreach (var id in YardIds)
            {
                request.YardIds.Add(id);
            }

            // Per-yard check ranges are sent only when a check-number range has been loaded into
            // CheckNumbers.
            if (CheckNumbers != null && CheckNumbers.Any())
            {
                request.Yards = CheckNumbers.Select(i => i.Info).ToList();
            }

            var output = GovernmentReportOutput(request);

            if (output.Success)
            {
                try
                {
                    var baseFileName = CreateFileName();
                    var file = Path.Combine(OutputFilePath, baseFileName);
                    TempReportFileName = baseFileName;
                    // Creates an empty output file first. The CSV writer then appends rows to it
                    // one call at a time through WriteTextToExistingFile.
                    Helper.WriteTextToNewFile(file, "");

                    // Maps fixed delimiter choices to characters. Choices not listed here, such as
                    // a single custom character, keep whatever FieldDelimiterCharacter holds.
                    switch (FieldDelimiter)
                    {
                        case FieldDelimiters.Tab:
                            FieldDelimiterCharacter = "\t";
                            break;
                        case FieldDelimiters.None:
                            FieldDelimiterCharacter = "";
                            break;
                        case FieldDelimiters.Blank:
                            FieldDelimiterCharacter = " ";
                            break;
                    }

                    // Only None is mapped here; every other choice keeps the bound enclosing
                    // character.
                    switch (EnclosedDelimiters)
                    {
                        case EnclosedDelimiters.None:
                            EnclodeFieldsCharacter = "";
                            break;
                    }

                    // Text swaps the service's quotes and commas for the chosen characters.
                    // Fixed-field text removes commas entirely. Excel switches the path to .xls
                    // and goes through Excel interop. CSV writes the rows as returned, and XML
                    // saves the service's XML string.
                    switch (SelectedOutputList.CodeValue)
                    {
                        case SelectionOutputType.Text:
                            OutputReportToTextFile(output.ReportRows, FieldDelimiterCharacter, EnclodeFieldsCharacter,
                                                   !IsCsvNoHeaders, file);
                            break;

                        case SelectionOutputType.TextWithFixedFields:
                            OutputReportToTextFile(output.ReportRows, "", EnclodeFieldsCharacter, !IsCsvNoHeaders, file);

                            break;

                        case SelectionOutputType.Excel:
                            file = Path.ChangeExtension(file, ".xls");
                            OutputReportToExcelFile(output.ReportRows, file);

                            break;

                        case SelectionOutputType.CSV:
                            OutputReportToCsvFile(output.ReportRows, file);

                            break;

                        case SelectionOutputType.XML:
                            OutputReportToXmlFile(output.Xml, file);

                            break;
                    }

                    // For PosiPay runs, reads the CheckNumber column from the service rows, not
                    // from the written file, so the chosen delimiters do not affect parsing. Those
                    // check numbers are then reported as transferred.
                    if (TemplateType == GovernmentReportTemplateType.PosiPayCheck)
                    {
                        var checkField =
                            SelectedReportFields.FirstOrDefault(
                                x => x.FieldName == "CheckNumber");

                        if (checkField != null)
                        {
                            var position = checkField.ReportFieldDetail.FieldOrder;
                            // Skips the header row, strips quotes and splits on commas, then takes
                            // the column at the field's FieldOrder. For example, "A","1005" with
                            // FieldOrder 1 yields 1005.
                            var confirmedCheckNumbers =
                                output.ReportRows.Skip(1)
                                      .Select(
                                          row =>
                                          row.Replace("\"", "")
                                             .Split(new[]
                                                { ","
                                                }
                                                 , StringSplitOptions.None)).Select(parts => parts[position]).ToList();

                            if (confirmedCheckNumbers.Any())
                            {
                                var checkNumbers = new List<int>();
                                foreach (var no in confirmedCheckNumbers)
                                {
                                    int checkNo;
                                    // Values that are not integers are dropped silently rather
                                    // than failing the run.
                                    if (int.TryParse(no, out checkNo))
                                    {
                                        checkNumbers.Add(checkNo);
                                    }
                                }

                                // The transfer response is not inspected, so the run still reports
                                // success whatever this call returns.
                                PosiPayCheckTransfer(
                                    new PosiPayCheckTransferRequest
                                    {
                                        CheckNumbers = checkNumbers
                                    });
                            }
                        }
                    }


                    response.Success = true;
                }
                catch (Exception ex)
                {
                    // Any exception while writing or reporting checks becomes a failed response.
                    // Process then stops before the upload and log steps.
                    response.Success = false;
                    response.FailureInformation = ex.Message;
                }
            }
            else
            {
                response.Success = false;
                response.FailureInformation = output.FailureInformation;
            }

            return response;
        }

        private void CreateOutputAsync()
        {
            // Validation and the prompt run on the UI thread. Only the queued steps in Process run
            // on the worker.
            var valid = IsValid();

            if (!valid)
            {
                return;
            }

            Action action =
                () =>
                AsyncWorker.Execute(Process,
                    response =>
                    {
                        if (response.Success)
                        {
                            Helpers.StatusMessageHelper.Show(Helper.GetTextOptionsText(Service.Contracts.BackOffice.TextBindingName.CreateOutputSuccess), ApplicationStatus.Idle);
                        }
                        else
                        {
                            Helpers.StatusMessageHelper.Show(response.FailureInformation,
                                                             ApplicationStatus.Faulted);
                        }
                    }, this);

            // When no prompt is shown, _updateAutoRunDates keeps the value the last prompt left,
            // so an earlier Yes still queues the range save.
            if (_hasDateBeenManuallyChanged)
            {
                Helpers.MessageBoxHelper.ShowWarning(
                    "Would you like this report generation to change current Auto Run dates?", "Manual date change made.",
                    MessageBoxButtons.YesNoCancel,
                    m =>
                        {
                            // Cancel aborts the whole run. Yes and No only decide whether the
                            // range-save step is queued before the run starts.
                            switch (m.ModelMessageBox.Result)
                            {
                                case MessageBoxResults.Cancel:
                                    return;

                                case MessageBoxResults.Yes:
                                    _updateAutoRunDates = true;
                                    break;

                                case MessageBoxResults.No:
                                    _updateAutoRunDates = false;
                                    break;
                            }
                            action();
                        });
            }
            else
            {
                action();
            }
        }

        private void DeleteSelectedTemplate()
        {
            if (SelectedTemplate == null || SelectedTemplate.Id == Guid.Empty)
            {
                Helpers.StatusMessageHelper.Show("No Template selected for deletion.", ApplicationStatus.Faulted);
                return;
            }

            // A synchronous service call on the UI thread. On success the screen is rebuilt just
            // as after a copy, and the selection is cleared.
            var response = DeleteTemplate(new DeleteTemplateRequest { TemplateId = SelectedTemplate.Id });

            if (response.Success)
            {
                Initialize();
                InitializeOutputList();
                LoadReportTemplates();
                SelectedTemplate = null;
                Helpers.StatusMessageHelper.Show("Template Deleted Successfully.", ApplicationStatus.Idle);
            }
            else
            {
                Helpers.MessageBoxHelper.ShowError(response.FailureInformation, "");
            }
        }

        private void DeleteSelectedTemplateRequest()
        {
            // Deletes only after the user confirms with Yes; any other answer leaves the template
            // in place.
            Helpers.MessageBoxHelper.Show(Helper.GetTextOptionsText(Service.Contracts.BackOffice.TextBindingName.AreYouSureYourDelete), Helper.GetTextOptionsText(Service.Contracts.BackOffice.TextBindingName.Delete),
                                          MessageBoxButtons.YesNo, MessageBoxImages.Information, m =>
                                              {
                                                  if (m.ModelMessageBox.Result == MessageBoxResults.Yes)
                                                  {
                                                      DeleteSelectedTemplate();
                                                  }
                                              });
        }

        private static DeleteTemplateResponse DeleteTemplate(DeleteTemplateRequest request)
        {
            var response =
                   (new ServiceHelper().Call<IBackOfficeService>(service => service.DeleteTemplate(request)) as
                       DeleteTemplateResponse ??
                   ServiceHelper.PopulateNullResponse<DeleteTemplateResponse>());
            return response;
        }

        private void EditEmailLookup()
        {
            if (SelectedTemplate == null)
            {
                return;
            }

            var sinks = new ViewResultEventSinks();
            sinks.ViewClosed += EditEmailLookupClosed;

            // Opens the email list lookup for the selected template. EditEmailLookupClosed copies
            // the chosen lists back when the view closes.
            Controller.Action("Email", "EmailListLookup",
                              new {SelectedTemplateId = SelectedTemplate.Id, GenerateView = true},
                              sinks);
        }

        private void EditEmailLookupClosed(object sender, ViewResultEventArgs args)
        {
            if (args.ViewResult == null || args.ViewResult.Model == null)
            {
                return;
            }

            var viewModel = args.ViewResult.Model as EmailListLookupViewModel;
            if (viewModel == null)
            {
                return;
            }

            // Replaces EmailListCollection with the lists selected in the lookup. They are saved
            // to the template only by Save Settings.
            SetEmailLists(viewModel.SelectedEmailLists);
        }

        private void EditFields()
        {
            if (SelectedTemplate == null)
            {
                return;
            }

            // Opens the field editor with the current fixed-length and header choices.
            // SelectedReportFields is not reloaded here after it closes.
            Controller.Action("GovernmentReporting", "GetReportFields", new { FixedLength = IsFixedLength, OutputUserDefinedHeaders = IsCsvUserDefinedHeaders, TemplateId = SelectedTemplate.Id, ReportType = TemplateType });
        }

        private void EnableOrDisableFieldDelimiterBox(FieldDelimiters fieldDelimiter)
        {
            switch (fieldDelimiter)
            {
                case FieldDelimiters.Tab:
                case FieldDelimiters.None:
                case FieldDelimiters.Blank:
                    IsFieldDelimiterEnabled = false;
                    break;
                default:
                    IsFieldDelimiterEnabled = true;
                    break;
            }
        }

        private void EnableOrDisableFieldDelimiterBox(EnclosedDelimiters fieldDelimiter)
        {
            // The enclosing-character box is enabled for every choice except None.
            IsEnclosedDelimiterEnabled = fieldDelimiter != EnclosedDelimiters.None;
        }

        /// <summary>
        /// Reflection check for a public property with the given name on the object's runtime type.
        /// It throws ArgumentNullException for a null object and ArgumentException for a null or
        /// empty name.
        /// </summary>
        public static bool Exists(string propertyName, Object srcObject)
        {
            if (srcObject == null)
            {
                throw new ArgumentNullException("srcObject");
            }
            if (string.IsNullOrEmpty(propertyName) || propertyName.Length == 0)
            {
                throw new ArgumentException(@"Property name cannot be empty or null.");
            }
            return (srcObject.GetType().GetProperty(propertyName) != null);
        }

        private void ExportTemplate()
        {
            if (SelectedTemplate == null || SelectedTemplate.Id == Guid.Empty)
            {
                Helpers.StatusMessageHelper.Show("Please Select a Template First", ApplicationStatus.Faulted);
                return;
            }

            var dialog = new SaveFileDialog
            {
                Filter = "XML File|*.xml",
                Title = "Save Export File"
            };

            // The target file is chosen before the service call. The worker then fetches the
            // template XML, and the callback writes it, turning write errors into a warning
            // status.
            if (dialog.ShowDialog() == true)
            {
                AsyncWorker.Execute(() => GetGovernmentReportXmlTemplate(new GetGovernmentReportXmlTemplateRequest
                                                                             {
                                                                                 Id =
                                                                                     SelectedTemplate.
                                                                                     Id
                                                                             }),
                                    response =>
                                        {
                                            if (response != null)
                                            {
                                                if (response.Success)
                                                {
                                                    try
                                                    {
                                                        Helper.WriteTextToNewFile(dialog.FileName,
                                                                                  response.XElement.ToString());
                                                        Helpers.StatusMessageHelper.Show(Helper.GetTextOptionsText(Service.Contracts.BackOffice.TextBindingName.SaveSuccess),
                                                                                         ApplicationStatus.Idle);
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        Helpers.StatusMessageHelper.Show(ex.Message,
                                                                                         ApplicationStatus.Warning);
                                                    }
                                                }
                                                else
                                                {
                                                    Helpers.StatusMessageHelper.Show(response.FailureInformation,
                                                                                     ApplicationStatus.Warning);
                                                }
                                            }
                                        }, this);
            }
        }

        private void GetAllYards()
        {
            // Clears the selection before the synchronous yard list call. If the call fails,
            // YardIds stays empty and YardName is unchanged.
            YardIds.Clear();
            var response = GetYardList(new GetYardListRequest());
            if (response.Success)
            {
                foreach (var yard in response.Yards)
                {
                    YardIds.Add(yard.Id);
                }
                YardName = "All Yards";
            }
            else
            {
                Helpers.MessageBoxHelper.ShowError(response.FailureInformation, "");
            }
        }

        /// <summary>
        /// Reads until Length bytes are collected or Read returns 0. If the stream ends early, the
        /// remaining array bytes stay zero.
        /// </summary>
        private byte[] GetBytes(Stream fileStream)
        {
            if (fileStream == null)
            {
                throw new ArgumentNullException("fileStream");
            }

            var bytes = new byte[fileStream.Length];
            var toRead = (int) fileStream.Length;
            var bytesRead = 0;

            while (toRead > 0)
            {
                var read = fileStream.Read(bytes, bytesRead, toRead);
                if (read == 0)
                {
                    break;
                }

                bytesRead += read;
                toRead -= read;
            }

            return bytes;
        }

        private string GetExtension()
        {
            // Maps OutputType to the extension that UploadFiletoFtp adds when TempReportFileName
            // has no dot.
            var extension = string.Empty;
            switch (OutputType)
            {
                case SelectionOutputType.XML:
                    extension = "xml";
                    break;
                case SelectionOutputType.CSV:
                    extension = "csv";
                    break;
                case SelectionOutputType.Excel:
                    extension = ".xls";
                    break;

                default:
                    extension = "txt";
                    break;
            }

            return extension;
        }

        /// <summary>
        /// The object parameter lets ViewActionLite call this for the next page. Page number and
        /// size are read on the worker, and the callback appends the results, recalculates the
        /// dates and advances _page only on success.
        /// </summary>
        private void LoadLogCollection(object obj)
        {

            if (_isLogLoading || SelectedTemplate == null)
            {
                return;
            }

            _isLogLoading = true;

            AsyncWorker.Execute(() =>
            {

                var logRequest = new GetGovernmentReportGenerationLogListRequest() { TemplateId = SelectedTemplate.Id };
                logRequest.Page = _page;
                logRequest.Take = TAKE;
                return GetGovernmentReportTemplateGenerationLogList(logRequest);
            }, response =>
            {

                if (response.Success)
                {
                    SetLogCollection(response.LogInformationList);
                    // Runs after every page load, so each fetch moves the start and end dates
                    // again based on the first log tile.
                    SetDates();
                    _page++;
                }
                else
                {
                    Helpers.StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Warning);
                }
                _isLogLoading = false;
            }, null);
        }

        private void ReloadLogCollection()
        {
            // Restarts at page 1 so SetLogCollection replaces the existing tiles instead of
            // appending to them.
            _page = 1;
            LoadLogCollection(null);
        }

        private static GetGovernmentReportGenerationLogListResponse GetGovernmentReportTemplateGenerationLogList(GetGovernmentReportGenerationLogListRequest request)
        {
            var response =
                   (new ServiceHelper().Call<IBackOfficeService>(
                       service => service.GetGovernmentReportGenerationLogList(request)) as
                       GetGovernmentReportGenerationLogListResponse ??
                   ServiceHelper.PopulateNullResponse<GetGovernmentReportGenerationLogListResponse>());
            return response;
        }

        private static GetGovernmentReportXmlTemplateResponse GetGovernmentReportXmlTemplate(
            GetGovernmentReportXmlTemplateRequest request)
        {
            var response =
                   (new ServiceHelper().Call<IBackOfficeService>(
                       service => service.GetGovernmentReportXmlTemplate(request)) as
                       GetGovernmentReportXmlTemplateResponse ??
                   ServiceHelper.PopulateNullResponse<GetGovernmentReportXmlTemplateResponse>());
            return response;
        }

        private static GetReportFieldsByTemplateResponse GetReportFieldsByTemplate(GetReportFieldsByTemplateRequest request)
        {
            var response =
                   (new ServiceHelper().Call<IBackOfficeService>(
                       service => service.GetReportFieldsByTemplate(request)) as GetReportFieldsByTemplateResponse ??
                   ServiceHelper.PopulateNullResponse<GetReportFieldsByTemplateResponse>());
            return response;
        }

        private static GetReportTemplateResponse GetReportTemplate(GetReportTemplateRequest request)
        {
            var response =
                   (new ServiceHelper().Call<IBackOfficeService>(service => service.GetReportTemplate(request)) as
                    GetReportTemplateResponse ??
                   ServiceHelper.PopulateNullResponse<GetReportTemplateResponse>());
            return response;
        }

        private void GetYard()
        {
            var sinks = new ViewResultEventSinks();
            sinks.ViewClosed += GetYardResults;
            // Passes the current yard ids so the lookup opens with them preselected.
            var selectedYards =
                YardIds.Select(yardId => new ReportParameterOptionViewModel {GuidValue = yardId}).ToList();
            Controller.Action("Yard", "YardLookupMultiSelect", new { SelectedYardIds = selectedYards },
                              sinks);
        }

        private static GetYardListResponse GetYardList(GetYardListRequest request)
        {
            var response =
                   (new ServiceHelper().Call<IBackOfficeService>(service => service.GetYardList(request)) as
                       GetYardListResponse ??
                   ServiceHelper.PopulateNullResponse<GetYardListResponse>());
            return response;
        }

        private void GetYardResults(object sender, ViewResultEventArgs args)
        {
            var result = args.ViewResult.Model as YardLookupMultiSelectViewModel;
            if (result == null)
            {
                return;
            }
            // An empty selection or a cancelled lookup leaves the previous yards in place.
            if (result.SelectedYards.Count <= 0)
            {
                return;
            }
            YardIds.SafeClear();
            foreach (var item in result.SelectedYards)
            {
                YardIds.Add(item.Id);
            }

            // The check-number ranges depend on the chosen yards, so they are fetched again when a
            // check-number range is in use.
            if (UsingCheckRange())
            {
                SetPosiPayRange();
            }

            // A single yard shows its own name, and several yards show the generic label.
            YardName = result.SelectedYards.Count > 1 ? "Many Yards" : result.SelectedYards[0].Name;
        }

        private static GovernmentReportOutputResponse GovernmentReportOutput(GovernmentReportOutputRequest request)
        {
            var response =
                   (new ServiceHelper().Call<IBackOfficeService>(
                       service => service.GovernmentReportOutput(request)) as
                       GovernmentReportOutputResponse ??
                   ServiceHelper.PopulateNullResponse<GovernmentReportOutputResponse>());

            return response;
        }

        private static GetCheckNumbersForPosiPayResponse GetCheckDatesForPosiPay(
            GetCheckNumbersForPosiPayRequest request)
        {
            // Calls the check-number service that SetPosiPayRange uses to get each yard's last
            // untransferred and latest check numbers.
            var response =
                   (new ServiceHelper().Call<IBackOfficeService>(
                       service => service.GetCheckNumbersForPosiPay(request)) as GetCheckNumbersForPosiPayResponse ??
                   ServiceHelper.PopulateNullResponse<GetCheckNumbersForPosiPayResponse>());
            return response;
        }

        private void ImportTemplate()
        {
            var dialog = new WinForms.OpenFileDialog {Filter = "XML File |*.xml"};

            if (dialog.ShowDialog() == WinForms.DialogResult.OK)
            {
                try
                {
                    // The file is parsed locally first, so malformed XML is reported through the
                    // catch below. The whole document is then sent as a string for the service to
                    // import, and templates reload on success.
                    var xDoc = XDocument.Load(dialog.FileName);

                    AsyncWorker.Execute(() => UpdateDatabaseBaseData(
                        new UpdateDatabaseBaseDataRequest
                        {
                            IsCustomFile = true,
                            CustomXDocument = xDoc.ToString()
                        }),
                                        response =>
                                            {
                                                if (response != null)
                                                {
                                                    if (response.Success)
                                                    {
                                                        Helpers.StatusMessageHelper.Show(Helper.GetTextOptionsText(Service.Contracts.BackOffice.TextBindingName.SaveSuccess),
                                                                                         ApplicationStatus.Idle);
                                                        LoadReportTemplates();
                                                    }
                                                    else
                                                    {
                                                        Helpers.StatusMessageHelper.Show(response.FailureInformation,
                                                                                         ApplicationStatus.Idle);
                                                    }
                                                }
                                            }, this);
                }
                catch (Exception ex)
                {
                    Helpers.StatusMessageHelper.Show(ex.Message, ApplicationStatus.Warning);
                }
            }
        }

        private void Initialize()
        {
            // A new template collection replaces the bound list, so callers must run
            // LoadReportTemplates afterwards to fill it again.
            ReportTemplates = new ObservableCollection<TemplateDataViewModel>();
            ClearData();
        }

        private void InitializeOutputList()
        {
            // Appends the default yard to the YardIds that ClearData just replaced, so the screen
            // starts with that yard selected.
            YardName = YardOptions.YardName;
            YardIds.Add(YardOptions.YardId);
            // List order matters: ClearData selects the first entry, Text, as the default format.
            OutputSelectionList = new ObservableCollection<OutputSelectionViewModel>
                                      {
                                          new OutputSelectionViewModel
                                              {
                                                  CodeValue = SelectionOutputType.Text,
                                                  Description = "Text"
                                              },
                                          new OutputSelectionViewModel
                                              {
                                                  CodeValue = SelectionOutputType.TextWithFixedFields,
                                                  Description = "Text With Fixed Fields"
                                              },
                                          new OutputSelectionViewModel
                                              {
                                                  CodeValue = SelectionOutputType.Excel,
                                                  Description = "Excel Spreadsheet(.xls)"
                                              },
                                          new OutputSelectionViewModel
                                              {
                                                  CodeValue = SelectionOutputType.CSV,
                                                  Description = "Comma delimited CSV(.csv)"
                                              },
                                          new OutputSelectionViewModel
                                              {
                                                  CodeValue = SelectionOutputType.XML,
                                                  Description = "Xml Output(.xml)"
                                              }
                                      };
        }

        private bool IsValid()
        {
            // Checks in order that a format is chosen, that at least one field exists and that an
            // output path is set. It shows a message and stops at the first failure. File name and
            // FTP settings are not checked here.
            if (SelectedOutputList == null)
            {
                Helpers.MessageBoxHelper.Show("Please select a report Output Format", "Invalid parameters",
                                              MessageBoxButtons.OK, MessageBoxImages.Exclamation);
                return false;
            }
            if (SelectedReportFields.Count <= 0)
            {
                Helpers.MessageBoxHelper.Show("No report fields have been added.", "Invalid parameters",
                                              MessageBoxButtons.OK, MessageBoxImages.Exclamation);
                return false;
            }
            if (string.IsNullOrEmpty(OutputFilePath))
            {
                Helpers.MessageBoxHelper.Show(
                    "Please browse to an Output Path and select an Output Format(.txt, .csv, .xls)", "Empty File Path",
                    MessageBoxButtons.OK, MessageBoxImages.Exclamation);
                return false;
            }

            return true;
        }

        private void LoadBaseActions()
        {
            // Appended after the tab-specific actions. The property-bound actions are recreated
            // each time a tab is selected, so bindings receive new instances.
            Actions.Add(new ViewAction("Save Settings", false,
                                       (a, o) => SaveTemplateSettings(),
                                       (a, o) => SelectedTemplate != null, "", "", "", 0, false, false,
                                       ViewActionSignificance.Default, null, "CODE.Framework-Icon-Save"));
            Actions.Add(new CloseCurrentViewAction(this));

            BrowseOutputFilePathAction = new ViewAction("Browse...", false, (action, o) =>
                BrowseFilePath(),
                                                        (a, o) => IsActive);

            // Has no enabled predicate, so Select Template is always clickable.
            // LoadSelectedTemplate returns at once when no template is selected.
            SelectTemplateAction = new ViewAction("Select Template", false, (a, o) => LoadSelectedTemplate());

            SelectReportFieldsAction = new ViewAction("Fields", secure: false,
                                                      action: (action, o) => EditFields(),
                                                      isEnabled: (a, o) => IsActive);

            AddNewTemplateAction = new ViewAction(Helper.GetTextOptionsText(Service.Contracts.BackOffice.TextBindingName.AddNew), secure: false,
                                                  action: (action, o) => AddNewTemplate());

            DeleteTemplateAction = new ViewAction(Helper.GetTextOptionsText(Service.Contracts.BackOffice.TextBindingName.DeleteTemplate), secure: false,
                                                  action: (action, o) => DeleteSelectedTemplateRequest(),
                                                  isEnabled: (a, o) => IsActive);
            TestConnectionAction = new ViewAction("Test Connection", secure: false,
                                                  action: (action, o) => TestFtpConnection(),
                                                  isEnabled: (a, o) => IsActive);
            SelectYardCommand = new ViewAction("Pick yard(s)", secure: false,
                                               action: (action, o) => GetYard(),
                                               isEnabled: (a, o) => IsActive);
            SelectAllYardCommand = new ViewAction("Select All", secure: false,
                                               action: (action, o) => GetAllYards(),
                                               isEnabled: (a, o) => IsActive);
            GetNextLogPageCommand = new ViewActionLite(LoadLogCollection);
        }

        private void LoadEmailActions()
        {
            // Each tab loader clears the list, adds its own actions, appends the shared ones and
            // then refreshes their enabled state.
            Actions.Clear();
            Actions.Add(new ViewAction("Edit Email Lists", false,
                                      (a, o) => EditEmailLookup(),
                                      (a, o) => IsActive, "", "", "", 0, false, false,
                                      ViewActionSignificance.Default, null, "CODE.Framework-Icon-Edit"));
            LoadBaseActions();
            RefreshActions();
        }

        private void LoadGeneralActions()
        {
            Actions.Clear();
            Actions.Add(new ViewAction("Ticket Correction", false,
                                       (a, o) => OpenTicketValidation(),
                                       (a, o) => SelectedTemplate != null, "", "", "", 0, false, false,
                                       ViewActionSignificance.Default, null, "CODE.Framework-Icon-Repair"));
            Actions.Add(new ViewAction("Create Output", false,
                                       (a, o) => CreateOutputAsync(),
                                       (a, o) => IsActive, "", "", "", 0, false, false,
                                       ViewActionSignificance.Default, null, "CODE.Framework-Icon-Go"));

            LoadBaseActions();
            RefreshActions();
        }

        private void LoadReportFieldsForSelectedTemplate()
        {
            // Clears in place, after the SelectedTemplate setter has already replaced the
            // collection through ClearData.
            SelectedReportFields.Clear();
            if (SelectedTemplate == null || SelectedTemplate.Id == Guid.Empty)
            {
                return;
            }

            // A synchronous service call. Each returned field and its detail are mapped into new
            // client objects before being added.
            var fieldResponse = GetReportFieldsByTemplate
                (new GetReportFieldsByTemplateRequest
                     {
                         ReportTemplateId = SelectedTemplate.Id
                     });

            if (fieldResponse.Success)
            {
                foreach (var field in fieldResponse.ReportFields)
                {
                    var fieldInformation = new ReportFieldInformation();
                    Mapper.Map(field, fieldInformation);
                    Mapper.Map(field.ReportFieldDetail, fieldInformation.ReportFieldDetail);
                    SelectedReportFields.Add(fieldInformation);
                }
            }
            else
            {
                // Any service failure is shown as this one message, and the field list is left
                // empty.
                Helpers.StatusMessageHelper.Show("No selected fields for this template",
                                                 ApplicationStatus.Faulted);
            }
        }

        private void LoadReportTemplates()
        {
            // Requests templates without a TemplateId. SetReportTemplates then keeps only those
            // matching the screen's template type.
            AsyncWorker.Execute(
                () => GetReportTemplate(new GetReportTemplateRequest
                                            {
                                            }),
                response =>
                    {
                        if (response == null)
                        {
                            return;
                        }
                        if (response.Success)
                        {
                            SetReportTemplates(response.TemplateList);
                        }
                        else
                        {
                            Helpers.StatusMessageHelper.Show(response.FailureInformation,
                                                             ApplicationStatus.Warning);
                        }
                    });
        }

        private void LoadSelectedTemplate()
        {
            if (SelectedTemplate == null)
            {
                return;
            }
            // Suppresses manual-change tracking while saved values are copied in, and restarts log
            // paging.
            _isTemplateLoading = true;
            _hasDateBeenManuallyChanged = false;
            _page = 1;
            var templateRequest = new GetReportTemplateRequest
                                      {
                                          TemplateId =
                                              SelectedTemplate.Id
                                      };
            // A synchronous service call on the UI thread. A failure or missing template falls
            // back to today's transfer date and an empty path.
            var templateResponse = GetReportTemplate(templateRequest);

            if (templateResponse.Success && templateResponse.TemplateSelected != null)
            {
                TransferDate = Convert.ToDateTime(templateResponse.TemplateSelected.TransferDate).Date;
                IsKeepSameFileSelected = templateResponse.TemplateSelected.KeepSameFileName;

                OutputFilePath = templateResponse.TemplateSelected.TransferFilePath;
                if (templateResponse.TemplateSelected.SelectedFileType != null)
                {
                    // Maps the stored format code to the matching entry in OutputSelectionList.
                    // Assigning it also updates the visibilities and OutputType.
                    switch (
                        (SelectionOutputType)templateResponse.TemplateSelected.SelectedFileType.Value
                        )
                    {
                        case SelectionOutputType.Text:
                            SelectedOutputList =
                                OutputSelectionList.Single(x => x.CodeValue == SelectionOutputType.Text);
                            break;

                        case SelectionOutputType.TextWithFixedFields:
                            SelectedOutputList =
                                OutputSelectionList.Single(
                                    x => x.CodeValue == SelectionOutputType.TextWithFixedFields);
                            break;

                        case SelectionOutputType.Excel:
                            SelectedOutputList =
                                OutputSelectionList.Single(x => x.CodeValue == SelectionOutputType.Excel);
                            break;

                        case SelectionOutputType.CSV:
                            SelectedOutputList =
                                OutputSelectionList.Single(x => x.CodeValue == SelectionOutputType.CSV);
                            break;

                        case SelectionOutputType.XML:
                            SelectedOutputList =
                                OutputSelectionList.Single(x => x.CodeValue == SelectionOutputType.XML);
                            break;
                    }
                }

                if (templateResponse.TemplateSelected.SelectedFieldDelimiter != null)
                {
                    FieldDelimiter =
                        (FieldDelimiters)templateResponse.TemplateSelected.SelectedFieldDelimiter.Value;
                }
                if (templateResponse.TemplateSelected.EnclosedFieldDelimiter != null)
                {
                    EnclosedDelimiters =
                        (EnclosedDelimiters)templateResponse.TemplateSelected.EnclosedFieldDelimiter.Value;
                }

                EnclodeFieldsCharacter = templateResponse.TemplateSelected.EnclosedFieldDelimiterCharacter;

                // Runs after the explicit assignments above, so any same-named properties on the
                // saved template overwrite those values.
                Mapper.Map(templateResponse.TemplateSelected, this);

                // Sets the start to the saved end date. A saved range type applied below can still
                // move those dates through SetPosiPayRange.
                SetDates(templateResponse);
                SetYards(templateResponse.TemplateSelected.Yards);

                if (templateResponse.TemplateSelected.PosiPayReportRange.HasValue)
                {
                    // The setter calls SetPosiPayRange. Date_Range resets the dates to today,
                    // overriding SetDates, and Check_Number_Range reloads CheckNumbers from the
                    // service on top of those built by SetYards.
                    PosiPayReportRange = (PosiPayReportRangeType) templateResponse.TemplateSelected.PosiPayReportRange.Value;
                }
                
                EmailListCollection =
                    templateResponse.TemplateSelected.EmailListInformationList
                                    .ConvertToObservableType<EmailListInformation, EmailListModel>();
                // Unless the template keeps the same file name, the name is blanked so a fresh one
                // must be entered before generating.
                if (!IsKeepSameFileSelected)
                {
                    ReportFileName = string.Empty;
                }
            }
            else
            {
                TransferDate = DateTime.Now.Date;
                IsKeepSameFileSelected = false;
                OutputFilePath = string.Empty;
            }

            _isTemplateLoading = false;
        }

        private void LoadTabItems()
        {
            TabItems = new ObservableCollection<GovernmentReportTabItem>
                           {
                               new GovernmentReportTabItem
                                   {
                                       TabType = GovernmentTabType.General,
                                       Text1 = "General",
                                       Brush = "TabBrush"
                                   },
                               new GovernmentReportTabItem
                                   {
                                       TabType = GovernmentTabType.TransferDetail,
                                       Text1 = "Transfer Detail",
                                       Brush = "TabBrush"
                                   },
                               new GovernmentReportTabItem
                                   {
                                       TabType = GovernmentTabType.Email,
                                       Text1 = "Email",
                                       Brush = "TabBrush"
                                   }
                           };
            // Selecting the General tab runs SetView, which sets the view path and builds the
            // actions.
            SelectedTabItem = TabItems.First(t => t.TabType == GovernmentTabType.General);
        }

        private void LoadTransferDetailActions()
        {
            Actions.Clear();
            Actions.Add(new ViewAction("Create Output", false,
                                       (a, o) => CreateOutputAsync(),
                                       (a, o) => IsActive, "", "", "", 0, false, false,
                                       ViewActionSignificance.Default, null,
                                       "CODE.Framework-Icon-Download"));
            Actions.Add(new ViewAction("Copy Template", false,
                                       (a, o) => CopyTemplate(),
                                       (a, o) => IsActive, "", "", "", 0, false, false,
                                       ViewActionSignificance.Default, null, "CODE.Framework-Icon-Copy"));
            Actions.Add(new ViewAction("Export Template", false,
                                       (a, o) => ExportTemplate(),
                                       (a, o) => IsActive, "", "", "", 0, false, false,
                                       ViewActionSignificance.Default, null, "CODE.Framework-Icon-Go"));
            Actions.Add(new ViewAction("Import Template", false,
                                       (a, o) => ImportTemplate(),
                                       null, "", "", "", 0, false, false,
                                       ViewActionSignificance.Default, null, "CODE.Framework-Icon-Import"));

            LoadBaseActions();
            RefreshActions();
        }

        private void OpenTicketValidation()
        {
            // Only the first selected yard is passed, together with the exemption flags and the
            // date range without times.
            Controller.Action("Validation", "TicketCorrection", new { YardId = YardIds.FirstOrDefault(), ExcludeCustomersExemptFromCity = ExcludeCustomersExemptFromCity, ExcludeCustomersExemptFromState = ExcludeCustomersExemptFromState, ExcludeExemptCommodities = ExcludeExemptCommodities, StartDate = StartDate, EndDate = EndDate });
        }

        private void OutputReportToCsvFile(IEnumerable<string> reportRows, string strFilePath)
        {
            try
            {
                var lineIndex = 0;
                foreach (var line in reportRows)
                {
                    // When headers are off, the first row is skipped. Each remaining row is
                    // appended with its own call to the existing file.
                    if (IsCsvNoHeaders && lineIndex == 0)
                    {
                        lineIndex++;
                        continue;
                    }

                    Helper.WriteTextToExistingFile(strFilePath, line);
                    lineIndex++;
                }
            }
            catch
            {
                // Shows a message and rethrows, so CreateOutput turns the failure into an
                // unsuccessful response.
                Helpers.MessageBoxHelper.Show("Could not create CSV File", "CSV File Error",
                                              MessageBoxButtons.OK, MessageBoxImages.Hand);
                throw;
            }
        }

        private void OutputReportToExcelFile(List<string> data, string name)
        {
            // Converts the rows to a table with ToDataTable, then fills a new workbook through
            // Excel interop, so Excel must be installed where this runs.
            var dt = ToDataTable(data);
            var exceObj = new Microsoft.Office.Interop.Excel.Application();
            exceObj.Workbooks.Add(Type.Missing);

            dynamic workSheet = exceObj.ActiveSheet;

            try
            {
                for (var i = 0; i < dt.Columns.Count; i++)
                {
                    // Excel cells are 1-based. Column names go in row 1 and data row i goes in row
                    // i + 2, so the table's first value lands in cell [2,1].
                    workSheet.Cells[1, i + 1] = dt.Columns[i].ColumnName;
                }

                for (var i = 0; i < dt.Rows.Count; i++)
                {
                    for (var j = 0; j < dt.Columns.Count; j++)
                    {
                        workSheet.Cells[i + 2, j + 1] = dt.Rows[i][j].ToString();
                    }
                }

                workSheet.SaveAs(name);
            }
            finally
            {
                // Quits Excel and releases the interop objects, then forces a collection so the
                // Excel process can exit.
                exceObj.Quit();
                if (exceObj != null)
                {
                    Marshal.ReleaseComObject(exceObj);
                }

                if (workSheet != null)
                {
                    Marshal.ReleaseComObject(workSheet);
                }

                GC.Collect();
            }
        }

        private void OutputReportToTextFile(IEnumerable<string> reportRows, string delimited, string enclosedFields,
                                            bool exportcolumnsheader, string file)
        {

            // Overwrites the file using the system default encoding.
            using (var outfile = new StreamWriter(file, false, Encoding.Default))
            {
                var lineIndex = 0;
                foreach (var line in reportRows)
                {
                    if (exportcolumnsheader == false && lineIndex == 0)
                    {
                        lineIndex++;
                        continue;
                    }
                    // Replaces every quote and every comma, including commas inside values. For
                    // example, "A,B","C" with a tab delimiter and no enclosing character becomes
                    // A, B and C separated by tabs.
                    var newLine = line.Replace("\"", enclosedFields);
                    newLine = newLine.Replace(",", delimited);
                    outfile.WriteLine(newLine);
                    lineIndex++;
                }
            }
        }

        private void OutputReportToXmlFile(string xml, string filePath)
        {
            var doc = new XmlDocument();
            // A null resolver keeps external resources named in the document from being fetched
            // while it loads. The service's XML is then saved unchanged to the file.
            doc.XmlResolver = null;
            doc.LoadXml(xml);

            doc.Save(filePath);
        }

        private static PosiPayCheckTransferResponse PosiPayCheckTransfer(PosiPayCheckTransferRequest request)
        {
            var response =
                   (new ServiceHelper().Call<IBackOfficeService>(
                       service => service.PosiPayCheckTransfer(request)) as PosiPayCheckTransferResponse ??
                   ServiceHelper.PopulateNullResponse<PosiPayCheckTransferResponse>());
            return response;
        }

        private BaseResponse Process()
        {
            var response = new BaseResponse();
            // Dequeues and runs the steps in order and returns the first failed response. For
            // example, if the upload fails, the range save and log entry are skipped. Otherwise it
            // returns the last step's response.
            BuildProcessCalls();
            if (ProcessCalls != null)
                do
                {
                    Func<BaseResponse> temp;
                    if (ProcessCalls.TryDequeue(out temp))
                    {
                        response = temp();
                        if (!response.Success)
                        {
                            return response;
                        }
                    }
                } while (ProcessCalls.Any());

            return response;
        }

        private void RefreshActions()
        {
            // Re-evaluates the enabled state of the tab actions and of each separately bound
            // action. LoadBaseActions must have created those actions first.
            this.InvalidateAllActions();
            BrowseOutputFilePathAction.InvalidateCanExecute();
            SelectTemplateAction.InvalidateCanExecute();
            SelectReportFieldsAction.InvalidateCanExecute();
            AddNewTemplateAction.InvalidateCanExecute();
            DeleteTemplateAction.InvalidateCanExecute();
            TestConnectionAction.InvalidateCanExecute();
            SelectYardCommand.InvalidateCanExecute();
            SelectAllYardCommand.InvalidateCanExecute();
        }

        private BaseResponse SaveGovernmentReportTransferDateRange()
        {
            // Saves the run's combined start and end as the selected template's range, as queued
            // when the user answers Yes.
            return SaveGovernmentReportTransferDateRange(new SaveGovernmentReportTransferDateRangeRequest
            {
                TemplateId = SelectedTemplate.Id,
                StartDate = StartDateTime,
                EndDate = EndDateTime
            });
        }

        private static SaveGovernmentReportTransferDateRangeResponse SaveGovernmentReportTransferDateRange(SaveGovernmentReportTransferDateRangeRequest request)
        {
            var response =
                   (new ServiceHelper().Call<IBackOfficeService>(
                       service => service.SaveGovernmentReportTransferDateRange(request)) as
                       SaveGovernmentReportTransferDateRangeResponse ??
                   ServiceHelper.PopulateNullResponse<SaveGovernmentReportTransferDateRangeResponse>());
            return response;
        }

        private void SaveTemplateSettings()
        {
            // Requires an output format and a path. Other fields are sent as they are.
            if (SelectedOutputList == null || string.IsNullOrEmpty(OutputFilePath))
            {
                Helpers.StatusMessageHelper.Show("Ensure an Output Category And File Path is Selected",
                                                 ApplicationStatus.Faulted);
                return;
            }

            // The nested initializer has no new, so it sets properties on the TemplateToSave
            // instance the request already holds. TransferDate is stamped with the current time.
            var request = new SaveTemplateSettingsRequest
                              {
                                  TemplateToSave =
                                      {
                                          Id = SelectedTemplate.Id,
                                          TemplateName = SelectedTemplate.TemplateName,
                                          TemplateType = (int) TemplateType,
                                          KeepSameFileName = IsKeepSameFileSelected,
                                          TransferFilePath = OutputFilePath,
                                          TransferDate = DateTime.Now,
                                          SelectedFileType = Convert.ToInt32(SelectedOutputList.CodeValue),
                                          SelectedFieldDelimiter =
                                              Convert.ToInt32(FieldDelimiter),
                                          EnclosedFieldDelimiter =
                                              Convert.ToInt32(EnclosedDelimiters),
                                          EnclosedFieldDelimiterCharacter =
                                              EnclodeFieldsCharacter,
                                          UserName = UserName,
                                          EmailListInformationList =
                                              EmailListCollection.ConvertListType
                                              <EmailListModel, EmailListInformation>()
                                      }
                              };
            foreach (var yardId in YardIds)
            {
                request.TemplateToSave.Yards.Add(new TemplateYardInformation {Id = yardId});
            }

            // Copies check ranges onto matching yards by id. Ranges for yards no longer in YardIds
            // are skipped.
            if (CheckNumbers != null && CheckNumbers.Any())
            {
                foreach (var no in CheckNumbers)
                {
                    var yardToUpdate =
                        request.TemplateToSave.Yards.FirstOrDefault(i => i.Id == no.Info.Id);
                    if (yardToUpdate == null)
                    {
                        continue;
                    }

                    yardToUpdate.StartCheckNumber = no.Info.StartCheckNumber;
                    yardToUpdate.EndCheckNumber = no.Info.EndCheckNumber;
                }
            }

            // Runs after the explicit assignments, so same-named view model properties overwrite
            // them on the saved template.
            Mapper.Map(this, request.TemplateToSave);
            if (PosiPayReportRange.HasValue)
            {
                request.TemplateToSave.PosiPayReportRange = (int) PosiPayReportRange.Value;
            }

            AsyncWorker.Execute(() => SaveTemplateSettings(request),
                                response =>
                                    {
                                        if (response.Success)
                                        {
                                            Helpers.StatusMessageHelper.Show(Helper.GetTextOptionsText(Service.Contracts.BackOffice.TextBindingName.SaveSuccess),
                                                                             ApplicationStatus.Idle);
                                        }
                                        else
                                        {
                                            Helpers.StatusMessageHelper.Show(response.FailureInformation,
                                                                             ApplicationStatus.Warning);
                                        }
                                    }, this);
        }

        private static SaveTemplateSettingsResponse SaveTemplateSettings(SaveTemplateSettingsRequest request)
        {
            var response =
                   (new ServiceHelper().Call<IBackOfficeService>(
                       service => service.SaveTemplateSettings(request)) as SaveTemplateSettingsResponse ??
                   ServiceHelper.PopulateNullResponse<SaveTemplateSettingsResponse>());
            return response;
        }

        private void SetDates(GetReportTemplateResponse response)
        {
            // The next start equals the saved end date and time, so consecutive runs meet without
            // a gap. Without a saved end, only the start day changes and the current start time is
            // kept. The end moves to the end of today.
            if (response.TemplateSelected.EndDate != null)
            {
                StartDate = response.TemplateSelected.EndDate.Value;
                StartTime = response.TemplateSelected.EndDate.Value;
            }
            else
            {
                StartDate = DateHelper.GetStartOfDay(DateTime.Now);
            }
            EndDate = DateHelper.GetEndOfDay(DateTime.Now);
            EndTime = DateHelper.GetEndOfDay(DateTime.Now);
        }

        private void SetDates()
        {
            // Uses the first tile, the same position where new runs are inserted. For example, a
            // log ending on day D gives a start of D+1 at start of day and an end at the end of
            // today.
            if (LogCollection != null && LogCollection.Any())
            {
                var selected = LogCollection.FirstOrDefault();
                if (selected != null)
                {
                    StartDate = selected.EndDate.AddDays(1);
                    StartTime = DateHelper.GetStartOfDay(StartDate);
                    EndDate = DateHelper.GetEndOfDay(DateTime.Now);
                    EndTime = DateHelper.GetEndOfDay(DateTime.Now);
                }
            }
        }

        private void SetEmailLists(IEnumerable<EmailListButton> emailListCollection)
        {
            var list = emailListCollection.ConvertToObservableType<EmailListButton, EmailListModel>();
            EmailListCollection = list;
        }

        private void SetHasDateBeenManuallyChanged()
        {
            // Only auto-run templates track manual changes, and never while a template is loading.
            if (IsAutoRun && !_isTemplateLoading)
            {
                _hasDateBeenManuallyChanged = true;
            }
        }

        private void SetLogCollection(IEnumerable<GovernmentReportGenerationLogInformation> logInformationList)
        {

            // Page 1 replaces the tiles and later pages append, which gives the screen its
            // infinite-scroll paging.
            if (_page == 1)
            {
                LogCollection.SafeClear();
            }

            var logCollection = logInformationList.ConvertToObservableType<GovernmentReportGenerationLogInformation, GovernmentReportGenerationLogTile>();
            LogCollection.AddRange(logCollection);
            NotifyChanged("LogCollection");
        }

        private void SetPosiPayRange()
        {
            // Check_Number_Range fetches ranges and returns early. Date_Range and null both fall
            // through to the date reset at the end.
            switch (PosiPayReportRange)
            {
                case PosiPayReportRangeType.Date_Range:
                    break;

                case PosiPayReportRangeType.Check_Number_Range:
                    // Falls back to the default yard so the request always carries at least one
                    // yard.
                    if (!YardIds.Any())
                    {
                        YardIds.Add(YardOptions.YardId);
                    }

                    var response = GetCheckDatesForPosiPay(new GetCheckNumbersForPosiPayRequest
                    {
                        YardIds = YardIds.ToList()
                    });

                    if (response.Success)
                    {
                        // Replaces CheckNumbers with one row per returned yard. Each row starts at
                        // the last untransferred check and ends at the latest check.
                        CheckNumbers = new ObservableCollection<TemplateYardDataViewModel>();
                        foreach (var number in response.Numbers)
                        {
                            var info = new TemplateYardInformation
                            {
                                Id = number.YardId,
                                Name = number.YardName,
                                StartCheckNumber = number.LastCheckNotTransferred,
                                EndCheckNumber = number.LatestCheck
                            };

                            var model = new TemplateYardDataViewModel
                            {
                                Info = info
                            };

                            CheckNumbers.Add(model);
                        }
                        NotifyChanged("CheckNumbers");
                    }
                    else
                    {
                        Helpers.MessageBoxHelper.Show(response.FailureInformation, "");
                    }
                    return;
            }

            // The date setters keep the current time of day, so only the day part of these values
            // applies. For example, the end's 23:59:59 reaches EndDateTime only if EndTime already
            // holds it.
            StartDate = DateTime.Now.Date;
            EndDate = DateTime.Now.Date.AddDays(1).AddSeconds(-1);
        }

        private void SetReportTemplates(IEnumerable<TemplateInformation> templateInformationCollection)
        {
            if (templateInformationCollection != null)
            {
                // Keeps only templates of the screen's type, ordered by name. A null list leaves
                // the current templates unchanged.
                ReportTemplates =
                    templateInformationCollection.Where(x => x.TemplateType == (int) _selectedTemplateType).OrderBy(t => t.TemplateName).
                        ConvertToObservableType<TemplateInformation, TemplateDataViewModel>();
            }
        }

        private void SetView()
        {
            if (SelectedTabItem == null)
            {
                return;
            }
            // Unknown tab types return without changing the view or the actions.
            switch (SelectedTabItem.TabType)
            {
                default:
                    return;
                case GovernmentTabType.General:
                    MainView = "Template/General";
                    LoadGeneralActions();
                    break;
                case GovernmentTabType.TransferDetail:
                    MainView = "Template/TransferDetail";
                    LoadTransferDetailActions();
                    break;
                case GovernmentTabType.Email:
                    MainView = "Template/Email";
                    LoadEmailActions();
                    break;
            }
        }

        private void SetVisibilityForTextAndCsvReport()
        {
            // This method only sets IsFixedLength to true. Switching back to Text or CSV leaves it
            // unchanged.
            if (SelectedOutputList.CodeValue == SelectionOutputType.Excel ||
                SelectedOutputList.CodeValue == SelectionOutputType.XML ||
                SelectedOutputList.CodeValue == SelectionOutputType.TextWithFixedFields)
            {
                IsFixedLength = true;
            }

            IsCsvSelected = SelectedOutputList.CodeValue == SelectionOutputType.CSV
                                ? Visibility.Visible
                                : Visibility.Collapsed;
            IsTextSelected = SelectedOutputList.CodeValue == SelectionOutputType.Text
                                 ? Visibility.Visible
                                 : Visibility.Collapsed;
            IsXmlSelected = SelectedOutputList.CodeValue == SelectionOutputType.XML
                                ? Visibility.Visible
                                : Visibility.Collapsed;
        }

        private void SetYards(IEnumerable<TemplateYardInformation> yards)
        {
            YardIds.SafeClear();
            YardName = string.Empty;
            // Materializes the input once. One yard shows its name, several show a generic label,
            // and yards with a start check number are appended to any existing CheckNumbers
            // without notification.
            var allYards = yards as TemplateYardInformation[] ?? yards.ToArray();

            var hasManyYards = allYards.Count() > 1;
            foreach (var yard in allYards)
            {
                YardIds.Add(yard.Id);
                if (!hasManyYards)
                {
                    YardName = yard.Name;
                }
                if (yard.StartCheckNumber != null)
                {
                    CheckNumbers = CheckNumbers ?? new ObservableCollection<TemplateYardDataViewModel>();
                    CheckNumbers.Add(new TemplateYardDataViewModel {Info = yard});
                }
            }

            if (hasManyYards)
            {
                YardName = "Many Yards";
            }

            // When the template has no yards, the default yard and its name are used.
            if (!YardIds.Any())
            {
                YardIds.Add(YardOptions.YardId);
                YardName = YardOptions.YardName;
            }
        }

        private void SftpCallback(ulong obj)
        {
        }

        private void TestFtpConnection()
        {
            try
            {
                // Tests the settings the same way the upload connects. For SFTP it opens and
                // closes a session. For FTP it lists the directory. Any exception gives one
                // generic failure message.
                var uriString = HostIp.Trim();
                if (IsSecureFtp)
                {
                    if (PortNumber == 0)
                    {
                        PortNumber = 22;
                    }

                    if (uriString.StartsWith("sftp://"))
                    {
                        uriString = uriString.Substring(7, uriString.Length - 7);
                    }

                    using (var sftp = new SftpClient(uriString, PortNumber, UserName, Password))
                    {
                        sftp.Connect();
                        sftp.Disconnect();
                    }
                    Helpers.MessageBoxHelper.Show("SFTP successfully connected", "SFTP Test Connection");
                }
                else
                {
                    if (PortNumber == 0)
                    {
                        PortNumber = 21;
                    }
                    if (!uriString.StartsWith("ftp://"))
                    {
                        uriString = string.Format("ftp://{0}", uriString);
                    }

                    // Builds the URI as host:port and lists the directory. Only reaching the
                    // response counts as success.
                    var request =
                        (FtpWebRequest) WebRequest.Create(string.Format("{0}:{1}", uriString, PortNumber));
                    request.Method = WebRequestMethods.Ftp.ListDirectory;
                    request.Credentials = new NetworkCredential(UserName, Password);

                    request.GetResponse();
                    Helpers.MessageBoxHelper.Show("FTP successfully connected", "FTP Test Connection");
                }
            }
            catch
            {
                Helpers.MessageBoxHelper.ShowError("Connection Failed. Please re-try with proper credentials",
                                                   "Connection Error");
            }
        }

        public DataTable ToDataTable(IList<string> data)
        {
            var dt = new DataTable();
            // Works on a copy, so removing the header does not change the caller's list.
            data = data.ToList();

            var columnData = data.FirstOrDefault();
            if (columnData != null)
            {
                data.Remove(columnData);
                // The header loses its last two characters, is split on commas and has its quotes
                // stripped. For example, "X","Y", gives columns X and Y.
                columnData = columnData.Trim().Substring(0, columnData.Length - 2);
                string[] columnsInData = columnData.Split(new[] {','});
                foreach (var s in columnsInData)
                {
                    var value = s.Replace("\"", "");
                    dt.Columns.Add(value);
                }
            }

            foreach (var s in data)
            {
                // Each row loses its first character and last two, its tildes are removed, and
                // then "," between values becomes the split marker. For example, "A","B", gives
                // the values A and B.
                var rowData = s.Remove(0, 1);
                rowData = rowData.Trim().Substring(0, rowData.Length - 2);
                rowData = rowData.Replace("~", "");
                var toReplace = string.Format("{0},{0}", "\"");
                rowData = rowData.Replace(toReplace, "~");
                dt.Rows.Add(rowData.Split('~'));
            }

            return dt;
        }

        /// <summary>
        /// Turns each table into a header row of column names followed by its data rows, all as
        /// string cells, keyed by table name for Create. ToDictionary throws if two tables share a
        /// name.
        /// </summary>
        private static Dictionary<string, List<OpenXmlElement>> ToSheets(DataSet ds)
        {
            return
                ds.Tables.OfType<DataTable>().Select(dt => new
                                                               {
                                                                   dt.TableName,
                                                                   Content = new List<OpenXmlElement>(

                                                                       new List<OpenXmlElement>
                                                                           {
                                                                               new Row(
                                                                                   dt.Columns.OfType<DataColumn>()
                                                                                     .Select(d => new Cell
                                                                                                      {
                                                                                                          CellValue
                                                                                                              = new
                                                                                                                    CellValue
                                                                                                                    (
                                                                                                                    d.
                                                                                                                        ColumnName
                                                                                                                    ),
                                                                                                          DataType
                                                                                                              =
                                                                                                              CellValues
                                                                                                              .
                                                                                                              String
                                                                                                      }))
                                                                           }.Union(dt.Rows.OfType<DataRow>().Select(
                                                                               dr => new Row(
                                                                                         dr.ItemArray.Select(dc => new
                                                                                                                       Cell
                                                                                                                       {
                                                                                                                           CellValue
                                                                                                                               =
                                                                                                                               new
                                                                                                                               CellValue
                                                                                                                               (dc
                                                                                                                                    .
                                                                                                                                    ToString
                                                                                                                                    ()),
                                                                                                                           DataType
                                                                                                                               =
                                                                                                                               CellValues
                                                                                                                               .
                                                                                                                               String
                                                                                                                       }))
                                                                                   )))
                                                               }).ToDictionary(p => p.TableName, p => p.Content);
        }

        private static UpdateDatabaseBaseDataResponse UpdateDatabaseBaseData(UpdateDatabaseBaseDataRequest request)
        {
            var response =
                   (new ServiceHelper().Call<IBackOfficeService>(
                       service => service.UpdateDatabaseBaseData(request)) as UpdateDatabaseBaseDataResponse ??
                   ServiceHelper.PopulateNullResponse<UpdateDatabaseBaseDataResponse>());
            return response;
        }

        private string UpdateExtensionOfBrowseFilePath(string fileName)
        {
            // Only applies when an output path is set. A name with a dot anywhere is kept as it
            // is. Otherwise the format's extension is added, so RPT becomes RPT.csv for CSV
            // output.
            if (!String.IsNullOrEmpty(OutputFilePath))
            {
                if (fileName.Contains("."))
                {
                    return fileName;
                }

                try
                {
                    switch (SelectedOutputList.CodeValue)
                    {

                        case SelectionOutputType.Text:
                            fileName = Path.ChangeExtension(fileName, ".txt");
                            break;
                        case SelectionOutputType.TextWithFixedFields:
                            fileName = Path.ChangeExtension(fileName, ".txt");
                            break;
                        case SelectionOutputType.Excel:
                            fileName = Path.ChangeExtension(fileName, ".xls");
                            break;
                        case SelectionOutputType.CSV:
                            fileName = Path.ChangeExtension(fileName, ".csv");
                            break;
                        case SelectionOutputType.XML:
                            fileName = Path.ChangeExtension(fileName, ".xml");
                            break;
                    }
                }
                catch
                {
                    // Path.ChangeExtension throws on invalid path characters, so the name falls
                    // back to temp.txt and the user is told.
                    fileName = "temp.txt";
                    Helpers.MessageBoxHelper.ShowError(
                        "There is an invalid charactor in the file name, the file name has been changed to temp.txt",
                        "Invalid Character");
                }
            }
            return fileName;
        }

        private BaseResponse UploadFiletoFtp()
        {

            var response = new BaseResponse();
            // Without FTP transmission the step succeeds at once, so Process moves on to the later
            // steps.
            if (!IsTransmitViaFtp)
            {
                response.Success = true;
                return response;
            }
            try
            {

                var extension = GetExtension();
                var fileName = TempReportFileName;
                // If the written name has no dot, the name is rebuilt from ReportFileName and the
                // format's extension.
                if (!fileName.Contains("."))
                {
                    fileName = string.Format("{0}.{1}", ReportFileName, extension);
                }

                var fullFilePath = Path.Combine(OutputFilePath, fileName);
                var uriString = HostIp.Trim();
                if (IsSecureFtp)
                {
                    if (PortNumber == 0)
                    {
                        PortNumber = 22;
                    }

                    if (uriString.StartsWith("sftp://"))
                    {
                        uriString = uriString.Substring(7, uriString.Length - 7);
                    }

                    using (var sftp = new SftpClient(uriString, PortNumber, UserName, Password))
                    {
                        sftp.ErrorOccurred += client_ErrorOccurred;
                        sftp.HostKeyReceived += ClientOnHostKeyReceived;
                        sftp.Connect();
                        using (var fileStream = new FileStream(fullFilePath, FileMode.Open, FileAccess.Read))
                        {
                            // Uploads under the bare file name, relative to the SFTP session's
                            // working directory.
                            sftp.UploadFile(fileStream, Path.GetFileName(fullFilePath), SftpCallback);
                        }
                        sftp.Disconnect();
                    }
                }
                else
                {
                    if (PortNumber == 0)
                    {
                        PortNumber = 21;
                    }
                    if (!uriString.StartsWith("ftp://"))
                    {
                        uriString = string.Format("ftp://{0}", HostIp);
                    }

                    using (var fileStream = new FileStream(fullFilePath, FileMode.Open, FileAccess.Read))
                    {
                        // The target is host:port/file name. The local file is streamed into the
                        // request, and the response is closed to complete the transfer.
                        var request =
                            (FtpWebRequest) WebRequest.Create(string.Format("{0}:{1}/{2}", uriString, PortNumber,
                                                                             fileName));
                        request.Method = WebRequestMethods.Ftp.UploadFile;
                        request.Credentials = new NetworkCredential(UserName, Password);
                        request.ContentLength = fileStream.Length;

                        using (Stream requestStream = request.GetRequestStream())
                        {
                            fileStream.CopyTo(requestStream);
                        }
                        (request.GetResponse()).Close();
                    }
                }
                response.Success = true;
            }
            catch (AuthenticationException ex)
            {
                response.Success = false;
                CODE.Framework.Core.Utilities.LoggingMediator.Log(ex, CODE.Framework.Core.Utilities.LogEventType.Warning);
                response.FailureInformation = ex.Message;
            }
            catch (Exception ex)
            {
                response.Success = false;
                CODE.Framework.Core.Utilities.LoggingMediator.Log(ex, CODE.Framework.Core.Utilities.LogEventType.Warning);
                response.FailureInformation = "Could not upload the file to Ftp";
            }

            return response;
        }

        private bool UsingCheckRange()
        {
            return PosiPayReportRange == PosiPayReportRangeType.Check_Number_Range;
        }

        /// <summary>
        /// Clears the selected log when the current combined dates no longer match its range.
        /// </summary>
        private void ValidateSelectedLogDate()
        {
            if (SelectedLog == null)
                return;
            if (SelectedLog.StartDate != StartDateTime || SelectedLog.EndDate != EndDateTime)
                SelectedLog = null;
        }

        #endregion
    }

    #endregion
}
