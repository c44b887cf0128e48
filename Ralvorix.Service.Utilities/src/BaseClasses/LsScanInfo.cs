/*
 * Wraps one decompressed scan payload with its source flag and asset id, and extracts a computer
 * identifier from it. The identifier is first read from an XML Account Name attribute. If that
 * attempt throws, a fixed position on the fourth line is tried instead. Failures in either attempt
 * are logged at debug level rather than rethrown.
 */
using Ralvorix.Service.Utilities.DateSources;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities.Strings;

using System;

namespace Ralvorix.Service.Utilities.BaseClasses
{
    public class LSScanInfo
    {
        private bool fromLsAgent;
        private Guid assetId;
        /// <summary>
        /// Set when the object is constructed, not when the data arrives.
        /// </summary>
        public DateTime ScanDate = DateTimeServiceHelper.GetDatabaseDateTime();
        public string AssetUnique;
        public string DecompressedData;

        /// <summary>
        /// Is this from an LsAgent or an LsScan or...
        /// </summary>
        public bool FromLsAgent
        {
            get { return fromLsAgent; }
            set { fromLsAgent = value; }
        }

        /// <summary>
        /// The asset table id (if known)
        /// </summary>
        public System.Guid AssetId
        {
            get { return assetId; }
            set { assetId = value; }
        }

        /// <summary>
        /// Returns true for text wrapped in angle brackets as well as curly braces, so XML-shaped
        /// payloads also pass. It trims DecompressedData in place, and throws if it is null.
        /// </summary>
        public bool IsJson()
        {
            DecompressedData = DecompressedData.Trim();
            return (DecompressedData.StartsWith("<") && DecompressedData.EndsWith(">")) || (DecompressedData.StartsWith("{") && DecompressedData.EndsWith("}"));
        }

        public string GetComputerUniqueFromXML()
        {
            string s = DecompressedData;

          try
            {
                // If "Accounts>" is absent, pos is -1 and the next IndexOf throws
                // ArgumentOutOfRangeException, which sends control to the fallback.
                int pos = s.IndexOf("Accounts>");
                pos = s.IndexOf("<Account Name=\"", pos, StringComparison.OrdinalIgnoreCase);
                // Steps past the opening quote; pos2 finds the closing one, so <Account
                // Name="PC1"> yields PC1.
                pos = s.IndexOf("\"", pos, StringComparison.Ordinal) + 1;
                int pos2 = s.IndexOf("\"", pos, StringComparison.Ordinal);
                return s.Substring(pos, pos2 - pos);
            }
            catch (System.Exception exc)
            {
                Logger.DBG(exc, "GetComputerUniqueFromXML: ");
            }

            var lines = s.Split('\n');
            var ret = string.Empty;

            try
            {
                // With five or fewer lines the result stays empty. Otherwise line index 3 is
                // passed to MyStrings.Mid with 23 and cut at the next double quote. If no quote
                // follows, Substring throws and ret keeps the Mid result.
                if (lines.Length > 5)
                {
                    var line = lines[3];
                    ret = MyStrings.Mid(line, 23);
                    ret = ret.Substring(0, ret.IndexOf("\""));
                }
            }
            catch (Exception e)
            {
                Logger.DBG(e, "GetComputerUniqueFromXML: ");
            }

            return ret;
        }
    }
}
