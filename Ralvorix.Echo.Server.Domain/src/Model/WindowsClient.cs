/*
 * Client subtype whose constructor sets the OS family to Windows.
 */
using Ralvorix.Echo.Server.Domain.Enum;

namespace Ralvorix.Echo.Server.Domain.Model
{
    public class WindowsClient : Client
    {
        public WindowsClient()
        {
            ClientType = OperatingSystemFamily.Windows;
        }
    }
}
