/*
 * Opens the government reporting screens, where a GovernmentReportTemplateType chooses which kind
 * of report the shared GenerateReportViewModel handles. Index and PosiPayReporting both show the
 * Index view, one with PreReports and one with PosiPayCheck. The field and template dialogs take
 * their template type or selected template from the caller.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Controllers
{
    using System;
    using FenlaRa.Client.BackOffice.Wpf.Models.GovernmentReporting;
    using FenlaRa.Client.BackOffice.Wpf.Models.GovernmentReporting.Model;
    using FenlaRa.Service.Contracts.BackOffice;

    public class GovernmentReportingController : CODE.Framework.Wpf.Mvvm.Controller
    {
        public CODE.Framework.Wpf.Mvvm.ActionResult Index()
        {
            return View(new GenerateReportViewModel(GovernmentReportTemplateType.PreReports));
        }

        public CODE.Framework.Wpf.Mvvm.ActionResult GetReportFields(bool fixedFields, bool userDefinedHeader, Guid selectedTemplate, GovernmentReportTemplateType templateType)
        {
            return ViewModal(new GetReportFieldsViewModel(fixedFields, userDefinedHeader, selectedTemplate, templateType));
        }

        public CODE.Framework.Wpf.Mvvm.ActionResult AddNewTemplate(GovernmentReportTemplateType templateType)
        {
            return ViewModal(new GetTemplateNameViewModel(templateType));
        }

        public CODE.Framework.Wpf.Mvvm.ActionResult RequiredFields(ReportFieldsModel reportFieldModel)
        {
            // The view name is given in full and matches the view model's name, not the
            // RequiredFields action name.
            return ViewModal("AssignGovernmentReportTemplateFieldItemRequiredFields", new AssignGovernmentReportTemplateFieldItemRequiredFieldsViewModel(reportFieldModel));
        }

        public CODE.Framework.Wpf.Mvvm.ActionResult PosiPayReporting()
        {
            // Reuses the Index view through ViewModal at base level, whereas Index uses View.
            return ViewModal("Index", new GenerateReportViewModel(GovernmentReportTemplateType.PosiPayCheck), CODE.Framework.Wpf.Mvvm.ViewLevel.BaseView);
        }

    }
}
