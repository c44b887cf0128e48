using System;

namespace Ralvorix.Service.Utilities.Logging
{
    /// <summary>
    /// Without a section, routes by level to the debug or info log. With a section, passes the
    /// level through to that section's log.
    /// </summary>
    public class FileLogger : ILogger
    {
        private readonly LogSection? section;

        public FileLogger(LogSection? section = null)
        {
            this.section = section;
        }

        public void Log(LogLevel level, string message, Exception e = null)
        {
            if (this.section == null)
            {
                // Relies on the LogLevel enum ordering; levels at or above Debug go to the debug
                // log and all lower levels go to info.
                if ((int)level >= (int)LogLevel.Debug)
                {
                    if (e == null)
                    {
                        Utilities.Logging.Logging.DBG(message);
                    }
                    else
                    {
                        Utilities.Logging.Logging.DBG(e, message);
                    }
                }
                else
                {
                    if (e == null)
                    {
                        Utilities.Logging.Logging.Info(message);
                    }
                    else
                    {
                        Utilities.Logging.Logging.Info(e, message);
                    }
                }
            }
            else
            {
                if (e == null)
                {
                    Utilities.Logging.Logging.LogSection(this.section.Value, level, message);
                }
                else
                {
                    Utilities.Logging.Logging.LogSection(this.section.Value, level, e, message);
                }
            }
        }
    }
}
