/*
 * Adapts the ILogger interface onto the static Logger for one asset. With a section set, every
 * message goes to that section with its level, tagged as scanning. Without one, each level is sent
 * either to the debug call or to Info. The exception argument is passed on only when present.
 */
using Ralvorix.Service.Logging;
using System;

namespace Ralvorix.Service.Utilities.Logging
{
    public class AssetFileLogger : ILogger
    {
        private readonly IHasLoggingDescription _asset;
        private readonly LogSection? _section;

        public AssetFileLogger(IHasLoggingDescription asset, LogSection? section = null)
        {
            _asset = asset;
            _section = section;
        }

        public void Log(LogLevel level, string message, Exception e = null)
        {
            if (null == _section)
            {
                // Levels comparing at or above DebugVerbose go to DBG, and every lower level is
                // written through Info, so the original level is not kept on this path.
                if (level >= LogLevel.DebugVerbose)
                {
                    if (e == null)
                    {
                        Logger.DBG(_asset, message);
                    }
                    else
                    {
                        Logger.DBG(_asset, e, message);
                    }

                    return;
                }

                if (e == null)
                {
                    Logger.Info(_asset, message);
                }
                else
                {
                    Logger.Info(_asset, e, message);
                }

                return;
            }

            if (e == null)
            {
                // The level is passed through unchanged, and the logging type is always Scanning
                // for this logger.
                Logger.LogSection(_section.Value, level, _asset, message, LoggingType.Scanning);
            }
            else
            {
                Logger.LogSection(_section.Value, level, _asset, e, message, LoggingType.Scanning);
            }
        }
    }
}
