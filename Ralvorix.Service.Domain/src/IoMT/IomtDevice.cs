/*
 * Holds one discovered device as a flat record of identity, network, type, brand, model and OS
 * fields, plus four child collections. Extended key/value entries and operation modes point back
 * here through IomtDeviceId and an IomtDevice reference, while scan records carry only
 * IomtDeviceId. The nullable TypeId, BrandId, ModelId and OsId have the same long type as the
 * catalog classes' Id.
 */
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.IoMT;

public class IomtDevice : IEntity
{
    public int Id { get; set; }
    public string DeviceUnique { get; set; }
    public string ScanServer { get; set; }
    public string Ipaddress { get; set; }
    public string DeviceName { get; set; }
    public string MacAddress { get; set; }
    /// <summary>
    /// Not nullable, so an unset value reads as DateTime.MinValue rather than null.
    /// </summary>
    public System.DateTime RecognitionDate { get; set; }
    public int? Rank { get; set; }
    public string RecogType { get; set; }
    public string MacVendor { get; set; }
    public string Model { get; set; }
    public string OsName { get; set; }
    public string OsBuild { get; set; }
    public string OsVersion { get; set; }
    public string Brand { get; set; }
    public string Type { get; set; }
    public string TypeName { get; set; }
    public string TypeGroupName { get; set; }
    public string Serial { get; set; }
    public long? TypeId { get; set; }
    public long? BrandId { get; set; }
    public long? ModelId { get; set; }
    public long? OsId { get; set; }
    public string HwCpe { get; set; }
    public string FwCpe { get; set; }
    public string OsCpe { get; set; }
    public string SpecificType { get; set; }
    public string SpecificTypeName { get; set; }
    public int? AssetId { get; set; }

    /// <summary>
    /// Each collection starts as an empty list, so callers can add items without a null check, but
    /// the public setter can still replace the list.
    /// </summary>
    public virtual ICollection<IomtDeviceExtendedInformation> ExtendedInformations { get; set; } = new List<IomtDeviceExtendedInformation>();

    public virtual ICollection<IomtOperationMode> OperationModes { get; set; } = new List<IomtOperationMode>();

    public virtual ICollection<IomtScannedBy> ScannedBy { get; set; } = new List<IomtScannedBy>();

    public virtual ICollection<IomtScannedByPassiveProtocol> ScannedByPassiveProtocols { get; set; } = new List<IomtScannedByPassiveProtocol>();
}
