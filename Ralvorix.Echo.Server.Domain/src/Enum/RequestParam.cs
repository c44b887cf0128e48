/*
 * Request parameter names; operatingSystem has no explicit value and so follows as 5.
 */
using System;

namespace Ralvorix.Echo.Server.Domain.Enum
{
    public enum RequestParam
    {
        Action = 0,
        AgentKey = 1,
        assetId = 2,
        clientVersion = 3,
        currentAssetStatus = 4,
        operatingSystem
    }
}
