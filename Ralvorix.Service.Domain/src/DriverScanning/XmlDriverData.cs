/*
 * Holds five lists of driver records (system drivers, signed PnP drivers, system-driver/PnP-entity
 * pairs, printer drivers and printer driver devices) in one container whose properties read and
 * write their backing fields directly.
 */
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.DriverScanning;

public class XmlDriverData
{
	/// <summary>
	/// Each list starts empty, so a new instance reads as five empty lists rather than nulls. A
	/// setter stores the given list itself, and assigning null makes the matching getter return
	/// null.
	/// </summary>
	private List<SystemDriver> mySystemDrivers = new List<SystemDriver>();

	private List<PnpSignedDriver> myPnpSignedDrivers = new List<PnpSignedDriver>();

	private List<SystemDriverPnpEntity> mySystemDriverPnpEntities = new List<SystemDriverPnpEntity>();

	private List<PrinterDriver> myPrinterDrivers = new List<PrinterDriver>();

	private List<PrinterDriverDevice> myPrinterDriverDevices = new List<PrinterDriverDevice>();

	public List<SystemDriver> SystemDrivers
	{
		get
		{
			return mySystemDrivers;
		}
		set
		{
			mySystemDrivers = value;
		}
	}

	public List<PnpSignedDriver> PnpSignedDrivers
	{
		get
		{
			return myPnpSignedDrivers;
		}
		set
		{
			myPnpSignedDrivers = value;
		}
	}

	public List<SystemDriverPnpEntity> SystemDriverPnpEntities
	{
		get
		{
			return mySystemDriverPnpEntities;
		}
		set
		{
			mySystemDriverPnpEntities = value;
		}
	}

	public List<PrinterDriver> PrinterDrivers
	{
		get
		{
			return myPrinterDrivers;
		}
		set
		{
			myPrinterDrivers = value;
		}
	}

	public List<PrinterDriverDevice> PrinterDriverDevices
	{
		get
		{
			return myPrinterDriverDevices;
		}
		set
		{
			myPrinterDriverDevices = value;
		}
	}
}
