/*
 * Runs print jobs one at a time, in the order they were queued, on a single background thread
 * owned by a lazily created shared instance. EnqueuePrintJob adds a job under a lock and signals
 * an auto-reset event. The worker drains the queue and waits on that event whenever it finds the
 * queue empty. Dispose queues a null job as a stop marker, so jobs queued earlier still print
 * before the worker exits.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using CODE.Framework.Core.Utilities;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;

namespace FenlaRa.Client.BackOffice.Wpf.Classes.Printing
{
    public class PrintJobQueue : IDisposable
    {
        private static readonly object InstanceLock = new object();
        private static readonly object EnqueueLock = new object();
        /// <summary>
        /// Both names refer to one object, so enqueue and dequeue exclude each other on the same
        /// queue.
        /// </summary>
        private static readonly object DequeueLock = EnqueueLock;
        private readonly Thread _worker;
        private readonly EventWaitHandle _handle = new AutoResetEvent(false);
        private readonly Queue<PrintJob> _printJobQueue;
        /// <summary>
        /// volatile lets the unlocked first check in Instance see a fully published instance.
        /// </summary>
        private static volatile PrintJobQueue _instance;

        private PrintJobQueue()
        {
            _printJobQueue = new Queue<PrintJob>();
            _worker = new Thread(RunPrintJobs);
            // The apartment state has to be set before Start. STA lets jobs use objects that need
            // a single-threaded apartment.
            _worker.SetApartmentState(ApartmentState.STA);
            _worker.IsBackground = true;
            _worker.Name = "PrintJobQueue";
            _worker.Start();
        }

        public static PrintJobQueue Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (InstanceLock)
                    {
                        if (_instance == null)
                        {
                            _instance = new PrintJobQueue();
                        }
                    }
                }
                return _instance;
            }
        }

        public void EnqueuePrintJob(PrintJob printJob)
        {
            lock (EnqueueLock)
            {
                _printJobQueue.Enqueue(printJob);
            }
            // Set is called after the lock is released. If the worker found the queue empty just
            // before, the event stays signalled and its next WaitOne returns at once, so the job
            // is not missed.
            _handle.Set();
        }
        private void RunPrintJobs()
        {
            while (true)
            {
                PrintJob printJob = null;
                lock (DequeueLock)
                {
                    if (_printJobQueue.Count > 0)
                    {
                        printJob = _printJobQueue.Dequeue();
                        if (printJob == null)
                        {
                            // A null job is the stop marker queued by Dispose.
                            break;
                        }
                    }
                }
                if (printJob != null)
                {
                    try
                    {
                        printJob.LoadReport();
                        // An exception from a job is caught here so later jobs still print.
                        printJob.PrintReport();
                    }
                    catch (Exception ex)
                    {
                        LoggingMediator.Log("PrintJobQueue: a print job failed", ex, LogEventType.Error);
                    }
                }
                else
                {
                    _handle.WaitOne();
                }
            }
        }

        public void Dispose()
        {
            EnqueuePrintJob(null);
            // Blocks until the worker has printed every job queued before the marker and left its
            // loop.
            _worker.Join();
            _handle.Close();
        }
    }
}
