/*
 * Routes the ticket-approval screens: each action builds a new view model from its arguments and
 * shows it as either a normal view or a modal dialog. Overloads that take a customer id open the
 * modal variant, and those without one open the general screen. Adding a new approval reuses the
 * ApprovalEdit view with an empty id.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Controllers
{
    using System;
    using System.Collections.Generic;
    using CODE.Framework.Wpf.Mvvm;
    using FenlaRa.Client.BackOffice.Wpf.Models.TicketApproval;

    public class TicketApprovalController : Controller
    {
        public ActionResult ApprovalList()
        {
            var modal = new ListTicketApprovalViewModel();
            return this.View(modal);
        }

        public ActionResult ApprovalList(Guid custId)
        {
            var modal = new ListTicketApprovalViewModel(custId);
            return this.ViewModal(modal);
        }

        /// <summary>
        /// Guid.Empty as the id stands for a new approval. The view name is given so that the
        /// ApprovalEdit view is used rather than a view named after this action.
        /// </summary>
        public ActionResult Add()
        {
             var modal = new EditTicketApprovalViewModel(Guid.Empty);
            return this.View("ApprovalEdit", modal);
        }

        /// <summary>
        /// Same as Add, but shown as a modal dialog.
        /// </summary>
        public ActionResult AddModal()
        {
            var modal = new EditTicketApprovalViewModel(Guid.Empty);
            return this.ViewModal("ApprovalEdit", modal);
        }

        public ActionResult ApprovalEdit(Guid id)
        {
            var modal = new EditTicketApprovalViewModel(id);
            return this.View(modal);
        }

        public ActionResult TicketApprovalList()
        {
            return this.View(new TicketsNeedApprovalListViewModel());
        }

        public ActionResult TicketApprovalEdit(List<Guid> tickets)
        {
            return this.ViewModal(new EditTicketApprovalsViewModel(tickets));
        }

        public ActionResult ApprovalLookup(Guid custId)
        {
            var modal = new TicketApprovalLookupViewModel(custId);
            return this.ViewModal(modal);
        }

        public ActionResult ApprovalLookup()
        {
            var modal = new TicketApprovalLookupViewModel();
            return this.ViewModal(modal);
        }
    }
}
