/*
 * Holds one shared Quickbooks SDK connection. Instance creates the object under a lock on first
 * use. The constructor initializes ConnectionManager and takes its connection, so a failure there
 * reaches the caller, leaves no instance, and lets the next access try again. GetConnectionManager
 * re-initializes only when no connection is held.
 */
namespace FenlaRa.GeneralLedger.Quickbooks.Transfer
{
    public class QuickbooksConnection
    {
        private static readonly object _lock = new object();
        private static QuickbooksConnection _quickbooksConnection;
        private SDKConnection _sdkConnection;
        private QuickbooksConnection()
        {
            SetConnectionManager();
        }

        public static QuickbooksConnection Instance
        {
            get
            {
                lock (_lock)
                {
                    if (_quickbooksConnection == null)
                    {
                        _quickbooksConnection = new QuickbooksConnection();
                    }
                }

                return _quickbooksConnection;
            }
        }

        public void SetConnectionManager()
        {
            ConnectionManager.Initialize();
            _sdkConnection = ConnectionManager.GetConnection();
        }

        public SDKConnection GetConnectionManager()
        {
            if (_sdkConnection == null)
            {
                SetConnectionManager();
            }

            return _sdkConnection;
        }
    }
}
