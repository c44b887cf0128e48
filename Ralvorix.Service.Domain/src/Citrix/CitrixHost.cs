/*
 * Models a virtualization host attached to an asset, with its pool, memory figures and storage
 * references. It holds child lists of storages, interfaces, guests, PCI devices, patches, physical
 * CPUs, crash dumps and key/value extra info. CitrixHostCrashDump and CitrixHostExtraInfo rows
 * point back to their host through HostId. None of the child lists is initialised, so each stays
 * null until a caller assigns it.
 */
using System;
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.Citrix
{
    public class CitrixHost
    {
        public CitrixHost()
        {
        }

        public int HostId { get; set; }
        public int? PoolId { get; set; }
        public int AssetId { get; set; }
        public Asset Asset { get; set; }

        public bool IsLsAgentExclusive { get; set; }
        public string Hostname { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool IsMaster { get; set; }
        public string Address { get; set; }

        /// <summary>
        /// Storage links appear twice: as nullable integer ids here and as string refs such as
        /// CrashDumpStorageRef further down. Nothing in this class keeps the two in step.
        /// </summary>
        public int? CrashDumpStorageId { get; set; }

        public string Edition { get; set; }
        public string ExternalAuthenticationServiceName { get; set; }
        public string ExternalAuthenticationType { get; set; }
        public int? LocalCacheStorageId { get; set; }
        public long? MemoryOverhead { get; set; }
        public string PowerOnMode { get; set; }
        public string SchedulerPolicy { get; set; }
        public int? SuspendImageStorageId { get; set; }
        public string Tags { get; set; }
        public string Display { get; set; }
        public DateTime? LastUpdated { get; set; } 
        /// <summary>
        /// Enabled and SslLegacy start as false rather than null, while Live and the memory values
        /// start as null. As a result, a host whose Enabled was never set looks the same as one
        /// reported as disabled.
        /// </summary>
        public bool? Enabled { get; set; } = false;
        public bool? Live { get; set; }
        public long? MemoryFree { get; set; }
        public long? MemoryTotal { get; set; }
        public bool? SslLegacy { get; set; } = false;

        public string HostUuid { get; set; }
        public string CrashDumpStorageRef { get; set; }
        public string LocalCacheStorageRef { get; set; }
        public string SuspendImageStorageRef { get; set; }
        public List<CitrixStorage> Storages { get; set; }
        public List<CitrixPhysicalInterface> PhysicalInterfaces { get; set; }
        public List<CitrixGuest> Guests { get; set; }
        public List<CitrixPci> Pcis { get; set; }
        public List<CitrixHostExtraInfo> ExtraInfos { get; set; }
        public List<CitrixHostPatch> Patches { get; set; }
        public List<CitrixHostPhysicalCpu> PhysicalCpus { get; set; }
        public List<CitrixHostCrashDump> CrashDumps { get; set; }
    }

    public class CitrixHostCrashDump
    {
        public CitrixHostCrashDump()
        {
        }

        public int      DumpId    { get; set; }
        public int      HostId    { get; set; }
        public long     Size      { get; set; }
        public DateTime Timestamp { get; set; }
    }

    public class CitrixHostExtraInfo
    {
        public CitrixHostExtraInfo()
        {
        }
        public int InfoId { get; set; }
        public int HostId { get; set; }
        public int InfoTypeId { get; set; }
        /// <summary>
        /// Unlike CitrixGuestExtraInfo, which defaults Key to an empty string, this Key has no
        /// default and starts null.
        /// </summary>
        public string Key { get; set; }
        public string   Value {  get; set; }      
    }
}
