/*
 * Names an Active Directory user path to scan through a given server. Each instance gets its own
 * empty ScanScheduleBase, so ScanSchedule is never null on a new object.
 */
using System;
using Ralvorix.Service.Domain.ScanSchedules;
using o=Ralvorix.Service.Domain.Unopinionated.Obfuscation;

namespace Ralvorix.Service.Domain.ScanningTargets
{
    public class AdUserPathScanningTarget : ScanningTarget<ScanScheduleBase>
    {
        public AdUserPathScanningTarget()
        {
        }

        public AdUserPathScanningTarget(AsServer scanningServer)
        {
            // A null server throws ArgumentNullException before ServerName is set. ServerName is
            // copied once from Servername, so later changes to the server do not reach it.
            ScanningServer = scanningServer ?? throw new ArgumentNullException(o.bx(1714549971));
            ServerName = scanningServer.Servername;
        }

        public override int Id { get; set; }

        public string Scantarget { get; set; }
        public string Netbiosdomain { get; set; }
        public AsServer ScanningServer { get; set; }

        public override ScanScheduleBase ScanSchedule { get; set; } = new();
    }
}
