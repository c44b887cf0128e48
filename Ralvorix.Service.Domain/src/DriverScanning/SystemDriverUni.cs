/*
 * Holds the shared identity of a system driver and lists the SystemDriver rows that point to it.
 */
using System;
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.DriverScanning
{
  public class SystemDriverUni : IDriverUni
  {
    public SystemDriverUni()
    {
    }

    public int Id { get; set; }
    public string Name { get; set; }
    public string Description { get; set; }
    public string Caption { get; set; }
    public string DisplayName { get; set; }
    public DateTime CreationDate { get; set; }
    public virtual List<SystemDriver> SystemDrivers { get; set; } = new List<SystemDriver>();

    public string ToUniqueString()
    {
      // Name alone forms the identity, and a null Name yields an empty string rather than null.
      return Name ?? string.Empty;
    }

    public int GetKey()
    {
      return Id;
    }
  }
}
