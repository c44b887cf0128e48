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
                // The offset of 6 skips past Name=", and the trailing quote is dropped; a missing
                // marker gives index 5 and a shifted slice rather than an exception.
                int splitIndex = Convert.ToInt32(wmiValue.IndexOf(@"Name=""", StringComparison.CurrentCulture) + 6);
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
                // Both the lowercase check and the offset search for Domain=" ignore case.
                int splitIndexStart = wmiValue.ToLower().IndexOf(@"Domain=""".ToLower(), StringComparison.CurrentCulture) + 1 != 0 ? Convert.ToInt32(wmiValue.IndexOf(@"Domain=""", StringComparison.OrdinalIgnoreCase) + 8) : 1;
                // The end is the first quote after the start of the Domain value.
                int splitIndexEnd = wmiValue.IndexOf(@"""", splitIndexStart, StringComparison.Ordinal);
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
                int splitIndex = Convert.ToInt32(wmiValue.IndexOf(@"Name=""", StringComparison.CurrentCulture) + 6);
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
