namespace Ralvorix.Scanning.Windows.FirewallScanning;

/// <summary>
/// Column names of the scan tables the firewall rows are written into.
/// </summary>
public static class KnowledgeBaseTable
{
    public const string AssetId = "AssetID";
}
