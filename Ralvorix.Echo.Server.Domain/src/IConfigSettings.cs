/*
 * Contract for an agent's configuration: its key and version, the scan targets (files, Linux
 * paths, registry, serials), triggers, a URL list, per-item intervals, retry settings and a
 * LastChanged stamp. ConfigSettings implements it.
 */
using System;
using System.Collections.Generic;
using Ralvorix.Echo.Server.Domain.Model;
using Ralvorix.Service.Domain;
using Newtonsoft.Json;

namespace Ralvorix.Echo.Server.Domain {
    public interface IConfigSettings {
        Guid AgentKey { get; set; }
        string LsAgentVersion { get; set; }
        List<ScanFile> FileList { get; set; }
        List<LinuxFileScanning> LinuxFileScanningPaths { get; set; }
        DateTime LastChanged { get; set; }
        List<ScanRegistry> RegistryList { get; set; }
        int RetrySendAttempts { get; set; }
        int RetrySendTime { get; set; }
        List<ScanSerials> SerialsList { get; set; }
        List<Trigger> TriggersList { get; set; }
        List<string> UrlList { get; set; }
        List<ScannedItemInterval> ScannedItemIntervals { get; set; }
    }
}
