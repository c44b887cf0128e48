/*
 * Logger that accepts every message and exception and discards them, writing nothing.
 */
using System;
using Ralvorix.Service.Logging;

namespace Ralvorix.Service.Utilities.Logging
{
    public class DummyLogger : ILogger
    {
        public void Log(LogLevel level, string message, Exception e = null)
        {
        }
    }
}
