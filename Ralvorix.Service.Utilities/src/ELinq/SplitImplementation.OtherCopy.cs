/*
 * Breaks a sequence into lists of the elements that lie between separator values, as matched by
 * the given comparer, and drops the separators themselves.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Ralvorix.Service.Utilities.ELinq
{
    public class SplitImplementation<T> : IEnumerable<IEnumerable<T>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly T _separator;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IEqualityComparer<T> _comparer;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IEnumerable<T> _collection;

        public SplitImplementation(IEnumerable<T> collection, T separator, IEqualityComparer<T> comparer)
        {
            _collection = collection;
            _separator = separator;
            _comparer = comparer;
        }

        public IEnumerator<IEnumerable<T>> GetEnumerator()
        {
            var part = new List<T>();

            foreach (T t in _collection)
            {
                if (_comparer.Equals(t, _separator))
                {
                    // Empty parts are skipped, so leading, trailing or repeated separators add
                    // nothing: a ; ; b ; gives [a], [b].
                    if (!part.Any()) continue;

                    yield return part;

                    // A new list is started because the yielded one now belongs to the caller.
                    part = new List<T>();
                }
                else
                {
                    part.Add(t);
                }
            }

            // Elements after the last separator form the final part, unless there are none.
            if (!part.Any()) yield break;
            yield return part;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
