namespace FenlaRa.Client.BackOffice.Wpf.Classes.Helpers
{
    /// <summary>
    /// Lets one payment run at a time: CanExecute takes the lock when it is free, UnlockScreen
    /// releases it.
    /// </summary>
    public class LockScreenHelper
    {
        private static readonly object Sync = new object();
        private static bool _isLocked;

        public static bool CanExecute()
        {
            lock (Sync)
            {
                if (_isLocked) return false;
                _isLocked = true;
                return true;
            }
        }

        public static void UnlockScreen()
        {
            lock (Sync)
            {
                _isLocked = false;
            }
        }
    }
}
