/*
 * Maps a registry hive name to a fixed unsigned code; the match is exact and case-sensitive, and
 * any other name, including null, gives 0. Every nonzero code exceeds int.MaxValue, so results
 * must be kept in a uint or a wider type.
 */
namespace Ralvorix.Echo.Client.BL.Scanning
{
    public class Regconvertor
    {
        public static uint ConvertRoot(string rootvalue)
        {
            switch (rootvalue)
            {
                case "HKEY_LOCAL_MACHINE":
                    return 2147483650;
                case "HKEY_CLASSES_ROOT":
                    return 2147483648;
                case "HKEY_CURRENT_USER":
                    return 2147483649;
                case "HKEY_USERS":
                    return 2147483651;
                case "HKEY_CURRENT_CONFIG":
                    return 2147483653;
                default:
                    return 0;
            }
        }
    }
}
