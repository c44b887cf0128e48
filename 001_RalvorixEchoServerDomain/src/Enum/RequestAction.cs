using System;

namespace Ralvorix.Echo.Server.Domain.Enum
{
    public enum RequestAction
    {
        NoAction = 0,
        Hello = 1,
        InvalidAction,
        AssetStatus,
        ScanData,
        Update,
        Config,
        FetchData,
        GeneralConfig,
        GroupConfig
    }
}
