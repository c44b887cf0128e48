/*
 * Level filter that matches a level when its enum value is at least the configured one.
 */
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities.Filters;

namespace Ralvorix.Service.Utilities.Logging
{
    public class MaximumLogLevelFilter : IFilter<LogLevel>
    {
        private readonly LogLevel _maximumLevel;

        public MaximumLogLevelFilter(LogLevel maximumLevel)
        {
            _maximumLevel = maximumLevel;
        }

        public bool IsMatch(LogLevel level)
        {
            // Equal levels match. Only levels with a smaller enum value than the configured one
            // are filtered out.
            return level >= _maximumLevel;
        }
    }
}
