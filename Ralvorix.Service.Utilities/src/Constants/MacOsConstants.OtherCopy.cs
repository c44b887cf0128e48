/*
 * PlistDirectory ends with a slash, so directory, then name, then PlistExtension forms a full
 * path.
 */
namespace Ralvorix.Service.Utilities.Constants
{
    public static class MacOsConstants
    {
        public const string PlistDirectory = "/Library/LaunchDaemons/";
        public const string PlistExtension = ".plist";
    }
}
