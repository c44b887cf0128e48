/*
 * Splits HAL find-by-property output into lines, dropping empty lines and any line equal to the
 * whole output. A single-line result with no newline therefore yields an empty list.
 */
using Ralvorix.IScanning.Linux.Parsers.Common;
using System.Collections.Generic;
using System.Linq;

namespace Ralvorix.Scanning.Linux.Parsers.Common
{
    public class HalCommandParsersCommon : IHalCommandParsersCommon
    {
        public List<string> ParseDataFromHallFindByProperty(string commandResult)
        {
            var lines = commandResult.Split('\n').ToList();
            lines.RemoveAll(line => string.IsNullOrEmpty(line) || line.Equals(commandResult));
            return lines;
        }
    }
}
