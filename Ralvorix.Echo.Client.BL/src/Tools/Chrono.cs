using System;
using System.Diagnostics;
using Ralvorix.Service.Logging;

namespace Ralvorix.Echo.Shared.Tools
{
    /// <summary>
    /// Times the block it wraps (using) and logs the elapsed time at debug level when disposed.
    /// </summary>
    public sealed class Chrono : IDisposable
    {
        private readonly string _name;
        private readonly Stopwatch _stopwatch = Stopwatch.StartNew();

        public Chrono(string name)
        {
            _name = name;
        }

        public void Dispose()
        {
            _stopwatch.Stop();
            Logger.Debug($"{_name} took {_stopwatch.ElapsedMilliseconds} ms");
        }
    }
}
