/*
 * Bit flags naming the sources that scanned an asset; each is its own bit, so LS | SCCM is 0x3.
 */
using System;

namespace Ralvorix.Service.Domain.Enums
{
    [Flags]
    public enum ScannedBy
    {
        /// <summary>
        /// Unknown is 0, meaning no bits set, and HasFlag(Unknown) is always true.
        /// </summary>
        Unknown = 0x0,
        LS = 0x1,
        SCCM = 0x2,
        ActiveDirectory = 0x4,
        HyperV = 0x8,
        AWS = 0x10,
        Azure = 0x20,
        ChromeOS = 0x40,
        Citrix = 0x80,
        Intune = 0x100,
        VCenter = 0x200,
        VMwareWorkspaceOneUem = 0x400,
        Esxi = 0x800,
        AssetRadar = 0x1000,
        MsEntraId = 0x2000,
        Office365 = 0x4000,
        ConnectedDeviceDiscovery = 0x8000,
        NetworkDiscovery = 0x10000
    }
}
