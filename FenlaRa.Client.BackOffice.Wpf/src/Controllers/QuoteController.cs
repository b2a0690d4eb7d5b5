/*
 * Opens quote screens: the list inline or as a modal, and the edit and lookup dialogs modally,
 * with view models keyed by quote, customer and commodity ids.
 */
using System;
using System.Linq;
using System.Windows;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Models;
using FenlaRa.Client.BackOffice.Wpf.Models.Quote;

namespace FenlaRa.Client.BackOffice.Wpf.Controllers
{
    public class QuoteController : Controller
    {
        public ActionResult QuoteList()
        {
            return View(new QuoteListViewModel(), false);
        }

        public ActionResult QuoteList(Guid customerId)
        {
            return View(new QuoteListViewModel(customerId), false);
        }

        public ActionResult QuoteListModal(Guid customerId)
        {
            return ViewModal("QuoteList", new QuoteListViewModel(customerId));
        }

        /// <summary>
        /// Adding reuses the QuoteEdit view and view model, passing Guid.Empty in place of a quote
        /// id.
        /// </summary>
        public ActionResult QuoteAdd(Guid customerId)
        {
            return ViewModal("QuoteEdit", new QuoteEditViewModel(Guid.Empty, customerId));
        }

        public ActionResult QuoteEdit(Guid quoteId, Guid customerId)
        {
            return ViewModal(new QuoteEditViewModel(quoteId, customerId));
        }

        /// <summary>
        /// PriceLookup and Lookup build the same view model type but show different views; only
        /// PriceLookup passes a commodity id.
        /// </summary>
        public ActionResult PriceLookup(Guid custId, Guid commId)
        {
            return ViewModal("QuoteCommodityLookup", new QuoteLookupViewModel(custId, commId));
        }

        public ActionResult Lookup(Guid custId)
        {
            return ViewModal("QuoteLookup", new QuoteLookupViewModel(custId));
        }

    }
}
