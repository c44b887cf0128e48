/*
 * Formats a byte count in steps of 1024, up to terabytes; for example 1,572,864 becomes "1.5 MB",
 * and values below 1024, negatives included, stay in bytes.
 */
namespace Ralvorix.Service.Utilities.Numbers
{
    public static class LongExtensions
    {

        public static string FormatBytes(this long bytes)
        {
            var sizes = new[] { "B", "KB", "MB", "GB", "TB" };
            double len = bytes;
            var order = 0;
            while (order < sizes.Length - 1 && bytes >= 1024)
            {
                order++;
                len = (double)bytes / 1024;
                bytes /= 1024;
            }
            return $"{len:0.##} {sizes[order]}";
        }
    }
}
