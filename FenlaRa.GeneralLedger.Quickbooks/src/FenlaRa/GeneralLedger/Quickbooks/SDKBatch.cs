using System;
using System.Collections.Generic;
using System.Linq;
using Interop.QBFC13;

namespace FenlaRa.GeneralLedger.Quickbooks
{
    /// <summary>
    /// A message set and what to do with each request's response. Run sends every request
    /// appended so far and is true when none was answered with an error.
    /// </summary>
    public class SDKBatch
    {
        private readonly QBSessionManager _sessionManager;
        private readonly List<Closures> _closures = new List<Closures>();

        internal SDKBatch(QBSessionManager sessionManager, IMsgSetRequest msgSet)
        {
            _sessionManager = sessionManager;
            MsgSet = msgSet;
        }

        public IMsgSetRequest MsgSet { get; private set; }

        /// <summary>
        /// onSuccess gets the response detail (null when a query finds nothing); onError gets the
        /// status message and code. With logErrors false an error is left to onError alone.
        /// </summary>
        public void SetClosures(IQBBase request, Action<IQBBase> onSuccess, Action<string, int> onError = null, bool logErrors = true)
        {
            _closures.Add(new Closures { Request = request, OnSuccess = onSuccess, OnError = onError, LogErrors = logErrors });
        }

        /// <summary>
        /// types names what the batch holds, for the log.
        /// </summary>
        public bool Run(List<Type> types = null)
        {
            var responses = _sessionManager.DoRequests(MsgSet).ResponseList;
            var success = true;

            for (var i = 0; i < responses.Count; i++)
            {
                var response = responses.GetAt(i);
                var request = MsgSet.RequestList.GetAt(i).Detail;
                var closures = _closures.FirstOrDefault(c => ReferenceEquals(c.Request, request)) ?? new Closures { LogErrors = true };

                if (response.StatusSeverity == "Error")
                {
                    success = false;
                    if (closures.LogErrors)
                    {
                        var names = types == null ? "" : string.Join(", ", types.Select(t => t.Name));
                        Logger.GetInstance.WriteToLog(string.Format("{0}: {1} {2}", names, response.StatusCode, response.StatusMessage));
                    }
                    if (closures.OnError != null) closures.OnError(response.StatusMessage, response.StatusCode);
                }
                else if (closures.OnSuccess != null)
                {
                    closures.OnSuccess(response.Detail);
                }
            }

            return success;
        }

        private class Closures
        {
            public IQBBase Request { get; set; }
            public Action<IQBBase> OnSuccess { get; set; }
            public Action<string, int> OnError { get; set; }
            public bool LogErrors { get; set; }
        }
    }

    /// <summary>
    /// The Ret objects of a query response; none when the response has no detail.
    /// </summary>
    public class QBIterator<TList, TRet> : IEnumerable<TRet>
    {
        private readonly IQBBase _response;

        public QBIterator(IQBBase response)
        {
            _response = response;
        }

        public IEnumerator<TRet> GetEnumerator()
        {
            if (_response == null) yield break;

            var count = (int)typeof(TList).GetProperty("Count").GetValue(_response, null);
            var getAt = typeof(TList).GetMethod("GetAt");
            for (var i = 0; i < count; i++)
            {
                yield return (TRet)getAt.Invoke(_response, new object[] { i });
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public enum QbItemType
    {
        Account,
        ClassCode,
        Inventory,
        NonInventory,
        VendorRef,
        TaxCode
    }

    /// <summary>
    /// Writes the transfer's messages to the trace listeners.
    /// </summary>
    public class Logger
    {
        private static readonly Logger Instance = new Logger();

        public static Logger GetInstance
        {
            get { return Instance; }
        }

        public void WriteToLog(string message)
        {
            System.Diagnostics.Trace.WriteLine(message, "Quickbooks");
        }
    }
}
