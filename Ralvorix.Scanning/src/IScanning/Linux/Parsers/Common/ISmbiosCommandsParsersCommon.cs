/*
 * Declares one parser that reduces a path-check command result to a single string.
 */
namespace Ralvorix.IScanning.Linux.Parsers.Common
{
    public interface ISmbiosCommandsParsersCommon
    {
        string ParseResultFromCheckSmbiosPath(string result);
    }
}
