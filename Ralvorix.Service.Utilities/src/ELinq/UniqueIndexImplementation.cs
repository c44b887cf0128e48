/*
 * Builds a lookup from a list using a key selector and a value selector, rejecting duplicate keys;
 * a null key is kept in a separate list because Dictionary cannot hold a null key.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralvorix.Service.Utilities.ELinq
{

public class UniqueIndexImplementation<TListItem, TKey, TValue> : IUniqueIndex<TKey, TValue>
{
	protected Dictionary<TKey, TValue> _dict;
	protected List<TValue> _itemWithNullKey;

	public UniqueIndexImplementation(IEnumerable<TListItem> list, Func<TListItem, TKey> keyFunc, Func<TListItem, TValue> valueSelector)
	{
		_dict = new Dictionary<TKey, TValue>();
		_itemWithNullKey = new List<TValue>();
		list.ForEach(delegate(TListItem i)
		{
			AddElement(keyFunc(i), valueSelector(i));
		});
	}

	protected void AddElement(TKey key, TValue v)
	{
		// At most one null-keyed value is allowed, so a second throws ArgumentException, as does a
		// repeated non-null key through Dictionary.Add.
		if (key == null)
		{
			if (_itemWithNullKey.Count > 0)
			{
				throw new ArgumentException("Duplicate key found: ");
			}
			_itemWithNullKey.Add(v);
		}
		else
		{
		_dict.Add(key, v);
		}
	}

	public TValue Find(TKey key)
	{
		if (key == null)
		{
			return _itemWithNullKey.FirstOrThrow(() => new KeyNotFoundException());
		}
		return _dict[key];
	}

	public TValue this[TKey key] => this.Find(key);

	public bool Contains(TKey key)
	{
		if (key == null)
		{
			return _itemWithNullKey.Count > 0;
		}
		return _dict.ContainsKey(key);
	}

	public bool TryGetValue(TKey key, out TValue item)
	{
		if (key == null)
		{
			// With no null-keyed entry, item gets default(TValue) and false is returned.
			item = _itemWithNullKey.FirstOrDefault();
			return _itemWithNullKey.Count > 0;
		}
		return _dict.TryGetValue(key, out item);
	}
}
}
