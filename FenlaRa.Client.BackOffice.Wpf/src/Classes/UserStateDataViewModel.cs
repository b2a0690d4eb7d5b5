using System;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    /// <summary>
    /// What a signed-in user had going when the screen was locked: the drawer in use and the
    /// view to reopen after unlocking.
    /// </summary>
    public class UserStateDataViewModel
    {
        public Guid UserId { get; set; }
        public Guid DrawerId { get; set; }
        public Guid CashDrawerId { get; set; }
        public string DrawerName { get; set; }
        public string ViewName { get; set; }
        public string ViewModelName { get; set; }
    }
}
