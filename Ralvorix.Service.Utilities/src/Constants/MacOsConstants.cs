// ReSharper disable InconsistentNaming
using System.Runtime.Versioning;

namespace Ralvorix.Service.Utilities.Constants
{
    [SupportedOSPlatform("OSX")]
    public static class MacOsConstants
    {
        /// <summary>
        /// The trailing slash means PlistHelper's prefix check matches only paths inside this
        /// directory.
        /// </summary>
        public const string PlistDirectory = "/Library/LaunchDaemons/";
        public const string PlistExtension = ".plist";
    }
}
