using System.Collections.Generic;
using Ralvorix.Service.Domain.Enums;
using Ralvorix.Service.Domain.HyperV;

namespace Ralvorix.Service.Domain.WindowsCluster
{
	/// <summary>
	/// Windows Failover Cluster Log Scan result
	/// </summary>
	public class WindowsClusterLogScanResult
	{
		/// <summary>
		/// Logs saved after scanning
		/// </summary>
		private readonly List<WindowsClusterLog> _logs = new List<WindowsClusterLog>();

		/// <summary>
		/// Errors list
		/// </summary>
		private List<string> _scanningTargetErrors = new List<string>();

		/// <summary>
		/// Logs saved after scanning
		/// </summary>
		public List<WindowsClusterLog> Logs
		{
			// Logs has no setter, so callers add to the single list created with the object.
			get { return _logs; }
		}

		/// <summary>
		/// Errors list
		/// </summary>
		public List<string> ScanningTargetErrors
		{
			get { return _scanningTargetErrors; }
			// ScanningTargetErrors can be replaced wholesale, unlike Logs, and may then become
			// null.
			set { _scanningTargetErrors = value; }
		}
	}
}
