/*
 * Recalculates every inventory item in one yard with one service call per item, runs a limited
 * number of these at once, and reports progress to a WPF view. Run queues two steps.
 * LoadInventoryByYard fetches the yard's items and, on success, fills InventoryList and
 * InventoryQueue before starting the next step. That step, BeginProcessInventory, starts a thread
 * that refreshes the time estimate every second, sizes the semaphore from ThreadCount and turns
 * every queued item into a task. Each task lists its item in CurrentlyProcessingInventory while
 * the call runs, then counts it. An item whose response failed moves to FailedToProcessInventory
 * with a rerun command. Changes to IsProcessing and IsComplete rebuild the view's actions.
 */
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Inventory.Models;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information.Inventory;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using Application = System.Windows.Application;
using FenlaRa.Client.Helpers.Extensions;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Inventory
{
    public class RecalculateYardInventoryViewModel : ViewModel, IViewModelExtended
    {
        /// <summary>
        /// This is the default number of recalculations allowed at once. It is used by the
        /// constructor and whenever ThreadCount is not a positive integer.
        /// </summary>
        public const int Maxthread = 4;
        /// <summary>
        /// BeginProcessInventory copies this source's token into CancellationToken. The Cancel
        /// action cancels the source and then disposes it.
        /// </summary>
        public CancellationTokenSource CancellationTokenSource = new CancellationTokenSource();

        private readonly ConcurrentBag<Task> _inventoryProcessingTasks;
        private BasicInventoryModel _currentInventory;
        private ObservableCollection<RecalculateInventoryTile> _currentlyProcessingInventory;
        private TimeSpan _estimatedTimeRemaining;
        private ObservableCollection<RecalculateInventoryTile> _failedToProcessInventory;
        private int _failureCount;
        private bool _isComplete;
        private bool _isProcessing;
        private int _processedInventoryItems;
        /// <summary>
        /// The semaphore limits how many RecalculateInventory bodies can be between Wait and
        /// Release at the same time. SetSemaphore replaces it at the start of each run.
        /// </summary>
        private SemaphoreSlim _semaphore;
        private string _status;
        /// <summary>
        /// This holds raw text from the view. It is only interpreted by SetSemaphore.
        /// </summary>
        private string _threadCount;
        /// <summary>
        /// Worker tasks change this counter through Interlocked. The property setter below assigns
        /// it directly.
        /// </summary>
        private int _threadsProcessing;
        private int _totalInventoryItems;

        public RecalculateYardInventoryViewModel(Guid yardId, DateTime beginningDate)
        {
            YardId = yardId;
            BeginningDate = beginningDate;
            InventoryProcessingTimes = new ConcurrentBag<long>();
            InventoryQueue = new ConcurrentQueue<RecalculateInventoryTile>();
            InventoryList = new List<RecalculateInventoryTile>();
            CurrentlyProcessingInventory = new ObservableCollection<RecalculateInventoryTile>();
            FailedToProcessInventory = new ObservableCollection<RecalculateInventoryTile>();
            PreRollActionQueue = new ConcurrentQueue<Action>();
            Labels = new RecalculateYardInventoryLabels();
            _semaphore = new SemaphoreSlim(Maxthread);
            _inventoryProcessingTasks = new ConcurrentBag<Task>();
            Status = Labels.YardInventoryRecalculationLabel;
            // At construction IsProcessing and IsComplete are false and the failed list is empty,
            // so the view starts with only the Recalculate and Cancel actions.
            LoadActions();
        }

        public DateTime BeginningDate { get; set; }

        public CancellationToken CancellationToken { get; set; }

        public BasicInventoryModel CurrentInventory
        {
            get { return _currentInventory; }
            set
            {
                _currentInventory = value;
                NotifyChanged("CurrentInventory");
            }
        }

        public ObservableCollection<RecalculateInventoryTile> CurrentlyProcessingInventory
        {
            get { return _currentlyProcessingInventory; }
            set
            {
                _currentlyProcessingInventory = value;
                NotifyChanged("CurrentlyProcessingInventory");
            }
        }

        public TimeSpan EstimatedTimeRemaining
        {
            get { return _estimatedTimeRemaining; }
            set
            {
                _estimatedTimeRemaining = value;
                // The setter raises a change for the display text rather than for this property,
                // because the display text is what gets refreshed from it.
                NotifyChanged("EstimatedTimeRemainingDisplay");
            }
        }

        public string EstimatedTimeRemainingDisplay
        {
            get
            {
                if (!IsProcessing) return "";
                // No estimate exists until more than five items are processed, because
                // SetEstimatedTimeRemaining computes nothing before then.
                if (_processedInventoryItems <= 5) return Helper.GetTextOptionsText(TextBindingName.Calculating);
                // Minutes is the minutes component of the TimeSpan. For example, 90 seconds gives
                // 1 and shows "1" followed by the minutes text, while 40 seconds gives 0 and shows
                // the less-than-a-minute text.
                if (EstimatedTimeRemaining.Minutes < 1)
                    return string.Format("{0}", Helper.GetTextOptionsText(TextBindingName.LessThanMinuteRemaining));
                return string.Format("{0} {1}", EstimatedTimeRemaining.Minutes,
                    Helper.GetTextOptionsText(TextBindingName.MinutesRemaining));
            }
        }

        public ObservableCollection<RecalculateInventoryTile> FailedToProcessInventory
        {
            get { return _failedToProcessInventory; }
            set
            {
                _failedToProcessInventory = value;
                NotifyChanged("FailedToProcessInventory");
            }
        }

        public int FailureCount
        {
            get { return _failureCount; }
            set
            {
                _failureCount = value;
                NotifyChanged("FailureCount");
            }
        }

        public List<RecalculateInventoryTile> InventoryList { get; set; }
        public ConcurrentBag<long> InventoryProcessingTimes { get; set; }
        public ConcurrentQueue<RecalculateInventoryTile> InventoryQueue { get; set; }

        public bool IsComplete
        {
            get { return _isComplete; }
            set
            {
                _isComplete = value;
                NotifyChanged("IsComplete");
                // Rebuilding the actions here makes Close appear once the run completes.
                LoadActions();
            }
        }

        public bool IsProcessing
        {
            get { return _isProcessing; }
            set
            {
                _isProcessing = value;
                NotifyChanged("IsProcessing");
                LoadActions();
            }
        }

        public RecalculateYardInventoryLabels Labels { get; set; }
        public ConcurrentQueue<Action> PreRollActionQueue { get; set; }

        /// <summary>
        /// For example, a total of 10 with 4 processed gives 6. RemainingItems is raised by name
        /// wherever either count changes.
        /// </summary>
        public int RemainingItems => _totalInventoryItems - _processedInventoryItems;

        public string Status
        {
            get { return _status; }
            set
            {
                _status = value;
                NotifyChanged("Status");
            }
        }

        public string ThreadCount
        {
            get { return _threadCount; }
            set
            {
                _threadCount = value;
                NotifyChanged("ThreadCount");
            }
        }

        public int ThreadsProcessing
        {
            get { return _threadsProcessing; }
            set
            {
                _threadsProcessing = value;
                NotifyChanged("ThreadsProcessing");
            }
        }

        public Guid YardId { get; set; }
        public bool IsCancel { get; set; }

        private void BeginProcessInventory()
        {
            var stopWatch = new Thread(StopWatchManager);
            stopWatch.Start();
            SetSemaphore();
            CancellationToken = CancellationTokenSource.Token;
            // The view binds these collections, so they are cleared on the UI thread. Invoke
            // blocks this step until the clearing is done.
            InvokeOnUI(ClearLists);
            // When the yard returned no items, the run completes at once and no task is started.
            if (InventoryQueue.IsEmpty)
            {
                Complete();
                return;
            }
            ProcessInventory();
        }

        private void BuildPreRollActionQueue()
        {
            // A fresh queue on every Run means each Recalculate loads the yard's items again
            // before processing them.
            PreRollActionQueue = new ConcurrentQueue<Action>();
            // The order matters. The load's success callback calls RunNextPreRollAction, which is
            // what starts BeginProcessInventory.
            PreRollActionQueue.Enqueue(LoadInventoryByYard);
            PreRollActionQueue.Enqueue(BeginProcessInventory);
        }

        private void ClearLists()
        {
            FailedToProcessInventory.SafeClear();
            CurrentlyProcessingInventory.SafeClear();
        }

        private void Complete()
        {
            IsComplete = true;
            IsProcessing = false;
            // The display text depends on IsProcessing, which is now false, so the view refreshes
            // it to an empty string.
            NotifyChanged("EstimatedTimeRemainingDisplay");
        }

        private static GetBasicInventoryByYardResponse GetBasicInventoryByYard(
            GetBasicInventoryByYardRequest request)
        {
            // The service result is cast to the response type. A null result or one of another
            // type is replaced by PopulateNullResponse, so callers never test for null.
            var response =
                new ServiceHelper().Call(service => service.GetBasicInventoryByYard(request)) as
                    GetBasicInventoryByYardResponse;
            if (response == null) response = ServiceHelper.PopulateNullResponse<GetBasicInventoryByYardResponse>();
            return response;
        }

        private void IncrementThreadsProcessing(bool isDecrement = false)
        {
            if (!isDecrement)
            {
                Interlocked.Add(ref _threadsProcessing, 1);
            }
            else
            {
                Interlocked.Decrement(ref _threadsProcessing);
            }
            // The counter is raised by name because the Interlocked calls above bypass the
            // property setter.
            NotifyChanged("ThreadsProcessing");
        }

        private void InvokeOnUI(Action action)
        {
            // Dispatcher.Invoke is synchronous. The calling thread waits until the UI thread has
            // run the action at ApplicationIdle priority.
            Application.Current.Dispatcher.Invoke(action, DispatcherPriority.ApplicationIdle);
        }

        private void LoadActions()
        {
            // The actions are rebuilt from scratch in a fixed order: Recalculate, ReRunFailed,
            // Close, Cancel. Which of them appear depends on the current state.
            Actions.Clear();
            if (!IsProcessing)
            {
                Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Recalculate),
                    false, (a, o) => Run()));

                // The rerun action is offered only while idle and only when at least one failed
                // item is listed.
                if (FailedToProcessInventory.Any())
                {
                    Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.ReRunFailed),
                        false, (a, o) => ReRunFailedInventory()));
                }
            }

            if (IsComplete)
            {
                Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Close),
                    false, (a, o) => Controller.CloseViewForModel(this)));
            }
            // Cancel is offered in every state. It cancels the token, disposes the source and then
            // calls the view model's Cancel.
            Actions.Add(new ViewAction(Labels.CancelLabel, false,
                (a, o) =>
                {
                    CancellationTokenSource.Cancel();
                    CancellationTokenSource.Dispose();
                    this.Cancel();
                }));
        }

        private void LoadInventoryByYard()
        {
            // The first delegate performs the service call, and the second receives its response.
            AsyncWorker.Execute(() => GetBasicInventoryByYard(new GetBasicInventoryByYardRequest { YardId = YardId }),
                response =>
                {
                    if (response.Success)
                    {
                        foreach (var item in response.InventoryList)
                        {
                            // The same converted tile object goes into both InventoryList and the
                            // queue.
                            var inventory = item.ConvertToType<BasicInventoryInformation, RecalculateInventoryTile>();
                            InventoryList.Add(inventory);
                            InventoryQueue.Enqueue(inventory);
                        }

                        // The total is taken from this response and the processed count is reset.
                        // RemainingItems and the completion test rely on both values.
                        _totalInventoryItems = response.InventoryList.Count();
                        _processedInventoryItems = 0;
                        NotifyChanged("RemainingItems");
                        // Continuing the pre-roll chain starts processing. When the response
                        // fails, only a status message is shown and the chain stops there.
                        RunNextPreRollAction();
                    }
                    else
                    {
                        StatusMessageHelper.Show(response.FailureInformation);
                    }
                });
        }

        private void ProcessInventory()
        {
            IsProcessing = true;
            // This loop empties the queue immediately and starts one task per item. Concurrency is
            // limited by the semaphore inside RecalculateInventory, not by this loop.
            while (!InventoryQueue.IsEmpty)
            {
                RecalculateInventoryTile recalculateInventoryTile;
                if (InventoryQueue.TryDequeue(out recalculateInventoryTile))
                {
                    // Because of NotOnCanceled, the continuation does not run for a task that was
                    // cancelled through the token before it started.
                    Task.Factory.StartNew(RecalculateInventory, recalculateInventoryTile, CancellationToken).ContinueWith(
                        t =>
                        {
                            NotifyChanged("RemainingItems");
                            NotifyChanged("FailedToProcessInventory");
                            NotifyChanged("CurrentlyProcessingInventory");
                            // The completion test runs after every item. For example, with a total
                            // of 3, the continuation that follows the third count sees 3 equal to
                            // 3 and marks the run complete. Items that return early because of
                            // cancellation are never counted.
                            if (_processedInventoryItems == _totalInventoryItems)
                                InvokeOnUI(Complete);
                        }, TaskContinuationOptions.NotOnCanceled);
                }
            }
        }

        private void RecalculateFailedInventory(Guid id)
        {
            // An Id that is no longer in the list, for example because the item was already
            // re-queued, makes this a no-op.
            var tile = FailedToProcessInventory.FirstOrDefault(i => i.Id == id);
            if (tile == null) 
                return;
            FailedToProcessInventory.Remove(tile);
            InventoryQueue.Enqueue(tile);
            // The total grows by one instead of being reset, so the remaining count covers this
            // item alongside any run already in progress.
            Interlocked.Add(ref _totalInventoryItems, 1);
            NotifyChanged("RemainingItems");
            // ProcessInventory empties the whole queue, so anything else already queued also
            // starts here.
            ProcessInventory();
        }

        private void RecalculateInventory(object obj)
        {
            var inventory = obj as RecalculateInventoryTile;
            if (inventory == null) 
                return;
            try
            {
                // Wait blocks this worker until a slot is free. The finally block releases the
                // slot on every exit from the try block, including the early returns.
                _semaphore.Wait();
                Thread.Sleep(100);
                // The cancellation check comes after a slot is acquired. Tasks still waiting when
                // Cancel is pressed then exit without calling the service.
                if (CancellationToken.IsCancellationRequested) 
                    return;
                InvokeOnUI(() =>
                {
                    CurrentlyProcessingInventory.Add(inventory);
                    NotifyChanged("CurrentlyProcessingInventory");
                });
                var stopWatch = Stopwatch.StartNew();
                IncrementThreadsProcessing();
                var response = RecalculateInventoryById(new RecalculateInventoryByIdRequest
                {
                    InventoryId = inventory.Id,
                    BeginningDate = BeginningDate,
                    FullService = true,
                    ReturnLock = false
                });
                // When cancellation arrives during the call, the response is dropped. The item is
                // neither timed, counted nor listed as failed.
                if (CancellationToken.IsCancellationRequested) 
                    return;
                InventoryProcessingTimes.Add(stopWatch.ElapsedTicks);
                IncrementThreadsProcessing(true);
                InvokeOnUI(() =>
                {
                    CurrentlyProcessingInventory.Remove(inventory);
                    NotifyChanged("CurrentlyProcessingInventory");
                });
                // Successes and failures are both counted, so the processed count can still reach
                // the total when some items fail.
                Interlocked.Add(ref _processedInventoryItems, 1);
                if (!response.Success)
                {
                    InvokeOnUI(() =>
                    {
                        // The tile's command reruns just this item through
                        // RecalculateFailedInventory, using the tile's Id.
                        inventory.Command =
                            new ViewActionLite(o =>
                            {
                                RecalculateFailedInventory(inventory.Id);
                            }, null, Helper.GetTextOptionsText(TextBindingName.ReRun));
                        FailedToProcessInventory.Add(inventory);
                    });
                    FailureCount++;
                }
            }
            finally
            {
                _semaphore.Release();
            }
        }

        private static RecalculateInventoryByIdResponse RecalculateInventoryById(
            RecalculateInventoryByIdRequest request)
        {
            var response =
                new ServiceHelper().Call(
                    service => service.RecalculateInventoryById(request)) as RecalculateInventoryByIdResponse;
            if (response == null) response = ServiceHelper.PopulateNullResponse<RecalculateInventoryByIdResponse>();
            return response;
        }

        private void ReRunFailedInventory()
        {
            foreach (var item in FailedToProcessInventory)
            {
                InventoryQueue.Enqueue(item);
            }
            // The counts are restarted for the rerun. For example, 2 failed items give a total of
            // 2 with 0 processed.
            _totalInventoryItems = FailedToProcessInventory.Count();
            _processedInventoryItems = 0;
            NotifyChanged("RemainingItems");
            // The list is cleared only after its tiles have been queued. The queue holds the same
            // tile objects.
            FailedToProcessInventory.Clear();
            ProcessInventory();
        }

        private void Run()
        {
            BuildPreRollActionQueue();

            RunNextPreRollAction();
        }

        /// <summary>
        /// Each call dequeues and runs one step, and does nothing when the queue is empty. A step
        /// continues the chain only by calling this method again, as LoadInventoryByYard does.
        /// </summary>
        public void RunNextPreRollAction()
        {
            if (!PreRollActionQueue.IsEmpty)
            {
                Action nextAction;
                PreRollActionQueue.TryDequeue(out nextAction);
                if (nextAction != null) nextAction();
            }
        }

        private void SetEstimatedTimeRemaining()
        {
            // The estimate is the average ticks per processed item times the remaining items,
            // using integer division. For example, a sum of 6,000,000 over 6 processed items gives
            // 1,000,000. With 4 remaining that is 4,000,000 ticks, which TimeSpan reads as 0.4
            // seconds.
            if (_processedInventoryItems > 5)
            {
                var ticks = InventoryProcessingTimes.Sum() / _processedInventoryItems * RemainingItems;
                EstimatedTimeRemaining = new TimeSpan(ticks);
            }
        }

        /// <summary>
        /// This runs at the start of every run, so a ThreadCount edited between runs takes effect.
        /// For example, "2" allows two concurrent calls, while "0" or "abc" gives Maxthread.
        /// </summary>
        private void SetSemaphore()
        {
            int semaphoreValue;
            // A positive integer ThreadCount is used; anything else falls back to Maxthread.
            if (int.TryParse(ThreadCount, out semaphoreValue) && semaphoreValue > 0)
            {
                _semaphore = new SemaphoreSlim(semaphoreValue);
            }
            else
            {
                _semaphore = new SemaphoreSlim(Maxthread);
            }
        }

        private void StopWatchManager(object obj)
        {
            // The loop runs until the processed count reaches the total or cancellation is
            // requested. Once a second it pushes the estimate update onto the UI thread and waits
            // for it to finish.
            while (_totalInventoryItems > _processedInventoryItems && !CancellationToken.IsCancellationRequested)
            {
                Action stopWatch = SetEstimatedTimeRemaining;
                Application.Current.Dispatcher.Invoke(stopWatch, DispatcherPriority.ApplicationIdle);
                const int pause = 1000;
                Thread.Sleep(pause);
            }
        }
    }
}
