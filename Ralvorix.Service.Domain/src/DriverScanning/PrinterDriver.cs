/*
 * Holds one printer driver as found on one asset, linked to a shared PrinterDriverUni record.
 * ToUniqueString, GetKey and the reference helpers delegate to that record and give null and -1
 * when it is missing. RegistryScannedDataString builds a separate "||"-joined string from this
 * row's own fields plus the record's Manufacturer and Provider.
 */
using System;

namespace Ralvorix.Service.Domain.DriverScanning
{
  public class PrinterDriver : IDriver
  {
    public PrinterDriver()
    {
    }

    public long Id { get; set; }

    public int DriverUniId { get; set; }
    public int AssetId { get; set; }
    public int? Version { get; set; }
    public string DriverVersion { get; set; }
    public DateTime? DriverDate { get; set; }
    public string ConfigFile { get; set; }
    public string DataFile { get; set; }
    public string DefaultDataType { get; set; }
    public string MonitorName { get; set; }
    public string OemUrl { get; set; }
    public string DriverPath { get; set; }
    public string FilePath { get; set; }
    public string HelpFile { get; set; }
    public string InfPath { get; set; }
    public string HardwareId { get; set; }
    public string PrintProcessor { get; set; }
    public string PrinterEnvironment { get; set; }
    public DateTime LastChanged { get; set; }

    public virtual PrinterDriverUni PrinterDriverUni { get; set; }

    #region Helper methode

    public string RegistryScannedDataString()
    {
      // Builds eight segments joined by seven "||" separators. When PrinterDriverUni is set,
      // Manufacturer and Provider each get an extra "||" in front, giving nine separators in all.
      // When it is null, both segments are empty. DriverDate is formatted by string interpolation,
      // so the text depends on the current culture.
      return
              $"{DriverVersion}||{DriverDate}||{HardwareId}||{InfPath}||{(PrinterDriverUni != null ? "||" + PrinterDriverUni.Manufacturer : string.Empty)}||{PrinterEnvironment}||{PrintProcessor}||{(PrinterDriverUni != null ? "||" + PrinterDriverUni.Provider : string.Empty)}";
    }

    public string ToUniqueString()
    {
      return PrinterDriverUni?.ToUniqueString();
    }

    public int GetKey()
    {
      // Falls back to -1 when no PrinterDriverUni is linked.
      return PrinterDriverUni?.GetKey() ?? -1;
    }

    public override string ToString()
    {
      return "PrinterDriver";
    }

    public bool HasDriverUniReference()
    {
      return PrinterDriverUni != null;
    }

    public void ClearDriverUniReference()
    {
      // Clears only the navigation reference; DriverUniId is left unchanged.
      PrinterDriverUni = null;
    }

    public IDriverUni GetDriverUniReference()
    {
      return PrinterDriverUni;
    }
    #endregion
  }
}
