/*
 * Records an installation date, a status and an AutoUpdateId for one named scan server, with no
 * logic of its own.
 */
using System;
using Ralvorix.Service.Domain.Enums;

namespace Ralvorix.Service.Domain.AutoUpdater
{
    public class AsServerAutoUpdate
    {
        public int Id { get; set; }
        public DateTime InstallationDate { get; set; }
        public int AutoUpdateId { get; set; }
        public string ScanServerName { get; set; }
        public AutoUpdateStatus Status { get; set; }
    }
}
