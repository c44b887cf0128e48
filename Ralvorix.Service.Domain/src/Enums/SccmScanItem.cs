/*
 * Scan items start at SystemInfo = 1, so Network is 7.
 */
using System;

namespace Ralvorix.Service.Domain.Enums
{
    public enum SccmScanItem
    {
        SystemInfo = 1,
        Memory,
        Bios,
        OsInfo,
        CpuInfo,
        Software,
        Network
    }
}
