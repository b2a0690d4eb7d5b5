/*
 * Builds ACH payment files from a checking account's checks, writes them to a folder, logs each
 * transfer through the back-office service, and uploads a chosen file over FTP or SFTP. Selection
 * runs as a chain: the constructor loads the yards; picking a yard loads its checking accounts;
 * picking an account loads its saved settings; and stored settings load the latest transfer log,
 * which prefills the filter fields. CreateAchFile runs filter checks, setup checks, the check
 * lookup, record building, file validation, the file write and the log save in that order, and
 * returns with a message after any failing step before the save. A busy overlay removes the
 * toolbar actions while it shows. Every service call goes through a small wrapper that swaps a
 * null reply for ServiceHelper.PopulateNullResponse's result, so callers read Success directly.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using Renci.SshNet;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.BackOffice.Wpf.Models.User;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information.Ach;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.User;
using FenlaRa.Service.Contracts.Security;
using Application = System.Windows.Application;
using FtpWebRequest = System.Net.FtpWebRequest;
using MessageBox = System.Windows.MessageBox;
using MessageBoxButtons = CODE.Framework.Wpf.Mvvm.MessageBoxButtons;
using YardListInformation = FenlaRa.Service.Contracts.Security.YardListInformation;
// ReSharper disable StringIndexOfIsCultureSpecific.1
// ReSharper disable PossibleMultipleEnumeration

namespace FenlaRa.Client.BackOffice.Wpf.Models.Ach
{
    /// <summary>
    /// Holds the screen's state for one yard and one checking account at a time. SelectedYard,
    /// SelectedCheckAccount, AchTransferSettings and LastLog are linked: setting the first two
    /// starts the async loads that refill the others.
    /// </summary>
    public class AchTransferViewModel : ViewModel
    {
        #region Constructors

        /// <summary>
        /// Collections and defaults must exist before the yard list loads, because the async
        /// callbacks add to YardCollection and set selections.
        /// </summary>
        public AchTransferViewModel()
        {
            InitializeData();
            LoadYardList();
            // The toolbar actions are added last. ReloadActions later builds the same four actions
            // again each time the busy overlay starts or stops.
            LoadActions();
        }

        #endregion

        #region Data Bound Properties

        #region AchTransferFilterTypes

        /// <summary>
        /// Filled once from the AchTransferFilter enum. LoadLastLog also searches it to find the
        /// display text of a logged filter.
        /// </summary>
        private ICollection<EnumsForBinding<AchTransferFilter>> _achTransferFilterTypes;

        public ICollection<EnumsForBinding<AchTransferFilter>> AchTransferFilterTypes
        {
            get { return _achTransferFilterTypes; }
            set
            {
                _achTransferFilterTypes = value;
                // The string passed to NotifyChanged must match the property name exactly, or
                // bindings on this property do not refresh. The same rule holds for every setter
                // below.
                NotifyChanged("AchTransferFilterTypes");
            }
        }

        #endregion

        #region AchTransferSettings

        /// <summary>
        /// One settings object per selected account, holding the output folder, file name,
        /// date-prefix flag and FTP host, port and credentials. Loads map into the existing
        /// instance or set its fields rather than replacing it.
        /// </summary>
        private AchTransferSettingsDataModel _achTransferSettings;

        public AchTransferSettingsDataModel AchTransferSettings
        {
            get { return _achTransferSettings; }
            set
            {
                _achTransferSettings = value;
                NotifyChanged("AchTransferSettings");
            }
        }

        #endregion

        #region BusyOverlay

        /// <summary>
        /// Besides showing the overlay, this flag decides in ReloadActions whether the toolbar
        /// actions are present.
        /// </summary>
        private bool _busyOverlay;

        public bool BusyOverlay
        {
            get { return _busyOverlay; }
            set
            {
                _busyOverlay = value;
                NotifyChanged("BusyOverlay");
            }
        }

        #endregion

        #region BusyOverlayMessage

        private string _busyOverlayMessage;

        public string BusyOverlayMessage
        {
            get { return _busyOverlayMessage; }
            set
            {
                _busyOverlayMessage = value;
                NotifyChanged("BusyOverlayMessage");
            }
        }

        #endregion

        #region BusyOverlayTitle

        private string _busyOverlayTitle;

        public string BusyOverlayTitle
        {
            get { return _busyOverlayTitle; }
            set
            {
                _busyOverlayTitle = value;
                NotifyChanged("BusyOverlayTitle");
            }
        }

        #endregion

        #region CheckAccountCollection

        /// <summary>
        /// Cleared and refilled in place by LoadCheckAccountsList, so views bound to it keep the
        /// same collection instance.
        /// </summary>
        private ObservableCollection<CheckingAccountsListDataViewModel> _checkAccountCollection;

        public ObservableCollection<CheckingAccountsListDataViewModel> CheckAccountCollection
        {
            get { return _checkAccountCollection; }
            set
            {
                _checkAccountCollection = value;
                NotifyChanged("CheckAccountCollection");
            }
        }

        #endregion

        #region EndCheckNumber

        /// <summary>
        /// Kept as text so an empty value can mean an open bound. FilterBounds turns it into a
        /// number, or -1 when it is empty.
        /// </summary>
        private string _endCheckNumber;

        public string EndCheckNumber
        {
            get { return _endCheckNumber; }
            set
            {
                _endCheckNumber = value;
                NotifyChanged("EndCheckNumber");
            }
        }

        #endregion

        #region EndDate

        /// <summary>
        /// Used only when the Date filter is selected. It starts as the current time and is reset
        /// to today's midnight by SetCurrentTransferFields.
        /// </summary>
        private DateTime _endDate;

        public DateTime EndDate
        {
            get { return _endDate; }
            set
            {
                _endDate = value;
                NotifyChanged("EndDate");
            }
        }

        #endregion

        #region HasLastLog

        /// <summary>
        /// Tells whether LastLog holds a loaded log. The daily file counts read LastLog only when
        /// this is true.
        /// </summary>
        private bool _hasLastLog;

        public bool HasLastLog
        {
            get { return _hasLastLog; }
            set
            {
                _hasLastLog = value;
                NotifyChanged("HasLastLog");
            }
        }

        #endregion

        #region Labels

        /// <summary>
        /// Created once in InitializeData and never replaced, so the setter stays private.
        /// </summary>
        public AchTransferLabels Labels { get; private set; }

        #endregion

        #region LastLog

        /// <summary>
        /// Mapped into rather than replaced. When HasLastLog is false, its fields are not cleared,
        /// so readers check HasLastLog before using it.
        /// </summary>
        private AchTransferLogDataModel _lastLog;

        public AchTransferLogDataModel LastLog
        {
            get { return _lastLog; }
            set
            {
                _lastLog = value;
                NotifyChanged("LastLog");
            }
        }

        #endregion

        #region SelectedAchTransferFilter

        /// <summary>
        /// Chooses which bounds apply. FilterBounds and the check request read the date fields for
        /// Date and the check-number fields for Check_Number.
        /// </summary>
        private AchTransferFilter _selectedAchTransferFilter;

        public AchTransferFilter SelectedAchTransferFilter
        {
            get { return _selectedAchTransferFilter; }
            set
            {
                _selectedAchTransferFilter = value;
                NotifyChanged("SelectedAchTransferFilter");
            }
        }

        #endregion

        #region SelectedCheckAccount

        /// <summary>
        /// Can become null when a reload finds no enabled account. The load, save and create
        /// methods check for null and Guid.Empty before using it.
        /// </summary>
        private CheckingAccountsListDataViewModel _selectedCheckAccount;

        public CheckingAccountsListDataViewModel SelectedCheckAccount
        {
            get { return _selectedCheckAccount; }
            set
            {
                _selectedCheckAccount = value;
                NotifyChanged("SelectedCheckAccount");
                // Selecting an account loads its settings. That in turn loads the last log and
                // resets the filter fields.
                LoadAchTransferSettings();
            }
        }

        #endregion

        #region SelectedYard

        /// <summary>
        /// Starts as an empty placeholder from InitializeData and is replaced by LoadYardList or by
        /// the user's choice.
        /// </summary>
        private YardListDataViewModel _selectedYard;

        public YardListDataViewModel SelectedYard
        {
            get { return _selectedYard; }
            set
            {
                _selectedYard = value;
                NotifyChanged("SelectedYard");
                // Changing the yard reloads the account list, which then reselects an account and
                // its settings.
                LoadCheckAccountsList();
            }
        }

        #endregion

        #region SelectFolderLocationCommand

        /// <summary>
        /// Kept as a property rather than in Actions, so ReloadActions clearing the toolbar list
        /// does not remove it.
        /// </summary>
        public ViewAction SelectFolderLocationCommand { get; set; }

        #endregion

        #region StartCheckNumber

        private string _startCheckNumber;

        public string StartCheckNumber
        {
            get { return _startCheckNumber; }
            set
            {
                _startCheckNumber = value;
                NotifyChanged("StartCheckNumber");
            }
        }

        #endregion

        #region StartDate

        private DateTime _startDate;

        public DateTime StartDate
        {
            get { return _startDate; }
            set
            {
                _startDate = value;
                NotifyChanged("StartDate");
            }
        }

        #endregion

        #region TestFtpConnectionCommand

        /// <summary>
        /// Like SelectFolderLocationCommand, this survives ReloadActions because it is not in the
        /// Actions list.
        /// </summary>
        public ViewAction TestFtpConnectionCommand { get; set; }

        #endregion

        #region YardCollection

        /// <summary>
        /// LoadYardList appends to this collection. It is not cleared before it is filled.
        /// </summary>
        private ObservableCollection<YardListDataViewModel> _yardCollection;

        public ObservableCollection<YardListDataViewModel> YardCollection
        {
            get { return _yardCollection; }
            set
            {
                _yardCollection = value;
                NotifyChanged("YardCollection");
            }
        }

        #endregion

        #region AchSetupDataValidation()

        /// <summary>
        /// Runs on a thread-pool task and only reads the two view models passed in. Tax id and
        /// routing number are normalized by removing dashes and spaces. Each problem adds one line
        /// to the failure text instead of stopping at the first, and valid values are copied into
        /// the response for the record builder.
        /// </summary>
        private Task<AchSetupDataValidationResponse> AchSetupDataValidation(YardListDataViewModel yard,
                                                                            CheckingAccountsListDataViewModel checkAccount
            )
        {
            return Task<AchSetupDataValidationResponse>.Run(() =>
                {
                    // Success is set only at the end, from whether any error text was collected.
                    var response = new AchSetupDataValidationResponse();
                    var errorBuilder = new StringBuilder();

                    // Get the yard identifier in the nacha file
                    response.YardIdentifier = yard.CompanyIdentifier;

                    // Yard Name

                    if (String.IsNullOrEmpty(yard.Name))
                    {
                        // With no name, the yard name in the response is left unset, and the later
                        // messages fall back to "the selected yard".
                        errorBuilder.AppendLine("Selected Yard's Name is missing");
                    }
                    else
                    {
                        response.YardName = yard.Name;
                    }

                    // Federal Tax Id Number

                    response.FederalTaxIdNumber = yard.FederalTaxIdNumber.Replace("-", String.Empty).Replace(" ", String.Empty);

                    // For example, "12-345 6789" becomes "123456789" and passes. "12-34567" leaves
                    // 8 digits and fails, and any non-digit character also fails.
                    if ((response.FederalTaxIdNumber.Length != 9) || !response.FederalTaxIdNumber.All(Char.IsDigit))
                    {
                        errorBuilder.AppendLine(String.Format("The Federal Tax Id Number from {0} is not 9 digits.",
                                                              String.IsNullOrEmpty(yard.Name)
                                                                  ? "the selected yard"
                                                                  : yard.Name));
                    }

                    // Bank Routing Number

                    response.RoutingNumber = checkAccount.RouteNo.Replace("-", String.Empty).Replace(" ", String.Empty);

                    // A routing number that passes here has exactly nine digits, and
                    // ProcessFoundChecks later takes its first eight as the originating DFI id.
                    // For example, "123456789" gives "12345678".
                    if ((response.RoutingNumber.Length != 9) || !response.RoutingNumber.All(Char.IsDigit))
                    {
                        errorBuilder.AppendLine(String.Format("The routing number for {0} is not 9 digits.",
                                                              String.IsNullOrEmpty(checkAccount.Name)
                                                                  ? "the selected check account"
                                                                  : checkAccount.Name));
                    }

                    // Bank Name

                    if (String.IsNullOrEmpty(checkAccount.BankName))
                    {
                        // The message names the account when it has a name, otherwise it uses a
                        // generic phrase, matching the routing-number message.
                        errorBuilder.AppendLine(String.Format("The Bank Name for {0} is missing",
                                                              String.IsNullOrEmpty(checkAccount.Name)
                                                                  ? "the selected check account"
                                                                  : checkAccount.Name));
                    }
                    else
                    {
                        response.BankName = checkAccount.BankName;
                    }

                    // Errors are collected together so the user sees every missing field in one
                    // message. Success means no error was appended.
                    response.FailureMessage = errorBuilder.ToString();
                    response.Success = response.FailureMessage.Length == 0;

                    // The response is returned even on failure. The caller checks Success before
                    // reading any field.
                    return response;
                });
        }

        #endregion

        #region CreateAchFile

        /// <summary>
        /// Started by the "Create ACH File" action. The method is async void, so the action's
        /// delegate returns at the first await and any later exception is not returned to it. Every
        /// early exit after the first awaited step calls StopBusyOverlay, so the toolbar comes
        /// back.
        /// </summary>
        private async void CreateAchFile()
        {
            // The Guid.Empty test catches the empty placeholder yard set in InitializeData as well
            // as no selection.
            if (SelectedYard == null || SelectedYard.Id == Guid.Empty)
            {
                Controller.Notification("The yard has not been set");
                return;
            }

            if (SelectedCheckAccount == null || SelectedCheckAccount.Id == Guid.Empty)
            {
                Controller.Notification("The check account has not been set");
                return;
            }

            // The settings are saved before validation, so folder and FTP settings persist even if
            // file creation stops early.
            SaveSettings();

            // Get the user filter selections and make sure they are valid

            FilterBoundsResponse filterBounds =
                await FilterBounds(SelectedAchTransferFilter, StartDate, EndDate, StartCheckNumber, EndCheckNumber);

            // The overlay has not started yet at this point. StopBusyOverlay then only clears the
            // text fields and rebuilds the toolbar.
            if (!filterBounds.Success)
            {
                StopBusyOverlay();
                Controller.Notification(filterBounds.FailureMessage);
                return;
            }

            // Check the selected yard for the appropriate information

            AchSetupDataValidationResponse achSetupDataValidation =
                await AchSetupDataValidation(SelectedYard, SelectedCheckAccount);

            // The failure text can hold several lines, one per missing or malformed setup field.
            if (!achSetupDataValidation.Success)
            {
                StopBusyOverlay();
                MessageBoxHelper.ShowError(achSetupDataValidation.FailureMessage, "ACH Setup Error");
                return;
            }

            // Find the available checks
            StartBusyOverlay("ACH File Creation", "Finding Checks");

            // This service call runs synchronously on the calling thread, unlike the awaited steps
            // around it.
            GetChecksForAchTransferResponse checksForAchTransfer = GetChecksForAchTransfer(
                new GetChecksForAchTransferRequest
                    {
                        CheckAccountId = SelectedCheckAccount.Id,
                        AchTransferFilter = SelectedAchTransferFilter,
                        StartDate = StartDate,
                        EndDate = EndDate,
                        StartCheckNumber = filterBounds.StartCheckNumber,
                        EndCheckNumber = filterBounds.EndCheckNumber
                    });

            // FailureInformation comes from the service, or from PopulateNullResponse when the
            // call produced no usable response.
            if (!checksForAchTransfer.Success)
            {
                StopBusyOverlay();
                MessageBoxHelper.ShowError(checksForAchTransfer.FailureInformation, "ACH File Error");
                return;
            }

            // An empty result is reported separately from a failed call, and no file or log is
            // written for it.
            if (checksForAchTransfer.Checks.Any() == false)
            {
                StopBusyOverlay();
                MessageBoxHelper.ShowInformation("No checks were found to create an ACH file.", "ACH File Information");
                return;
            }

            // Process the found checks

            ProcessFoundChecksResponse processFoundChecksResponse =
                await ProcessFoundChecks(achSetupDataValidation, checksForAchTransfer);

            // Validate the nacha data

            Classes.Nacha.ValidationResponse nachaValidation = await processFoundChecksResponse.NachaFile.IsValid();

            // Validation runs on the finished file, after the batch and file control fields were
            // generated inside ProcessFoundChecks.
            if (!nachaValidation.IsValid)
            {
                StopBusyOverlay();
                MessageBoxHelper.ShowError(nachaValidation.FailureMessage, "ACH File Error");
                return;
            }

            // One timestamp is captured and used for both the file name prefix and the log. This
            // keeps them in agreement.
            DateTime transferDate = DateTime.Now;
            // The path that WriteAchFile writes, for the messages and the log.
            var achFilePath = Path.Combine(AchTransferSettings.FileFolderLocation,
                                           String.Format("{0}{1}.txt", AchTransferSettings.DatePrefix
                                                                           ? transferDate.ToString("yyyyMMddHHmmss")
                                                                           : String.Empty, AchTransferSettings.FileName));

            // Write the file

            UpdateBusyOverlay(String.Format("Writing file at {0}", achFilePath));

            // A false result means WriteAchFile caught and logged an exception. No transfer log is
            // saved in that case, so the checks are not recorded as transferred.
            bool fileWritten = await WriteAchFile(processFoundChecksResponse.NachaFile, transferDate);

            if (!fileWritten)
            {
                StopBusyOverlay();

                MessageBoxHelper.ShowError(String.Format("Unable to write the file at {0}", achFilePath),
                                           "ACH File Error");

                return;
            }

            // Logg the created file

            SaveAchTransferResponse logCreatedResponse = SaveAchTransfer(new SaveAchTransferRequest
                {
                    Checks = processFoundChecksResponse.TransferredChecks,
                    Log = new AchTransferLogInformation
                        {
                            Id = Guid.NewGuid(),
                            CheckAccountId = SelectedCheckAccount.Id,
                            FileName = achFilePath,
                            TransferDate = transferDate,
                            AchTransferFilter = SelectedAchTransferFilter,
                            StartDate =
                                SelectedAchTransferFilter == AchTransferFilter.Date
                                    ? StartDate
                                    : checksForAchTransfer.Checks.Min(x => x.CheckDate),
                            EndDate =
                                SelectedAchTransferFilter == AchTransferFilter.Date
                                    ? EndDate
                                    : checksForAchTransfer.Checks.Max(x => x.CheckDate),
                            StartCheckNumber = checksForAchTransfer.Checks.Min(x => x.CheckNumber),
                            EndCheckNumber = checksForAchTransfer.Checks.Max(x => x.CheckNumber),
                            UserId = FenlaRaPrincipal.CurrentUserId,
                            FilesCreatedOnDay =
                                HasLastLog
                                    ? LastLog.TransferDate.Date == transferDate.Date
                                          ? LastLog.FilesCreatedOnDay + 1
                                          : 1
                                    : 1
                        }
                });

            // The request above logs FilesCreatedOnDay as one more than the last log's count when
            // that log is from today. For example, a last log today with count 2 gives 3, and a
            // last log from an earlier day gives 1. With the Check_Number filter, the logged date
            // range is the earliest and latest check date of every found check. The logged
            // check-number range is the minimum and maximum over all found checks, including any
            // skipped in ProcessFoundChecks.
            if (logCreatedResponse.Success)
            {
                // Show appropriate success message

                if (processFoundChecksResponse.FailedChecks.Any())
                {
                    // Failed checks caused problems

                    var failedFoundChecksBuilder = new StringBuilder();

                    // The embedded "\n" together with AppendLine leaves a blank line after each
                    // header line.
                    failedFoundChecksBuilder.AppendLine("ACH File Creation was successful.\n");
                    failedFoundChecksBuilder.AppendLine("The following check numbers failed to be retrieved and are excluded in file:\n");

                    foreach (AchTransferCheckInformation failedTransferCheck in processFoundChecksResponse.FailedChecks)
                    {
                        // One failed check number per line. These checks were not written to the
                        // file and are not in the logged check list.
                        failedFoundChecksBuilder.AppendLine(failedTransferCheck.CheckNumber.ToString());
                    }

                    StopBusyOverlay();
                    MessageBoxHelper.ShowWarning(failedFoundChecksBuilder.ToString(), "ACH File Created");
                }
                else
                {
                    // All found checks were successful
                    StopBusyOverlay();
                    // This message is reached only when the log save succeeded and no customer
                    // lookup failed.
                    MessageBoxHelper.Show("ACH File Creation was successfully created.", "ACH File Created");
                }
            }
            else
            {
                // File creation was not successful 
                StopBusyOverlay();
                // The file has already been written when this error shows. Only the log save
                // failed.
                MessageBoxHelper.ShowError(logCreatedResponse.FailureInformation, "ACH File Creation Error");
            }

            // The last log is reloaded whatever the outcome. A successful save then moves the next
            // start check number forward.
            LoadLastLog();
        }

        #endregion

        #region FilterBounds()

        /// <summary>
        /// Runs on a thread-pool task and checks only the fields of the chosen filter. For Date,
        /// only the order of the dates is checked, and the check-number fields in the response are
        /// not set. Any filter other than Date or Check_Number passes with no checks.
        /// </summary>
        private Task<FilterBoundsResponse> FilterBounds(AchTransferFilter filter, DateTime startDate, DateTime endDate,
                                                        String startCheckNumber, String endCheckNumber)
        {
            return Task<FilterBoundsResponse>.Run(() =>
                {
                    var response = new FilterBoundsResponse();
                    // Reused for both parses. Each value is copied into the response right after
                    // its parse succeeds.
                    Int64 parsedIdNumber;

                    // Dates are only checked for order. A StartDate of DateTime.MinValue means no
                    // lower bound.
                    if ((filter == AchTransferFilter.Date) && (startDate > endDate))
                    {
                        // Returning here skips the line that sets Success to true, so the caller
                        // treats this as a failure.
                        response.FailureMessage = "The start date cannot be after the end date";
                        return response;
                    }

                    if (filter == AchTransferFilter.Check_Number)
                    {
                        // An empty check number becomes -1, the marker for an open bound. A
                        // non-empty value must parse as a non-negative Int64.
                        if (String.IsNullOrEmpty(startCheckNumber))
                        {
                            // For example, an empty start with end "500" gives a range of -1 to
                            // 500, and the request passes -1 on as the open lower bound.
                            response.StartCheckNumber = -1;
                        }
                        else
                        {
                            // "abc" and "-5" both fail here. "0012" parses to 12.
                            if (Int64.TryParse(startCheckNumber, out parsedIdNumber) == false || parsedIdNumber < 0)
                            {
                                response.FailureMessage = "The start check number is not a valid number";
                                return response;
                            }
                            response.StartCheckNumber = parsedIdNumber;
                        }



                        // The end number follows the same empty and negative rules as the start.
                        if (String.IsNullOrEmpty(endCheckNumber))
                        {
                            response.EndCheckNumber = -1;
                        }
                        else
                        {
                            if (Int64.TryParse(EndCheckNumber, out parsedIdNumber) == false || parsedIdNumber < 0)
                            {
                                response.FailureMessage = "The end check number is not a valid number";
                                return response;
                            }

                            response.EndCheckNumber = parsedIdNumber;
                        }



                        // The order check only applies when both numbers were given, because an
                        // open bound of -1 would otherwise compare as smaller.
                        if ((!String.IsNullOrEmpty(startCheckNumber) && !String.IsNullOrEmpty(endCheckNumber)) &&
                            (response.StartCheckNumber > response.EndCheckNumber))
                        {

                            // For example, start "200" with end "150" fails here. Start "200" with
                            // an empty end passes, with the end set to -1.
                            response.FailureMessage = "The start check number cannot be after the end check number";
                            return response;
                        }
                    }

                    // Success is reached only when no check above returned early.
                    response.Success = true;
                    return response;
                });
        }

        #endregion

        #region GetAchTransferLastLogs()

        /// <summary>
        /// Like the other service wrappers here, this creates a ServiceHelper per call and casts
        /// the result with "as". A null or differently typed result becomes a PopulateNullResponse
        /// instance, so callers read Success without a null check.
        /// </summary>
        private static GetAchTransferLastLogsResponse GetAchTransferLastLogs(GetAchTransferLastLogsRequest request)
        {
            var service = new ServiceHelper();
            var response =
                service.Call((IBackOfficeService p) => p.GetAchTransferLastLog(request)) as
                GetAchTransferLastLogsResponse;

            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetAchTransferLastLogsResponse>();
            }

            return response;
        }

        #endregion

        #region GetAchTransferSettings()

        /// <summary>
        /// Called from LoadAchTransferSettings. A Settings object whose Id is Guid.Empty is read
        /// there as "no stored settings".
        /// </summary>
        private static GetAchTransferSettingsResponse GetAchTransferSettings(GetAchTransferSettingsRequest request)
        {
            var service = new ServiceHelper();
            var response =
                service.Call((IBackOfficeService p) => p.GetAchTransferSettings(request)) as
                GetAchTransferSettingsResponse;

            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetAchTransferSettingsResponse>();
            }

            return response;
        }

        #endregion

        #region GetCheckingAccount()

        /// <summary>
        /// Used by LoadLastLog to get the current name of the account a log belongs to.
        /// </summary>
        private static GetCheckingAccountResponse GetCheckingAccount(GetCheckingAccountRequest request)
        {
            var service = new ServiceHelper();
            var response =
                service.Call((IBackOfficeService p) => p.GetCheckingAccount(request)) as GetCheckingAccountResponse;

            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetCheckingAccountResponse>();
            }

            return response;
        }

        #endregion

        #region GetCheckingAccounts()

        /// <summary>
        /// Returns the accounts for one yard. LoadCheckAccountsList maps each one into a list view
        /// model.
        /// </summary>
        private static GetCheckingAccountsResponse GetCheckingAccounts(GetCheckingAccountsRequest request)
        {
            var service = new ServiceHelper();
            var response =
                service.Call((IBackOfficeService p) => p.GetCheckingAccounts(request)) as GetCheckingAccountsResponse;

            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetCheckingAccountsResponse>();
            }

            return response;
        }

        #endregion

        #region GetChecksForAchTransfer()

        /// <summary>
        /// Same wrapper pattern. It is called directly from CreateAchFile, so the service call
        /// blocks the caller until it returns.
        /// </summary>
        private GetChecksForAchTransferResponse GetChecksForAchTransfer(GetChecksForAchTransferRequest request)
        {
            var service = new ServiceHelper();
            var response =
                service.Call((IBackOfficeService p) => p.GetChecksForAchTransfer(request)) as
                GetChecksForAchTransferResponse;

            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetChecksForAchTransferResponse>();
            }

            return response;
        }

        #endregion

        #region GetCustomer()

        /// <summary>
        /// Called once per check from ProcessFoundChecks on its worker task.
        /// </summary>
        private GetCustomerResponse GetCustomer(GetCustomerRequest request)
        {
            var service = new ServiceHelper();
            var response = service.Call((IBackOfficeService p) => p.GetCustomer(request)) as GetCustomerResponse;

            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetCustomerResponse>();
            }

            return response;
        }

        #endregion

        #region GetUser()

        /// <summary>
        /// Used by LoadLastLog to show the name of the user who made the last transfer.
        /// </summary>
        private static GetUserResponse GetUser(GetUserRequest request)
        {
            var service = new ServiceHelper();
            var response = service.Call((IBackOfficeService p) => p.GetUser(request)) as GetUserResponse;

            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetUserResponse>();
            }

            return response;
        }

        #endregion

        #region GetYardsPermission()

        /// <summary>
        /// The only wrapper here that uses ISecurityService rather than IBackOfficeService. The
        /// request carries no filter fields.
        /// </summary>
        private static GetYardsPermissionResponse GetYardsPermission(GetYardsPermissionRequest request)
        {
            var service = new ServiceHelper();
            var response =
                service.Call((ISecurityService p) => p.GetYardsPermission(request)) as GetYardsPermissionResponse;

            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetYardsPermissionResponse>();
            }

            return response;
        }

        #endregion

        #region InitializeData()

        /// <summary>
        /// Setting SelectedYard and SelectedCheckAccount here goes through their setters, so each
        /// one starts its load method. Those methods return at once when the placeholder's Id is
        /// Guid.Empty.
        /// </summary>
        private void InitializeData()
        {
            YardCollection = new ObservableCollection<YardListDataViewModel>();
            // An empty yard has a Guid.Empty id, so the setter's load of check accounts returns at
            // once.
            SelectedYard = new YardListDataViewModel();

            CheckAccountCollection = new ObservableCollection<CheckingAccountsListDataViewModel>();
            // LoadAchTransferSettings returns early for an account whose Id is Guid.Empty.
            SelectedCheckAccount = new CheckingAccountsListDataViewModel();

            AchTransferFilterTypes =
                new ObservableCollection<EnumsForBinding<AchTransferFilter>>(
                    EnumSupport.GetEnumForBinding<AchTransferFilter>());
            // Date is the starting filter. With StartDate at MinValue and EndDate now, it covers
            // every check dated up to this moment.
            SelectedAchTransferFilter = AchTransferFilter.Date;
            StartDate = DateTime.MinValue;
            EndDate = DateTime.Now;
            StartCheckNumber = String.Empty;
            EndCheckNumber = String.Empty;

            HasLastLog = false;
            // A placeholder object, so bindings have a target before any log is loaded.
            LastLog = new AchTransferLogDataModel();

            AchTransferSettings = new AchTransferSettingsDataModel();

            BusyOverlay = false;
            BusyOverlayTitle = String.Empty;
            BusyOverlayMessage = String.Empty;

            Labels = new AchTransferLabels();
        }

        #endregion

        #region LoadAchTransferSettings()

        /// <summary>
        /// The service call is handed to AsyncWorker, and the completion delegate applies the
        /// result. An empty settings Id and a failed call both fill the same defaults. Only the
        /// failure also shows an error.
        /// </summary>
        private void LoadAchTransferSettings()
        {
            if (SelectedCheckAccount == null || SelectedCheckAccount.Id == Guid.Empty) return;

            AsyncWorker.Execute(delegate
                {
                    return GetAchTransferSettings(new GetAchTransferSettingsRequest {CheckAccountId = SelectedCheckAccount.Id});
                }, delegate(GetAchTransferSettingsResponse response)
                    {
                        // Settings are mapped into the existing AchTransferSettings object, so
                        // bindings to it stay attached.
                        if (response.Success)
                        {
                            // An empty settings Id means no settings were stored for this account,
                            // so defaults are filled in instead.
                            if (response.Settings.Id != Guid.Empty)
                            {
                                // copy the information to the data object
                                Mapper.Map(response.Settings, AchTransferSettings);
                                // The last log is loaded only when stored settings exist. With
                                // defaults, HasLastLog is false and the filter fields keep their
                                // current values.
                                LoadLastLog();
                            }
                            else
                            {
                                // Either the check account could not be updated or there are no settings 
                                HasLastLog = false;
                                // The defaults get a fresh Id, the executable's folder, and the
                                // base name "AchTransfer" with no date prefix. They are only
                                // stored once saved.
                                AchTransferSettings.Id = Guid.NewGuid();
                                // The defaults are tied to the current account, so a later
                                // SaveSettings stores them under that account.
                                AchTransferSettings.CheckAccountId = SelectedCheckAccount.Id;
                                AchTransferSettings.FileFolderLocation =
                                    Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                                AchTransferSettings.FileName = "AchTransfer";
                                AchTransferSettings.DatePrefix = false;
                            }
                        }
                        else
                        {
                            // Either the check account could not be updated or there are no settings 
                            HasLastLog = false;
                            // The same defaults as the no-settings branch above, plus an error
                            // dialog after them.
                            AchTransferSettings.Id = Guid.NewGuid();
                            AchTransferSettings.CheckAccountId = SelectedCheckAccount.Id;
                            AchTransferSettings.FileFolderLocation =
                                Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                            AchTransferSettings.FileName = "AchTransfer";
                            AchTransferSettings.DatePrefix = false;

                            // The error dialog shows after the defaults are set, so the screen
                            // stays usable while it is open.
                            MessageBoxHelper.ShowError(response.FailureInformation, "ACH Transfer Settings Load");
                        }
                    });
        }

        #endregion

        #region LoadActions()

        /// <summary>
        /// Runs once from the constructor. The four toolbar actions built here match the list
        /// ReloadActions builds when the overlay is off.
        /// </summary>
        private void LoadActions()
        {
            // CreateAchFile is async void, so this delegate returns at its first await while the
            // work goes on.
            Actions.Add(new ViewAction("Create ACH File", true, delegate { CreateAchFile(); },
                                       iconUri: "CODE.Framework-Icon-Page2"));
            Actions.Add(new ViewAction("FTP ACH File", true, delegate { UploadFileToFtp(); },
                                       iconUri: "CODE.Framework-Icon-Upload"));
            Actions.Add(new ViewAction("Save Settings", true, delegate { SaveSettings(); },
                                       iconUri: "CODE.Framework-Icon-Save"));
            // Gives the view its close button as the last toolbar action.
            Actions.Add(new CloseCurrentViewAction(this, "Close", true));

            SelectFolderLocationCommand = new ViewAction("Select Folder Location for Ach File", false,
                                                         delegate { SelectFolderLocation(); });

            TestFtpConnectionCommand = new ViewAction("Test FTP Connection", false,
                                                      delegate { TestConnection(); });
        }

        #endregion

        #region LoadCheckAccountsList()

        /// <summary>
        /// Runs from the SelectedYard setter and does nothing for the empty placeholder yard. On
        /// success it rebuilds the list and reselects an account, which starts the settings load.
        /// </summary>
        private void LoadCheckAccountsList()
        {
            if (SelectedYard == null || SelectedYard.Id == Guid.Empty) return;

            AsyncWorker.Execute(delegate { return GetCheckingAccounts(new GetCheckingAccountsRequest { YardId = SelectedYard.Id }); },
                delegate(GetCheckingAccountsResponse response)
                    {
                        if (response.Success)
                        {

                            // The current account id is captured before the list is rebuilt, so
                            // the same account can be reselected if it still exists.
                            Guid selectedCheckAccountId = SelectedCheckAccount != null
                                                              ? SelectedCheckAccount.Id
                                                              : Guid.Empty;

                            // Clearing in place keeps the same collection instance that the view
                            // is bound to.
                            CheckAccountCollection.Clear();

                            foreach (CheckingAccountInformation checkAccount in response.CheckingAccounts)
                            {
                                var checkAccountInformation = new CheckingAccountsListDataViewModel();
                                Mapper.Map(checkAccount, checkAccountInformation);

                                // checks that don't allow ach transfers will be greyed out
                                if (checkAccountInformation.AllowAchTransfer == false)
                                {
                                    // Disabled accounts stay in the list but are skipped by the
                                    // fallback selection below.
                                    checkAccountInformation.IsDisabled = true;
                                }

                                CheckAccountCollection.Add(checkAccountInformation);
                            }

                            // Raised even though the collection instance did not change.
                            NotifyChanged("CheckAccountCollection");

                            // preselect the previously selected check account.  If it does not exist, select the first enabled one
                            CheckingAccountsListDataViewModel selectedCheckingAccountsListDataViewModel =
                                CheckAccountCollection.FirstOrDefault(x => x.Id == selectedCheckAccountId);

                            // If the account is no longer present, the first enabled one is
                            // chosen. If every account is disabled, this becomes null.
                            SelectedCheckAccount = selectedCheckingAccountsListDataViewModel ?? CheckAccountCollection.FirstOrDefault(x => !x.IsDisabled);
                        }
                        else
                        {
                            MessageBoxHelper.ShowError(response.FailureInformation);
                        }
                    }, this);
        }

        #endregion

        #region LoadLastLog()

        /// <summary>
        /// Called after settings load and after each file creation. The completion delegate makes
        /// two more service calls, for the user and the account, before it prefills the filter
        /// fields.
        /// </summary>
        private void LoadLastLog()
        {
            if (SelectedCheckAccount == null || SelectedCheckAccount.Id == Guid.Empty) return;

            AsyncWorker.Execute(delegate
                {
                    return GetAchTransferLastLogs(new GetAchTransferLastLogsRequest
                        {
                            CheckAccountId = SelectedCheckAccount.Id
                        });
                },
                delegate(GetAchTransferLastLogsResponse response)
                    {
                        // A failed call and an empty log list both clear HasLastLog, but the
                        // fields already in LastLog are not reset.
                        if (response.Success)
                        {
                            if (response.Logs.Any())
                            {
                                // The newest transfer wins. When two transfers share a date, the
                                // one with the higher end check number is taken.
                                IOrderedEnumerable<AchTransferLogInformation> logs = response.Logs
                                                                                              .OrderByDescending(
                                                                                                  x => x.TransferDate)
                                                                                              .ThenByDescending(
                                                                                                  y => y.EndCheckNumber);

                                // Logs is known to be non-empty here, so this returns the top log
                                // of the ordering.
                                AchTransferLogInformation firstLog = logs.FirstOrDefault();

                                HasLastLog = true;
                                // Mapped into the existing LastLog object. The dates are
                                // overwritten just below with local-time values.
                                Mapper.Map(firstLog, LastLog);

                                // Get current information on this log
                                LastLog.AchTransferFilterDisplay =
                                    AchTransferFilterTypes.FirstOrDefault(
                                        x => x.ItemType == firstLog.AchTransferFilter).Display;

                                // Dates from the log are converted to local time before display,
                                // and before FileCount compares TransferDate to today.
                                LastLog.StartDate = firstLog.StartDate.ToLocalTime();
                                LastLog.EndDate = firstLog.EndDate.ToLocalTime();
                                LastLog.TransferDate = firstLog.TransferDate.ToLocalTime();

                                // Get current user information
                                GetUserResponse user = GetUser(new GetUserRequest {UserId = LastLog.UserId});
                                // When a lookup fails, the name is left empty rather than stopping
                                // the load.
                                LastLog.UserName = user.Success ? user.User.Username : String.Empty;

                                // Get current check account information
                                GetCheckingAccountResponse checkAccount =
                                    GetCheckingAccount(new GetCheckingAccountRequest {Id = LastLog.CheckAccountId});
                                // As with the user name, a failed lookup leaves the account name
                                // empty.
                                LastLog.CheckAccountName = checkAccount.Success
                                                               ? checkAccount.CheckingAccount.Name
                                                               : String.Empty;

                                // Prefilter the record with the appropriate information
                                SetCurrentTransferFields();
                            }
                            else
                            {
                                // The filter fields are not reset here, so they keep whatever they
                                // held before the load.
                                HasLastLog = false;
                            }
                        }
                        else
                        {
                            HasLastLog = false;
                            // The dialog title matches the one used for the settings load failure.
                            MessageBoxHelper.ShowError(response.FailureInformation, "ACH Transfer Settings Load");
                        }
                    });
        }

        #endregion

        #region LoadYardList()

        /// <summary>
        /// Runs once from the constructor. Yards come from the security service, one per distinct
        /// Id after grouping. The yard whose Id equals YardOptions.YardId is selected, and that
        /// starts the account load.
        /// </summary>
        public void LoadYardList()
        {
            AsyncWorker.Execute(delegate { return GetYardsPermission(new GetYardsPermissionRequest()); },
                                delegate(GetYardsPermissionResponse response)
                                    {
                                        if (response.Success)
                                        {
                                            // Cant group multiple headers so I had to group all the yards coming 
                                            // in by the yard id (which is unique) and take the first which will 
                                            // remove 2 drop downs showing in the VBO.

                                            foreach (YardListInformation yard in response.Yards.GroupBy(y => y.Id).Select(y => y.First()))
                                            {
                                                var yardListInformation = new YardListDataViewModel();
                                                Mapper.Map(yard, yardListInformation);
                                                // Each yard is appended, and the collection is not
                                                // cleared first.
                                                YardCollection.Add(yardListInformation);

                                                // The yard matching YardOptions.YardId is
                                                // preselected, which starts the account load for it.
                                                if (yardListInformation.Id == YardOptions.YardId)
                                                {
                                                    // If no yard matches YardOptions.YardId,
                                                    // SelectedYard stays the empty placeholder and no
                                                    // accounts load until the user picks one.
                                                    SelectedYard = yardListInformation;
                                                }
                                            }

                                            // Raised once after the loop, even though items were
                                            // added to the same collection instance.
                                            NotifyChanged("YardCollection");
                                        }
                                        else
                                        {
                                            MessageBoxHelper.ShowError(response.FailureInformation);
                                        }
                                    }, this);
        }

        #endregion

        #region ProcessFoundChecks()
        /// <summary>
        /// Builds one file header and one batch numbered 1, with one entry per check whose customer
        /// lookup succeeds. It returns the file together with the lists of transferred and failed
        /// checks. The inputs must already be validated: the routing number is assumed to have nine
        /// digits for the Substring calls.
        /// </summary>
        private Task<ProcessFoundChecksResponse> ProcessFoundChecks(AchSetupDataValidationResponse achSetupDataValidationResponse, GetChecksForAchTransferResponse checksForAchTransferResponse)
        {
            // This runs on a worker thread, yet it calls the service and updates the overlay
            // message for every check.
            return Task<ProcessFoundChecksResponse>.Run(() =>
            {

                var response = new ProcessFoundChecksResponse();

                // FileCount follows the same same-day rule as FilesCreatedOnDay in CreateAchFile.
                // For example, a last log from today with count 2 gives 3, and no log or an older
                // log gives 1. Here it is measured against DateTime.Now, not the transferDate used
                // for the log.
                response.NachaFile.FileHeaderRecord = new Classes.Nacha.FileHeaderRecord
                {
                    ImmediateOriginName = achSetupDataValidationResponse.YardName,
                    ImmediateOrigin = achSetupDataValidationResponse.FederalTaxIdNumber,
                    ImmediateDestinationName = achSetupDataValidationResponse.BankName,
                    ImmediateDestination = achSetupDataValidationResponse.RoutingNumber,
                    FileCount = HasLastLog && LastLog.TransferDate.Date == DateTime.Now.Date ? LastLog.FilesCreatedOnDay + 1 : 1
                };

                // The effective entry date is the next calendar day after now. The header and
                // control records carry the same company id, DFI id and batch number 1.
                var batch = new Classes.Nacha.Batch
                {
                    BatchHeaderRecord =
                    {
                        CompanyName = achSetupDataValidationResponse.YardName,
                        CompanyDiscretionaryData = achSetupDataValidationResponse.YardIdentifier,
                        CompanyIdentification = achSetupDataValidationResponse.FederalTaxIdNumber,
                        CompanyEntryDescription = "VENDOR PMT",
                        CompanyDescriptiveDate = DateTime.Now,
                        EffectiveEntryDate = DateTime.Now.AddDays(1),
                        OriginatingDfiIdentification = achSetupDataValidationResponse.RoutingNumber.Substring(0, 8),
                        BatchNumber = 1
                    },
                    BatchControlRecord =
                    {
                        CompanyIdentification = achSetupDataValidationResponse.FederalTaxIdNumber,
                        OriginatingDfiIdentification = achSetupDataValidationResponse.RoutingNumber.Substring(0, 8),
                        BatchNumber = 1
                    }
                };

                // Counts only checks with a successful customer lookup. It drives both the
                // progress text and the trace numbers.
                int checkCount = 0;

                foreach (AchTransferCheckInformation check in checksForAchTransferResponse.Checks)
                {
                    // Get the customers check information
                    GetCustomerResponse customerResponse = GetCustomer(new GetCustomerRequest{Id = check.CustomerId, SkipSessionValidation = true});

                    // A failed lookup puts the check in FailedChecks and adds no entry, so it is
                    // left out of the file and of the logged check list.
                    if (!customerResponse.Success)
                    {
                        // Could not pull customer information need to skip this check
                        response.FailedChecks.Add(check);
                        continue;
                    }

                    // The counter is only incremented after the customer lookup succeeds. The
                    // overlay text can therefore end below the total when checks are skipped. For
                    // example, with 10 checks and one failure it ends at "9 of 10".
                    checkCount++;
                    UpdateBusyOverlay(String.Format("Processing {0} of {1} Checks ...", checkCount,
                                                    checksForAchTransferResponse.Checks.Count));

                    // NOTE: The 3rd row identifies the account number for the check cashing to be charged to. You must use the account number that each indiviualal check 
                    //       is written on unless the customer has their own Nacha forms in which any account number from the customer can be filled in and processed 

                    string customerCheckingAccountNumber =
                        customerResponse.Customer.CheckAccountNumber.Replace("-", String.Empty).Replace(" ", String.Empty);

                    // Dashes and spaces are removed from the customer's account and routing
                    // numbers, as for the yard's numbers. No length check is made on them here.
                    string customerCheckBankRoutingNumber =
                        customerResponse.Customer.CheckRoutingNumber.Replace("-", String.Empty)
                                        .Replace(" ", String.Empty);

                    // Trace numbers come from checkCount, which only counts checks whose customer
                    // was found. Entries are therefore numbered 1..n with no gaps, even when some
                    // checks were skipped. For example, 5 checks with the 2nd failing give trace
                    // numbers 1 to 4.
                    var entryDetailRecord = new Classes.Nacha.EntryDetailRecord(batch)
                    {
                        // Destination bank DFI account number The entry detail record includes the destination bank transit number.
                        ReceivingDfi = customerCheckBankRoutingNumber,
                        // Beneficiary DFI account number 
                        DfiAccountNumber = customerCheckingAccountNumber,
                        // Amount 
                        Amount = (long)(check.Amount * 100),
                        // Pay to Order of (For Reporting) Name
                        IndividualName = check.PayToTheOrderOf,
                        // Trace Number
                        TraceNumber = checkCount,
                        // Source Check Number
                        CheckNumber = check.CheckNumber.ToString()
                    };

                    // Added only after its entry record is built. This list is what CreateAchFile
                    // saves with the log.
                    response.TransferredChecks.Add(check);

                    // The entry record receives the batch in its constructor and is still added
                    // here, after its fields are set.
                    batch.EntryDetailRecords.Add(entryDetailRecord);
                }

                // After all records are added to the file, create the control fields
                batch.GenerateBatchControlFields();
                // The batch control fields are generated before the batch is added. The file
                // control fields are generated only after the batch is in the file.
                response.NachaFile.Batches.Add(batch);
                response.NachaFile.GenerateFileControlFields();


                return response;
            });
        }
        #endregion

        #region ReloadActions()

        /// <summary>
        /// Rebuilds the whole toolbar list each time. Called by StartBusyOverlay and
        /// StopBusyOverlay after they set BusyOverlay, which this method reads.
        /// </summary>
        private void ReloadActions()
        {
            Actions.Clear();

            // While the overlay is showing, all toolbar actions are removed, so a second file
            // creation or upload cannot be started.
            if (!BusyOverlay)
            {
                Actions.Add(new ViewAction("Create ACH File", true, delegate { CreateAchFile(); },
                                           iconUri: "CODE.Framework-Icon-Page2"));
                Actions.Add(new ViewAction("FTP ACH File", true, delegate { UploadFileToFtp(); },
                                           iconUri: "CODE.Framework-Icon-Upload"));
                Actions.Add(new ViewAction("Save Settings", true, delegate { SaveSettings(); },
                                           iconUri: "CODE.Framework-Icon-Save"));
                Actions.Add(new CloseCurrentViewAction(this, "Close", true));
            }
            // Runs even when the list was left empty, so the view refreshes the state of its
            // actions either way.
            InvalidateAllActions();
        }

        #endregion

        #region SaveAchTransfer()

        /// <summary>
        /// Stores the transfer log together with the checks that went into the file.
        /// </summary>
        private static SaveAchTransferResponse SaveAchTransfer(SaveAchTransferRequest request)
        {
            var service = new ServiceHelper();
            var response =
                service.Call((IBackOfficeService p) => p.SaveAchTransfer(request)) as SaveAchTransferResponse;

            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<SaveAchTransferResponse>();
            }

            return response;
        }

        #endregion

        #region SaveAchTransferSettings()

        /// <summary>
        /// Called only from SaveSettings, with a request filled from AchTransferSettings.
        /// </summary>
        private static SaveAchTransferSettingsResponse SaveAchTransferSettings(SaveAchTransferSettingsRequest request)
        {
            var service = new ServiceHelper();
            var response =
                service.Call((IBackOfficeService p) => p.SaveAchTransferSettings(request)) as
                SaveAchTransferSettingsResponse;

            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<SaveAchTransferSettingsResponse>();
            }

            return response;
        }

        #endregion

        #region SaveSettings()

        /// <summary>
        /// Runs from the Save action and at the start of CreateAchFile. Problems show as status
        /// messages rather than dialogs, and the service call runs through AsyncWorker, so
        /// CreateAchFile goes on without waiting for the save.
        /// </summary>
        private void SaveSettings()
        {
            if (SelectedYard == null || SelectedYard.Id == Guid.Empty)
            {
                StatusMessageHelper.Show("Unable to save.  The yard has not been set");
                return;
            }

            if (SelectedCheckAccount == null || SelectedCheckAccount.Id == Guid.Empty)
            {
                StatusMessageHelper.Show("Unable to save. The check account has not been set");
                return;
            }

            var request = new SaveAchTransferSettingsRequest();

            // The settings are copied into the request before the async call, so later edits are
            // not included in this save.
            Mapper.Map(AchTransferSettings, request.AchTransferSettingsInformation);

            // The request object was already filled, so the delegate captures a fixed copy of the
            // values.
            AsyncWorker.Execute(delegate { return SaveAchTransferSettings(request); },
                                delegate(SaveAchTransferSettingsResponse response)
                                    {
                                        // Nothing is shown when the save fails.
                                        if (response.Success)
                                        {
                                            StatusMessageHelper.Show("Ach Transfer Settings saved.");
                                        }
                                    });
        }

        #endregion

        #region SelectFolderLocation()

        /// <summary>
        /// Uses the Windows Forms folder dialog. Nothing changes when it is cancelled.
        /// </summary>
        private void SelectFolderLocation()
        {
            // Create a new Folder dialog
            var folderDlg = new FolderBrowserDialog();

            // Show the FolderBrowserDialog.
            if (folderDlg.ShowDialog() != DialogResult.OK) return;

            // The folder only changes on OK. It is persisted on the next save or file creation.
            AchTransferSettings.FileFolderLocation = folderDlg.SelectedPath;
        }

        #endregion

        #region SetCurrentTransferFields()
        /// <summary>
        /// Called from LoadLastLog after LastLog is filled. It selects the last log's filter and
        /// opens the date range from MinValue to today's midnight.
        /// </summary>
        private void SetCurrentTransferFields()
        {

            // This runs after each last-log load and overwrites whatever filter values the user
            // had entered.
            SelectedAchTransferFilter = LastLog.AchTransferFilter;
            // MinValue leaves the lower date bound open, as in InitializeData.
            StartDate = DateTime.MinValue;
            // This uses today's date at midnight, while InitializeData uses the current time.
            EndDate = DateTime.Now.Date;
            // The next transfer starts one past the last logged check number. For example, a last
            // end of 1050 gives "1051". The end number is left open.
            StartCheckNumber = (LastLog.EndCheckNumber + 1).ToString();
            EndCheckNumber = String.Empty;
        }
        #endregion

        #region StartBusyOverlay()

        /// <summary>
        /// BusyOverlay is set before ReloadActions, because ReloadActions reads the flag to decide
        /// whether to remove the toolbar actions.
        /// </summary>
        public void StartBusyOverlay(string title, string message)
        {
            BusyOverlay = true;
            BusyOverlayMessage = message;
            BusyOverlayTitle = title;
            ReloadActions();
        }

        #endregion

        #region StoptBusyOverlay()

        /// <summary>
        /// Also called on failure paths before the overlay was started. There it only clears
        /// already empty values and rebuilds the toolbar.
        /// </summary>
        public void StopBusyOverlay()
        {
            BusyOverlay = false;
            BusyOverlayTitle = String.Empty;
            BusyOverlayMessage = String.Empty;
            ReloadActions();
        }

        #endregion

        #region TestConnection()

        /// <summary>
        /// Checks the saved FTP or SFTP settings without sending a file. A port of 0 becomes 22 for
        /// SFTP or 21 for FTP. Any exception, including a null host, ends in the same generic
        /// failure dialog and is not logged.
        /// </summary>
        private void TestConnection()
        {
            try
            {
                int port = AchTransferSettings.Port;
                string host = AchTransferSettings.FtpHost;

                if (AchTransferSettings.IsSecureFtp)
                {
                    // sftp 
                    if (port == 0) port = 22;
                    // SftpClient takes a bare host name, so the seven-character scheme prefix is
                    // removed when present.
                    if (host.StartsWith("sftp://")) host = host.Substring(7, host.Length - 7);

                    using (var client = new SftpClient(host, port, AchTransferSettings.UserName,
                                                       AchTransferSettings.Password))
                    {
                        // The client is disposed by the using block even if Connect throws. The
                        // catch below then shows the failure message.
                        client.Connect();
                        client.Disconnect();
                    }

                    MessageBoxHelper.Show("SFTP successfully connected", "SFTP Test Connection");
                }
                else
                {
                    // ftp 
                    if (port == 0) port = 21;

                    if (!host.StartsWith("ftp://"))
                    {
                        host = String.Format("ftp://{0}", host);
                    }

                    // The URI is the host with the ftp scheme prepended, followed by a colon and
                    // the port. For example, a bare host name with port 0 ends with ":21".
                    var request = (FtpWebRequest) WebRequest.Create(String.Format("{0}:{1}", host, port));
                    // A directory listing is used to prove that the login works without changing
                    // anything on the server.
                    request.Method = "NLST";
                    request.Credentials = new NetworkCredential(AchTransferSettings.UserName,
                                                                AchTransferSettings.Password);
                    // The listing response is closed unread. Reaching this line means the server
                    // accepted the login and the command.
                    request.GetResponse().Close();

                    MessageBoxHelper.Show("FTP successfully connected", "FTP Test Connection");
                }
            }
            catch
            {
                // The same text is used for FTP and SFTP failures and for any other exception in
                // the try block.
                MessageBoxHelper.ShowError("Connection Failed. Please re-try with proper credentials",
                                           "Connection Error");
            }
        }

        #endregion

        #region UpdateBusyOverlay()

        /// <summary>
        /// This only changes the message text. The actions and the overlay's visibility are left as
        /// they are.
        /// </summary>
        public void UpdateBusyOverlay(string message)
        {
            BusyOverlayMessage = message;
        }

        #endregion

        #region UploadFileToFtp()

        /// <summary>
        /// Uploads a file the user picks, not necessarily the one just created. The dialog opens in
        /// the settings folder. Host and port defaults match TestConnection. Any exception is
        /// logged and reported in one generic dialog.
        /// </summary>
        private void UploadFileToFtp()
        {
            try
            {
                var dialog = new OpenFileDialog
                    {
                        Title = "Select Ach Transfer File to FTP",
                        Filter = "Text files (*.txt)|*.txt|All files (*.*)|*.*",
                        Multiselect = false,
                        InitialDirectory = AchTransferSettings.FileFolderLocation,
                        RestoreDirectory = true,
                        CheckFileExists = true,
                        CheckPathExists = true
                    };

                // Cancelling the dialog returns without any network activity or message.
                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                int port = AchTransferSettings.Port;
                string host = AchTransferSettings.FtpHost;

                // The protocol is chosen only by IsSecureFtp. A host that carries the other
                // scheme's prefix is used as it stands.
                if (AchTransferSettings.IsSecureFtp)
                {
                    // sftp 
                    if (port == 0) port = 22;
                    // This follows the same host and port rules as TestConnection.
                    if (host.StartsWith("sftp://")) host = host.Substring(7, host.Length - 7);

                    using (var client = new SftpClient(host, port, AchTransferSettings.UserName,
                                                       AchTransferSettings.Password))
                    {
                        client.Connect();
                        // The stream opens read-only and allows other readers, so the file can
                        // stay open elsewhere for reading during the upload.
                        using (var fileStream = new FileStream(dialog.FileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                        {
                            client.BufferSize = 4*1024; // bypass Payload error large files
                            // The upload keeps only the file name, so the file lands in the
                            // login's working directory.
                            client.UploadFile(fileStream, Path.GetFileName(dialog.FileName));
                        }
                        // Disconnect is reached only after a successful upload. On an exception
                        // the using block still disposes the client.
                        client.Disconnect();
                    }
                }
                else
                {
                    // ftp 
                    if (port == 0) port = 21;

                    if (!host.StartsWith("ftp://"))
                    {
                        host = String.Format("ftp://{0}", host);
                    }

                    // Only the file name is kept. The remote path places it directly after the
                    // port in the URI.
                    string fileName = new FileInfo(dialog.FileName).Name;

                    byte[] fileContents;

                    using (var sr = new StreamReader(dialog.FileName))
                    {
                        // The file is read as text and re-encoded as UTF-8 before sending.
                        // ContentLength is therefore the byte count after encoding.
                        fileContents = Encoding.UTF8.GetBytes(sr.ReadToEnd());
                    }

                    // The URI is host, port and file name. For example, a file "AchTransfer.txt"
                    // with the default port is stored as "/AchTransfer.txt" on port 21.
                    var request = (FtpWebRequest) WebRequest.Create(String.Format("{0}:{1}/{2}", host, port, fileName));
                        
                    // The connection is not reused after this single upload.
                    request.KeepAlive = false; 
                    request.Method = "STOR";
                    request.Credentials = new NetworkCredential(AchTransferSettings.UserName,
                                                                AchTransferSettings.Password);
                    // Set to the byte count of the encoded content that is written just below.
                    request.ContentLength = fileContents.Length;

                    using (Stream requestStream = request.GetRequestStream())
                    {
                        requestStream.Write(fileContents, 0, fileContents.Length);
                    }

                    // Getting the response completes the STOR command. Server errors surface here
                    // as exceptions.
                    using (var response = (System.Net.FtpWebResponse) request.GetResponse())
                    {
                        response.Close();
                    }
                }

                // Reached only when the chosen branch finished without an exception.
                MessageBoxHelper.Show("File uploaded successfully to FTP site.", "FTP Upload");
            }
            catch (Exception ex)
            {
                // The exception is logged before the dialog, which shows no detail from it.
                LoggingMediator.Log(ex);
                MessageBoxHelper.ShowError("Could not upload the file to FTP", "FTP Upload Error Message");
            }
        }

        #endregion

        #region WriteAchFile()

        /// <summary>
        /// Turns the file into text and writes it on a thread-pool task. It returns false after
        /// logging any exception from the write. The name is rebuilt from the same transferDate
        /// that CreateAchFile used for its path, so both agree.
        /// </summary>
        private Task<bool> WriteAchFile(Classes.Nacha.NachaFile nachaFile, DateTime transferDate)
        {
            return Task<bool>.Run(() =>
                {
                    // Take the nacha file and string it
                    string data = nachaFile.ToString();

                    try
                    {
                        // The file name is an optional yyyyMMddHHmmss prefix, then FileName, then
                        // ".txt", inside FileFolderLocation.
                        using (var sw = new StreamWriter(Path.Combine(AchTransferSettings.FileFolderLocation,
                                                                      String.Format("{0}{1}.txt", AchTransferSettings.DatePrefix ? transferDate.ToString("yyyyMMddHHmmss") : String.Empty, AchTransferSettings.FileName))))
                        {
                            // The StreamWriter path constructor overwrites an existing file. With
                            // DatePrefix off, every run writes the same name and replaces the
                            // previous file.
                            sw.Write(data);
                        }

                        // True is returned only after the writer is disposed, so the data has been
                        // flushed to disk.
                        return true;
                    }
                    catch (Exception ex)
                    {
                        // Logged here because the caller gets only false and shows a message
                        // without the exception.
                        LoggingMediator.Log(ex);
                        return false;
                    }
                });
        }

        #endregion

        #endregion
    }
}
