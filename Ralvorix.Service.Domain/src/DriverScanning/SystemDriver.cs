/*
 * Holds one system driver as found on one asset, with its start, state and exit-code details. It
 * is linked to a shared SystemDriverUni record, and the IDriver members delegate to that link.
 * ToUniqueString gives null and GetKey gives -1 when nothing is linked.
 */
using System;

namespace Ralvorix.Service.Domain.DriverScanning
{
  public class SystemDriver : IDriver
  {
    public SystemDriver()
    {
    }

    public long Id { get; set; }
    public int AssetId { get; set; }
    public int DriverUniId { get; set; }
    public bool AcceptPause { get; set; }
    public bool AcceptStop { get; set; }
    public bool DesktopInteract { get; set; }
    public bool Started { get; set; }
    public string StartMode { get; set; }
    public string StartName { get; set; }
    public string State { get; set; }
    public string Status { get; set; }
    public string PathName { get; set; }
    public string ErrorControl { get; set; }
    public string ServiceType { get; set; }
    public long? ExitCode { get; set; }
    public long? ServiceSpecificExitCode { get; set; }
    public long? TagId { get; set; }
    public long? ProcessId { get; set; }
    public string Caption { get; set; }
    public string Description { get; set; }
    public string Name { get; set; }
    public DateTime LastChanged { get; set; }

    public SystemDriverUni SystemDriverUni { get; set; }

    public string ToUniqueString()
    {
      // Returns null when no SystemDriverUni is linked; otherwise it returns that record's
      // Name-based string.
      return SystemDriverUni?.ToUniqueString();
    }

    public int GetKey()
    {
      // A linked record yields its Id; with no link the result is -1.
      return SystemDriverUni?.GetKey() ?? -1;
    }

    public override string ToString()
    {
      return "SystemDriver";
    }

    public bool HasDriverUniReference()
    {
      return SystemDriverUni != null;
    }

    public void ClearDriverUniReference()
    {
      // Drops only the reference; DriverUniId and the other scanned fields keep their values.
      SystemDriverUni = null;
    }

    public IDriverUni GetDriverUniReference()
    {
      return SystemDriverUni;
    }
  }
}
