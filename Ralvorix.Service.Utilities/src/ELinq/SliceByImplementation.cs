/*
 * Splits a sequence into runs of consecutive elements sharing a key, compared with object.Equals,
 * so unlike GroupBy a key can head several groups.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Ralvorix.Service.Utilities.ELinq;

public class SliceByImplementation<TKey, TValue> : IEnumerable<IGrouping<TKey, TValue>>
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly IEnumerable<TValue> _elements;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly Func<TValue, TKey> _keyFunc;

	public SliceByImplementation(IEnumerable<TValue> elements, Func<TValue, TKey> keyFunc)
	{
		_elements = elements;
		_keyFunc = keyFunc;
	}

	public IEnumerator<IGrouping<TKey, TValue>> GetEnumerator()
	{
		// The source is enumerated more than once (Any, First, Skip), so it must give the same
		// items each time for the groups to be consistent.
		if (!_elements.Any())
		{
			yield break;
		}
		TValue element = _elements.First();
		TKey key = _keyFunc(element);
		Grouping<TKey, TValue> grouping = new Grouping<TKey, TValue>(key);
		grouping.Add(element);
		using (IEnumerator<TValue> enumerator = _elements.Skip(1).GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				TValue current = enumerator.Current;
				TKey tKey = _keyFunc(current);
				// Example: keys A,A,B,A give groups [A,A], [B], [A]; the finished group is yielded
				// before the next starts.
				if (!object.Equals(tKey, key))
				{
					yield return grouping;
					grouping = new Grouping<TKey, TValue>(tKey);
					key = tKey;
				}
				grouping.Add(current);
			}
		}
		// The source is non-empty here, so the last group always holds at least one item.
		yield return grouping;
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}
}
