/*
 * Interface type code for loopback, stored as the string 24.
 */
namespace Ralvorix.Service.Domain
{
    public static class SnmpIfTypeConstants
    {
        public const string Loopback = "24";
    }
}
