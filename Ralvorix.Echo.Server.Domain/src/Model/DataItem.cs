/*
 * Key-value pair of strings, the element type of DataItemList.
 */
namespace Ralvorix.Echo.Server.Domain.Model
{
    public class DataItem
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
