/*
 * Forwards ILogger calls to the static Logger. Without a section, levels numbered at or above
 * Debug go to DBG and the rest to Info. With a section, level and message pass unchanged to
 * LogSection. Each branch includes the exception only when one is given.
 */
using System;
using Ralvorix.Service.Logging;

namespace Ralvorix.Service.Utilities.Logging
{
    public class FileLogger : ILogger
    {
        /// <summary>
        /// Null selects the DBG/Info routing; a value routes every call to that section.
        /// </summary>
        private readonly LogSection? section;

        public FileLogger(LogSection? section = null)
        {
            this.section = section;
        }

        public void Log(LogLevel level, string message, Exception e = null)
        {
            if (this.section == null)
            {
                // Compares the enum's numeric values, so the split follows LogLevel's declared
                // ordering rather than its names.
                if ((int)level >= (int)LogLevel.Debug)
                {
                    if (e == null)
                    {
                        Logger.DBG(message);
                    }
                    else
                    {
                        Logger.DBG(e, message);
                    }
                }
                else
                {
                    if (e == null)
                    {
                        Logger.Info(message);
                    }
                    else
                    {
                        Logger.Info(e, message);
                    }
                }
            }
            else
            {
                if (e == null)
                {
                    Logger.LogSection(this.section.Value, level, message);
                }
                else
                {
                    Logger.LogSection(this.section.Value, level, e, message);
                }
            }
        }
    }
}
