/*
 * Holds the shared identity of a Plug and Play signed driver, and lists the PnpSignedDriver rows
 * that point to it.
 */
using System;
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.DriverScanning
{
  public class PnpSignedDriverUni : IDriverUni
  {
    public PnpSignedDriverUni()
    {
    }

    public int Id { get; set; }
    public string DeviceName { get; set; }
    public string Description { get; set; }

    public string DeviceClass { get; set; }
    public string DriverProviderName { get; set; }
    public string Signer { get; set; }
    public DateTime CreationDate { get; set; }
    public virtual List<PnpSignedDriver> PnpSignedDrivers { get; set; } = new List<PnpSignedDriver>();

    public string ToUniqueString()
    {
      // Joins five fields with "||", and a null field becomes an empty segment. For example,
      // DeviceName "A" with the rest null gives "A||||||||".
      return $"{DeviceName}||{Description}||{DeviceClass}||{DriverProviderName}||{Signer}";
    }

    public int GetKey()
    {
      return Id;
    }
  }
}
