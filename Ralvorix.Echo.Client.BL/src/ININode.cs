using System.Collections.Generic;

namespace Ralvorix.Echo.Client.BL
{
    /// <summary>
    /// One [section] of an ini file with its key=value lines; a repeated key keeps its last value.
    /// </summary>
    public class ININode
    {
        private readonly Dictionary<string, string> _values = new Dictionary<string, string>();

        public ININode(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public void Add(string key, string value)
        {
            _values[key] = value;
        }

        /// <summary>
        /// Null when the section has no such key.
        /// </summary>
        public string Get(string key)
        {
            return _values.TryGetValue(key, out var value) ? value : null;
        }
    }
}
