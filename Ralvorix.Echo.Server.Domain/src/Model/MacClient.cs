/*
 * Client subtype whose constructor sets the OS family to Mac.
 */
using Ralvorix.Echo.Server.Domain.Enum;

namespace Ralvorix.Echo.Server.Domain.Model
{
    public class MacClient : Client
    {
        public MacClient()
        {
            ClientType = OperatingSystemFamily.Mac;
        }
    }
}
