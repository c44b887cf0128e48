/*
 * Describes an event-log scan target bound to a server, with Scantype, Scantarget, Netbiosdomain,
 * EveryX and EveryXvalue settings. A constructor that takes the server also fills ServerName from
 * it.
 */
using System;
using o=Ralvorix.Service.Domain.Unopinionated.Obfuscation;using System.ComponentModel.DataAnnotations.Schema;

namespace Ralvorix.Service.Domain.ScanningTargets
{
    /// <summary>
    /// It derives from the non-generic ScanningTarget, so unlike the schedule-based targets it has
    /// no ScanSchedule property.
    /// </summary>
    public class BaseEventLogScanningTarget : ScanningTarget
    {
        public BaseEventLogScanningTarget()
        {
        }

        /// <summary>
        /// Runs the parameterless constructor first. It then rejects a null server with
        /// ArgumentNullException before copying the server's Servername into ServerName.
        /// </summary>
        public BaseEventLogScanningTarget(AsServer scanningServer) : this()
        {
            ScanningServer =
                scanningServer ?? throw new ArgumentNullException(o.bx(1714549966));
            ServerName = scanningServer.Servername;
        }

        public override int Id { get; set; }
        public decimal Scantype { get; set; }
        public string Scantarget { get; set; }
        public string Netbiosdomain { get; set; }
        public override string ErrorText { get; set; }
        public AsServer ScanningServer { get; set; }
        public decimal EveryXvalue { get; set; }
        public string EveryX { get; set; }
    }
}
