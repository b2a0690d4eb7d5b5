/*
 * Opens message screens: the list and the edit view inline, and the message library lookup as a
 * modal, each with a new view model.
 */
using System;
using System.Collections.Generic;
using FenlaRa.Client.BackOffice.Wpf.Models.Message;
using CODE.Framework.Wpf.Mvvm;

namespace FenlaRa.Client.BackOffice.Wpf.Controllers
{
    public class MessageController : Controller
    {

        public ActionResult List()
        {
            return View(new MessageListViewModel(), false);
        }

        public ActionResult Add()
        {
            // Add and Edit share the "Edit" view; Guid.Empty gives a new message.
            return View("Edit", new MessageEditViewModel(Guid.Empty), checkForChanges: false);
        }

        public ActionResult Edit(Guid id)
        {
            return View(new MessageEditViewModel(id), false);
        }

        /// <summary>
        /// Only this action is modal; no view name is given, so the framework picks the view for
        /// the action.
        /// </summary>
        public ActionResult MessageLibraryLookup()
        {
            return ViewModal(new MessageLibraryLookupViewModel());
        }
    }
}
