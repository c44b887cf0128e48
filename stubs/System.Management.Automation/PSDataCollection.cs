// Stand-in for System.Management.Automation's PSDataCollection<T> and DataAddedEventArgs (no
// PowerShell engine runs under Mono): a thread-safe buffer that raises DataAdded on each Add.
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace System.Management.Automation
{
    public class PSDataCollection<T> : IEnumerable<T>, IDisposable
    {
        readonly List<T> items = new List<T>();

        public event EventHandler<DataAddedEventArgs> DataAdded;

        /// <summary>Raised by nothing here: the stand-in leaves a caller's collection open, as PowerShell does.</summary>
        public event EventHandler Completed { add { } remove { } }

        public int Count
        {
            get
            {
                lock (items) return items.Count;
            }
        }

        public void Add(T item)
        {
            lock (items) items.Add(item);
            DataAdded?.Invoke(this, new DataAddedEventArgs());
        }

        public void Clear()
        {
            lock (items) items.Clear();
        }

        /// <summary>Returns the items and removes them from the collection.</summary>
        public Collection<T> ReadAll()
        {
            lock (items)
            {
                var all = new Collection<T>(items.ToList());
                items.Clear();
                return all;
            }
        }

        public IEnumerator<T> GetEnumerator()
        {
            lock (items) return items.ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public void Dispose()
        {
        }
    }

    public class DataAddedEventArgs : EventArgs
    {
    }
}
