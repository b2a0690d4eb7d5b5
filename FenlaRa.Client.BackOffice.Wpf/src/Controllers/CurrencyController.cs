namespace FenlaRa.Client.BackOffice.Wpf.Controllers {
    using System;
    using CODE.Framework.Wpf.Mvvm;
    using Models.Currency;

        /// <summary>
        /// Defines a class for using the mvvm pattern to operate on currency views
        /// </summary>
        /// <seealso cref="CODE.Framework.Wpf.Mvvm.Controller" />
    public class CurrencyController: Controller {
        /// <summary>
        /// Controller action uses to open the Currency List window
        /// </summary>
        /// <returns>ActionResult.</returns>
        public ActionResult List() {
            // Each call builds a new list view model, so the list is reloaded every time it opens.
            return View(new CurrencyListViewModel());
        }

        /// <summary>
        /// Controller action uses to open the Currency Edit window
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns>ActionResult.</returns>
        public ActionResult Edit(Guid id) {
            // Opens the edit window for the currency with the given id.
            return View(new CurrencyEditViewModel(id));
        }
    }
}
