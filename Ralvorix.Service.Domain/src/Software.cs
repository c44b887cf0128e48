/*
 * Describes one installed program on an asset, with the same keys, catalog link and XML rules as
 * MacApplication.
 */
using System;
using System.Xml.Serialization;
using Ralvorix.Service.Domain.Interfaces;
using Ralvorix.Service.Domain.Recognition;

namespace Ralvorix.Service.Domain;

[Serializable]
public class Software : IEntity, ICatalogSoftwareRelation
{
	[XmlIgnore]
	public int Id { get; set; }

	[XmlIgnore]
	public int AssetId { get; set; }

	[XmlIgnore]
	public int SoftwareUniId { get; set; }

	public string SoftwareVersion { get; set; }

	public DateTime? InstallDate { get; set; }

	public DateTime LastChanged { get; set; }

	/// <summary>
	/// These nullable flags (this one, MSI and Is32Bit) can stay null, which is kept distinct from
	/// false, while MsStore is always true or false.
	/// </summary>
	public bool? CurrentUser { get; set; }

	public bool? MSI { get; set; }

	public bool MsStore { get; set; }

	public string InstallLocation { get; set; }

	public bool? Is32Bit { get; set; }

	[XmlIgnore]
	public long? CatalogSoftwareId { get; set; }

	public virtual Asset Asset { get; set; }

	public virtual SoftwareUni SoftwareUni { get; set; }

	public virtual CatalogSoftware CatalogSoftware { get; set; }
}
