/*
 * Holds colon-terminated label strings for Linux file information: owner, type, size, last
 * modified and last accessed.
 */
namespace Ralvorix.Scanning.Linux.Constants
{
    public static class FileInfoConstants
    {
        public const string Owner = "Owner:";
        public const string Type = "Type:";
        public const string Size = "Size:";
        public const string LastModified = "LastModified:";
        public const string LastAccessed = "LastAccessed:";
    }
}
