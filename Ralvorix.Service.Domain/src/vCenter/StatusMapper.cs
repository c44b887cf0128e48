/*
 * Translates tool status strings into small byte codes. Three independent static methods each
 * lower-case and trim the input, then match it against a fixed set of names; null or unmatched
 * text yields 0, and matches yield codes counting up from 1. Being static, they need no
 * StatusMapper instance.
 */
using System;
using Ralvorix.Service.Logging;

namespace Ralvorix.Service.Domain.vCenter
{
    public class StatusMapper
    {
        public StatusMapper()
        {
        }

        /// <summary>
        /// Sets the status for tools.
        /// </summary>
        /// <param name="value">value</param>
        public static byte SetToolsStatus(string value)
        {
            byte result = 0;
            // Returning here before ToLower avoids the NullReferenceException that calling it on
            // null would raise.
            if (value == null)
                return result;
            // ToLower follows the current culture; trimming lets " ToolsOK " reach the "toolsok"
            // case and return 3.
            string status = value.ToLower().Trim();
            switch (status)
            {
                case "toolsnotinstalled":
                    result = 1;
                    break;
                case "toolsnotrunning":
                    result = 2;
                    break;
                case "toolsok":
                    result = 3;
                    break;
                case "toolsold":
                    result = 4;
                    break;
                // Empty or whitespace-only input trims to an empty string and lands here, so 0
                // covers unknown as well as missing values.
                default:
                    result = 0;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Sets the tools running status.
        /// </summary>
        /// <param name="value">value</param>
        public static byte SetToolsRunningStatus(string value)
        {
            byte result = 0;
            if (value == null)
                return result;
            string status = value.ToLower().Trim();
            switch (status)
            {
                case "guesttoolsnotrunning":
                    result = 1;
                    break;
                case "guesttoolsrunning":
                    result = 2;
                    break;
                // "guestToolsExecutingInScripts" lowers to this label and gives 3.
                case "guesttoolsexecutinginscripts":
                    result = 3;
                    break;
                default:
                    result = 0;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Sets the tools version status.
        /// </summary>
        /// <param name="value">value</param>
        public static byte SetToolsVersionStatus(string value)
        {
            byte result = 0;
            if (value == null)
                return result;
            string status = value.ToLower().Trim();
            switch (status)
            {
                case "guesttoolsnew":
                    result = 1;
                    break;
                case "guesttoolssupportedold":
                    result = 2;
                    break;
                case "guesttoolscurrent":
                    result = 3;
                    break;
                case "guesttoolstoonew":
                    result = 4;
                    break;
                default:
                    result = 0;
                    break;
            }
            return result;
        }
    }
}
