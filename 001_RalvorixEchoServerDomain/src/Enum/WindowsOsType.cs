using System;

namespace Ralvorix.Echo.Server.Domain.Enum
{
    public enum WindowsOsType
    {
        Client = 0,
        Server = 1,
        Other = 2
    }
}
