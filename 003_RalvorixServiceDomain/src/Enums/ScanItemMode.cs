namespace Ralvorix.Service.Domain.Enums
{
    public enum ScanItemMode
    {
        Disabled = 0,
        ScanserverAndLsAgent = 1,
        LsAgentOnly = 2,
        ScanserverOnly = 3
    }
}
