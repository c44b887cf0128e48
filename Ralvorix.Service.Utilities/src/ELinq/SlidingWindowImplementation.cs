/*
 * Yields every contiguous window of a fixed size over a sequence, advancing one element at a time,
 * each window as its own list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

namespace Ralvorix.Service.Utilities.ELinq;

public class SlidingWindowImplementation<T> : IEnumerable<IEnumerable<T>>
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly IEnumerable<T> _list;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly int _subsetSize;

	public SlidingWindowImplementation(IEnumerable<T> list, int subsetSize)
	{
		if (subsetSize <= 0)
		{
			throw new ArgumentOutOfRangeException("subsetSize");
		}
		_list = list;
		_subsetSize = subsetSize;
	}

	public IEnumerator<IEnumerable<T>> GetEnumerator()
	{
		List<T> list = new List<T>(_subsetSize);
		using (IEnumerator<T> enumerator = _list.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				T current = enumerator.Current;
				list.Add(current);
				if (list.Count == _subsetSize)
				{
					// Example: 1,2,3,4 with size 3 gives [1,2,3] then [2,3,4], and a source
					// shorter than the size yields nothing; the copy keeps yielded windows
					// unchanged by the RemoveAt that follows.
					yield return new List<T>(list);
					list.RemoveAt(0);
				}
			}
		}
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}
}
