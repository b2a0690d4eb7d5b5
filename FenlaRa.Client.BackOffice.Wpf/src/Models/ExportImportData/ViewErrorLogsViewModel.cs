/*
 * Shows import and export error logs that have not been cleared, newest first, and lets the user
 * clear them. The constructor loads the logs synchronously through a service wrapper, copying each
 * entry's computer, source, date and message into a list of row view models. Clearing asks for
 * Yes/No confirmation, calls the update service and, only on success, empties the list, closes
 * this view and posts a notification. Service failures are shown in an error message box.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;

namespace FenlaRa.Client.BackOffice.Wpf.Models.ExportImportData
{
    public class ViewErrorLogsViewModel : CODE.Framework.Wpf.Mvvm.ViewModel
    {
        #region member variables
        private List<ErrorLogListDataViewModel> _errorLogList;
        #endregion

        #region Constructor
        public ViewErrorLogsViewModel()
        {
            InitializeComponents();
            LoadActions();
            // Runs last so the list created by InitializeComponents exists before the load clears
            // and fills it.
            GetImportExportErrorLogs();


        }
        #endregion

        #region Properties
        public List<ErrorLogListDataViewModel> ErrorLogList 
        {
            get { return _errorLogList; }
            set 
            { 
                _errorLogList = value;
                NotifyChanged(() => ErrorLogList);

            }
        }
        #endregion

        #region Private Functions

        private void InitializeComponents()
        {
            ErrorLogList = new List<ErrorLogListDataViewModel>();
        }

        private void LoadActions()
        {
            Actions.Add(new CODE.Framework.Wpf.Mvvm.ViewAction("Clear Logs", false, (aA, o) => { ClearAllLogs(); }));//"Clear Logs"
            Actions.Add(new CODE.Framework.Wpf.Mvvm.CloseCurrentViewAction(this, "Close"));
        }

        private static UpdateErrorLogResponse UpdateErrorLog(UpdateErrorLogRequest request)
        {
            // A null or wrongly typed result is replaced by PopulateNullResponse, so callers check
            // Success without a null test.
            var response = new Classes.ServiceHelper().Call<IBackOfficeService>(service => service.UpdateErrorLog(request), false) as UpdateErrorLogResponse ?? ServiceHelper.PopulateNullResponse<UpdateErrorLogResponse>();
            return response;
        }

        private void ClearAllLogs()
        {
            MessageBoxHelper.Show("Are you sure you want to clear all logs?", "Clear Error Logs", CODE.Framework.Wpf.Mvvm.MessageBoxButtons.YesNo, CODE.Framework.Wpf.Mvvm.MessageBoxImages.Warning, r =>
            {
                // Any answer other than Yes does nothing; the list and view stay as they are.
                if (r.ModelMessageBox.Result == CODE.Framework.Wpf.Mvvm.MessageBoxResults.Yes)
                {

                    // The request is sent with no properties set.
                    var response = UpdateErrorLog(new UpdateErrorLogRequest() { });
                    if (response.Success)
                    {
                        ErrorLogList.Clear();
                        // The view is closed only after a successful update; on failure the error
                        // is shown and the view stays open.
                        CODE.Framework.Wpf.Mvvm.Controller.CloseViewForModel(this);
                        CODE.Framework.Wpf.Mvvm.Controller.Notification("Error Logs cleared.", "", "", "", null, null, "", null, null);
                    }
                    else
                        MessageBoxHelper.ShowError(response.FailureInformation);
                }
            });
        }

        private static GetImportExportErrorLogResponse GetImportExportErrorLog(GetImportExportErrorLogRequest request)
        {
            // Same null-response fallback as the update wrapper.
            var response = new Classes.ServiceHelper().Call<IBackOfficeService>(service => service.GetImportExportErrorLog(request), false) as GetImportExportErrorLogResponse ?? ServiceHelper.PopulateNullResponse<GetImportExportErrorLogResponse>();
            return response;
        }

        private void GetImportExportErrorLogs()
        {
            // Cleared first, so a failed request leaves the list empty rather than holding older
            // entries.
            ErrorLogList.Clear();
            // IsErrorCleared is false, asking only for logs not yet cleared.
            var response = GetImportExportErrorLog(new GetImportExportErrorLogRequest() { IsErrorCleared = false });
            if (response.Success)
            {
                foreach (var err in response.ErrorLogInfo)
                {
                    var errorLog = new ErrorLogListDataViewModel();
                    errorLog.ComputerName = err.ComputerName;
                    errorLog.ImportSource = err.ImportSource;
                    errorLog.ErrorDate = err.ErrorDate;
                    errorLog.ErrorMessage = err.ErrorMessage;
                    ErrorLogList.Add(errorLog);
                }
                // Sorting ascending and then reversing gives newest first: entries on days 1, 3
                // and 2 sort to 1, 2, 3 and end up 3, 2, 1. List.Sort is not stable, so entries
                // with equal dates have no fixed order.
                ErrorLogList.Sort((x, y) => DateTime.Compare(x.ErrorDate, y.ErrorDate));
                ErrorLogList.Reverse();
            }
            else
                MessageBoxHelper.ShowError(response.FailureInformation);
        }
        #endregion

    }
}
