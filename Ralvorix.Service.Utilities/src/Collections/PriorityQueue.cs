/*
 * Serves items by priority level: one FIFO queue per level from 0 to MaxPriority, where a lower
 * number is taken first. Every method that touches the queues locks LockQueues. LockObject is a
 * separate lock handed out to callers and is not taken by any method here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Ralvorix.Service.Utilities.Collections
{
    public class PriorityQueue<T> : IPriorityQueue<T>
    {
        protected readonly Queue<T>[] Queues;

        protected readonly int MaxPriority;

        private readonly object _LockObject = new object();

        protected readonly object LockQueues = new object();

        public PriorityQueue(int maxPriority)
        {
            MaxPriority = maxPriority;
            // The array has maxPriority + 1 slots so that both 0 and maxPriority are valid;
            // maxPriority 3 gives four queues.
            Queues = new Queue<T>[maxPriority + 1];
            for (var i = 0; i <= maxPriority; i++)
            {
                Queues[i] = new Queue<T>();
            }
        }

        public object LockObject => _LockObject;

        public int Count
        {
            get
            {
                lock (LockQueues)
                {
                    return Queues.Sum(it => it.Count);
                }
            }
        }

        public int GetCount(int priority)
        {
            CheckPriority(priority);
            lock (LockQueues)
            {
                return Queues[priority].Count;
            }
        }

        public void Enqueue(T obj, int priority)
        {
            CheckPriority(priority);
            lock (LockQueues)
            {
                Queues[priority].Enqueue(obj);
            }
        }

        public T Dequeue()
        {
            lock (LockQueues)
            {
                // Scans from level 0 upward, so items are FIFO within a level; default(T) is
                // returned when every queue is empty.
                for (var i = 0; i <= MaxPriority; i++)
                {
                    if (Queues[i].Any())
                    {
                        return Queues[i].Dequeue();
                    }
                }
                return default(T);
            }
        }

        public void Clear()
        {
            lock (LockQueues)
            {
                foreach (var queue in Queues)
                {
                    queue.Clear();
                }
            }
        }

        public IEnumerable<IEnumerable<T>> GetAllEnumerators()
        {
            lock (LockQueues)
            {
                foreach (var queue in Queues)
                {
                    // As an iterator, this takes the lock on the first MoveNext and holds it until
                    // the enumeration ends or is disposed; each level is handed out as an array
                    // copy.
                    yield return queue.ToArray();
                }
            }
        }

        public IEnumerable<T> GetEnumerator(int priority)
        {
            CheckPriority(priority);
            lock (LockQueues)
            {
                // The copy is taken under the lock, and the lock is released on return, so the
                // caller iterates a snapshot.
                return Queues[priority].ToArray();
            }
        }

        public IEnumerator<T> GetEnumerator()
        {
            lock (LockQueues)
            {
                foreach (var queue in Queues)
                {
                    // The live queues are enumerated while the lock is held, so other threads
                    // block until the enumeration finishes. Enqueueing on the same thread during
                    // enumeration gets through the reentrant lock, but the Queue enumerator then
                    // throws InvalidOperationException.
                    foreach (var element in queue)
                    {
                        yield return element;
                    }
                }
            }
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public bool AlreadyInQueue(Func<T, bool> predicate)
        {
            // Goes through the locking enumerator and stops at the first match.
            return this.Any(predicate);
        }

        private void CheckPriority(int priority)
        {
            // Only the upper bound is checked; a negative priority fails later, at array indexing,
            // with IndexOutOfRangeException.
            if (priority > MaxPriority)
            {
                throw new ArgumentOutOfRangeException($@"MaxPriorityExceeded{MaxPriority}");
            }
        }
    }
}
