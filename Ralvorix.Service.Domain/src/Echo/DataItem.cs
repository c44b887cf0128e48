/*
 * Defines records for agent configuration, asset groups, relays and scan intake; many of them
 * derive from EntityBase and so get a new Guid Id when built. Constructors fill defaults:
 * timestamps come from DateTimeServiceHelper.GetDatabaseDateTime, retry settings start at 3
 * attempts and 60 where present, and some child collections start empty while others stay null
 * until assigned. LsScanInfo carries decompressed scan text and pulls the computer unique and
 * agent version out of it with the same line-after-marker search used by AgentScanXmlUtils.
 */
using System;
using System.Collections.Generic;
using Ralvorix.Service.Domain.Enums;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities.DateSources;

namespace Ralvorix.Service.Domain.Echo;

/// <summary>
/// Pairs two configuration byte arrays. The constructor stores the arrays it is given without
/// copying them, and a default-initialized value holds null in both.
/// </summary>
public struct LsAgentConfig
{
	public readonly byte[] Config { get; }

	public readonly byte[] ConfigV2 { get; }

	public LsAgentConfig(byte[] config, byte[] configV2)
	{
		Config = config;
		ConfigV2 = configV2;
	}
}

public class DataItem
{
	public string Key { get; set; }

	public string Value { get; set; }
}

/// <summary>
/// Wraps a key and value in a new DataItem. Because this is a plain list, a repeated key becomes a
/// separate entry, and entries keep their insertion order.
/// </summary>
public class DataItemList : List<DataItem>
{
	public void Add(string key, string value)
	{
		DataItem item = new DataItem
		{
			Key = key,
			Value = value
		};
		Add(item);
	}
}

public class EchoAsset : EntityBase
{
	public EchoAssetStatus Status { get; set; }

	public string ComputerUnique { get; set; }

	public DateTime Created { get; set; }

	public DateTime LastChanged { get; set; }

	public DateTime? DeletedDate { get; set; }

	public Guid EchoGroupID { get; set; }

	public int? AssetID { get; set; }

	public string Version { get; set; }

	public Asset Asset { get; set; }

	public int? AssetType { get; set; }

	/// <summary>
	/// Created and LastChanged each come from a separate call to the database time source when the
	/// object is built.
	/// </summary>
	public EchoAsset()
	{
		Created = DateTimeServiceHelper.GetDatabaseDateTime();
		LastChanged = DateTimeServiceHelper.GetDatabaseDateTime();
	}
}

public class EchoConfig
{
	private string myMame;

	private bool? myEnabled;

	private int? myRetrySendAttempts;

	private int? myRetrySendTime;

	private DateTime? myCreated;

	private DateTime? myLastChanged;

	private SystemSchedule mySchedule;

	private IList<SystemFile> mySystemFiles;

	private IList<SystemRegistry> mySystemRegistries;

	private IList<SystemSerial> mySystemSerials;

	private IList<EchoGroupUrl> myEchoGroupUrls;

	/// <summary>
	/// The only list in this class that is initialized at its declaration. The constructor never
	/// assigns myWaitTimes, so WaitTimes stays null until a caller sets it.
	/// </summary>
	private IList<LinuxFileScanning> myLinuxFileScanningPaths = new List<LinuxFileScanning>();

	private List<ScannedItemInterval> myWaitTimes;

	public string Name
	{
		get
		{
			return myMame;
		}
		set
		{
			myMame = value;
		}
	}

	public bool? Enabled
	{
		get
		{
			return myEnabled;
		}
		set
		{
			myEnabled = value;
		}
	}

	public int? RetrySendAttempts
	{
		get
		{
			return myRetrySendAttempts;
		}
		set
		{
			myRetrySendAttempts = value;
		}
	}

	public int? RetrySendTime
	{
		get
		{
			return myRetrySendTime;
		}
		set
		{
			myRetrySendTime = value;
		}
	}

	public DateTime? Created
	{
		get
		{
			return myCreated;
		}
		set
		{
			myCreated = value;
		}
	}

	public DateTime? LastChanged
	{
		get
		{
			return myLastChanged;
		}
		set
		{
			myLastChanged = value;
		}
	}

	public SystemSchedule Schedule
	{
		get
		{
			return mySchedule;
		}
		set
		{
			mySchedule = value;
		}
	}

	public IList<SystemFile> SystemFiles
	{
		get
		{
			return mySystemFiles;
		}
		set
		{
			mySystemFiles = value;
		}
	}

	public IList<SystemRegistry> SystemRegistries
	{
		get
		{
			return mySystemRegistries;
		}
		set
		{
			mySystemRegistries = value;
		}
	}

	public IList<SystemSerial> SystemSerials
	{
		get
		{
			return mySystemSerials;
		}
		set
		{
			mySystemSerials = value;
		}
	}

	public IList<EchoGroupUrl> EchoGroupUrls
	{
		get
		{
			return myEchoGroupUrls;
		}
		set
		{
			myEchoGroupUrls = value;
		}
	}

	public IList<LinuxFileScanning> LinuxFileScanningPaths
	{
		get
		{
			return myLinuxFileScanningPaths;
		}
		set
		{
			myLinuxFileScanningPaths = value;
		}
	}

	public List<ScannedItemInterval> WaitTimes
	{
		get
		{
			return myWaitTimes;
		}
		set
		{
			myWaitTimes = value;
		}
	}

	/// <summary>
	/// Sets defaults through the properties. WaitTimes is left untouched, and the Linux path list
	/// from the field initializer is kept.
	/// </summary>
	public EchoConfig()
	{
		Enabled = true;
		RetrySendAttempts = 3;
		RetrySendTime = 60;
		Created = DateTimeServiceHelper.GetDatabaseDateTime();
		LastChanged = DateTimeServiceHelper.GetDatabaseDateTime();
		SystemRegistries = new List<SystemRegistry>();
		SystemSerials = new List<SystemSerial>();
		SystemFiles = new List<SystemFile>();
		EchoGroupUrls = new List<EchoGroupUrl>();
		Schedule = new SystemSchedule();
	}
}

public class EchoEvent : EntityBase
{
	private string myName;

	private List<EchoTrigger> myEchoTriggers;

	public string Name
	{
		get
		{
			return myName;
		}
		set
		{
			myName = value;
		}
	}

	public List<EchoTrigger> EchoTriggers
	{
		get
		{
			return myEchoTriggers;
		}
		set
		{
			myEchoTriggers = value;
		}
	}

	public EchoEvent()
	{
		EchoTriggers = new List<EchoTrigger>();
	}
}

/// <summary>
/// Unlike EchoEvent, nothing here creates Files, so it stays null until assigned.
/// </summary>
public class EchoFileInfo : EntityBase
{
	private Guid myEchoConfigId;

	private int myVersionId;

	private List<SystemFile> myFiles;

	public Guid EchoConfigId
	{
		get
		{
			return myEchoConfigId;
		}
		set
		{
			myEchoConfigId = value;
		}
	}

	public int VersionId
	{
		get
		{
			return myVersionId;
		}
		set
		{
			myVersionId = value;
		}
	}

	public List<SystemFile> Files
	{
		get
		{
			return myFiles;
		}
		set
		{
			myFiles = value;
		}
	}
}

public class EchoGroup : EntityBase
{
	/// <summary>
	/// This MinValue initializer runs before the constructor body, which replaces it with the
	/// database time, so a new EchoGroup starts with that time rather than MinValue.
	/// </summary>
	public DateTime? Created { get; set; } = DateTime.MinValue;

	public DateTime LastChanged { get; set; }

	public int? ScheduleId { get; set; }

	public bool Default { get; set; }

	public EchoAssetGroupStatus Status { get; set; }

	public string Name { get; set; }

	public bool AutoUpdate { get; set; }

	public bool? IsExclusive { get; set; }

	public bool? ScanserverUpdate { get; set; }

	public List<EchoAsset> EchoAssets { get; set; }

	public List<EchoGroupUrl> EchoGroupUrls { get; set; }

	public virtual SystemSchedule Schedule { get; set; }

	/// <summary>
	/// A new group defaults to true; because the property is nullable, a caller can still set it to
	/// null.
	/// </summary>
	public bool? AllowPerformanceScanning { get; set; } = true;

	public EchoGroup()
	{
		Status = EchoAssetGroupStatus.Enabled;
		Created = DateTimeServiceHelper.GetDatabaseDateTime();
		// Copies the value just stored in Created, so both timestamps start identical.
		// Created.Value cannot throw here, because the line above assigned a non-null value.
		LastChanged = Created.Value;
		EchoAssets = new List<EchoAsset>();
		EchoGroupUrls = new List<EchoGroupUrl>();
	}
}

public class EchoGroupUrl : EntityBase
{
	public Guid EchoGroupId { get; set; }

	public int SortOrder { get; set; }

	public AsServer ScanServer { get; set; }

	public EchoGroupUrl()
	{
	}
}

public class EchoRegistryKey : EntityBase
{
	private Guid myEchoConfigId;

	private string myRegId;

	private List<SystemRegistry> myRegistryKeys;

	public Guid EchoConfigId
	{
		get
		{
			return myEchoConfigId;
		}
		set
		{
			myEchoConfigId = value;
		}
	}

	public string RegId
	{
		get
		{
			return myRegId;
		}
		set
		{
			myRegId = value;
		}
	}

	public List<SystemRegistry> RegistryKeys
	{
		get
		{
			return myRegistryKeys;
		}
		set
		{
			myRegistryKeys = value;
		}
	}
}

public class EchoRelayConfig : EntityBase
{
	public bool Enabled { get; set; }

	public int? RetrySendAttempts { get; set; }

	public int? RetrySendTime { get; set; }

	public DateTime? Created { get; set; }

	public DateTime? LastChanged { get; set; }

	public Guid? RelayKey { get; set; }

	public DateTime? LastDataSync { get; set; }

	public DateTime? LastConfigSync { get; set; }

	public bool RequestValidation { get; set; }

	public bool RequestOverride { get; set; }

	public bool OverrideAvailable { get; set; }

	public bool RequestDisable { get; set; }

	public string RelayErrorMessage { get; set; }

	public AsServer ScanServer { get; set; }

	public Guid? AgentKey { get; set; }

	public string RelaySecret { get; set; }

	public int? RelaySecretKeyHash { get; set; }

	/// <summary>
	/// Only Created is stamped. LastChanged, LastDataSync and LastConfigSync stay null, and Enabled
	/// stays false, until they are set.
	/// </summary>
	public EchoRelayConfig()
	{
		RetrySendAttempts = 3;
		RetrySendTime = 60;
		Created = DateTimeServiceHelper.GetDatabaseDateTime();
	}
}

public class EchoSerialKey : EntityBase
{
	private Guid myEchoConfigId;

	private string myProduct;

	private List<SystemSerial> mySerialKeys;

	public Guid EchoConfigId
	{
		get
		{
			return myEchoConfigId;
		}
		set
		{
			myEchoConfigId = value;
		}
	}

	public string Product
	{
		get
		{
			return myProduct;
		}
		set
		{
			myProduct = value;
		}
	}

	public List<SystemSerial> SerialKeys
	{
		get
		{
			return mySerialKeys;
		}
		set
		{
			mySerialKeys = value;
		}
	}
}

public class EchoTrigger : EntityBase
{
	private Guid myEchoConfigId;

	private string myName;

	private int myDelayTime;

	private int myMaxTime;

	private int myRepeatTime;

	private bool myEnabled;

	private int myScheduleId;

	private Guid myEchoEventId;

	private SystemSchedule mySchedule;

	private EchoEvent myEchoEvent;

	public Guid EchoConfigId
	{
		get
		{
			return myEchoConfigId;
		}
		set
		{
			myEchoConfigId = value;
		}
	}

	public string Name
	{
		get
		{
			return myName;
		}
		set
		{
			myName = value;
		}
	}

	public int DelayTime
	{
		get
		{
			return myDelayTime;
		}
		set
		{
			myDelayTime = value;
		}
	}

	public int MaxTime
	{
		get
		{
			return myMaxTime;
		}
		set
		{
			myMaxTime = value;
		}
	}

	public int RepeatTime
	{
		get
		{
			return myRepeatTime;
		}
		set
		{
			myRepeatTime = value;
		}
	}

	public bool Enabled
	{
		get
		{
			return myEnabled;
		}
		set
		{
			myEnabled = value;
		}
	}

	public int ScheduleId
	{
		get
		{
			return myScheduleId;
		}
		set
		{
			myScheduleId = value;
		}
	}

	public Guid EchoEventId
	{
		get
		{
			return myEchoEventId;
		}
		set
		{
			myEchoEventId = value;
		}
	}

	public SystemSchedule Schedule
	{
		get
		{
			return mySchedule;
		}
		set
		{
			mySchedule = value;
		}
	}

	public EchoEvent EchoEvent
	{
		get
		{
			return myEchoEvent;
		}
		set
		{
			myEchoEvent = value;
		}
	}
}

public class EchoUrl : EntityBase
{
	public string Url { get; set; }

	/// <summary>
	/// XmlSerializer skips this list when writing and when reading. After deserialization it is
	/// therefore the empty list that the constructor created.
	/// </summary>
	[System.Xml.Serialization.XmlIgnore]
	public List<EchoGroupUrl> EchoGroupUrls { get; set; }

	public EchoUrl()
	{
		EchoGroupUrls = new List<EchoGroupUrl>();
	}
}

/// <summary>
/// Each construction draws a new Guid. The public setter lets a caller replace it with an existing
/// Id.
/// </summary>
public class EntityBase
{
	public Guid Id { get; set; }

	public EntityBase()
	{
		Id = Guid.NewGuid();
	}
}

public class LsAgentConfigItem
{
	private ConfigItemType myType;

	private DataItemList mySettings;

	public ConfigItemType Type
	{
		get
		{
			return myType;
		}
		set
		{
			myType = value;
		}
	}

	public DataItemList Settings
	{
		get
		{
			return mySettings;
		}
		set
		{
			mySettings = value;
		}
	}

	/// <summary>
	/// Leaves Settings null. The typed constructor below is the one that creates an empty
	/// DataItemList.
	/// </summary>
	public LsAgentConfigItem()
	{
	}

	public LsAgentConfigItem(ConfigItemType type)
	{
		Type = type;
		Settings = new DataItemList();
	}
}

public class LsScanInfo
{
	private string myAssetUnique;

	private string myDecompressedData;

	/// <summary>
	/// ScanDate defaults to the database time at construction, and myAssetId defaults to
	/// Guid.Empty, until a caller sets them.
	/// </summary>
	private DateTime myScanDate = DateTimeServiceHelper.GetDatabaseDateTime();

	private bool myFromLsAgent;

	private LsAgentScanSource myAgentScanSource;

	private Guid myAssetId = Guid.Empty;

	private string myLsAgentVersion;

	private int? myAssetType;

	public string AssetUnique
	{
		get
		{
			return myAssetUnique;
		}
		set
		{
			myAssetUnique = value;
		}
	}

	public string DecompressedData
	{
		get
		{
			return myDecompressedData;
		}
		set
		{
			myDecompressedData = value;
		}
	}

	public DateTime ScanDate
	{
		get
		{
			return myScanDate;
		}
		set
		{
			myScanDate = value;
		}
	}

	public bool FromLsAgent
	{
		get
		{
			return myFromLsAgent;
		}
		set
		{
			myFromLsAgent = value;
		}
	}

	public LsAgentScanSource AgentScanSource
	{
		get
		{
			return myAgentScanSource;
		}
		set
		{
			myAgentScanSource = value;
		}
	}

	public Guid AssetId
	{
		get
		{
			return myAssetId;
		}
		set
		{
			myAssetId = value;
		}
	}

	/// <summary>
	/// Gets the computer uniques from scan data.
	/// </summary>
	public string GetComputerUniqueFromXml()
	{
		string decompressedData = DecompressedData;
		try
		{
			// Finds the first line containing "<INSTALLATION" and returns the whole line after it.
			// For example, "x<INSTALLATION a>\r\nPC-01\r\n" with a "\r\n" newline yields "PC-01".
			// A -1 result makes the next IndexOf or Substring throw, which routes control to the
			// fallback.
			int num = decompressedData.IndexOf("<INSTALLATION");
			num = decompressedData.IndexOf("<INSTALLATION", num, StringComparison.OrdinalIgnoreCase);
			num = decompressedData.IndexOf(Environment.NewLine, num, StringComparison.Ordinal);
			num += Environment.NewLine.Length;
			int num2 = decompressedData.IndexOf(Environment.NewLine, num, StringComparison.Ordinal);
			return decompressedData.Substring(num, num2 - num);
		}
		catch (Exception ex)
		{
			Logger.DBG(ex, "Method GetAgentUniqueFromXml, second check needed.");
		}
		// Fallback: when there are more than five '\n'-separated lines, the fourth line and 23 are
		// passed to MyStrings.Mid, and that result goes to Mid again with the index of its first
		// NewLine. Otherwise, or if that step throws, the empty string is returned.
		string[] array = decompressedData.Split('\n');
		string text = string.Empty;
		try
		{
			if (array.Length > 5)
			{
				text = Ralvorix.Service.Utilities.Strings.MyStrings.Mid(array[3], 23);
				text = Ralvorix.Service.Utilities.Strings.MyStrings.Mid(text, text.IndexOf(Environment.NewLine));
			}
		}
		catch (Exception ex2)
		{
			Logger.DBG(ex2, "Method GetAgentUniqueFromXml, old fallback failed.");
		}
		return text;
	}

	public string LsAgentVersion
	{
		get
		{
			return myLsAgentVersion;
		}
		set
		{
			myLsAgentVersion = value;
		}
	}

	/// <summary>
	/// Gets the LsAgent version from xml.
	/// </summary>
	public string GetLsAgentVersionFromXml()
	{
		string decompressedData = DecompressedData;
		string result = string.Empty;
		try
		{
			// Searches for "<?xml version" only after "<VERSION_PROLOG " and returns the full next
			// line. A missing marker makes the following search throw, which is logged and leaves
			// the result empty.
			int i = decompressedData.IndexOf("<VERSION_PROLOG ");
			i = decompressedData.IndexOf("<?xml version", i, StringComparison.OrdinalIgnoreCase);
			i = decompressedData.IndexOf(Environment.NewLine, i, StringComparison.Ordinal) + Environment.NewLine.Length;
			int startIndex = decompressedData.IndexOf(Environment.NewLine, i, StringComparison.Ordinal);
			result = decompressedData.Substring(i, startIndex - i);
		}
		catch (Exception ex)
		{
			Logger.DBG(ex, "Method GetLsAgentVersionFromXml, Check failed.");
		}
		return result;
	}

	public int? AssetType
	{
		get
		{
			return myAssetType;
		}
		set
		{
			myAssetType = value;
		}
	}
}
