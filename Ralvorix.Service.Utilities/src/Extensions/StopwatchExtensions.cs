/*
 * Formats a stopwatch's elapsed time as hh:mm:ss and can also print it to the console; the hours
 * field leaves out whole days, so 25 hours reads 01:00:00.
 */
using System;
using System.Diagnostics;

namespace Ralvorix.Service.Utilities.Extensions;

public static class StopwatchExtensions {
    public static void PrintElapsed(this Stopwatch stopwatch) {
        Console.WriteLine("Elapsed: " + stopwatch.ElapsedToString());
    }

    public static string ElapsedToString(this Stopwatch stopwatch) {
        return $"{stopwatch.Elapsed:hh\\:mm\\:ss}";
    }
}
