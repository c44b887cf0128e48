/*
 * Tracks one network discovery migration: a Guid id, linking token, two version strings, status,
 * nullable start and end times, and progress.
 */
namespace Ralvorix.Service.Domain.Lec;

public class NetworkDiscoveryMigration
{
    public Guid NetworkDiscoveryMigrationId { get; set; }
    public string CloudLinkingToken { get; set; }
    public string OnPremVersion { get; set; }
    public string NetworkDiscoveryVersion { get; set; }
    public string Status { get; set; }
    public DateTime? Started { get; set; }
    public DateTime? Ended { get; set; }
    public int Progress { get; set; }
    /// <summary>
    /// Not initialised, so it stays null unless set or loaded.
    /// </summary>
    public List<NetworkDiscoveryMigrationHistory> NetworkDiscoveryMigrationHistories { get; set; }
}
