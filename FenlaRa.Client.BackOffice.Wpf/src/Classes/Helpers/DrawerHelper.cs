using System;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Models.DrawerMaintenance;
using FenlaRa.Client.BackOffice.Wpf.Models.User;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Classes.Helpers
{
    /// <summary>
    /// Makes sure the current user has an open cash drawer before paying.
    /// </summary>
    public static class DrawerHelper
    {
        /// <summary>
        /// A remembered drawer that is no longer open is dropped. With cash drawers on and none
        /// open, the user picks one and the callback gets whether a drawer was picked; otherwise the
        /// callback gets true at once.
        /// </summary>
        public static void LoadCashDrawer(Action<bool> callback, Guid? currencyId)
        {
            var userDetails = LockScreenDetails.UserApplicationInfo(FenlaRaPrincipal.CurrentUserId);
            if (userDetails != null && userDetails.CashDrawerId != Guid.Empty)
            {
                var request = new CheckCashDrawerStatusRequest { CashDrawerId = userDetails.CashDrawerId };
                var status = new ServiceHelper().Call(service => service.CheckCashDrawerStatus(request)) as CheckCashDrawerStatusResponse;
                if (status == null || !status.Success || !status.IsOpen)
                {
                    LockScreenDetails.LockedScreenUserList.Remove(userDetails);
                    userDetails = null;
                }
            }
            if (YardOptions.EnableCashDrawer && (userDetails == null || userDetails.CashDrawerId == Guid.Empty))
            {
                var sinks = new ViewResultEventSinks();
                sinks.ViewClosed += (s, e) =>
                {
                    var model = e.ViewResult.Model as SelectCashierDrawerViewModel;
                    callback(model != null && !model.IsCancel && LockScreenDetails.UserApplicationInfo(FenlaRaPrincipal.CurrentUserId) != null);
                };
                Controller.Action("Drawer", "SelectCashierDrawer", new { currencyId = currencyId ?? YardOptions.CurrencyId }, sinks);
                return;
            }
            if (userDetails == null)
                LockScreenDetails.AddUserDetails(new UserStateDataViewModel { UserId = FenlaRaPrincipal.CurrentUserId, DrawerId = Guid.Empty, CashDrawerId = Guid.Empty, DrawerName = string.Empty });
            callback(true);
        }

        /// <summary>
        /// The balance of the current user's drawer, or null when it can't be read.
        /// </summary>
        public static GetCashDrawerBalanceResponse GetCashDrawerBalance()
        {
            var userDetails = LockScreenDetails.UserApplicationInfo(FenlaRaPrincipal.CurrentUserId);
            if (userDetails == null) return null;
            var request = new GetCashDrawerBalanceRequest { CashDrawerId = userDetails.CashDrawerId };
            var response = new ServiceHelper().Call(service => service.GetCashDrawerBalance(request)) as GetCashDrawerBalanceResponse;
            return response != null && response.Success ? response : null;
        }
    }
}
