/*
 * Scan rule naming a registry root key, key and value.
 */
namespace Ralvorix.Echo.Server.Domain.Model
{
    public class ScanRegistry
    {
        public string Rootkey { get; set; }

        public string KeyName { get; set; }

        public string ValueName { get; set; }
    }
}
