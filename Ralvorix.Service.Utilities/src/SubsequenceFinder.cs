namespace Ralvorix.Service.Utilities
{
    /// <summary>
    /// Finds where a byte sequence first occurs in another; HttpMultipartParser looks for
    /// boundaries with it.
    /// </summary>
    internal static class SubsequenceFinder
    {
        /// <summary>
        /// The index of the first occurrence of needle in haystack, or -1 when there is none.
        /// </summary>
        public static int Search(byte[] haystack, byte[] needle)
        {
            for (var start = 0; start <= haystack.Length - needle.Length; start++)
            {
                var index = 0;
                while (index < needle.Length && haystack[start + index] == needle[index])
                {
                    index++;
                }

                if (index == needle.Length)
                {
                    return start;
                }
            }

            return -1;
        }
    }
}
