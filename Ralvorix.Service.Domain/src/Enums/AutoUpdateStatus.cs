namespace Ralvorix.Service.Domain.Enums
{
    /// <summary>
    /// Status of one auto update on a scan server. No code names a member.
    /// </summary>
    public enum AutoUpdateStatus
    {
    }
}
