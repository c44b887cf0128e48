/*
 *  @name Ralvorix.Service.Utilities.Unopinionated.BaseClasses.ScanThread
 *  @description (Classes) Represents a thread where a device is being processed.
 */

using System;
using System.Threading;

namespace Ralvorix.Service.Utilities.BaseClasses
{
	public class ScanThread
	{
		private readonly DateTime startTime;

		private readonly string uniqueScanId;

		private readonly Thread thread;

		/// <summary>
		/// Only the thread is checked for null; uniqueScanId may be null.
		/// </summary>
		public ScanThread(Thread thread, string uniqueScanId)
		{
			if (thread == null)
			{
				throw new ArgumentNullException(StringTable.Get(-1130556735));
			}
			this.thread = thread;
			// Taken in UTC at construction rather than when the thread runs, so DateTime.UtcNow
			// minus StartTime includes any wait before the thread starts.
			startTime = DateTime.UtcNow;
			this.uniqueScanId = uniqueScanId;
		}

		public DateTime StartTime => startTime;

		public Thread TheThread => thread;

		public string UniqueScanId => uniqueScanId;
	}
}
