/*
 * Holds one distinct software identity that Software and MacApplication rows point to through
 * SoftwareUniId, with a third list for LinuxSoftware. Every property is a plain get/set over a
 * private field with no checks, and SoftwareUniComparer decides which two records count as the
 * same.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Ralvorix.Service.Domain.Linux;

namespace Ralvorix.Service.Domain;

[Serializable]
public class SoftwareUni
{
	private int id;

	private string softwareName;

	private string softwarePublisher;

	private int approved;

	private int osType;

	private string applicationId;

	private DateTime added;

	/// <summary>
	/// The three lists start as null, not empty, since nothing here creates them, so check them
	/// before iterating.
	/// </summary>
	private List<Software> softwares;

	private List<MacApplication> macApplications;

	private List<LinuxSoftware> linuxSoftwares;

	public int Id
	{
		get
		{
			return id;
		}
		set
		{
			id = value;
		}
	}

	public string SoftwareName
	{
		get
		{
			return softwareName;
		}
		set
		{
			softwareName = value;
		}
	}

	public string SoftwarePublisher
	{
		get
		{
			return softwarePublisher;
		}
		set
		{
			softwarePublisher = value;
		}
	}

	public int Approved
	{
		get
		{
			return approved;
		}
		set
		{
			approved = value;
		}
	}

	public int OSType
	{
		get
		{
			return osType;
		}
		set
		{
			osType = value;
		}
	}

	public string ApplicationId
	{
		get
		{
			return applicationId;
		}
		set
		{
			applicationId = value;
		}
	}

	public DateTime Added
	{
		get
		{
			return added;
		}
		set
		{
			added = value;
		}
	}

	public virtual List<Software> Softwares
	{
		get
		{
			return softwares;
		}
		set
		{
			softwares = value;
		}
	}

	public virtual List<MacApplication> MacApplications
	{
		get
		{
			return macApplications;
		}
		set
		{
			macApplications = value;
		}
	}

	public virtual List<LinuxSoftware> LinuxSoftwares
	{
		get
		{
			return linuxSoftwares;
		}
		set
		{
			linuxSoftwares = value;
		}
	}

	/// <summary>
	/// Returns SoftwareName unchanged, so the result is null when no name is set.
	/// </summary>
	public override string ToString()
	{
		return SoftwareName;
	}
}
