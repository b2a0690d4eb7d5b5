/*
 * All seven actions open a modal dialog at ViewLevel.Modal with a newly created view model: login,
 * what's new, unlock, switch user, disclaimer, yard selection and password reset.
 */
using System.Collections.Generic;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Models.User;

namespace FenlaRa.Client.BackOffice.Wpf.Controllers
{
    /// <summary>
    /// Controller dealing with user login and session dialogs
    /// </summary>
    public class UserController : Controller
    {
        public ActionResult Login()
        {
            return ViewModal(new LoginViewModel(), ViewLevel.Modal);
        }

        /// <summary>
        /// The versions list is passed unchanged to WhatsNewViewModel; the caller of this action
        /// decides what it contains.
        /// </summary>
        public ActionResult WhatsNew(List<string> versions)
        {
            return ViewModal(new WhatsNewViewModel(versions), ViewLevel.Modal);
        }

        public ActionResult Unlock()
        {
            return ViewModal(new UnlockViewModel(), ViewLevel.Modal);
        }

        public ActionResult SwitchUser()
        {
            return ViewModal(new SwitchUserViewModel(), ViewLevel.Modal);
        }

        public ActionResult Disclaimer()
        {
            return ViewModal(new DisclaimerViewModel(), ViewLevel.Modal);
        }

        public ActionResult SelectYard()
        {
            return ViewModal(new SelectYardViewModel(), ViewLevel.Modal);
        }

        public ActionResult ResetPassword()
        {
            return ViewModal(new ResetPasswordViewModel(), ViewLevel.Modal);
        }
    }
}
