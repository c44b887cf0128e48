/*
 * Declares one parser that turns a HAL find-by-property result string into a list of strings.
 */
using System.Collections.Generic;

namespace Ralvorix.IScanning.Linux.Parsers.Common
{
    public interface IHalCommandParsersCommon
    {
        List<string> ParseDataFromHallFindByProperty(string commandResult);
    }
}
