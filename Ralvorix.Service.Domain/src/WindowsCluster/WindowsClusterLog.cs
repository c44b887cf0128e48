using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Globalization;
using System.Text;
using Ralvorix.Service.Domain.Enums;
using Ralvorix.Service.Domain.HyperV;
using Ralvorix.Service.Utilities.Xml;

namespace Ralvorix.Service.Domain.WindowsCluster
{
	/// <summary>
	/// Windows Failover Cluster Log
	/// </summary>
	public class WindowsClusterLog : IScanResult
	{
		/// <inheritdoc cref="IEntity" />
		public int Id { get; set; }

		/// <summary>
		/// Foreign key - windows cluster id
		/// </summary>
		public int WindowsClusterId { get; set; }

		/// <summary>
		/// Relationship
		/// </summary>
		public WindowsCluster WindowsCluster { get; set; }

		/// <summary>
		/// Foreign key - windows cluster node scanned id
		/// </summary>
		public int? WindowsClusterNodeScannedId { get; set; }

		/// <summary>
		/// Relationship
		/// </summary>
		public WindowsClusterNode WindowsClusterNode { get; set; }

		/// <summary>
		/// Foreign key - windows cluster node source id
		/// </summary>
		public int? WindowsClusterNodeSourceId { get; set; }

		/// <summary>
		/// Relationship
		/// </summary>
		public WindowsClusterNode WindowsClusterNodeSource { get; set; }


		/// <summary>
		/// Foreign key - windows cluster node destination id
		/// </summary>
		public int? WindowsClusterNodeDestinationId { get; set; }

		/// <summary>
		/// Relationship
		/// </summary>
		public WindowsClusterNode WindowsClusterNodeDestination { get; set; }

		/// <summary>
		/// (Optional) Foreign key for guests
		/// </summary>
		public int? HyperVGuestId { get; set; }

		/// <summary>
		/// Relationship
		/// </summary>
		public HyperVGuest HyperVGuest { get; set; }

		/// <summary>
		/// Action executed
		/// </summary>
		public LogAction? Action { get; set; } = LogAction.None;

		/// <summary>
		/// Relationship
		/// </summary>
		public NtlogMessage NtlogMessage { get; set; }

		/// <summary>
		/// Event time created
		/// </summary>
		public DateTime EventTimeCreated { get; set; }

		/// <summary>
		/// Event ID
		/// </summary>
		public int EventId { get; set; }

		/// <summary>
		/// Event level ID
		/// </summary>
		public int EventLevelId { get; set; }

		/// <summary>
		/// Event message ID
		/// </summary>
		public int? EventMessageId { get; set; }

		/// <summary>
		/// Last scan time
		/// </summary>
		public DateTime LastChanged { get; set; }

		/// <summary>
		/// Message content
		/// </summary>
		[NotMapped]
		public string MessageContent { get; set; }

		/// <inheritdoc/>
		public string ToXml()
		{
			// Every ToXml in this cluster model builds text by hand, so tag names and order are
			// the export format.
			var sb = new StringBuilder("<WindowsClusterLog>");
			sb.AppendLine();
			// Action.Value throws when Action is null; the initializer sets None, so only an
			// explicit null assignment reaches that.
			sb.AppendLine(string.Format("<Action>{0}</Action>", (int)Action.Value));
			// Invariant culture keeps the date text the same whatever the server locale is.
			sb.AppendLine("<EventTimeCreated>" + XmlUtils.PrepareXmlValue(EventTimeCreated.ToString(CultureInfo.InvariantCulture)) + "</EventTimeCreated>");
			sb.AppendLine(string.Format("<EventId>{0}</EventId>", EventId));
			sb.AppendLine(string.Format("<EventLevelId>{0}</EventLevelId>", EventLevelId));
			// NtlogMessage must be loaded before export; a null relationship throws here.
			// MessageContent is not written out.
			sb.AppendLine("<EventRenderedMessage>" + XmlUtils.PrepareXmlValue(NtlogMessage.Message) + "</EventRenderedMessage>");
			sb.AppendLine("</WindowsClusterLog>");
			return sb.ToString();
		}

		/// <inheritdoc />
		public override string ToString() => string.Empty;

	}
}
