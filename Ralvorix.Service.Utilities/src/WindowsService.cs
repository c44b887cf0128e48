namespace Ralvorix.Service.Utilities;

public static class WindowsService
{
    private static readonly char[] UnsafeCommandCharacters = { '"', '&', '|', '<', '>', '^', '%', '\r', '\n' };

    public static void RestartService(string serviceName)
    {
        // A name with any of these characters is ignored without a restart, since it is joined
        // into a single command line.
        if (serviceName != null && serviceName.IndexOfAny(UnsafeCommandCharacters) >= 0)
        {
            return;
        }

        // The start only runs if net stop succeeds, because of the && between them.
        CommandLine.ExecuteCommandOutOfProcess("cmd", "/c net stop " + serviceName + " && net start " + serviceName);
    }
}
