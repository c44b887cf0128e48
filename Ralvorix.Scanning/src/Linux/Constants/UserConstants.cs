/*
 * Holds the key names UID_MIN and UID_MAX for Linux user scanning.
 */
namespace Ralvorix.Scanning.Linux.Constants
{
    public static class UserConstants
    {
        public const string UidMin = "UID_MIN";
        public const string UidMax = "UID_MAX";
    }
}
