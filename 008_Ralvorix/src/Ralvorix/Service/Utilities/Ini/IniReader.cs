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

            // Only lines containing '=' are kept; comments and headers without '=' drop out, and a
            // trailing '\r' from CRLF input stays on the value.
            List<string> lines = iniContent
                .TrimEnd('\n')
                .Split('\n')
                .ToList()
                .Where(l => l.Contains('='))
                .ToList();

            foreach (string line in lines)
            {
                // For "a=b=c" the key is "a" and the value "c", since First and Last skip the
                // middle parts.
                List<string> setting = line.Split('=').ToList();
                // Keys are lowercased for case-insensitive lookup; a repeated key makes Add throw
                // and the constructor fail.
                result.Add(setting.First().ToLowerInvariant(), setting.Last());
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
