/*
 * Counts the open connection handles of a single QuickBooks SDK session. GetConnection hands out a
 * disposable handle and Dispose calls Release, so each handle must be disposed exactly once to
 * keep the count right. Batches come from a handle and share the same session manager.
 */
using System;
using Interop.QBFC13;

namespace FenlaRa.GeneralLedger.Quickbooks
{
    /// <summary>
    /// Holds the one QuickBooks session of the process: it opens with the first connection and
    /// closes when the last one is disposed.
    /// </summary>
    public static class ConnectionManager
    {
        private const string APPLICATIONNAME = "FenlaRa";
        private static QBSessionManager _sessionManager;
        private static int _connectionCount;

        public static void Initialize()
        {
            // A new manager is made only while the count is zero, so an open session keeps its
            // manager.
            if (_connectionCount == 0) _sessionManager = new QBSessionManager();
        }

        public static SDKConnection GetConnection()
        {
            if (_sessionManager == null) Initialize();
            if (_connectionCount == 0)
            {
                // Opens the company file that is open in QuickBooks.
                _sessionManager.OpenConnection2("", APPLICATIONNAME, ENConnectionType.ctLocalQBD);
                _sessionManager.BeginSession("", ENOpenMode.omDontCare);
            }
            _connectionCount++;
            return new SDKConnection(_sessionManager);
        }

        internal static void Release()
        {
            // The count drops first, and the session ends and the connection closes only when it
            // reaches zero.
            if (--_connectionCount > 0) return;
            _sessionManager.EndSession();
            _sessionManager.CloseConnection();
        }
    }

    public class SDKConnection : IDisposable
    {
        private readonly QBSessionManager _sessionManager;

        internal SDKConnection(QBSessionManager sessionManager)
        {
            _sessionManager = sessionManager;
        }

        public SDKBatch NewBatch()
        {
            // Requests are built for the US edition at SDK version 13.0.
            return new SDKBatch(_sessionManager, _sessionManager.CreateMsgSetRequest("US", 13, 0));
        }

        public void Dispose()
        {
            ConnectionManager.Release();
        }
    }
}
