/*
 * Describes an IP range scan from Ipstart to Ipend, with ping, SSH and SIP options, the scanning
 * server, a recurring schedule and attached OID targets. The schedule and the OidTargets list are
 * both created with each instance, so neither is null on a new object.
 */
using Ralvorix.Service.Domain.Oid;
using Ralvorix.Service.Domain.ScanSchedules;

using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace Ralvorix.Service.Domain.ScanningTargets
{
    public class IpRangeScanningTarget : ScanningTarget<RecurringScanSchedule>
    {
        public IpRangeScanningTarget()
        {
            OidTargets = new List<OidTarget>();
        }
        public override int Id { get; set; }
        /// <summary>
        /// The range bounds are plain strings, and nothing here checks their format or order.
        /// </summary>
        public string Ipstart { get; set; }
        public string Ipend { get; set; }
        public int PingTimeout { get; set; }
        public bool IpIgnoreWindows { get; set; }
        public bool DontPing { get; set; }

        public DateTime? LastIPscan { get; set; }

        public bool NoSsh { get; set; }
        public int? SshPort { get; set; }
        public bool SavePingedIp { get; set; }
        public bool IpIgnoreKnownWindows { get; set; }
        public int SipPort { get; set; }
        public AsServer ScanningServer { get; set; }
        /// <summary>
        /// Each instance gets its own RecurringScanSchedule, so targets never share one schedule
        /// object.
        /// </summary>
        public override RecurringScanSchedule ScanSchedule { get; set; } = new();
        public List<OidTarget> OidTargets { get; set; }
    }
}
