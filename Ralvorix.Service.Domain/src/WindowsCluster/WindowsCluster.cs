using System.Collections.Generic;
using System.Linq;
using System.Text;
using Ralvorix.Service.Utilities.Xml;

namespace Ralvorix.Service.Domain.WindowsCluster
{
	/// <summary>
	/// Windows Failover Cluster
	/// </summary>
	public class WindowsCluster : IScanResult
	{
		/// <summary>
		/// Cluster nodes
		/// </summary>
		public List<WindowsClusterNode> ClusterNodes { get; set; } = new List<WindowsClusterNode>();

		/// <inheritdoc cref="IEntity" />
		public int Id { get; set; }

		/// <summary>
		/// Name
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Fully qualified domain name
		/// </summary>
		public string Fqdn { get; set; }

		/// <summary>
		/// Ip address (name/ip of cluster)
		/// </summary>
		public string IpAddress { get; set; }

		/// <inheritdoc/>
		public string ToXml()
		{
			// Element values go through PrepareXmlValue; the nodes append their own XML in list
			// order, and an empty ClusterNodes list gives only the three fields.
			var sb = new StringBuilder("<WindowsCluster>");
			sb.AppendLine();
			sb.AppendLine("<Name>" + XmlUtils.PrepareXmlValue(Name) + "</Name>");
			sb.AppendLine("<Fqdn>" + XmlUtils.PrepareXmlValue(Fqdn) + "</Fqdn>");
			sb.AppendLine("<IpAddress>" + XmlUtils.PrepareXmlValue(IpAddress) + "</IpAddress>");
			foreach (var node in ClusterNodes)
			{
				// A node also writes its WindowsCluster when set, so a cluster linked back from
				// its nodes produces nested cluster XML.
				sb.Append(node.ToXml());
			}
			sb.AppendLine("</WindowsCluster>");
			return sb.ToString();
		}

		/// <inheritdoc />
		public override string ToString() => Name;

	}
}
