/*
 * Lets string.IsNullOrEmpty be called as an extension, including on a null reference.
 */
namespace Ralvorix.Echo.Client.Tools
{
    public static class StringTools
    {
        public static bool IsNullOrEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }
    }
}
