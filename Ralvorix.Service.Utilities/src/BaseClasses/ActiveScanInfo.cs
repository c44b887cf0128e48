/*
 * Base for scan-state records with last scan time, OU, login and rescan flags; subclasses define
 * how AddToScanQueue enqueues given the database time.
 */
using System;

namespace Ralvorix.Service.Utilities.BaseClasses
{
    public abstract class ActiveScanInfo
    {
        public DateTime LastScan { get; set; }
        public string OU { get; set; }
        public bool LoggedIn { get; set; }
        public bool ForceRescan { get; set; }
        public abstract void AddToScanQueue(DateTime currentDbDateTime);
    }
}
