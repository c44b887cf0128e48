namespace Ralvorix.PowerShell
{
    /// <summary>
    /// Keys of the application settings read by this library.
    /// </summary>
    public static class LsConstants
    {
        public const string configLogRemoteShellDetails = "Computer\\Network\\Log remote shell details";
    }
}
