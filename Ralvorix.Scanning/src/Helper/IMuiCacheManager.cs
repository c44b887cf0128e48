/*
 * Declares a lookup that reports whether a string key has a cached string value.
 */
namespace Ralvorix.Scanning.Helper
{
    public interface IMuiCacheManager
    {
        bool TryGetValue(string key, out string value);
    }
}
