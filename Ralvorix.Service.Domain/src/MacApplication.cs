/*
 * Describes one application recorded for a Mac asset, tying the asset to a shared SoftwareUni
 * record and, when set, a catalog entry. The numeric keys and the normalization timestamp are
 * marked XmlIgnore, so XML output carries the descriptive fields but none of the ids.
 */
using System;
using System.Xml.Serialization;
using Ralvorix.Service.Domain.Interfaces;
using Ralvorix.Service.Domain.Recognition;
using Ralvorix.Service.Domain.Softwares;

namespace Ralvorix.Service.Domain;

[Serializable]
public class MacApplication : IEntity, ICatalogSoftwareRelation
{
	[XmlIgnore]
	public int Id { get; set; }

	[XmlIgnore]
	public int AssetId { get; set; }

	[XmlIgnore]
	public int SoftwareUniId { get; set; }

	public string Version { get; set; }

	public DateTime? InstallDate { get; set; }

	public DateTime LastChanged { get; set; }

	public string Description { get; set; }

	public string Path { get; set; }

	public string RuntimeEnvironment { get; set; }

	public bool Has64BitIntelCode { get; set; }

	/// <summary>
	/// Null means no catalog entry is linked.
	/// </summary>
	[XmlIgnore]
	public long? CatalogSoftwareId { get; set; }

	[XmlIgnore]
	public DateTime? LastNormalizationAttempt { get; set; }

	public virtual Asset Asset { get; set; }

	public virtual SoftwareUni SoftwareUni { get; set; }

	public virtual CatalogSoftware CatalogSoftware { get; set; }
}
