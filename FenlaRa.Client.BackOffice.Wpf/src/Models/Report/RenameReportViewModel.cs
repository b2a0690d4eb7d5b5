/*
 * Edits the name and description of an existing ReportViewModel row in a dialog with Save and
 * Cancel. The editable values are copied from the row at construction, so typing does not change
 * the row. The values are written back to the row only after the back-office service reports
 * success, and then the view closes. A failed save shows the service's message and keeps the
 * dialog open with the edits intact.
 */
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Report
{
    /// <summary>
    /// Edits a report's name and description; the report's row is updated once the service has
    /// saved them.
    /// </summary>
    public class RenameReportViewModel : ViewModel
    {
        /// <summary>
        /// The row being edited. It is written only in the success callback of Save.
        /// </summary>
        private readonly ReportViewModel _report;
        private string _name;
        private string _description;

        public RenameReportViewModel(ReportViewModel report)
        {
            _report = report;
            // The fields are assigned directly, which skips the setters' notifications and action
            // re-checks during construction.
            _name = report.Name;
            _description = report.Description;
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Save), false, (a, o) => Save(), (a, o) => !string.IsNullOrWhiteSpace(Name)));
            Actions.Add(new CloseCurrentViewAction(this, Helper.GetTextOptionsText(TextBindingName.Cancel)));
        }

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                NotifyChanged("Name");
                InvalidateAllActions();
            }
        }

        public string Description
        {
            get { return _description; }
            set
            {
                _description = value;
                NotifyChanged("Description");
            }
        }

        private static RenameReportResponse RenameReport(RenameReportRequest request)
        {
            return new ServiceHelper().Call<IBackOfficeService>(service => service.RenameReport(request)) as RenameReportResponse ??
                   ServiceHelper.PopulateNullResponse<RenameReportResponse>();
        }

        private void Save()
        {
            // A report with no FormType is sent as Not_A_Form, and a null description is sent as
            // an empty string. The id comes from the row, not from anything the user edits.
            AsyncWorker.Execute(() => RenameReport(new RenameReportRequest
                {
                    ReportId = _report.ReportId,
                    Name = Name,
                    Description = Description ?? string.Empty,
                    FormType = _report.FormType ?? FormType.Not_A_Form
                }),
                response =>
                {
                    if (!response.Success)
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                        return;
                    }
                    // Copied back only here, so a cancelled or failed rename leaves the row as it
                    // was. Description is copied as typed and may be null, while the request
                    // carried an empty string.
                    _report.Name = Name;
                    _report.Description = Description;
                    Controller.CloseViewForModel(this);
                }, this, ModelStatus.Loading);
        }
    }
}
