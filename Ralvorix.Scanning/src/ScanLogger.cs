using System;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Domain.Scanning;

namespace Ralvorix.Scanning
{
	/// <summary>
	/// Takes section names as strings and maps them to LogSection values.
	/// </summary>
	public class ScanLogger : IScanLogging
	{
		public ScanLogger()
		{
		}

		public void LogDebug(string sectionName, IScanningAsset scanningAsset, string message)
		{
			LogSection logSection;
			// Messages for names that do not parse as a LogSection are dropped without any log
			// entry.
			if (IsUnknownSection(sectionName, out logSection))
			{
				return;
			}

			Logger.LogSection(logSection, Service.Logging.LogLevel.DEBUG, scanningAsset, message, LoggingType.FileLogs);
		}

		/// <summary>
		/// Logs an exception to the log file.
		/// </summary>
		/// <param name="scanningAsset">Asset the connection attempt was for</param>
		/// <param name="e">Exception generated</param>
		/// <param name="message">Message to log</param>
		public void LogToFile(IScanningAsset scanningAsset, Exception e, string message)
		{
			Logger.Info(scanningAsset, e, message);
		}

		/// <summary>
		/// Logs a general section message to the log file.
		/// </summary>
		/// <param name="sectionName">Unopinionated section identifier</param>
		/// <param name="message">Message to log</param>
		public void LogSection(string sectionName, string message)
		{
			LogSection logSection;
			if (IsUnknownSection(sectionName, out logSection))
			{
				return;
			}

			Logger.LogSection(logSection, Service.Logging.LogLevel.DEBUG, message, LoggingType.FileLogs);
		}

		/// <summary>
		/// Logs an exception to the designated section in the log file.
		/// </summary>
		/// <param name="sectionName">Unopinionated section identifier</param>
		/// <param name="scanningAsset">Asset the connection attempt was for</param>
		/// <param name="ex">Exception generated</param>
		public void LogSection(string sectionName, IScanningAsset scanningAsset, Exception ex)
		{
			LogSection logSection;
			if (IsUnknownSection(sectionName, out logSection))
			{
				return;
			}

			// Only the exception is logged, and scanningAsset is not passed on.
			Logger.LogSection(logSection, Service.Logging.LogLevel.DEBUG, ex, null, LoggingType.FileLogs);
		}

		/// <summary>
		/// Logs an message to the log file.
		/// </summary>
		/// <param name="scanningAsset">Asset the connection attempt was for</param>
		/// <param name="message">Message to log</param>
		public void DBG(IScanningAsset scanningAsset, string message)
		{
			Logger.DBG(scanningAsset, message);
		}

		/// <summary>
		/// Logs an exception and message to the log file.
		/// </summary>
		/// <param name="scanningAsset">Asset the connection attempt was for</param>
		/// <param name="ex">Exception generated</param>
		/// <param name="message">Message to log</param>
		public void DBG(IScanningAsset scanningAsset, Exception ex, string message)
		{
			Logger.DBG(scanningAsset, ex, message);
		}

		/// <summary>
		/// Logs an exception to the log file.
		/// </summary>
		/// <param name="scanningAsset">Asset the connection attempt was for</param>
		/// <param name="e">Exception generated</param>
		public void LogToFile(IScanningAsset scanningAsset, Exception e)
		{
			Logger.Info(scanningAsset, e, null);
		}

		public void LogToFile(Exception exception, string message)
		{
			Logger.Info(exception, message);
		}

		private static bool IsUnknownSection(string sectionName, out LogSection logSection)
		{
			// Enum.TryParse is case-sensitive here and also accepts numeric strings, so "3" maps
			// to the member with that value.
			if (!Enum.TryParse(sectionName, out logSection))
			{
				return true;
			}

			return false;
		}
	}
}
