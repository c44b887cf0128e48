using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Ralvorix.Service.Utilities
{
    /// <summary>
    /// Priority 0 is served first; priorities run from 0 to maxPriority inclusive, and each level
    /// keeps FIFO order.
    /// </summary>
    public class PriorityQueue<T> : IEnumerable<T>
    {
        readonly object _threadLock = new object();

        readonly Queue<T>[] _queues;
        private readonly int _maxPriority;

        public PriorityQueue(int maxPriority)
        {
            _maxPriority = maxPriority;
            //0..maxPriority, so add 1
            _queues = new Queue<T>[maxPriority + 1];

            for (var i = 0; i <= maxPriority; i++)
                _queues[i] = new Queue<T>();
        }

        public int Count
        {
            get { lock (_threadLock) { return _queues.Sum(q => q.Count); } }
        }

        public int GetCount(int priority)
        {
            // Only the upper bound is checked; a negative priority fails on the array index
            // instead.
            if (priority > _maxPriority) throw new ArgumentOutOfRangeException(nameof(priority) + " can't be greater than " + _maxPriority);

            int count;
            lock (_threadLock) count = _queues[priority].Count;

            return count;
        }

        public void Enqueue(T obj, int priority)
        {
            if (priority > _maxPriority) throw new ArgumentOutOfRangeException(nameof(priority) + " can't be greater than " + _maxPriority);

            lock (_threadLock)
            {
                _queues[priority].Enqueue(obj);
            }
        }

        public T Dequeue()
        {
            lock (_threadLock)
            {
                for (var i = 0; i <= _maxPriority; i++)
                {
                    if (_queues[i].Count > 0)
                        return _queues[i].Dequeue();
                }

                // An empty queue returns default(T) rather than throwing, so for value types an
                // empty result looks like a stored default.
                return default(T);
            }
        }

        public void Clear()
        {
            lock (_threadLock)
            {
                foreach (var queue in _queues)
                    queue.Clear();
            }
        }

        public IEnumerable<IEnumerable<T>> GetAllEnumerators()
        {
            // The lock is taken lazily and held across yields until enumeration ends or is
            // disposed, which blocks other callers while it is paused.
            lock (_threadLock)
            {
                foreach (var queue in _queues)
                    yield return queue.ToArray();
            }
        }

        public IEnumerable<T> GetEnumerator(int priority)
        {
            if (priority > _maxPriority) throw new ArgumentOutOfRangeException(nameof(priority) + " can't be greater than " + _maxPriority);

            lock (_threadLock)
            {
                return _queues[priority].ToArray();
            }
        }

        /// <summary>
        /// Takes a snapshot under the lock in priority order, so enumeration never sees concurrent
        /// changes.
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            var l = new List<T>();
            lock (_threadLock)
            {
                foreach (var queue in _queues)
                    l.AddRange(queue);
            }

            return l.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public bool AlreadyInQueue(Func<T, bool> predicate)
        {
            // Scans the snapshot, so the answer can already be out of date when it returns.
            return this.Any(predicate);
        }
    }
}
