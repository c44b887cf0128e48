/*
 * Decorator that forwards a log call to the inner logger only when the level filter matches the
 * level, and otherwise drops it.
 */
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities.Filters;
using System;

namespace Ralvorix.Service.Utilities.Logging
{
    public class LevelFilteredLogger : ILogger
    {
        private readonly IFilter<LogLevel> _levelFilter;
        private readonly ILogger _internalLogger;

        public LevelFilteredLogger(IFilter<LogLevel> levelFilter, ILogger internalLogger)
        {
            _levelFilter = levelFilter;
            _internalLogger = internalLogger;
        }

        public void Log(LogLevel level, string message, Exception e = null)
        {
            // Rejected levels return before the inner logger is touched, so their message and
            // exception are discarded.
            if (!_levelFilter.IsMatch(level))
            {
                return;
            }

            _internalLogger.Log(level, message, e);
        }
    }
}
