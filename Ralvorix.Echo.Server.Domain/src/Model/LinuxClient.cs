/*
 * Client subtype whose constructor sets the OS family to Linux.
 */
using Ralvorix.Echo.Server.Domain.Enum;

namespace Ralvorix.Echo.Server.Domain.Model
{
    public class LinuxClient : Client
    {
        public LinuxClient()
        {
            ClientType = OperatingSystemFamily.Linux;
        }
    }
}
