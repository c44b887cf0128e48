namespace Ralvorix.Service.Domain.Scanning
{
    /// <summary>
    /// A Linux or Unix device as the Linux scan reads and fills it.
    /// </summary>
    public interface ILinux
    {
        string IpAddress { get; set; }
        string SerialNumber { get; set; }
        string HttpTitle { get; set; }
        bool IsSolaris { get; set; }
        bool IsAix { get; set; }
        int SshPort { get; set; }
    }
}
