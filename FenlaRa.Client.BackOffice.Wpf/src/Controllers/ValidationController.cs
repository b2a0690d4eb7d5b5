/*
 * Opens the ticket-correction screen of the government report validation as a modal dialog. The
 * yard, the three exclusion filters and the date range are passed through unchanged.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Controllers
{
    using System;
    using CODE.Framework.Wpf.Mvvm;
    using FenlaRa.Client.BackOffice.Wpf.Models.Validation;
    using FenlaRa.Client.BackOffice.Wpf.Repositories;

    public class ValidationController : Controller
    {
        public ActionResult TicketCorrection(
            Guid yardId, 
            bool excludeCustomersExemptFromCity, 
            bool excludeCustomersExemptFromState, 
            bool excludeExemptCommodities,
            DateTime startDate, 
            DateTime endDate)
        {
            // New ticket and validation repositories are created on each call, so every dialog
            // gets its own repository instances.
            var container = new GovernmentReportValidationTicketContainerViewModel(
                yardId,
                excludeCustomersExemptFromCity,
                excludeCustomersExemptFromState,
                excludeExemptCommodities,
                startDate,
                endDate,
                new TicketRepository(),
                new GovernmentReportValidationRepository());

            // The view name is given because it differs from the action name.
            return this.ViewModal("GovernmentReportValidationTicketContainer", container);
        }
    }
}
