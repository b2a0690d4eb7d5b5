/*
 * Raises CollectionChanged to each subscriber separately. When a subscriber's target is a
 * DispatcherObject and the current thread lacks access to its dispatcher, a Reset is queued on
 * that dispatcher; every other subscriber gets the original arguments at once on the calling
 * thread.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows.Threading;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Dispatch
{
    public class MultiThreadObservableCollection<T> : ObservableCollection<T>
    {
        /// <summary>
        /// Overriding the event lets OnCollectionChanged walk this event's own invocation list
        /// handler by handler.
        /// </summary>
        public override event NotifyCollectionChangedEventHandler CollectionChanged;

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            NotifyCollectionChangedEventHandler h = CollectionChanged;
            if (h != null)
            {
                foreach (NotifyCollectionChangedEventHandler nh in h.GetInvocationList())
                {
                    var dispatcherObject = nh.Target as DispatcherObject;
                    Dispatcher dispatcher = dispatcherObject?.Dispatcher;
                    if (dispatcher != null && !dispatcher.CheckAccess())
                    {
                        // The queued call runs later at DataBind priority, so it sends Reset
                        // rather than the original arguments; the listener then rereads the whole
                        // collection instead of applying indexes that may no longer match.
                        dispatcher.BeginInvoke(
                            DispatcherPriority.DataBind,
                            new System.Action(() => nh(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset)))
                            );
                    }
                    else
                    {
                        nh(this, e);
                    }
                }
            }
        }
    }
}
