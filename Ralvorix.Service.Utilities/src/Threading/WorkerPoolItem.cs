/*
 * Runs background threads that drain the keyed queues in Content. AddWork enqueues into one
 * ThreadContent and releases the semaphore once. A woken worker takes an item from any queue,
 * round-robin first and least-busy second, passes it to the ProcessQueue subscribers and then
 * clears it from that queue's in-process set. Start fixes the thread count from the reserves, so
 * Content and ReservedThreads must be set before it, and Dispose must follow it.
 */
using Ralvorix.Service.Logging;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using static System.String;

namespace Ralvorix.Service.Utilities.Threading
{
    public class WorkerPoolItem : IDisposable
    {
        private readonly object _locker = new object();
        private readonly ManualResetEvent _shutdownEvent;
        private readonly string _threadPrefix;
        /// <summary>
        /// Counts queued items: each successful AddWork releases one count and each worker wake-up
        /// consumes one.
        /// </summary>
        private readonly Semaphore _workEvent;

        private Thread[] _workers;
        /// <summary>
        /// One-based start index for the round-robin pass, kept within 1..Content.Count.
        /// </summary>
        private int _workerSequence = 1;

        public WorkerPoolItem(string threadPrefix = "Workeritem")
        {
            _workEvent = new Semaphore(0, int.MaxValue);
            Content = new List<ThreadContent<object>>();
            _shutdownEvent = new ManualResetEvent(false);
            _threadPrefix = threadPrefix;
        }

        /// <summary>
        /// Define all thread contenents.
        /// </summary>
        public List<ThreadContent<object>> Content { get; set; }

        /// <summary>
        /// Signals shutdown and joins every worker, so it relies on Start having created _workers.
        /// </summary>
        public void Dispose()
        {
            _shutdownEvent.Set();
            foreach (var thread in _workers)
            {
                thread.Join();
            }
        }

        public event Action<QueueItem> ProcessQueue;

        public void Start()
        {
            // Reserves of 2, 1, 3 and 1 give 7 workers; a total of zero gives none.
            _workers = new Thread[GetWorkerMaximum()];
            for (var i = 0; i < _workers.Length; i++)
            {
                _workers[i] = new Thread(Task) { IsBackground = true, Name = string.Format(_threadPrefix + "_" + i.ToString()) };
                _workers[i].Start();
            }
        }

        /// <summary>
        /// Add work to the queue with a key. 
        /// </summary>
        /// <param name="obj">The option list to apply.</param>
        /// <param name="key">Key is usally a ip or hostname.</param>
        /// <param name="queueName">The queue name.</param>
        public bool AddWork(object obj, string key, ThreadContent<object> queueName)
        {
            // Lower-casing merges keys that differ only in case. A null key throws here, so a
            // queued pair never equals the default pair that marks an empty dequeue.
            key = key.ToLowerInvariant();
            // Pass only a content held by this pool, because only this pool's workers wake and
            // they search only their own list.
            if (queueName.EnQueue(new KeyValuePair<string, object>(key, obj)))
            {
                _workEvent.Release();
                return true;
            }

            // This returns false only when EnQueue rejected the item.
            return false;
        }

        /// <summary>
        /// Calulate the max workers by adding reserve threads.
        /// </summary>
        public int GetWorkerMaximum()
        {
            return Content.Sum(x => x.ReservedThreads);
        }

        /// <summary>
        /// Get the count of all workers in progress.
        /// </summary>
        public int GetWorkerInProgress()
        {
            return Content.Sum(x => x.ActiveThreads);
        }

        private void Task()
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            new ThreadExceptionHandler();

            var handles = new WaitHandle[] { _workEvent, _shutdownEvent };

            // WaitAny returns the lowest signaled index, so workers keep taking queued work after
            // shutdown is set and exit only once the semaphore count is used up.
            while (WaitHandle.WaitAny(handles) == 0)
            {
                var item = GetWork(Content, ref _workerSequence, _locker);
                if (item != null && ProcessQueue != null)
                {
                    try
                    {
                        // Handler exceptions are logged and swallowed, so the thread lives on and
                        // the in-process entry is still removed.
                        ProcessQueue.Invoke(item);
                    }
                    catch (Exception ex)
                    {
                        Logger.Info(ex, "Threading Task");
                    }

                    item.Content.RemoveFromInProcess(item.Key);
                }
            }
        }

        /// <summary>
        /// Round-robin is tried first and least-busy ordering second; the round-robin pass runs
        /// under the locker.
        /// </summary>
        private QueueItem GetWork(List<ThreadContent<Object>> buffer, ref int sequence, object sLocker)
        {
            QueueItem returnValue = null;

            // Only the round-robin pass touches the shared sequence, so only that pass runs under
            // the lock.
            lock (sLocker)
            {
                returnValue = Getwork(buffer, ref sequence);
            }

            if (returnValue != null)
            {
                return returnValue;
            }

            returnValue = Getwork(buffer);

            return returnValue;
        }

        /// <summary>
        /// Fetch the queue and get the least in process element.
        /// </summary>
        private QueueItem Getwork(List<ThreadContent<Object>> buffer, ref int sequence)
        {
            QueueItem returnValue = null;
            var sequenceLocalTemp = sequence;

            // Tries each content once from the start index, working on a local copy so a pass that
            // finds nothing leaves the sequence as it was; with three contents and sequence 2 the
            // order is 2, 3, 1.
            for (var i = 0; i < buffer.Count; i++)
            {
                var item = buffer[sequenceLocalTemp - 1].DeQueueAndAddToProcess();
                if (!item.Equals(default(KeyValuePair<string, object>)))
                {
                    returnValue = new QueueItem
                    {
                        Content = buffer[sequenceLocalTemp - 1],
                        Value = item.Value,
                        Key = item.Key
                    };

                    // The next pass starts one after this pass's start, not after the hit:
                    // starting from 2 with the item found in content 1, the next start is 3, and
                    // past Count it wraps to 1.
                    sequence = sequence + 1;
                    if (sequence > buffer.Count)
                    {
                        sequence = 1;
                    }

                    return returnValue;
                }

                //add one to continue, ohther prio thread can be handled
                sequenceLocalTemp++;
                if (sequenceLocalTemp > buffer.Count)
                {
                    sequenceLocalTemp = 1;
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Fetch the queue and get the  
        /// least in process element 
        /// according to order of 
        /// least process.
        /// </summary>
        private QueueItem Getwork(List<ThreadContent<Object>> buffer)
        {
            QueueItem returnValue = null;

            var prioritySorter = new SortedDictionary<string, ThreadContent<Object>>();
            foreach (var thread in buffer)
            {
                var processCount = thread.GetProcessCount();
                // Zero-padding to ten digits makes string order match count order, for example
                // 0000000003 sorts before 0000000012, with ThreadType breaking ties; Add throws on
                // a duplicate key, so a pool's contents need distinct ThreadTypes.
                prioritySorter.Add(processCount.ToString("D10", CultureInfo.InvariantCulture) + thread.ThreadType.ToString(), thread);
            }
            foreach (var item in prioritySorter)
            {
                var queueItem = item.Value.DeQueueAndAddToProcess(true);
                if (!queueItem.Equals(default(KeyValuePair<string, object>)))
                {
                    returnValue = new QueueItem
                    {
                        Content = item.Value,
                        Value = queueItem.Value,
                        Key = queueItem.Key
                    };

                    return returnValue;
                }
            }
            return returnValue;
        }
    }
}
