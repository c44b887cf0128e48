/*
 * Files a request can ask for, numbered 0 to 3.
 */
namespace Ralvorix.Echo.Server.Domain.Enum
{
    public enum RequestFile
    {
        scanData = 0,
        scannerThin = 1,
        configuration = 2,
        rpcConfig = 3
    }
}
