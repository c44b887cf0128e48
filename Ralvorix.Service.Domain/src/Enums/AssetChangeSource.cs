namespace Ralvorix.Service.Domain.Enums
{
    /// <summary>
    /// Represents the different communcation protocols allowed to gather changes from the asset
    /// </summary>
    public enum AssetChangeSource
    {
#pragma warning disable CS1591
        Ralvorix,
        Recognition,
        Other,
        Bonjour,
        SNMP,
        UPNP
#pragma warning restore CS1591
    }
}
