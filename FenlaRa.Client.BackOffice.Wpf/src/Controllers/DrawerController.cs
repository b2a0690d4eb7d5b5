/*
 * Opens the cash drawer screens, from listing and editing drawers to counting money and choosing a
 * cashier drawer. Actions that take no currency read YardOptions.CurrencyId at the moment they
 * run, so the drawer picker follows whatever currency that shared setting holds then. Add and Edit
 * share the Edit view and are told apart by an empty id with a true flag.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Controllers
{
    using System;
    using System.Collections.Generic;
    using FenlaRa.Client.BackOffice.Wpf.Classes;
    using FenlaRa.Client.BackOffice.Wpf.Models.DrawerMaintenance;

    public class DrawerController : CODE.Framework.Wpf.Mvvm.Controller
    {
        public CODE.Framework.Wpf.Mvvm.ActionResult List()
        {
            return View(new DrawerListViewModel());
        }

        public CODE.Framework.Wpf.Mvvm.ActionResult CloseOutDrawerList()
        {
            // The close-out list reuses the List view with its own view model, at base view level.
            return View("List", new CloseOutDrawerListViewModel(), CODE.Framework.Wpf.Mvvm.ViewLevel.BaseView);
        }
        
        public CODE.Framework.Wpf.Mvvm.ActionResult Edit(Guid id)
        {
            return View(new DrawerEditAddViewModel(id, false));
        }

        public CODE.Framework.Wpf.Mvvm.ActionResult Add()
        {
            // Guid.Empty with true marks a new drawer; Edit passes a real id with false.
            return View("Edit", new DrawerEditAddViewModel(Guid.Empty, true), CODE.Framework.Wpf.Mvvm.ViewLevel.BaseView);
        }

        public CODE.Framework.Wpf.Mvvm.ActionResult CloseOutDrawerEdit(Guid id)
        {
            return View(new CloseOutDrawerEditViewModel(id));
        }

        public CODE.Framework.Wpf.Mvvm.ActionResult ChangeDrawer()
        {
            // Builds the same view model as SelectCashierDrawer but shows it through View at base
            // level rather than ViewModal.
            return View("SelectCashierDrawer", new SelectCashierDrawerViewModel(YardOptions.CurrencyId), CODE.Framework.Wpf.Mvvm.ViewLevel.BaseView);
        }

        public CODE.Framework.Wpf.Mvvm.ActionResult MoneyCounter(List<DenominationDataViewModel> denominationList, decimal total)
        {
            // The denomination list and total go to the counter view model unchanged.
            return ViewModal(new MoneyCounterViewModel(denominationList, total));
        }

        public CODE.Framework.Wpf.Mvvm.ActionResult AddRemoveCash()
        {
            return View(new AddRemoveCashViewModel());
        }

        public CODE.Framework.Wpf.Mvvm.ActionResult SelectCashierDrawer()
        {
            return ViewModal(new SelectCashierDrawerViewModel(YardOptions.CurrencyId));
        }

        public CODE.Framework.Wpf.Mvvm.ActionResult SelectCashierDrawer(Guid currencyId)
        {
            return ViewModal(new SelectCashierDrawerViewModel(currencyId));
        }

        public CODE.Framework.Wpf.Mvvm.ActionResult DrawerListModal()
        {
            return ViewModal(new DrawerListPanelViewModel());
        }

        public CODE.Framework.Wpf.Mvvm.ActionResult SelectDrawerForReport(Guid yardId)
        {
            return ViewModal("DrawerSelect", new DrawerSelectViewModel(yardId));
        }

        
    }
}
