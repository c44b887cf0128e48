/*
 * Returns the text after the first colon of the result, trimmed; with no colon, IndexOf gives -1,
 * so the whole input comes back trimmed.
 */
using Ralvorix.IScanning.Linux.Parsers.Common;

namespace Ralvorix.Scanning.Linux.Parsers.Common
{
    public class SmbiosCommandsParsersCommon : ISmbiosCommandsParsersCommon
    {
        #region Public Methods

        public string ParseResultFromCheckSmbiosPath(string result)
        {
            // Sample: {A036FF50-A1B2-4B3A-913F-C89E10BBC578}: /usr/sbin/dmidecode
            int substringStart = result.IndexOf(':') + 1;
            result = result.Substring(substringStart).Trim();
            return result;
        }

        #endregion
    }
}
