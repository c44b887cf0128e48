/// <summary>
/// Entry point: mono-service (or the Windows service manager) calls Main, which hands control to
/// the service.
/// </summary>
internal static class Program
{
    private static void Main()
    {
        RalvorixService.RunService();
    }
}
