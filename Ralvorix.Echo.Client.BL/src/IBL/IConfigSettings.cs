namespace Ralvorix.Echo.Client.IBL
{
    /// <summary>
    /// The agent's scan configuration: the members of the server domain's contract, plus the two
    /// flags the agent's ConfigSettings carries.
    /// </summary>
    public interface IConfigSettings : Server.Domain.IConfigSettings
    {
        bool ModeDebug { get; set; }

        bool ScanEnabled { get; set; }
    }
}
