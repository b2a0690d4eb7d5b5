namespace FenlaRa.Client.BackOffice.Wpf.Classes.Helpers
{
    /// <summary>
    /// Lets one payment run at a time: CanExecute takes the lock when it is free, UnlockScreen
    /// releases it. The lock is shared by every instance.
    /// </summary>
    public class LockScreenHelper
    {
        private static readonly object Sync = new object();
        private static bool _isLocked;

        public bool CanExecute()
        {
            lock (Sync)
            {
                if (_isLocked) return false;
                _isLocked = true;
                return true;
            }
        }

        public void UnlockScreen()
        {
            lock (Sync)
            {
                _isLocked = false;
            }
        }
    }
}
