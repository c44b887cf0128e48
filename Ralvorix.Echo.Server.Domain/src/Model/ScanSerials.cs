/*
 * Serial-number scan rule: product, registry key, serial id, value and a variations flag.
 */
using Ralvorix.Echo.Server.Domain.Enum;

namespace Ralvorix.Echo.Server.Domain.Model
{
    public class ScanSerials
    {
        public string Product { get; set; }

        public string Regkey { get; set; }

        public string SerialID { get; set; }

        public string Value { get; set; }

        public bool Variations { get; set; }
    }
}
