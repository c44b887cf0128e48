using System;
using Ralvorix.Service.Logging;

namespace Ralvorix.Service.Utilities.Logging
{
    public interface ILogger
    {
        /// <summary>
        /// e is optional and may be null.
        /// </summary>
        void Log(LogLevel level, string message, Exception e = null);
    }
}
