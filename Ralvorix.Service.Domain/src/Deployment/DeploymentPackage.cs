/*
 * Holds the settings of one package deployment schedule as a mutable data object. These cover
 * package and schedule ids, timing values, wake-on-LAN and shutdown options, a retry window,
 * credentials, the target asset and a command map. An instance can be built empty and filled
 * through setters, built positionally from every value, or copied from another instance. The copy
 * constructor feeds each property of the source into the positional constructor. No member
 * validates or derives anything, and every property is a plain auto-property.
 */
using Ralvorix.Service.Domain.Scanning;
using Ralvorix.Service.Utilities.BaseClasses;
using System;
using System.Collections.Generic;
using System.Security;

namespace Ralvorix.Service.Domain.Deployment;

public class DeploymentPackage
{
  /// <summary>
  /// Copies another package by passing each of its properties to the positional constructor below.
  /// The copy is shallow: ThisScanningAsset, Password and CommandDic end up referring to the same
  /// objects as the source, so a change made to the dictionary or the asset through either instance
  /// is seen by both. Fullname has no constructor parameter, so it is not carried over and stays
  /// null on the new instance. A null argument throws NullReferenceException while the arguments
  /// are read, before any property is set.
  /// </summary>
  public DeploymentPackage(DeploymentPackage preDeploymentPackage) : this(preDeploymentPackage.PackageScheduleID, preDeploymentPackage.LinkType,
                                        preDeploymentPackage.ScheduleID, preDeploymentPackage.LastRun, preDeploymentPackage.PackageID,
                                        preDeploymentPackage.Reportquery, preDeploymentPackage.AssetGroupID, preDeploymentPackage.StartTime,
                                        preDeploymentPackage.WeekDays, preDeploymentPackage.MonthDays, preDeploymentPackage.Interval,
                                        preDeploymentPackage.Timeout, preDeploymentPackage.Rescan, preDeploymentPackage.RunNow,
                                        preDeploymentPackage.IsDynamic, preDeploymentPackage.IsVisible, preDeploymentPackage.PackageName,
                                        preDeploymentPackage.ScheduleName, preDeploymentPackage.Guid, preDeploymentPackage.Executor,
                                        preDeploymentPackage.ShutDown, preDeploymentPackage.ShutDownTime, preDeploymentPackage.Destination,
                                        preDeploymentPackage.WakeOnLan, preDeploymentPackage.WakeOnLanTime, preDeploymentPackage.WakeOnLanEndTime,
                                        preDeploymentPackage.WakeOnLanSend, preDeploymentPackage.ReportParams, preDeploymentPackage.Filters,
                                        preDeploymentPackage.DeployAfterScan, preDeploymentPackage.RetryTime, preDeploymentPackage.RetryDate,
                                        preDeploymentPackage.RetryEndDate, preDeploymentPackage.ExecutionMode, preDeploymentPackage.AssetID,
                                        preDeploymentPackage.Loops, preDeploymentPackage.ThisScanningAsset, preDeploymentPackage.UserName,
                                        preDeploymentPackage.DomainName, preDeploymentPackage.SharePath, preDeploymentPackage.Version,
                                        preDeploymentPackage.Password, preDeploymentPackage.CredShowName, preDeploymentPackage.ShareUserName,
                                        preDeploymentPackage.StepCount, preDeploymentPackage.RegState, preDeploymentPackage.RegStartMode,
                                        preDeploymentPackage.ScheduleState, preDeploymentPackage.ScheduleStartMode, preDeploymentPackage.HasChanged,
                                        preDeploymentPackage.AssetCount, preDeploymentPackage.OtherAssetCount, preDeploymentPackage.CommandDic)
  {
  }

  /// <summary>
  /// Leaves every property at its default: numbers 0, bools false, strings and references null, and
  /// DateTime fields at DateTime.MinValue. Callers then fill the object through the setters.
  /// </summary>
  public DeploymentPackage()
  {
  }

  /// <summary>
  /// Assigns each parameter to its property and does nothing else. Many neighbouring parameters
  /// share a type, such as shutdown and shutdowntime as ints or the three DateTime values. Swapping
  /// two positional arguments therefore compiles and silently stores the values in the wrong
  /// properties, which named arguments avoid.
  /// </summary>
  public DeploymentPackage(int packageScheduleID, int linkType, int scheduleID, DateTime lastRun, int packageID, string reportquery, int assetGroupID, long startTime, byte weekDays, int monthDays, long interval, int timeout,
  bool rescan, bool runNow, bool isDynamic, bool isVisible, string packageName, string scheduleName, string guid, string executor, int shutdown, int shutdowntime, string destination, bool wakeonlan, int wakeonlantime, DateTime wakeonlanendtime, bool wakeonlansend,
  string reportparams, string filters, bool deployafterscan, int retrytime, DateTime retrydate, DateTime retryenddate, ExecutionMode executionMode, int assetid, int loops, IScanningAsset thisScanningAsset, string userName, string domainName, string sharePath,
  string version, SecureString password, string credShowName, string shareUserName, int stepCount, string regState, string regStartMode, string scheduleState, string scheduleStartMode, bool haschanged, int assetcount, int otherassetcount, Dictionary<int, string> commanddic)
  {
    // The assignments run in a different order from the parameters, which has no effect because
    // every setter is a plain auto-property with no side effects.
    PackageScheduleID = packageScheduleID;
    LinkType = linkType;
    ScheduleID = scheduleID;
    LastRun = lastRun;
    PackageID = packageID;
    Reportquery = reportquery;
    Filters = filters;
    AssetGroupID = assetGroupID;
    StartTime = startTime;
    WeekDays = weekDays;
    MonthDays = monthDays;
    Interval = interval;
    Timeout = timeout;
    Rescan = rescan;
    RunNow = runNow;
    IsDynamic = isDynamic;
    IsVisible = isVisible;
    PackageName = packageName;
    ScheduleName = scheduleName;
    Guid = guid;
    Executor = executor;
    ShutDown = shutdown;
    ShutDownTime = shutdowntime;
    Destination = destination;
    WakeOnLan = wakeonlan;
    WakeOnLanTime = wakeonlantime;
    WakeOnLanEndTime = wakeonlanendtime;
    WakeOnLanSend = wakeonlansend;
    ReportParams = reportparams;
    DeployAfterScan = deployafterscan;
    RetryDate = retrydate;
    RetryEndDate = retryenddate;
    ExecutionMode = executionMode;
    AssetID = assetid;
    Loops = loops;
    // The asset object is stored as passed, so this package and any other holder share the same
    // instance.
    ThisScanningAsset = thisScanningAsset;
    UserName = userName;
    DomainName = domainName;
    SharePath = sharePath;
    Version = version;
    // The SecureString instance is stored as passed, not copied, so disposing it elsewhere also
    // affects this package.
    Password = password;
    CredShowName = credShowName;
    ShareUserName = shareUserName;
    StepCount = stepCount;
    RetryTime = retrytime;
    RegState = regState;
    RegStartMode = regStartMode;
    ScheduleState = scheduleState;
    ScheduleStartMode = scheduleStartMode;
    HasChanged = haschanged;
    AssetCount = assetcount;
    OtherAssetCount = otherassetcount;
    // The dictionary is stored by reference, and null is accepted.
    CommandDic = commanddic;
  }

  public int Loops { get; set; }
  public ExecutionMode ExecutionMode { get; set; }
  public int AssetID { get; set; }
  public int Timeout { get; set; }
  public int LinkType { get; set; }
  public int ShutDown { get; set; }
  public int PackageID { get; set; }
  public int StepCount { get; set; }
  public int MonthDays { get; set; }
  public int ScheduleID { get; set; }
  public int RetryTime { get; set; }
  public int ShutDownTime { get; set; }
  public int AssetGroupID { get; set; }
  public int WakeOnLanTime { get; set; }
  public int PackageScheduleID { get; set; }
  public DateTime LastRun { get; set; }
  public DateTime RetryDate { get; set; }
  public DateTime RetryEndDate { get; set; }
  public DateTime WakeOnLanEndTime { get; set; }
  public string Guid { get; set; }
  public string Version { get; set; }
  public string Filters { get; set; }
  public string Executor { get; set; }
  public string UserName { get; set; }
  public SecureString Password { get; set; }
  public string Fullname { get; set; }
  public string SharePath { get; set; }
  public string DomainName { get; set; }
  public string Reportquery { get; set; }
  public string PackageName { get; set; }
  public string Destination { get; set; }
  public string ScheduleName { get; set; }
  public string ReportParams { get; set; }
  public string CredShowName { get; set; }
  public string ShareUserName { get; set; }
  public string RegState { get; set; }
  public string RegStartMode { get; set; }
  public string ScheduleState { get; set; }
  public string ScheduleStartMode { get; set; }
  public bool Rescan { get; set; }
  public bool RunNow { get; set; }
  public bool IsDynamic { get; set; }
  public bool IsVisible { get; set; }
  public bool WakeOnLan { get; set; }
  public bool HasChanged { get; set; }
  public bool WakeOnLanSend { get; set; }
  public bool DeployAfterScan { get; set; }
  public IScanningAsset ThisScanningAsset { get; set; }
  /// <summary>
  /// Interval and StartTime are longs, unlike the int timing fields such as Timeout and RetryTime.
  /// </summary>
  public long Interval { get; set; }
  public long StartTime { get; set; }
  public byte WeekDays { get; set; }
  public int AssetCount { get; set; }
  public int OtherAssetCount { get; set; }
  public Dictionary<int, string> CommandDic { get; set; }
}
