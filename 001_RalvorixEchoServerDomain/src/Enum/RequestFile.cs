namespace Ralvorix.Echo.Server.Domain.Enum
{
    public enum RequestFile
    {
        Scan = 0,
        Installer = 1,
        Config = 2,
        ConfigV2 = 3
    }
}
