using System.Data;
using Ralvorix.Service.Domain.Scanning;

namespace Ralvorix.IScanning.Windows.FirewallScanning
{
    /// <summary>
    /// Reads the firewall rules of a scanned asset into rows of the given table.
    /// </summary>
    public interface IFirewallManager
    {
        void GetFirewallRules(IScanningAsset myScanningAsset, DataTable rstNewscan);
    }
}
