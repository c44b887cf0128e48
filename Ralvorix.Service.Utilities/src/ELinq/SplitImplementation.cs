/*
 * Splits a sequence into lists at each element equal to the separator under the given comparer,
 * dropping the separators and never yielding an empty piece.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

namespace Ralvorix.Service.Utilities.ELinq;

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
		List<T> item = new List<T>();
		using IEnumerator<T> enumerator = _collection.GetEnumerator();
		while (enumerator.MoveNext())
		{
			T current = enumerator.Current;
			if (!_comparer.Equals(current, _separator))
			{
				item.Add(current);
			}
			else if (item.Count > 0)
			{
				// Leading or repeated separators yield nothing because a piece is yielded only
				// when it holds items; e.g. 0,1,0,0,2 split on 0 gives [1] and [2].
				yield return item;
				item = new List<T>();
			}
		}
		// Flushes the piece after the last separator.
		if (item.Count > 0)
		{
			yield return item;
		}
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}
}
