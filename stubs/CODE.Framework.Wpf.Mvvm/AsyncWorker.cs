// Stands in for CODE Framework (CODE.Framework.Wpf.Mvvm), an outside application framework not served by any registry.
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

namespace CODE.Framework.Wpf.Mvvm
{
    /// <summary>Runs work off the UI thread and hands its result to a completion method on the UI thread.</summary>
    public static class AsyncWorker
    {
        private static readonly Dictionary<Guid, CancellationTokenSource> Continuous = new Dictionary<Guid, CancellationTokenSource>();

        public static void Execute<TResult>(Func<TResult> worker, Action<TResult> completeMethod, ViewModel model = null,
            ModelStatus status = ModelStatus.Loading, ViewModel disableUi = null, ViewModel bindableStatus = null,
            ViewModel isBusy = null, ModelStatus? modelStatus = null, ModelStatus? priority = null)
        {
            Run(model ?? disableUi ?? bindableStatus ?? isBusy, modelStatus ?? priority ?? status, worker, r => completeMethod?.Invoke(r));
        }

        public static void Execute<T1, T2>(Func<T1> worker1, Func<T2> worker2, Action<T1, T2> completeMethod,
            ViewModel model = null, ModelStatus status = ModelStatus.Loading)
        {
            Run(model, status, () => Tuple.Create(worker1(), worker2()), r => completeMethod(r.Item1, r.Item2));
        }

        public static void Execute<T1, T2, T3>(Func<T1> worker1, Func<T2> worker2, Func<T3> worker3, Action<T1, T2, T3> completeMethod,
            ViewModel model = null)
        {
            Run(model, ModelStatus.Loading, () => Tuple.Create(worker1(), worker2(), worker3()), r => completeMethod(r.Item1, r.Item2, r.Item3));
        }

        public static void Execute<T1, T2, T3, T4>(Func<T1> worker1, Func<T2> worker2, Func<T3> worker3, Func<T4> worker4,
            Action<T1, T2, T3, T4> completeMethod, ViewModel model = null)
        {
            Run(model, ModelStatus.Loading, () => Tuple.Create(worker1(), worker2(), worker3(), worker4()), r => completeMethod(r.Item1, r.Item2, r.Item3, r.Item4));
        }

        public static void Execute<T1, T2, T3, T4, T5>(Func<T1> worker1, Func<T2> worker2, Func<T3> worker3, Func<T4> worker4,
            Func<T5> worker5, Action<T1, T2, T3, T4, T5> completeMethod)
        {
            Run(null, ModelStatus.Loading, () => Tuple.Create(worker1(), worker2(), worker3(), worker4(), worker5()),
                r => completeMethod(r.Item1, r.Item2, r.Item3, r.Item4, r.Item5));
        }

        /// <summary>Repeats the worker every interval until StopContinuousProcess is called with the same process id.</summary>
        public static void Execute<TResult>(Func<TResult> worker, Action<TResult> completeMethod, TimeSpan interval, Guid processId,
            ThreadPriority priority = ThreadPriority.Normal)
        {
            var cancel = new CancellationTokenSource();
            lock (Continuous) Continuous[processId] = cancel;
            var dispatcher = UiDispatcher;
            var thread = new Thread(() =>
            {
                while (!cancel.IsCancellationRequested)
                {
                    var result = worker();
                    if (cancel.IsCancellationRequested) break;
                    dispatcher.Invoke(() => completeMethod(result));
                    cancel.Token.WaitHandle.WaitOne(interval);
                }
            }) { IsBackground = true, Priority = priority };
            thread.Start();
        }

        public static void StopContinuousProcess(Guid processId)
        {
            lock (Continuous)
            {
                CancellationTokenSource cancel;
                if (!Continuous.TryGetValue(processId, out cancel)) return;
                cancel.Cancel();
                Continuous.Remove(processId);
            }
        }

        private static Dispatcher UiDispatcher => Application.Current != null ? Application.Current.Dispatcher : Dispatcher.CurrentDispatcher;

        private static void Run<T>(ViewModel model, ModelStatus status, Func<T> worker, Action<T> complete)
        {
            var dispatcher = UiDispatcher;
            if (model != null)
            {
                model.OperationsInProgress++;
                model.ModelStatus = status;
            }
            Task.Factory.StartNew(worker).ContinueWith(t => dispatcher.BeginInvoke(new Action(() =>
            {
                if (model != null)
                {
                    model.OperationsInProgress--;
                    if (model.OperationsInProgress <= 0) model.ModelStatus = ModelStatus.Ready;
                }
                if (t.IsFaulted) ExceptionDispatchInfo.Capture(t.Exception.InnerException).Throw();
                complete(t.Result);
            })));
        }
    }
}
