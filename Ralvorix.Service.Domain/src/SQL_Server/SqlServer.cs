/*
 * Describes one SQL Server instance found on an asset, together with its cluster, databases and
 * services. ToXml writes the scalar fields as child elements, then appends the XML produced by the
 * cluster, each database and each service. Equals compares the scalar fields but only the counts
 * of services and databases, not their contents. ToString returns the name used to address the
 * instance.
 */
using Ralvorix.Service.Domain.SQL_Server.Enums;
using Ralvorix.Service.Utilities.Xml;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Ralvorix.Service.Domain.SQL_Server;

public sealed class SqlServer : IScanResult, IEquatable<SqlServer>
{
    /// <summary>
    /// Both lists start empty so ToXml and Equals can enumerate them and read Count without null
    /// checks.
    /// </summary>
    public List<SqlServerService> Services { get; set; } = new List<SqlServerService>();
    public List<SqlServerDatabase> Databases { get; set; } = new List<SqlServerDatabase>();

    public SqlServer()
    {
    }

    public long SqlServerId { get; set; }

    public int AssetId { get; set; }

    public int? ClusterId { get; set; }

    public SqlServerCluster Cluster { get; set; }

    public string DataPath { get; set; }

    public string FileVersion { get; set; }

    public string InstallPath { get; set; }

    public int? IsWow64 { get; set; }

    public int? Language { get; set; }

    public string SkuName { get; set; }

    public int? SpLevel { get; set; }

    public string Version { get; set; }

    public string DisplayVersion { get; set; }

    public DateTime? LastChanged { get; set; }

    public string ServiceName { get; set; }
    public SqlAuthenticationMode SqlAuthenticationMode { get; set; }

    public bool IsClustered { get; set; }

    public string InstanceId { get; set; }
    public string InstanceName { get; set; }

    public string ToXml()
    {
        // String fields pass through XmlUtils.PrepareXmlValue, while numeric fields are
        // interpolated directly, so a null IsWow64 produces an empty <IsWow64></IsWow64> element.
        var xmlBuilder = new StringBuilder("<SqlServer>");
        xmlBuilder.AppendLine();
        xmlBuilder.AppendLine($"<DataPath>{XmlUtils.PrepareXmlValue(DataPath)}</DataPath>");
        xmlBuilder.AppendLine($"<FileVersion>{XmlUtils.PrepareXmlValue(FileVersion)}</FileVersion>");
        xmlBuilder.AppendLine($"<InstallPath>{XmlUtils.PrepareXmlValue(InstallPath)}</InstallPath>");
        xmlBuilder.AppendLine($"<IsWow64>{IsWow64}</IsWow64>");
        xmlBuilder.AppendLine($"<Language>{Language}</Language>");
        xmlBuilder.AppendLine($"<SkuName>{XmlUtils.PrepareXmlValue(SkuName)}</SkuName>");
        xmlBuilder.AppendLine($"<SpLevel>{SpLevel}</SpLevel>");
        xmlBuilder.AppendLine($"<Version>{XmlUtils.PrepareXmlValue(Version)}</Version>");
        xmlBuilder.AppendLine($"<DisplayVersion>{XmlUtils.PrepareXmlValue(DisplayVersion)}</DisplayVersion>");
        xmlBuilder.AppendLine($"<ServiceName>{XmlUtils.PrepareXmlValue(ServiceName)}</ServiceName>");
        // bool.ToString writes True or False with a capital first letter.
        xmlBuilder.AppendLine($"<IsClustered>{IsClustered.ToString()}</IsClustered>");
        xmlBuilder.AppendLine($"<InstanceId>{XmlUtils.PrepareXmlValue(InstanceId)}</InstanceId>");
        xmlBuilder.AppendLine($"<InstanceName>{XmlUtils.PrepareXmlValue(InstanceName)}</InstanceName>");
        // The authentication mode is written as its integer value, not its name.
        xmlBuilder.AppendLine($"<SqlAuthenticationMode>{((int)SqlAuthenticationMode).ToString()}</SqlAuthenticationMode>");
        // Nested parts are added with Append rather than AppendLine, so any line breaks come from
        // their own ToXml output; a null Cluster is simply left out.
        if (Cluster != null)
        {
            xmlBuilder.Append(Cluster.ToXml());
        }
        foreach (var database in Databases)
        {
            xmlBuilder.Append(database.ToXml());
        }
        foreach (var service in Services)
        {
            xmlBuilder.Append(service.ToXml());
        }
        xmlBuilder.AppendLine("</SqlServer>");
        return xmlBuilder.ToString();
    }

    /// <summary>
    /// Returns false for null. SqlServerId, AssetId, LastChanged and the Cluster object are not
    /// compared, so two scans of one instance taken at different times can be equal. Two servers
    /// with matching fields and three databases each are also equal even when those databases
    /// differ.
    /// </summary>
    public bool Equals(SqlServer other)
    {
        return other != null
               && ClusterId == other.ClusterId
               && string.Equals(DataPath, other.DataPath)
               && string.Equals(FileVersion, other.FileVersion)
               && string.Equals(InstallPath, other.InstallPath)
               && IsWow64 == other.IsWow64
               && Language == other.Language
               && string.Equals(SkuName, other.SkuName)
               && SpLevel == other.SpLevel
               && string.Equals(Version, other.Version)
               && string.Equals(DisplayVersion, other.DisplayVersion)
               && string.Equals(ServiceName, other.ServiceName)
               && Services.Count == other.Services.Count
               && Databases.Count == other.Databases.Count
               && SqlAuthenticationMode == other.SqlAuthenticationMode
               && IsClustered == other.IsClustered
               && string.Equals(InstanceId, other.InstanceId)
               && string.Equals(InstanceName, other.InstanceName);

    }

    /// <summary>
    /// Returns null when both InstanceName and InstanceId are null.
    /// </summary>
    public override string ToString()
    {
        // The InstanceName is required for SqlCmdLine connection
        // so the name of the simple instance is returned.
        // Avoid throwing an exception in other scenario (cluster)
        return InstanceName ?? InstanceId;
    }
}
