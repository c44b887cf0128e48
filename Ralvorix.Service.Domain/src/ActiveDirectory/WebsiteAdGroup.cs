namespace Ralvorix.Service.Domain.ActiveDirectory;

/// <summary>
/// Directory group that may be granted access to the website. LastSeen stays null until a scan
/// detects the group, so a group added by hand can lack it.
/// </summary>
public class WebsiteAdGroup
{
    public int GroupId { get; set; }

    public string? GroupName { get; set; }

    public bool UacIssues { get; set; }

    public bool WebsiteAccess { get; set; }

    public DateTime LastChanged { get; set; }

    public DateTime? LastSeen { get; set; }

    /// <summary>
    /// This is a transient value that is not persisted in the database.
    /// True whenever the group was found during the last scan.
    /// False whenever the group was added by an administrator and has not yet been detected on the next scan.
    /// </summary>
    public bool FoundDuringLastScan { get; set; } = true;
}
