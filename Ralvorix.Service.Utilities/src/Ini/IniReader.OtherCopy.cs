using System.Collections.Generic;
using System.Linq;

namespace Ralvorix.Service.Utilities.Ini
{
    /// <summary>
    /// Flat key/value reader: section headers are ignored, so equal keys in different sections
    /// collide.
    /// </summary>
    public class IniReader
    {
        private readonly Dictionary<string, string> _values;

        public IniReader(string iniContent)
        {
            _values = ParseIniContent(iniContent);
        }

        private Dictionary<string, string> ParseIniContent(string iniContent)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();

            // Only lines containing '=' are kept; comments and headers without '=' drop out. CRLF
            // line endings are normalised to '\n' before lines are split.
            List<string> lines = iniContent
                .Replace("\r\n", "\n")
                .TrimEnd('\n')
                .Split('\n')
                .ToList()
                .Where(l => l.Contains('='))
                .ToList();

            foreach (string line in lines)
            {
                // For "a=b=c" the key is "a" and the value "b=c", since only the first '=' splits
                // the line.
                List<string> setting = line.Split(new[] { '=' }, 2).ToList();
                // Keys are trimmed and lowercased for case-insensitive lookup; a repeated key makes
                // Add throw and the constructor fail.
                result.Add(setting.First().Trim().ToLowerInvariant(), setting.Last());
            }

            return result;
        }

        public string GetValue(string key)
        {
            // Returns null rather than throwing when the key is absent; a null key throws.
            if (_values.ContainsKey(key.ToLowerInvariant()))
            {
                return _values[key.ToLowerInvariant()];
            }
            return null;
        }
    }
}
