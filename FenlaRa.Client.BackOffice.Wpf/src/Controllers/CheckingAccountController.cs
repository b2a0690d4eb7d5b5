/*
 * Opens the checking account screens. Add and Edit share the CheckingAccountEdit view: Add passes
 * Guid.Empty where Edit passes the caller's yard id, so an empty id marks a new account.
 * ClearChecks opens at base view level.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Controllers
{
    using System;
    using FenlaRa.Client.BackOffice.Wpf.Models.ProgramOptions;
    using FenlaRa.Client.BackOffice.Wpf.Models.Shared;

    public class CheckingAccountController : CODE.Framework.Wpf.Mvvm.Controller
    {
        public CODE.Framework.Wpf.Mvvm.ActionResult Add(string name)
        {
            return ViewModal("CheckingAccountEdit", new CheckingAccountEditViewModel(Guid.Empty, name));
        }

        public CODE.Framework.Wpf.Mvvm.ActionResult Edit(Guid yardid, string name)
        {
            return ViewModal("CheckingAccountEdit", new CheckingAccountEditViewModel(yardid, name));
        }

        public CODE.Framework.Wpf.Mvvm.ActionResult ClearChecks()
        {
            return ViewModal("ClearChecks", new ClearChecksViewModel(), CODE.Framework.Wpf.Mvvm.ViewLevel.BaseView);
        }
    }
}
