/*
 * Holds the shared identity of a printer driver, with descriptive and file-path fields, and lists
 * the PrinterDriver rows that point to it.
 */
using System;
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.DriverScanning
{
  public class PrinterDriverUni : IDriverUni
  {
    public PrinterDriverUni()
    {
    }

    public int Id { get; set; }
    public string Name { get; set; }
    public string Manufacturer { get; set; }
    public string Provider { get; set; }
    public string SupportedPlatform { get; set; }
    public string Caption { get; set; }
    public string ConfigFile { get; set; }
    public string DataFile { get; set; }
    public string Datatype { get; set; }
    public string DefaultDatatype { get; set; }
    public string DependentFiles { get; set; }
    public string Description { get; set; }
    public string Driverpath { get; set; }
    public string Environment { get; set; }
    public string FilePath { get; set; }
    public string FullPath { get; set; }
    public string Help { get; set; }
    public string InfName { get; set; }
    public string Language { get; set; }
    public string Model { get; set; }
    public string Monitor { get; set; }
    public string Monitorname { get; set; }
    public string PreviousNames { get; set; }
    public string PrinterPath { get; set; }
    public int? Version { get; set; }
    public DateTime CreationDate { get; set; }
    /// <summary>
    /// Starts as an empty list, so rows can be added to a new record without a null check.
    /// </summary>
    public virtual List<PrinterDriver> PrinterDrivers { get; set; } = new List<PrinterDriver>();

    public string ToUniqueString()
    {
      // Identity uses only Name and SupportedPlatform. Two records that differ in any other field,
      // such as Version or Manufacturer, therefore give the same string. For example, Name "X"
      // with a null platform gives "X||".
      return $"{Name}||{SupportedPlatform}";
    }

    public int GetKey()
    {
      return Id;
    }
  }
}
