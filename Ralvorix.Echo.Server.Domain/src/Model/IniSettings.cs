/*
 * Agent settings record: agent key, enable flag, server, port and URL, scan flags, asset id and
 * computer name, last scan and send times, status, version, sudo credentials, relay URL choices
 * and a write-to-file flag.
 */
using System;
using Ralvorix.Echo.Server.Domain.Enum;

namespace Ralvorix.Echo.Server.Domain.Model
{
    public class IniSettings
    {
        public Guid AgentKey { get; set; }

        public bool Enabled { get; set; }

        public string Server { get; set; }

        public int Port { get; set; }

        public string Url { get; set; }

        public bool ForceScan { get; set; }

        public Guid AssetId { get; set; }

        public string ComputerName { get; set; }

        /// <summary>
        /// LastScan and LastSent stay null until a time is set.
        /// </summary>
        public DateTime? LastScan { get; set; }

        public DateTime? LastSent { get; set; }

        public bool SslNoFallback { get; set; }

        public LsAgentStatus Status { get; set; }

        public string Version { get; set; }

        public string Sudo { get; set; }

        public string SudoPass { get; set; }

        public bool RelayOnly { get; set; }

        public bool UseRelayAccUrl { get; set; }

        public bool UseRelayPrd2Url { get; set; }

        public string OverrideRelayUrl { get; set; }

        public bool WriteScanToFile { get; set; }
    }
}
