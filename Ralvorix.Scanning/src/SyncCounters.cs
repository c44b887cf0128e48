/// <summary>
/// Keeps two private static counters marked volatile, so every thread reads their latest value.
/// </summary>
internal static class SyncCounters
{
    private static volatile int firstCounter;

    private static volatile int secondCounter;
}
