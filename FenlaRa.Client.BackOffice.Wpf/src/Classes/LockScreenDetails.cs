using System;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Models.User;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    /// <summary>
    /// One entry per user of this workstation: the cash drawer the user works from and the view
    /// to reopen when the user unlocks the screen.
    /// </summary>
    public static class LockScreenDetails
    {
        static LockScreenDetails()
        {
            LockedScreenUserList = new List<UserStateDataViewModel>();
        }

        public static List<UserStateDataViewModel> LockedScreenUserList { get; private set; }

        public static UserStateDataViewModel UserApplicationInfo(Guid userId)
        {
            return LockedScreenUserList.FirstOrDefault(u => u.UserId == userId);
        }

        /// <summary>
        /// Replaces the user's entry.
        /// </summary>
        public static void AddUserDetails(UserStateDataViewModel userDetails)
        {
            LockedScreenUserList.RemoveAll(u => u.UserId == userDetails.UserId);
            LockedScreenUserList.Add(userDetails);
        }

        /// <summary>
        /// Records the current user's view, keeping the user's drawer, and shows the unlock screen.
        /// </summary>
        public static void Lock(UserStateDataViewModel viewState)
        {
            var userDetails = UserApplicationInfo(FenlaRaPrincipal.CurrentUserId);
            if (userDetails == null)
            {
                userDetails = new UserStateDataViewModel { UserId = FenlaRaPrincipal.CurrentUserId, DrawerName = string.Empty };
                LockedScreenUserList.Add(userDetails);
            }
            userDetails.ViewName = viewState.ViewName;
            userDetails.ViewModelName = viewState.ViewModelName;
            Controller.Action("User", "Unlock");
        }

        /// <summary>
        /// Forgets the drawer for every user working from it, once it is closed out.
        /// </summary>
        public static void ClearDrawer(Guid cashDrawerId)
        {
            LockedScreenUserList.RemoveAll(u => u.CashDrawerId == cashDrawerId);
        }
    }
}
