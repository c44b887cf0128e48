/*
 * These are int constants rather than an enum, so they need no cast where an int is expected.
 */
namespace Ralvorix.Service.Utilities.BaseClasses
{
    public static class ScheduleScanType
    {
        public const int Computer = 1;
        public const int Adsi = 2;
    }

}
