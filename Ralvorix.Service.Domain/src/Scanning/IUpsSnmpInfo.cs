namespace Ralvorix.Service.Domain.Scanning
{
    /// <summary>
    /// UPS details read over SNMP; ScanningAsset holds one. No code reads its members.
    /// </summary>
    public interface IUpsSnmpInfo
    {
    }
}
