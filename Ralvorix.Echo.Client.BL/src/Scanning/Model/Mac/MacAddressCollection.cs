/*
 * Keeps MAC address strings in a list, in order, so they can be added at either end, read from the
 * front and enumerated. Duplicates are kept, and Remove drops only the first matching entry.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Ralvorix.Service.Utilities.MacAddresses;

namespace Ralvorix.Echo.Client.BL.Scanning.Model.Mac
{
    public class MacAddressCollection : IMacAddressCollection
    {
        private readonly List<string> _items;

        public MacAddressCollection()
        {
            _items = new List<string>();
        }

        public IEnumerator<string> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void AddLast(string obj)
        {
            _items.Add(obj);
        }

        /// <summary>
        /// Returns null instead of throwing when the collection is empty.
        /// </summary>
        public string GetFirst()
        {
            return _items.FirstOrDefault();
        }

        public void AddFirst(string obj)
        {
            // Inserting at index 0 shifts every stored entry, so this costs time in proportion to
            // the count.
            _items.Insert(0, obj);
        }

        public void Remove(string obj)
        {
            _items.Remove(obj);
        }

        public void AddLastDebug(string obj)
        {
            throw new System.NotImplementedException();
        }
    }
}
