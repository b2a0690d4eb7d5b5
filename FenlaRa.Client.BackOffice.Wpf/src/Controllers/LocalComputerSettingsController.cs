/*
 * Opens the per-computer settings screens: the settings list, the settings editor, and the scale,
 * shipping, scrap buy, bill of lading and workstation editors. Most sub-editors take a settingsid
 * for the settings record they belong to, and the bill of lading actions have overloads that also
 * pass a machine name. Several actions name their view explicitly, so view and action names
 * differ; for example, List shows SettingsList.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Controllers
{
    using System;
    using FenlaRa.Client.BackOffice.Wpf.Models;
    using FenlaRa.Client.BackOffice.Wpf.Models.LocalComputerSettings;

    public class LocalComputerSettingsController : CODE.Framework.Wpf.Mvvm.Controller
    {
        public CODE.Framework.Wpf.Mvvm.ActionResult List()
        {
            return View("SettingsList", new LocalComputerSettingsListViewModel(), CODE.Framework.Wpf.Mvvm.ViewLevel.BaseView);
        }

        public CODE.Framework.Wpf.Mvvm.ActionResult EditSettings(Guid id)
        {
            // Opens the settings record for the given id; the parameterless overload below uses
            // the view model's parameterless constructor with the same view.
            return ViewModal("EditLocalComputerSettings", new EditLocalComputerSettingsViewModel(id), CODE.Framework.Wpf.Mvvm.ViewLevel.BaseView);
        }

        public CODE.Framework.Wpf.Mvvm.ActionResult EditSettings()
        {
            return ViewModal("EditLocalComputerSettings", new EditLocalComputerSettingsViewModel(), CODE.Framework.Wpf.Mvvm.ViewLevel.BaseView);
        }

        public CODE.Framework.Wpf.Mvvm.ActionResult AttachedScalesEditAdd(Guid id, Guid settingsid)
        {
            // Unlike ShippingEdit and ScrapBuyEdit, this passes no view name or ViewLevel, so
            // framework defaults apply.
            return View(new AttachedScalesEditViewModel(id, settingsid));
        }

        public CODE.Framework.Wpf.Mvvm.ActionResult ShippingEdit(Guid settingsid)
        {
            return View("Shipping", new ShippingEditViewModel(settingsid), CODE.Framework.Wpf.Mvvm.ViewLevel.BaseView);
        }

        public CODE.Framework.Wpf.Mvvm.ActionResult ScrapBuyEdit(Guid settingsid)
        {
            return View("ScrapBuy", new ScrapBuyEditViewModel(settingsid), CODE.Framework.Wpf.Mvvm.ViewLevel.BaseView);
        }

        public CODE.Framework.Wpf.Mvvm.ActionResult BillOfLadingList(Guid settingsid)
        {
            // The single-argument form does not pass a machine name; the overload below passes
            // machineName as well.
            return ViewModal("BillOfLadingList", new BillOfLadingListViewModel(settingsid));
        }

        public CODE.Framework.Wpf.Mvvm.ActionResult BillOfLadingList(Guid settingsid, string machineName)
        {
            return ViewModal("BillOfLadingList", new BillOfLadingListViewModel(settingsid, machineName));
        }

        public CODE.Framework.Wpf.Mvvm.ActionResult BillOfLadingEdit(Guid id, Guid settingsid)
        {
            return ViewModal("BillOfLadingEdit", new BillOfLadingEditViewModel(id, settingsid));
        }

        public CODE.Framework.Wpf.Mvvm.ActionResult BillOfLadingEdit(Guid id, Guid settingsid, string machineName)
        {
            // Adds machineName to the id and settingsid of the overload above, with the same
            // BillOfLadingEdit view.
            return ViewModal("BillOfLadingEdit", new BillOfLadingEditViewModel(id, settingsid, machineName));
        }

        public CODE.Framework.Wpf.Mvvm.ActionResult AssignWorkstation(Guid id)
        {
            return ViewModal(new AssignWorkstationViewModel(id));
        }
    }
}
