/*
 * Records, for each asset and PowerShell definition pair, a Scantime value and the time of the
 * last scan.
 */
using System;

namespace Ralvorix.Service.Domain.Powershell
{
    public class PowershellResultLastscan
    {
        public PowershellResultLastscan()
        {
        }

        public int LastscanId { get; set; }
        public int PowershellDefinitionId { get; set; }
        public int AssetId { get; set; }
        public double Scantime { get; set; }
        public DateTime Lasttime { get; set; }
    }
}
