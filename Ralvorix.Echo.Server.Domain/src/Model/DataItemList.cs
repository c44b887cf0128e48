/*
 * List of key-value items with an Add overload that builds each item from two strings.
 */
using System.Collections.Generic;

namespace Ralvorix.Echo.Server.Domain.Model
{
    public class DataItemList : List<DataItem>
    {
        public void Add(string key, string value)
        {
            var item = new DataItem
            {
                Key = key,
                Value = value
            };
            // Keys are not checked, so the same key can appear more than once.
            base.Add(item);
        }
    }
}
