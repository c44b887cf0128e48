/*
 * A plain record for a site installation: two Guid identifiers, free-text fields for status, name,
 * description, type, license and host name, and a change timestamp.
 */
namespace Ralvorix.Service.Domain.Lec;

public class CloudSiteInstallation
{
    public int CloudSiteInstallationId { get; set; }
    public Guid SiteId { get; set; }
    public Guid InstallKey { get; set; }
    public string Status { get; set; }
    public string DisplayName { get; set; }
    public string Description { get; set; }
    public string Type { get; set; }
    public string License { get; set; }
    public string Fqdn { get; set; }
    /// <summary>
    /// The name says UTC, but nothing here checks the DateTime kind.
    /// </summary>
    public DateTime LastChangedUtc { get; set; }
}
