/*
 * A ListChain that keeps at most one copy of each item through AddFirst and AddLast, using the
 * list's equality checks. AddFirst moves an existing item to the front; AddLast leaves an existing
 * item where it is.
 */
namespace Ralvorix.Service.Utilities.Collections.Chains
{
    public class OrderedSetChain<T> : ListChain<T>
    {
        public override void AddFirst(T obj)
        {
            if (List.Contains(obj))
            {
                List.Remove(obj);
            }
            List.Insert(0, obj);
        }

        public override void AddLast(T obj)
        {
            if (!List.Contains(obj))
            {
                List.Add(obj);
            }
        }
    }
}
