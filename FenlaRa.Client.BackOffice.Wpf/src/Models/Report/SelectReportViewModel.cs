/*
 * A report list that works in one of three modes, chosen by the constructor used. With a FormType
 * it loads only forms of that type and offers Select and Cancel; both close the view and set
 * IsCancel for the caller, which reads SelectedReport. In edit mode it loads every report and
 * offers actions that open the parameter, rename and template-upload views for SelectedReport.
 * Otherwise it loads the user's reports and offers Run. The edit and Run actions stay disabled
 * until a report is selected, because the SelectedReport setter re-checks all actions.
 */
using System.Collections.ObjectModel;
using System.Linq;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Report
{
    /// <summary>
    /// Report picker. Without arguments it runs the selected report (parameters, then preview);
    /// in edit mode it opens the report's parameter, name and template editors; with a form type
    /// it only picks a form of that type and hands it back in SelectedReport.
    /// </summary>
    public class SelectReportViewModel : ViewModel, IViewModelExtended
    {
        /// <summary>
        /// Set by different constructors. With the FormType constructor _editMode stays false, and
        /// with the bool constructors _formType stays null.
        /// </summary>
        private readonly bool _editMode;
        private readonly FormType? _formType;
        private ReportViewModel _selectedReport;

        public SelectReportViewModel() : this(false)
        {
        }

        public SelectReportViewModel(bool editMode)
        {
            _editMode = editMode;
            Initialize();
        }

        public SelectReportViewModel(FormType formType)
        {
            _formType = formType;
            Initialize();
        }

        public bool IsCancel { get; set; }

        public ObservableCollection<ReportViewModel> Reports { get; private set; }

        public ReportViewModel SelectedReport
        {
            get { return _selectedReport; }
            set
            {
                _selectedReport = value;
                NotifyChanged("SelectedReport");
                InvalidateAllActions();
            }
        }

        private void Initialize()
        {
            Reports = new ObservableCollection<ReportViewModel>();
            // Form mode returns early, so it gets no Close, edit or Run action and loads forms
            // instead of reports.
            if (_formType.HasValue)
            {
                Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Select), false, (a, o) => Close(false)));
                Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Cancel), false, (a, o) => Close(true)));
                LoadForms(_formType.Value);
                return;
            }
            if (_editMode)
            {
                // SelectedReport is read inside the lambda, so the report selected when the action
                // runs is the one used. The can-execute check guarantees it is not null.
                Actions.Add(new ViewAction("Edit Parameters", false, (a, o) => Controller.Action("Report", "EditParameters", new { reportId = SelectedReport.ReportId }), (a, o) => SelectedReport != null));
                Actions.Add(new ViewAction("Rename", false, (a, o) => RenameReport(), (a, o) => SelectedReport != null));
                Actions.Add(new ViewAction("Upload Template", false, (a, o) => Controller.Action("Report", "EditReportTemplate", new { reportId = SelectedReport.ReportId, name = SelectedReport.Name }), (a, o) => SelectedReport != null));
            }
            else
                Actions.Add(new ViewAction("Run", false, (a, o) => RunReport(), (a, o) => SelectedReport != null));
            // Added in edit mode and run mode alike.
            Actions.Add(new CloseCurrentViewAction(this, "Close"));
            LoadReports();
        }

        private void Close(bool isCancel)
        {
            IsCancel = isCancel;
            Controller.CloseViewForModel(this);
        }

        private static GetReportByCategoryResponse LoadReports(GetReportByCategoryRequest request, bool all)
        {
            // A true value for all calls LoadAllReports and a false value calls LoadReports; both
            // results go through the same cast and null fallback.
            var response = all
                ? new ServiceHelper().Call<IBackOfficeService>(service => service.LoadAllReports(request))
                : new ServiceHelper().Call<IBackOfficeService>(service => service.LoadReports(request));
            return response as GetReportByCategoryResponse ?? ServiceHelper.PopulateNullResponse<GetReportByCategoryResponse>();
        }

        private static GetReportFormByFormTypeResponse LoadReportFormByFormType(GetReportFormByFormTypeRequest request)
        {
            return new ServiceHelper().Call<IBackOfficeService>(service => service.LoadReportFormByFormType(request)) as GetReportFormByFormTypeResponse ??
                   ServiceHelper.PopulateNullResponse<GetReportFormByFormTypeResponse>();
        }

        /// <summary>
        /// Edit mode lists every report; running lists the reports offered to this user.
        /// </summary>
        private void LoadReports()
        {
            AsyncWorker.Execute(() => LoadReports(new GetReportByCategoryRequest(), _editMode),
                response =>
                {
                    if (!response.Success)
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                        return;
                    }
                    // Cleared only after a successful response, so a failed reload keeps the rows
                    // already shown.
                    Reports.Clear();
                    foreach (var item in response.ReportItems.OrderBy(r => r.Name))
                    {
                        var model = new ReportViewModel();
                        Mapper.Map(item, model);
                        // The service's numeric FormType is cast to the enum; a report without one
                        // becomes Not_A_Form.
                        model.FormType = item.FormType.HasValue ? (FormType)item.FormType.Value : FormType.Not_A_Form;
                        Reports.Add(model);
                    }
                }, this, ModelStatus.Loading);
        }

        private void LoadForms(FormType formType)
        {
            // The enum is sent to the service as its int value.
            AsyncWorker.Execute(() => LoadReportFormByFormType(new GetReportFormByFormTypeRequest { FormType = (int)formType }),
                response =>
                {
                    if (!response.Success)
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                        return;
                    }
                    Reports.Clear();
                    foreach (var form in response.ReportFormItems.OrderBy(r => r.Name))
                    {
                        var model = new ReportViewModel();
                        Mapper.Map(form, model);
                        // Each loaded form is stamped with the requested type rather than a value
                        // read from the service row.
                        model.FormType = formType;
                        Reports.Add(model);
                    }
                }, this, ModelStatus.Loading);
        }

        /// <summary>
        /// Asks for the report's parameters and previews the report once they are saved.
        /// </summary>
        private void RunReport()
        {
            // Captured now, so the preview uses this report even if the selection changes while
            // the parameter view is open.
            var report = SelectedReport;
            var sinks = new ViewResultEventSinks();
            sinks.ViewClosed += (s, e) =>
            {
                var parameters = e.ViewResult.Model as ViewReportParameterViewModel;
                // Closing the parameter view without saving, or with a different model, previews
                // nothing.
                if (parameters == null || !parameters.Saved) return;
                Helper.PreviewReportById(report.ReportId, parameters.Parameters.ToList());
            };
            // The report id is passed under the route name parameterId, together with the name
            // used for the parameter view.
            Controller.Action("Report", "ViewReportParameter", new { parameterId = report.ReportId, reportName = report.Name }, sinks);
        }

        private void RenameReport()
        {
            var sinks = new ViewResultEventSinks();
            // Reloads whenever the rename view closes, whether the rename was saved or cancelled,
            // so the list is fetched and sorted by name again.
            sinks.ViewClosed += (s, e) => LoadReports();
            Controller.Action("Report", "RenameReport", new { report = SelectedReport }, sinks);
        }
    }
}
