/*
 * Declares one call that builds a MacFirewall result for a Mac asset, given a DataSource and a
 * section name.
 */
using Ralvorix.Service.Domain;
using Ralvorix.Service.Domain.Scanning;
using Ralvorix.Service.Utilities.DataSource;

namespace Ralvorix.Scanning.Mac
{
    using DataSource = Ralvorix.Service.Utilities.DataSource.DataSource;

    public interface IMacOsFirewallScanning
    {
        MacFirewall ProvideData(IMac scanningAsset, DataSource source, string section);
    }

}
