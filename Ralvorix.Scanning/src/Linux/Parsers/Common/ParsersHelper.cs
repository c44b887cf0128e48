using Ralvorix.Scanning.Linux.Exceptions;
using Ralvorix.Service.Utilities.Exceptions;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Ralvorix.Scanning.Linux.Parsers.Common
{
    public static class ParsersHelper
    {
        public static string TrimTrailingNewline(this string commandResult)
        {
            return commandResult.TrimEnd('\n');
        }

        public static bool IsAixKernelName(string kernelName)
        {
            // Null is treated as not AIX; surrounding whitespace and letter case are ignored.
            return string.Equals(kernelName?.Trim(), "AIX", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Reads only public properties of the static type T, so string properties added in a
        /// derived type are not checked.
        /// </summary>
        public static bool AreAllStringPropertiesNullOrWhiteSpace<T>(this T obj)
        {
            return typeof(T).GetProperties()
                            .Where(p => p.PropertyType == typeof(string))
                            .All(p => string.IsNullOrWhiteSpace((string)p.GetValue(obj)));
        }

        /// <summary>
        /// Helper method for parsing result lines from a IPMI command that has a 'key: value' format
        /// i.e. 'Product Name: xseries X460G2", 'returns 'xseries X460G2'
        /// </summary>
        public static string FindValue(IEnumerable<string> lines, string key)
        {
            foreach (var line in lines)
            {
                // The first line containing the key anywhere wins, so a short key can match a
                // longer one, e.g. "Version" also matches "Firmware Version".
                if (line.ToLower().Contains(key.ToLower()))
                    return line.Split(':')[1].Trim();
            }
            return null;
        }

        public static string CleanupCommandResultToProperXML(string commandResult)
        {
            // Cleanup of command result to make it proper XML format
            // Remove empty lines (mixed with "\r n")
            var cleanedCommandResult = commandResult
                .Split('\n')
                .Where(l => !string.IsNullOrWhiteSpace(l));

            // Lines are rejoined with the platform newline, and any '\r' left at a line end is
            // removed by the final Trim only at the very end.
            return string.Join(Environment.NewLine, cleanedCommandResult).Trim();
        }

        public static string CleanupCommandResultToProperJSON(this string commandResult)
        {
            try
            {
                // HACK: PuTTY command result (first/last line is useless and alters deserialization result): 
                // Strip lines up-to and including the first '{' combined with any characters after the last '}'
                var startIndexOfCommandResult = commandResult.IndexOf('{');
                // With no '{' IndexOf returns -1 and Remove throws, which ends in the
                // LinuxCommandFailedException below.
                var leftTrimmedCommandResult = commandResult.Remove(0, startIndexOfCommandResult);
                var lastPossibleCharacterOfJsonObject = leftTrimmedCommandResult.LastIndexOf('}');
                // Counts the characters after the last '}', e.g. length 10 with '}' at index 7
                // removes 2 characters.
                var trailingCharacterCount = leftTrimmedCommandResult.Length - 1 - lastPossibleCharacterOfJsonObject;
                var trimmedCommandResult = leftTrimmedCommandResult.Remove(lastPossibleCharacterOfJsonObject + 1, trailingCharacterCount);

                // Test if JSON
                JToken.Parse(trimmedCommandResult);

                return trimmedCommandResult;
            }
            catch (Exception e)
            {
                throw new LinuxCommandFailedException("CustomHalCommands - Parsing failed! " + e.GetInnermostExceptionMessage(string.Empty));
            }
        }
    }
}
