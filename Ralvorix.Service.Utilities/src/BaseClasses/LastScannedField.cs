namespace Ralvorix.Service.Utilities.BaseClasses
{
	/*
	 *  @name Ralvorix.Service.Utilities.BaseClasses.LastScannedField
	 *  @description (BaseClasses) Represents the time when a device was last scanned and the time the scan took.
	 *  @dependencies N/A
	 */

	using System;

	/// <summary>
	/// Immutable: both values are fixed at construction. Any double is accepted, including zero or
	/// negative.
	/// </summary>
	public class LastScannedField
	{
		private readonly DateTime lastscan;

		private readonly double scantime;

		public LastScannedField(DateTime lastScan, double scanTime)
		{
			lastscan = lastScan;
			scantime = scanTime;
		}

		public DateTime LastScan => lastscan;

		public double ScanTime => scantime;
	}
}
