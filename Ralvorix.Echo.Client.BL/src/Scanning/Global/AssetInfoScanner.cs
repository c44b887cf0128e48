/*
 * Runs every configured scan definition that accepts the given operating system and licence, and
 * collects their results. All definitions are filtered first, then each applicable one is scanned
 * in list order, so the results match the applicable definitions one to one.
 */
using System.Collections.Generic;
using System.Linq;
using Ralvorix.Echo.Client.Application;
using Ralvorix.Echo.Client.BL.OsDetection;

namespace Ralvorix.Echo.Client.BL.Scanning.Global
{
    public class AssetInfoScanner
    {
        private readonly List<ScanDefinition> _scanDefinitions;

        public AssetInfoScanner(List<ScanDefinition> scanDefinitions)
        {
            _scanDefinitions = scanDefinitions;
        }

        public List<ScanResult> Scan(OperatingSystemVersion os, Licence licence)
        {
            // If no definition applies, the loop does not run and an empty list is returned rather
            // than null.
            List<ScanDefinition> applicable = _scanDefinitions.Where(x => x.CanScan(os, licence)).ToList();
            List<ScanResult> results = new List<ScanResult>();
            foreach (ScanDefinition definition in applicable)
            {
                results.Add(definition.Scan(os));
            }

            return results;
        }
    }
}
