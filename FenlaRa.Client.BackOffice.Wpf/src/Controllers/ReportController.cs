/*
 * Routes report actions to views for choosing and editing reports, their parameters, tags and
 * templates, previews and receipt reprints. Each action constructs a new view model from its
 * arguments and opens it inline with View or modally with ViewModal, and several actions share one
 * view by naming it explicitly. Preview is overloaded by what the caller has: a report object, a
 * definition with parameters, or a ready data source. Each overload except the report-object one
 * sets ReportName on the view model after constructing it.
 */
using System;

using CODE.Framework.Wpf.Mvvm;
using ScannerUtility.Models;
using FenlaRa.Client.BackOffice.Wpf.Classes.Reporting;
using FenlaRa.Client.BackOffice.Wpf.Models.Buy.Models;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Client.BackOffice.Wpf.Models.Report.Models;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts.BackOffice;
using System.Collections.Generic;

namespace FenlaRa.Client.BackOffice.Wpf.Controllers {
	public class ReportController : Controller {

		public ActionResult SelectReport() {
			return View(new SelectReportViewModel(), false);
		}

		/// <summary>
		/// Builds the same view model as SelectReport; only the action name differs.
		/// </summary>
		public ActionResult SelectReportSql() {
		    return View(new SelectReportViewModel(), false);
		}

		/// <summary>
		/// Opens the SelectReportSql view modally at ViewLevel.Normal, passing true to the view
		/// model constructor. SelectReportSqlPopUp opens the same view with a form type instead.
		/// </summary>
		public ActionResult EditReports() {
			return ViewModal("SelectReportSql", new SelectReportViewModel(true), ViewLevel.Normal);
		}

		public ActionResult SelectReportSqlPopUp(FormType formType) {
			return ViewModal("SelectReportSql", new SelectReportViewModel(formType));
		}

		/// <summary>
		/// The three overloads pass the parameter id, then optionally a report name and then a
		/// category, straight through to the matching view model constructor.
		/// </summary>
		public ActionResult ViewReportParameter(Guid parameterId) {
			return ViewModal(new ViewReportParameterViewModel(parameterId));
		}

		public ActionResult ViewReportParameter(Guid parameterId, string reportName) {
			return ViewModal(new ViewReportParameterViewModel(parameterId, reportName));
		}

		public ActionResult ViewReportParameter(Guid parameterId, string reportName, string category) {
			return ViewModal(new ViewReportParameterViewModel(parameterId, reportName, category));
		}

		/// <summary>
		/// Any exception from building the view model or the view is caught and an empty
		/// ActionResult is returned instead, so the caller gets a result rather than an exception.
		/// The other Preview overloads do not catch.
		/// </summary>
		public ActionResult Preview(FenlaRaReport report) {
		    try
		    {
                return View(new PreviewViewModel(report), false);
		    }
            catch (Exception)
            {
                return new ActionResult();
            }
		    
		}

		public ActionResult Preview(string reportDefinition, string reportTypeName, List<ReportParameterViewModel> parameters, string reportName) {
			return View(new PreviewViewModel(reportDefinition, reportTypeName, parameters) {ReportName = reportName}, false);
		}

		public ActionResult Preview(string reportDefinition, string reportTypeName, List<ReportParameterViewModel> parameters, string reportName, List<ViewAction> actions) {
			return View(new PreviewViewModel(reportDefinition, reportTypeName, parameters, actions) { ReportName = reportName }, false);
		}

		/// <summary>
		/// The data-source overloads open the preview modally. The definition-and-parameters
		/// overloads open it inline unless called through PreviewModal.
		/// </summary>
		public ActionResult Preview(VinReportModel dataSource, string reportDefinition, string reportTypeName, string reportName) {
			return ViewModal(new PreviewViewModel(dataSource, reportDefinition, reportTypeName) {ReportName = reportName});
		}

        public ActionResult Preview(IdentifierInformation dataSource, string reportDefinition, string reportTypeName, string reportName)
        {
            return ViewModal(new PreviewViewModel(dataSource, reportDefinition, reportTypeName) { ReportName = reportName });
        }

        public ActionResult Preview(List<CheckListDataViewModel> dataSource, string reportDefinition, string reportTypeName, string reportName) {
			return ViewModal(new PreviewViewModel(dataSource, reportDefinition, reportTypeName) { ReportName = reportName });
		}

		/// <summary>
		/// Names the Preview view explicitly so the modal variants reuse the same view as the
		/// inline Preview actions.
		/// </summary>
		public ActionResult PreviewModal(string reportDefinition, string reportTypeName, List<ReportParameterViewModel> parameters, string reportName) {
			return ViewModal("Preview", new PreviewViewModel(reportDefinition, reportTypeName, parameters) {ReportName = reportName});
		}

		public ActionResult PreviewModal(string reportDefinition, string reportTypeName, List<ReportParameterViewModel> parameters, string reportName, List<ViewAction> actions) {
			return ViewModal("Preview", new PreviewViewModel(reportDefinition, reportTypeName, parameters, actions) { ReportName = reportName });
		}


		public ActionResult EditParameters(Guid reportId) {
			return View(new EditReportParametersViewModel(reportId), false);
		}

		public ActionResult UserDefinedReportTags() {
			return View(new UserDefinedReportTagsViewModel(), false);
		}

		public ActionResult CreateUserDefinedReportTags() {
			return ViewModal(new CreateUserDefinedReportTagsViewModel());
		}

		public ActionResult RenameReport(ReportViewModel report) {
			return View(new RenameReportViewModel(report), false);
		}

		public ActionResult ReprintCashierReceipt() {
			return View(new ReprintCashierReceiptViewModel(), false);
		}

		public ActionResult EditReportTemplate(Guid reportId, string name) {
			return ViewModal(new UploadReportTemplateViewModel(reportId, name));
		}

		public ActionResult SaveReportTemplate(FenlaRa.Service.Contracts.BackOffice.GenericReportTemplateInformation savedReportTemplate) {
			return ViewModal("SaveReportTemplate", new ReportTemplateViewModel(savedReportTemplate));
		}

		/// <summary>
		/// Both lookup overloads open modally at ViewLevel.Normal; the second hands the view model
		/// a list of ids to start out selected.
		/// </summary>
		public ActionResult ReportTemplateLookup() {
			return ViewModal(new ReportTemplateLookupViewModel(), ViewLevel.Normal);
		}
		public ActionResult ReportTemplateLookup(List<Guid> preselectedIds) {
			return ViewModal(new ReportTemplateLookupViewModel(preselectedIds), ViewLevel.Normal);
		}

        public ActionResult SelectQuickDate()
        {
            return ViewModal("SelectQuickDate", new SelectQuickDateViewModel());
        }
	}
}
