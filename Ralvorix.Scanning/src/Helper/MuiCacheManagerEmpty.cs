namespace Ralvorix.Scanning.Helper
{
    /// <summary>
    /// A MUI cache without entries: every lookup misses, so resource references stay as they are.
    /// </summary>
    public class MuiCacheManagerEmpty : IMuiCacheManager
    {
        public bool TryGetValue(string key, out string value)
        {
            value = null;
            return false;
        }
    }
}
