using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.BackOffice.Wpf.Models.Yard;

namespace FenlaRa.Client.BackOffice.Wpf.Controllers
{
    /// <summary>
    /// Controller used to handling views related to the Yard Administration
    /// </summary>
    public class YardController : Controller
    {
        /// <summary>
        /// Returns the view used to show the list of yards in the system
        /// </summary>
        /// <returns></returns>
        public ActionResult List()
        {
            // Each call builds a fresh list view model, so no filter or selection carries over
            // from an earlier opening.
            return View(new YardListViewModel());
        }

        /// <summary>
        /// Returns the view used to set up a yard in the system
        /// </summary>
        /// <returns></returns>
        public ActionResult Add()
        {
            // Reuses the "Add" view; an empty id and an empty tab name mark a new yard with no tab
            // picked.
            return View("Add", new YardAddViewModel(Guid.Empty, ""));
        }

        /// <summary>
        /// Returns the view used to edit a specific yard in the system
        /// </summary>
        /// <returns></returns>
        public ActionResult Edit(Guid id)
        {
            // Shares the "Add" view with Add, passing the yard id and an empty tab name so no tab
            // is requested.
            return View("Add", new YardAddViewModel(id, ""));
        }

        /// <summary>
        /// Returns the view used to edit a specific yard in the system
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public ActionResult Edit(Guid id, string tabName)
        {
            // Passes the tab name through so the editor can open on that tab; an empty string
            // behaves like the overload without it.
            return View("Add", new YardAddViewModel(id, tabName));
        }

        /// <summary>
        /// Runs the view and allows users to select options from it
        /// </summary>
        /// <returns></returns>
        public ActionResult YardLookupMultiSelect()
        {
            // Constructor arguments are available options, preselected yards, skip-security flag
            // and a yard to remove; nulls and false mean none of these apply.
            return ViewModal(new YardLookupMultiSelectViewModel(null, null, false, null));
        }

        /// <summary>
        /// Runs the view and allows users to select options from it. Removes yards in the yards list
        /// </summary>
        /// <returns></returns>
        public ActionResult YardLookupMultiSelect(ObservableCollection<ReportParameterOptionViewModel> availableOptions)
        {
            // Only the availableOptions slot is filled; preselection stays null and security is
            // not skipped.
            return ViewModal(new YardLookupMultiSelectViewModel(availableOptions, null, false, null));
        }

        /// <summary>
        /// Runs the view and allows users to select options from it. Removes yards in the yards list
        /// </summary>
        /// <returns></returns>
        public ActionResult YardLookupMultiSelect(List<ReportParameterOptionViewModel> availableOptions)
        {
            // List overload of the one above, so callers holding a List and not an
            // ObservableCollection reach the same constructor slot.
            return ViewModal(new YardLookupMultiSelectViewModel(availableOptions, null, false, null));
        }

        /// <summary>
        /// Runs the view and shows preselected options to the user. Allows users to select options from it.
        /// </summary>
        /// <returns></returns>
        public ActionResult YardLookupMultiSelect(ObservableCollection<YardListDataViewModel> preselected)
        {
            // Fills the preselected slot instead of the available-options slot; element type, not
            // argument position, decides which overload is picked.
            return ViewModal(new YardLookupMultiSelectViewModel(null, preselected, false, null));
        }

        /// <summary>
        /// Runs the view and shows preselected options to the user. Allows users to select options from it.
        /// </summary>
        /// <returns></returns>
        public ActionResult YardLookupMultiSelect(List<YardListDataViewModel> preselected)
        {
            // List form of the preselected overload; the model receives the same arguments as the
            // ObservableCollection form.
            return ViewModal(new YardLookupMultiSelectViewModel(null, preselected, false, null));
        }

        /// <summary>
        /// Runs the view and allows users to select options from it without limit
        /// </summary>
        /// <returns></returns>
        public ActionResult YardLookupMultiSelect(bool skipSecurity)
        {
            // Only this overload and the preselected-plus-flag one pass skipSecurity through;
            // every other overload fixes it at false.
            return ViewModal(new YardLookupMultiSelectViewModel(null, null, skipSecurity, null));
        }

        /// <summary>
        /// Runs the view and shows preselected options to the user. Allows users to select options from it.
        /// </summary>
        /// <returns></returns>
        public ActionResult YardLookupMultiSelect(ObservableCollection<YardListDataViewModel> preselected, bool skipSecurity)
        {
            // Combines preselection with the caller's skipSecurity value; available options and
            // yard removal stay unset.
            return ViewModal(new YardLookupMultiSelectViewModel(null, preselected, skipSecurity, null));
        }

        /// <summary>
        /// Runs the view and allow users to select options from it. Removes the specified yard from the list of possible yards.
        /// </summary>
        /// <returns></returns>
        public ActionResult YardLookupMultiSelect(List<YardListDataViewModel> preselected, Guid removeYard)
        {
            // The Guid goes into the last slot to exclude that yard; security is not skipped.
            return ViewModal(new YardLookupMultiSelectViewModel(null, preselected, false, removeYard));
        }

        /// <summary>
        /// Runs the view and allow users to select options from it. Removes the specified yard from the list of possible yards.
        /// </summary>
        /// <returns></returns>
        public ActionResult YardLookupMultiSelect(Guid removeYard)
        {
            // Same removal without preselection; Guid.Empty is passed on unchanged, as the
            // controller does not check it.
            return ViewModal(new YardLookupMultiSelectViewModel(null, null, false, removeYard));
        }
    }
}
