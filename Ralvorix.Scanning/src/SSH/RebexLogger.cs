/*
 * Adapts Rebex's ILogWriter to the service Logger, so that Rebex diagnostics go to file logs under
 * a fixed section and scanning asset. The detailed Write overloads build one line of text and end
 * in the plain Write, which maps the Rebex level to a service level.
 */
using System;
using System.Text;
using Rebex;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Domain.Scanning;
using LogLevel = Rebex.LogLevel;

namespace Ralvorix.Scanning.SSH
{
	public class RebexLogger : ILogWriter
	{
		#region Fields & Properties

		private LogLevel _level;
		private readonly IScanningAsset _scanningAsset;
		private readonly LogSection _section;

		#endregion

		#region Constructor

		public RebexLogger(IScanningAsset scanningAsset, LogSection section)
		{
			_scanningAsset = scanningAsset;
			_section = section;
		}

		#endregion

		public LogLevel Level
		{
			get { return _level; }
			set { _level = value; }
		}

		public void Write(LogLevel level, Type objectType, int objectId, string area, string message)
		{
			Write(level, objectType, objectId, area, message, null, 0, 0);
		}

		public void Write(LogLevel level, Type objectType, int objectId, string area, string message, byte[] buffer, int offset, int length)
		{
			StringBuilder builder = new StringBuilder();
			builder.AppendFormat("{0}:{1} - {2}: {3}", objectType.Name, objectId, area, message);
			// Bytes from offset onward are appended as two-digit uppercase hex, each followed by a
			// space. Output stops after length bytes or at the end of the buffer, so bytes 0x0A
			// and 0xFF give "0A FF ".
			if (buffer != null && length > 0 && offset < buffer.Length)
			{
				builder.Append(": (");
				for (int i = offset; i < offset + length && i < buffer.Length; i++)
				{
					byte value = buffer[i];
					if (value < 16) builder.Append('0');
					builder.Append(value.ToString("X"));
					builder.Append(' ');
				}
			}
			Write(level, builder.ToString());
		}

		public void Write(LogLevel level, string message)
		{
			Logger.LogSection(_section, GetLevelDescription(level), _scanningAsset, message, LoggingType.FileLogs);
		}

		private static Service.Logging.LogLevel GetLevelDescription(LogLevel e)
		{
			switch (e)
			{
				// Info and Warning move one step lower, to DEBUG and INFO, Error stays ERROR and
				// Debug becomes TRACE.
				case LogLevel.Info:
					return Service.Logging.LogLevel.DEBUG;
				case LogLevel.Warning:
					return Service.Logging.LogLevel.INFO;
				case LogLevel.Error:
					return Service.Logging.LogLevel.ERROR;
				case LogLevel.Debug:
					return Service.Logging.LogLevel.TRACE;
			}

			// Any other Rebex level yields the service level cast from -1.
			return (Service.Logging.LogLevel)(-1);
		}
	}
}
