/*
 * Holds the shared literal "Unknown" for the Linux scanning code.
 */
namespace Ralvorix.Scanning.Linux.Constants
{
    public static class GeneralConstants
    {
        public const string Unknown = "Unknown";
    }
}
