/*
 * Looks up text by key with fallbacks: a blank key gives empty, and an unknown key gives the key
 * itself. A blank value, or one whose lower-case form equals em.arv(815502765), also gives empty.
 */
using System.Collections.Generic;

namespace Ralvorix.Service.Utilities
{
    public class ResourceBundle
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly Dictionary<string, string> entries;

        public ResourceBundle(Dictionary<string, string> table)
        {
            // A given dictionary is kept by reference, so the setter writes into the caller's
            // table; a null table becomes a new empty one.
            this.entries = table ?? new Dictionary<string, string>();
        }

        public string this[string s]
        {
            get
            {
                if (string.IsNullOrWhiteSpace(s))
                {
                    return string.Empty;
                }
                if (!this.entries.ContainsKey(s))
                {
                    return s;
                }
                if (string.IsNullOrWhiteSpace(this.entries[s]) || this.entries[s].ToLowerInvariant() == em.arv(815502765))
                {
                    return string.Empty;
                }
                return this.entries[s];
            }
            set
            {
                this.entries[s] = value;
            }
        }
    }
}
