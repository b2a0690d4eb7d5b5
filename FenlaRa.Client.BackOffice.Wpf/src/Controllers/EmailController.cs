/*
 * Maps email screens to view models: editing a single email, editing email lists, choosing lists
 * in a lookup, and batch report email settings. Each action constructs a view model from its
 * arguments and returns it through View, with the single-email editors opened at ViewLevel.Popup
 * and the rest at the default level.
 */
using System;
using System.Collections.Generic;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Models.Customer;
using FenlaRa.Client.BackOffice.Wpf.Models.Email;
using FenlaRa.Client.BackOffice.Wpf.Models.LeadsOnline;
using FenlaRa.Client.BackOffice.Wpf.Models.Location;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Controllers
{
    public class EmailController : Controller
    {
        public ActionResult EditEmail(Guid emailId)
        {
            return View(new EditEmailViewModel(emailId), ViewLevel.Popup);
        }

        /// <summary>
        /// Passes false as the third constructor argument, while EditEmailForDispatch passes true
        /// and names the EditEmail view explicitly so both actions share one view.
        /// </summary>
        public ActionResult EditEmail(EmailType type, Guid refId)
        {
            return View(new EditEmailViewModel(type, refId,false), ViewLevel.Popup);
        }        

        public ActionResult EditEmailForDispatch(EmailType type, Guid refId)
        {
            return View("EditEmail", new EditEmailViewModel(type, refId, true), ViewLevel.Popup);
        }

        public ActionResult EditEmailList()
        {
            return View(new EditEmailListViewModel());
        }

        public ActionResult EditEmailList(Guid Id)
        {
            return View(new EditEmailListViewModel(Id));
        }

        /// <summary>
        /// Equivalent to EmailListLookup(false); the other overloads add a preselected id, a list
        /// of preselected ids, or an id with an EmailListXLinkType.
        /// </summary>
        public ActionResult EmailListLookup()
        {
            return View(new EmailListLookupViewModel(false));
        }

        public ActionResult EmailListLookup(bool isMultiSelect)
        {
            return View(new EmailListLookupViewModel(isMultiSelect));
        }

        public ActionResult EmailListLookup(Guid id, bool isMultiSelect)
        {
            return View(new EmailListLookupViewModel(id,isMultiSelect));
        }

        public ActionResult EmailListLookup(List<Guid> preselectedIds, bool isMultiSelect)
        {
            return View(new EmailListLookupViewModel(preselectedIds, isMultiSelect));
        }

        public ActionResult EmailListLookup(Guid id, EmailListXLinkType type, bool isMultiSelect)
        {
            return View(new EmailListLookupViewModel(id, type,isMultiSelect));
        }

        public ActionResult BatchReportEmailList()
        {
            return View(new BatchReportEmailListViewModel());
        }

        /// <summary>
        /// The parameterless form passes true to the constructor, while the id form hands the Guid
        /// to a different constructor overload.
        /// </summary>
        public ActionResult EditBatchReportEmail()
        {
            return View(new EditBatchReportEmailViewModel(true));
        }

        public ActionResult EditBatchReportEmail(Guid id)
        {
            return View(new EditBatchReportEmailViewModel(id));
        }
    }
}
