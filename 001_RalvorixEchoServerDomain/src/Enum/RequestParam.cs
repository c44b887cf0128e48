using System;

namespace Ralvorix.Echo.Server.Domain.Enum
{
    public enum RequestParam
    {
        Action = 0,
        AgentKey = 1,
        AssetId = 2,
        ClientVersion = 3,
        Status = 4,
        OperatingSystem
    }
}
