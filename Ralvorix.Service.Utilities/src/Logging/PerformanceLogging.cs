/*
 * Times a scope: the stopwatch starts on construction and Dispose stops it and hands the elapsed
 * time to the callback, which suits a using block.
 */
using System;
using System.Diagnostics;

namespace Ralvorix.Service.Utilities.Logging
{
    public class PerformanceLogging : IDisposable
    {
        private readonly Action<TimeSpan> _log;
        private readonly Stopwatch _stopwatch;

        public PerformanceLogging(Action<TimeSpan> log)
        {
            _log = log;
            _stopwatch = Stopwatch.StartNew();
        }

        public void Dispose()
        {
            // Stopping before reading fixes the value, so a repeated Dispose reports the same
            // elapsed time again.
            _stopwatch.Stop();
            _log(_stopwatch.Elapsed);
        }
    }
}
