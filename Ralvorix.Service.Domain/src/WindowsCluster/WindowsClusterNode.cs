using System.Collections.Generic;
using System.Text;
using Ralvorix.Service.Utilities.Xml;

namespace Ralvorix.Service.Domain.WindowsCluster
{
	/// <summary>
	/// Windows Cluster Node
	/// </summary>
	public class WindowsClusterNode : IScanResult
	{
		/// <inheritdoc cref="IEntity" />
		public int Id { get; set; }

		/// <summary>
		/// Foreign key - cluster id
		/// </summary>
		public int WindowsClusterId { get; set; }

		/// <summary>
		/// Foreign key - asset ID (this node is)
		/// </summary>
		public int? AssetId { get; set; }

		/// <summary>
		/// Relationship
		/// </summary>
		public Asset Asset { get; set; }

		/// <summary>
		/// Relationship
		/// </summary>
		public WindowsCluster WindowsCluster { get; set; }

		/// <summary>
		/// Last scan time
		/// </summary>
		public System.DateTime LastChanged { get; set; }

		/// <summary>
		/// Detected asset name
		/// </summary>
		public string AssetName { get; set; }

		/// <summary>
		/// Windows Cluster Node Scanned relationship
		/// </summary>
		public List<WindowsClusterLog> WindowsClusterNodeScannedClusterLogs { get; set; }

		/// <summary>
		/// Windows Cluster Node Source relationship
		/// </summary>
		public List<WindowsClusterLog> WindowsClusterNodeSourceClusterLogs { get; set; }

		/// <summary>
		/// Windows Cluster Node Destination relationship
		/// </summary>
		public List<WindowsClusterLog> WindowsClusterNodeDestinationClusterLogs { get; set; }

		[System.ThreadStatic]
		private static bool _writingCluster;

		/// <inheritdoc />
		public string ToXml()
		{
			// Each of the three log lists gets its wrapper element only when it is non-null; an
			// empty list still writes the opening and closing tags.
			var sb = new StringBuilder("<WindowsClusterNode>");
			sb.AppendLine();
			if (WindowsCluster != null && !_writingCluster)
			{
				// The parent cluster writes its own ClusterNodes again, so nodes written from
				// within the cluster do not write the cluster a second time.
				_writingCluster = true;
				try
				{
					sb.Append(WindowsCluster.ToXml());
				}
				finally
				{
					_writingCluster = false;
				}
			}
			if (WindowsClusterNodeScannedClusterLogs != null)
			{
				sb.AppendLine("<WindowsClusterNodeScannedClusterLogs>");
				foreach (var scanned in WindowsClusterNodeScannedClusterLogs)
				{
					sb.Append(scanned.ToXml());
				}
				sb.AppendLine("</WindowsClusterNodeScannedClusterLogs>");
			}
			if (WindowsClusterNodeSourceClusterLogs != null)
			{
				sb.AppendLine("<WindowsClusterNodeSourceClusterLogs>");
				foreach (var source in WindowsClusterNodeSourceClusterLogs)
				{
					sb.Append(source.ToXml());
				}
				sb.AppendLine("</WindowsClusterNodeSourceClusterLogs>");
			}
			if (WindowsClusterNodeDestinationClusterLogs != null)
			{
				sb.AppendLine("<WindowsClusterNodeDestinationClusterLogs>");
				foreach (var dest in WindowsClusterNodeDestinationClusterLogs)
				{
					sb.Append(dest.ToXml());
				}
				sb.AppendLine("</WindowsClusterNodeDestinationClusterLogs>");
			}
			sb.AppendLine("</WindowsClusterNode>");
			return sb.ToString();
		}

		/// <inheritdoc />
		public override string ToString() => string.Empty;

	}
}
