/*
 * Holds one Plug and Play signed driver as found on one asset, linked to a shared
 * PnpSignedDriverUni record. The IDriver members delegate to that linked record. ToUniqueString
 * and GetKey give null and -1 when nothing is linked, and the link can be tested, read and
 * cleared. DriverUniId is a separate plain property that none of these methods reads or changes.
 */
using System;

namespace Ralvorix.Service.Domain.DriverScanning
{
  public class PnpSignedDriver : IDriver
  {
    public PnpSignedDriver()
    {
    }

    public long Id { get; set; }
    public int AssetId { get; set; }
    public int DriverUniId { get; set; }
    public string DeviceId { get; set; }

    public string CompatId { get; set; }

    public string DevLoader { get; set; }
    public string DriverName { get; set; }
    public string FriendlyName { get; set; }
    public DateTime? DriverDate { get; set; }
    public string DriverVersion { get; set; }
    public string HardwareId { get; set; }
    public string InfName { get; set; }
    public bool IsSigned { get; set; }
    public string Location { get; set; }
    public string Pdo { get; set; }

    public string Manufacturer { get; set; }
    public DateTime LastChanged { get; set; }

    public virtual PnpSignedDriverUni PnpSignedDriverUni { get; set; }
    public virtual Asset Asset { get; set; }
    public string DeviceName { get; set; }
    public string Description { get; set; }
    public string DeviceClass { get; set; }
    public string DeviceManufacturer { get; set; }
    public string PDO { get; set; }
    public string Signer { get; set; }
    public string DataFilePath { get; set; }

    public string ToUniqueString()
    {
      // Returns the linked record's string, or null when PnpSignedDriverUni is null.
      return PnpSignedDriverUni?.ToUniqueString();
    }

    public int GetKey()
    {
      // A linked record yields its Id; with no link the null result falls through to -1.
      return PnpSignedDriverUni?.GetKey() ?? -1;
    }

    public override string ToString()
    {
      return "PnpSignedDriver";
    }

    public bool HasDriverUniReference()
    {
      return PnpSignedDriverUni != null;
    }

    public void ClearDriverUniReference()
    {
      // Clears only the navigation reference; DriverUniId keeps its value.
      PnpSignedDriverUni = null;
    }

    public IDriverUni GetDriverUniReference()
    {
      return PnpSignedDriverUni;
    }
  }
}
