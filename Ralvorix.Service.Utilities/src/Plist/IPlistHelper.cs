/*
 * Declares one operation that turns a plist name into a formatted string, implemented by
 * PlistHelper.
 */
# nullable enable
namespace Ralvorix.Service.Utilities.Plist
{
    public interface IPlistHelper
    {
        string FormatPlist(string plist);
    }
}
