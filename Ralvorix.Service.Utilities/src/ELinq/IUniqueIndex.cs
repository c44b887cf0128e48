/*
 * A read-only lookup that gives a single value per key, through the indexer, Find, Contains or
 * TryGetValue.
 */
namespace Ralvorix.Service.Utilities.ELinq
{
    public interface IUniqueIndex<TKey, TValue>
    {
        TValue this[TKey key] { get; }

        TValue Find(TKey key);

        bool Contains(TKey key);

        bool TryGetValue(TKey key, out TValue item);
    }
}
