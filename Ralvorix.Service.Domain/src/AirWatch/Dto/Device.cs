using System;

namespace Ralvorix.Service.Domain.AirWatch.Dto
{
 /// <summary>
 /// Air watch device.
 /// </summary>
 public class Device
 {
  /// <summary>
  /// Gets or sets the easids.
  /// </summary>
  /// <value>The easids.</value>
  public EasIds EasIds { get; set; }
  /// <summary>
  /// Gets or sets the udid.
  /// </summary>
  /// <value>The udid.</value>
  public string Udid { get; set; }
  /// <summary>
  /// Gets or sets the serial number.
  /// </summary>
  /// <value>The serial number.</value>
  public string SerialNumber { get; set; }
  /// <summary>
  /// Gets or sets the mac address.
  /// </summary>
  /// <value>The mac address.</value>
  public string MacAddress { get; set; }
  /// <summary>
  /// Gets or sets the imei.
  /// </summary>
  /// <value>The imei.</value>
  public string Imei { get; set; }
  /// <summary>
  /// Gets or sets the easid.
  /// </summary>
  /// <value>The easid.</value>
  public string EasId { get; set; }
  /// <summary>
  /// Gets or sets the asset number.
  /// </summary>
  /// <value>The asset number.</value>
  public string AssetNumber { get; set; }
  /// <summary>
  /// Gets or sets the name of the device friendly.
  /// </summary>
  /// <value>The name of the device friendly.</value>
  public string DeviceFriendlyName { get; set; }
  /// <summary>
  /// Gets or sets the location group identifier.
  /// </summary>
  /// <value>The location group identifier.</value>
  public LocationGroupId LocationGroupId { get; set; }
  /// <summary>
  /// Gets or sets the name of the location group.
  /// </summary>
  /// <value>The name of the location group.</value>
  public string LocationGroupName { get; set; }
  /// <summary>
  /// Gets or sets the user identifier.
  /// </summary>
  /// <value>The user identifier.</value>
  public UserId UserId { get; set; }
  /// <summary>
  /// Gets or sets the name of the user.
  /// </summary>
  /// <value>The name of the user.</value>
  public string UserName { get; set; }
  /// <summary>
  /// Gets or sets the user email address.
  /// </summary>
  /// <value>The user email address.</value>
  public string UserEmailAddress { get; set; }
  /// <summary>
  /// Gets or sets the ownership.
  /// </summary>
  /// <value>The ownership.</value>
  public string Ownership { get; set; }
  /// <summary>
  /// Gets or sets the platform identifier.
  /// </summary>
  /// <value>The platform identifier.</value>
  public PlatformId PlatformId { get; set; }
  /// <summary>
  /// Gets or sets the platform.
  /// </summary>
  /// <value>The platform.</value>
  public string Platform { get; set; }
  /// <summary>
  /// Gets or sets the model identifier.
  /// </summary>
  /// <value>The model identifier.</value>
  public ModelId ModelId { get; set; }
  /// <summary>
  /// Gets or sets the model.
  /// </summary>
  /// <value>The model.</value>
  public string Model { get; set; }
  /// <summary>
  /// Gets or sets the operating system.
  /// </summary>
  /// <value>The operating system.</value>
  public string OperatingSystem { get; set; }
  /// <summary>
  /// Gets or sets the phone number.
  /// </summary>
  /// <value>The phone number.</value>
  public string PhoneNumber { get; set; }
  /// <summary>
  /// Gets or sets the last seen.
  /// </summary>
  /// <value>The last seen.</value>
  public System.DateTime LastSeen { get; set; }
  /// <summary>
  /// Gets or sets the enrollment status.
  /// </summary>
  /// <value>The enrollment status.</value>
  public string EnrollmentStatus { get; set; }
  /// <summary>
  /// Gets or sets the compliance status.
  /// </summary>
  /// <value>The compliance status.</value>
  public string ComplianceStatus { get; set; }
  /// <summary>
  /// Gets or sets the compromised status.
  /// </summary>
  /// <value>The compromised status.</value>
  public bool CompromisedStatus { get; set; }
  /// <summary>
  /// Gets or sets the last enrolled on.
  /// </summary>
  /// <value>The last enrolled on.</value>
  public System.DateTime LastEnrolledOn { get; set; }
  /// <summary>
  /// Gets or sets the last compliance check on.
  /// </summary>
  /// <value>The last compliance check on.</value>
  public System.DateTime LastComplianceCheckOn { get; set; }
  /// <summary>
  /// Gets or sets the last compromised check on.
  /// </summary>
  /// <value>The last compromised check on.</value>
  public System.DateTime LastCompromisedCheckOn { get; set; }
  /// <summary>
  /// Gets or sets a value indicating whether this instance is supervised.
  /// </summary>
  /// <value><c>true</c> if this instance is supervised; otherwise, <c>false</c>.</value>
  public bool IsSupervised { get; set; }
  /// <summary>
  /// Gets or sets the device mcc.
  /// </summary>
  /// <value>The device mcc.</value>
  public DeviceMCC DeviceMCC { get; set; }
  /// <summary>
  /// Gets or sets the virtual memory.
  /// </summary>
  /// <value>The virtual memory.</value>
  public int VirtualMemory { get; set; }
  /// <summary>
  /// Gets or sets a value indicating whether this instance is device DND enabled.
  /// </summary>
  /// <value><c>true</c> if this instance is device DND enabled; otherwise, <c>false</c>.</value>
  public bool IsDeviceDNDEnabled { get; set; }
  /// <summary>
  /// Gets or sets a value indicating whether this instance is device locator enabled.
  /// </summary>
  /// <value><c>true</c> if this instance is device locator enabled; otherwise, <c>false</c>.</value>
  public bool IsDeviceLocatorEnabled { get; set; }
  /// <summary>
  /// Gets or sets a value indicating whether this instance is cloud backup enabled.
  /// </summary>
  /// <value><c>true</c> if this instance is cloud backup enabled; otherwise, <c>false</c>.</value>
  public bool IsCloudBackupEnabled { get; set; }
  /// <summary>
  /// Gets or sets a value indicating whether this instance is activation lock enabled.
  /// </summary>
  /// <value><c>true</c> if this instance is activation lock enabled; otherwise, <c>false</c>.</value>
  public bool IsActivationLockEnabled { get; set; }
  /// <summary>
  /// Gets or sets a value indicating whether this instance is network tethered.
  /// </summary>
  /// <value><c>true</c> if this instance is network tethered; otherwise, <c>false</c>.</value>
  public bool IsNetworkTethered { get; set; }
  /// <summary>
  /// Gets or sets the battery level.
  /// </summary>
  /// <value>The battery level.</value>
  public string BatteryLevel { get; set; }
  /// <summary>
  /// Gets or sets a value indicating whether this instance is roaming.
  /// </summary>
  /// <value><c>true</c> if this instance is roaming; otherwise, <c>false</c>.</value>
  public bool IsRoaming { get; set; }
  /// <summary>
  /// Gets or sets a value indicating whether [system integrity protection enabled].
  /// </summary>
  /// <value><c>true</c> if [system integrity protection enabled]; otherwise, <c>false</c>.</value>
  public bool SystemIntegrityProtectionEnabled { get; set; }
  /// <summary>
  /// Gets or sets the processor architecture.
  /// </summary>
  /// <value>The processor architecture.</value>
  public int ProcessorArchitecture { get; set; }
  /// <summary>
  /// Gets or sets the total physical memory.
  /// </summary>
  /// <value>The total physical memory.</value>
  public long TotalPhysicalMemory { get; set; }
  /// <summary>
  /// Gets or sets the available physical memory.
  /// </summary>
  /// <value>The available physical memory.</value>
  public long AvailablePhysicalMemory { get; set; }
  /// <summary>
  /// Gets or sets the id.
  /// </summary>
  /// <value>The id.</value>
  public AirWatchIdDto Id { get; set; }
  /// <summary>
  /// Gets or sets the uuid.
  /// </summary>
  /// <value>The uuid.</value>
  public string Uuid { get; set; }
 }
}
