using System;

namespace Ralvorix.Service.Utilities.Strings
{
    public class WmiParsing
    {
        #region Local Methods

        public static string GetGroupName(string wmiValue)
        {
            try
            {
                // The offset of 8 skips past Name=" plus the character after it, and the trailing
                // character is dropped; a missing marker gives index 7 and a shifted slice rather
                // than an exception.
                int splitIndex = Convert.ToInt32(wmiValue.IndexOf(@"Name=""", StringComparison.CurrentCulture) + 8);
                return wmiValue.Substring(splitIndex, wmiValue.Length - splitIndex - 1);
            }
            catch
            {
                return string.Empty;
            }
        }

        public static string GetDomainName(string wmiValue)
        {
            try
            {
                // The lowercase check is case-insensitive but the offset comes from a
                // case-sensitive search for domain=", so a capitalized Domain=" gives index 8.
                int splitIndexStart = wmiValue.ToLower().IndexOf(@"Domain=""".ToLower(), StringComparison.CurrentCulture) + 1 != 0 ? Convert.ToInt32(wmiValue.IndexOf(@"domain=""", StringComparison.CurrentCulture) + 9) : 1;
                // The end is the first quote in the string, so the slice assumes Domain is the
                // first quoted value.
                int splitIndexEnd = wmiValue.IndexOf(@"""", StringComparison.Ordinal);
                return wmiValue.Substring(splitIndexStart, splitIndexEnd - splitIndexStart);
            }
            catch
            {
                return string.Empty;
            }
        }

        public static string GetUsername(string wmiValue)
        {
            try
            {
                int splitIndex = Convert.ToInt32(wmiValue.IndexOf(@"Name=""", StringComparison.CurrentCulture) + 8);
                return wmiValue.Substring(splitIndex, wmiValue.Length - splitIndex - 1);
            }
            catch
            {
                return string.Empty;
            }
        }

        public static int GetAccountType(string wmiValue)
        {
            // SIDs with the S-1-5-21 prefix return 2; all others, including an absent SID, return
            // 1.
            if (wmiValue.IndexOf(@"SID=""S-1-5-21", StringComparison.CurrentCulture) != -1)
            {
                return 2;
            }
            return 1;
        }

        #endregion
    }
}
