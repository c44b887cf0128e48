/*
 * Expands a plist name into a path under the LaunchDaemons directory ending in .plist, adding each
 * part only when a case-insensitive check finds it missing.
 */
#nullable enable
using System.IO;
using System.Runtime.Versioning;

using Ralvorix.Service.Utilities.Constants;
using Ralvorix.Service.Utilities.Strings;

namespace Ralvorix.Service.Utilities.Plist
{
    [SupportedOSPlatform("OSX")]
    public class PlistHelper : IPlistHelper
    {
        public PlistHelper()
        {
        }

        public string FormatPlist(string plist)
        {
            if (!plist.CaseInsensitiveStartsWith(MacOsConstants.PlistDirectory))
            {
                // For example "agent" becomes "/Library/LaunchDaemons/agent.plist"; a rooted
                // argument is returned unchanged by Path.Combine.
                plist = Path.Combine(MacOsConstants.PlistDirectory, plist);
            }

            if (!plist.CaseInsensitiveEndsWith(MacOsConstants.PlistExtension))
            {
                plist += MacOsConstants.PlistExtension;
            }

            return plist;
        }
    }
}
