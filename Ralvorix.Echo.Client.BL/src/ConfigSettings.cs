using Ralvorix.Echo.Client.IBL;
using Ralvorix.Echo.Server.Domain.Model;
using Ralvorix.Service.Domain;
using System;
using System.Collections.Generic;

namespace Ralvorix.Echo.Client.BL
{
    /// <summary>
    /// This object stores the LsAgent configuration.
    /// </summary>
    public class ConfigSettings : IConfigSettings
    {
        /// <summary>
        /// Gets or sets the agent key.
        /// </summary>
        /// <value>
        /// The agent key.
        /// </value>
        public Guid AgentKey { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [mode debug].
        /// </summary>
        /// <value>
        /// <c>true</c> if [mode debug]; otherwise, <c>false</c>.
        /// </value>
        public bool ModeDebug { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [scan enabled].
        /// </summary>
        /// <value>
        /// <c>true</c> if [scan enabled]; otherwise, <c>false</c>.
        /// </value>
        public bool ScanEnabled { get; set; }

        /// <summary>
        /// Gets or sets the retry send attempts.
        /// </summary>
        /// <value>
        /// The retry send attempts.
        /// </value>
        public int RetrySendAttempts { get; set; }

        /// <summary>
        /// Gets or sets the retry send time.
        /// </summary>
        /// <value>
        /// The retry send time.
        /// </value>
        public int RetrySendTime { get; set; }

        /// <summary>
        /// Gets or sets the ls agent version.
        /// </summary>
        /// <value>
        /// The ls agent version.
        /// </value>
        public string LsAgentVersion { get; set; }

        /// <summary>
        /// Gets or sets the url list.
        /// </summary>
        /// <value>
        /// The url list.
        /// </value>
        public List<string> UrlList { get; set; } = new List<string>();

        /// <summary>
        /// Gets or sets the scan intervals.
        /// </summary>
        /// <value>
        /// The scan intervals.
        /// </value>
        public List<ScannedItemInterval> ScannedItemIntervals { get; set; } = new List<ScannedItemInterval>();

        /// <summary>
        /// Gets or sets the last changed.
        /// </summary>
        /// <value>
        /// The last changed.
        /// </value>
        public DateTime LastChanged { get; set; } = DateTime.MinValue;

        /// <summary>
        /// Gets or sets the registry list.
        /// </summary>
        /// <value>
        /// The registry list.
        /// </value>
        public List<ScanRegistry> RegistryList { get; set; } = new List<ScanRegistry>();

        /// <summary>
        /// Gets or sets the file list.
        /// </summary>
        /// <value>
        /// The file list.
        /// </value>
        public List<ScanFile> FileList { get; set; } = new List<ScanFile>();

        /// <summary>
        /// Gets or sets the linux file scanning paths.
        /// </summary>
        /// <value>
        /// The linux file scanning paths.
        /// </value>
        public List<LinuxFileScanning> LinuxFileScanningPaths { get; set; } = new List<LinuxFileScanning>();

        /// <summary>
        /// Gets or sets the serials list.
        /// </summary>
        /// <value>
        /// The serials list.
        /// </value>
        public List<ScanSerials> SerialsList { get; set; } = new List<ScanSerials>();

        /// <summary>
        /// Gets or sets the triggers list.
        /// </summary>
        /// <value>
        /// The triggers list.
        /// </value>
        public List<Trigger> TriggersList { get; set; } = new List<Trigger>();
    }
}
