/*
 * Wraps a ConcurrentQueue and raises an event after each enqueue and after each dequeue attempt,
 * so listeners can react to queue activity. Dequeue hands the taken item to the OnDequeue handlers
 * and also returns it.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
    /// <summary>
    /// Thread-safe queue that raises OnEnqueue after an item is added and OnDequeue with the item
    /// taken (default when the queue was empty).
    /// </summary>
    public class AlertingConcurrentQueue<T> : IEnumerable<T>
    {
        private readonly ConcurrentQueue<T> _queue = new ConcurrentQueue<T>();

        public event EventHandler OnEnqueue;
        public event EventHandler<ItemDequeuedArgs<T>> OnDequeue;

        public void Enqueue(T item)
        {
            _queue.Enqueue(item);
            // Copying the handler first means an unsubscribe on another thread cannot null it
            // between the check and the call.
            var handler = OnEnqueue;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        public T Dequeue()
        {
            T item;
            // On an empty queue TryDequeue leaves item at default(T), yet OnDequeue is still
            // raised and default is returned.
            _queue.TryDequeue(out item);
            var handler = OnDequeue;
            if (handler != null)
                handler(this, new ItemDequeuedArgs<T> { Item = item });
            return item;
        }

        public IEnumerator<T> GetEnumerator()
        {
            // ConcurrentQueue's enumerator walks a snapshot, so items added or removed during
            // enumeration are not seen.
            return _queue.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class ItemDequeuedArgs<T> : EventArgs
    {
        public T Item { get; set; }
    }
}
