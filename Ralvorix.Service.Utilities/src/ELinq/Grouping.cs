using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Ralvorix.Service.Utilities.ELinq;

/// <summary>
/// One group that SliceByImplementation yields: a key and the elements added under it, in order.
/// </summary>
internal class Grouping<TKey, TValue> : IGrouping<TKey, TValue>
{
	private readonly List<TValue> _elements = new List<TValue>();

	public Grouping(TKey key)
	{
		Key = key;
	}

	public TKey Key { get; }

	public void Add(TValue element)
	{
		_elements.Add(element);
	}

	public IEnumerator<TValue> GetEnumerator()
	{
		return _elements.GetEnumerator();
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}
}
