/*
 * Exposes four MyStrings helpers as string extension methods, each passing its arguments straight
 * through, so results on null or out-of-range lengths are whatever MyStrings gives.
 */
using Ralvorix.Service.Utilities.Strings;

namespace Ralvorix.Echo.Client.Tools.Extensions
{
    /// <summary>
    /// The MyStrings helpers in the extension form the scanning code calls.
    /// </summary>
    public static class StringExtensions
    {
        public static string Left(this string input, int length)
        {
            return MyStrings.Left(input, length);
        }

        public static string Right(this string input, int length)
        {
            return MyStrings.Right(input, length);
        }

        public static int Len(this string text)
        {
            return MyStrings.Len(text);
        }

        public static string LCase(this string input)
        {
            return MyStrings.LCase(input);
        }
    }
}
