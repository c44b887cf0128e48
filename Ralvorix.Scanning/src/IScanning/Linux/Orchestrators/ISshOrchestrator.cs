/*
 * Declares a lookup that takes only an IP address and port, with no data source, and returns a
 * string.
 */
namespace Ralvorix.IScanning.Linux.Orchestrators
{
    public interface ISshOrchestrator
    {
        string GetSshServer(string ipAddress, int port);
    }
}
