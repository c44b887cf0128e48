/*
 * Holds one managed device for an Intune container, with hardware, user, Exchange, compliance and
 * health-attestation values, plus child lists of applications and action results. The device is
 * tied to an Asset through AssetId and the Asset property, and to its container through
 * IntuneContainerId. The constructor creates both child lists empty, so a new instance never
 * starts with them null.
 */
using System;
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.Intune;

public class IntuneDevice
{
    /// <summary>
    /// Creating the lists here lets callers add items right after construction without a null
    /// check, though a setter can still assign null later.
    /// </summary>
    public IntuneDevice()
    {
        IntuneApplications = new List<IntuneApplication>();
        DeviceActionResults = new List<DeviceActionResult>();
    }

    public int Id { get; set; }
    public int IntuneContainerId { get; set; }
    public int AssetId { get; set; }
    public Asset Asset { get; set; }
    public bool IsLsAgentExclusive { get; set; }
    /// <summary>
    /// IntuneId is a separate string identifier and is not the integer Id key.
    /// </summary>
    public string IntuneId { get; set; }
    public bool? IsEncrypted { get; set; }
    public string UserPrincipalName { get; set; }
    public string Model { get; set; }
    public string Manufacturer { get; set; }
    public string Imei { get; set; }
    public DateTime? ComplianceGracePeriodExpirationDateTime { get; set; }
    public string SerialNumber { get; set; }
    public string PhoneNumber { get; set; }
    public string AndroidSecurityPatchLevel { get; set; }
    public string UserDisplayName { get; set; }
    public string WiFiMacAddress { get; set; }
    public string SubscriberCarrier { get; set; }
    public string Meid { get; set; }
    public long? TotalStorageSpaceInBytes { get; set; }
    public long? FreeStorageSpaceInBytes { get; set; }
    public string ManagedDeviceName { get; set; }
    public string PartnerReportedThreatState { get; set; }
    public string RemoteAssistanceSessionUrl { get; set; }
    /// <summary>
    /// This string and the three DeviceCategory strings default to string.Empty, while every other
    /// string property starts null.
    /// </summary>
    public string RemoteAssistanceSessionErrorDetails { get; set; } = string.Empty;
    public string ExchangeAccessStateReason { get; set; }
    public string ExchangeAccessState { get; set; }
    public DateTime? ExchangeLastSuccessfulSyncDateTime { get; set; }
    public string UserId { get; set; }
    public string DeviceName { get; set; }
    public string ManagedDeviceOwnerType { get; set; }
    public string DeviceCategoryId { get; set; } = string.Empty;
    public string DeviceCategoryDisplayName { get; set; } = string.Empty;
    public string DeviceCategoryDescription { get; set; } = string.Empty;
    /// <summary>
    /// When these results are compared using DeviceActionResult as the comparer, entries that
    /// differ only in Id or IntuneDeviceId count as equal.
    /// </summary>
    public List<DeviceActionResult> DeviceActionResults { get; set; }
    public DateTime? EnrolledDateTime { get; set; }
    public DateTime? LastSyncDateTime { get; set; }
    public string OperatingSystem { get; set; }
    public string ComplianceState { get; set; }
    public string JailBroken { get; set; }
    public string ManagementAgent { get; set; }
    public string OsVersion { get; set; }
    public string EasDeviceId { get; set; }
    public DateTime? EasActivationDateTime { get; set; }
    /// <summary>
    /// Nullable bools here and in the HasFeature group keep null apart from false, so an unset
    /// value is not read as a negative answer.
    /// </summary>
    public bool? IsAzureADRegistered { get; set; }
    public string DeviceEnrollmentType { get; set; }
    public string ActivationLockBypassCode { get; set; }
    public string EmailAddress { get; set; }
    public string AzureADDeviceId { get; set; }
    public string DeviceRegistrationState { get; set; }
    public bool? IsSupervised { get; set; }
    public bool? IsEasActivated { get; set; }

    public List<IntuneApplication> IntuneApplications { get; set; }
    public DateTime? LastChanged { get; set; }
    public bool? HasFeatureInventory { get; set; }
    public bool? HasFeatureModernApps { get; set; }
    public bool? HasFeatureResourceAccess { get; set; }
    public bool? HasFeatureDeviceConfiguration { get; set; }
    public bool? HasFeatureCompliancePolicy { get; set; }
    public bool? HasFeatureWindowsUpdateForBusiness { get; set; }

    /// <summary>
    /// The health-attestation values from here down are mostly plain strings, so status and version
    /// text is stored as given, with no parsing or checking in this class.
    /// </summary>
    public string HealthStatusMismatchInfo { get; set; }

    public string OperatingSystemRevListInfo { get; set; }

    public string BootRevisionListInfo { get; set; }

    public string CodeIntegrityPolicy { get; set; }

    public string SecureBootConfigurationPolicyFingerPrint { get; set; }

    public string Pcr0 { get; set; }

    public string TpmVersion { get; set; }

    public string BootManagerSecurityVersion { get; set; }

    public string BootAppSecurityVersion { get; set; }

    public string PcrHashAlgorithm { get; set; }

    public string VirtualSecureMode { get; set; }

    public string EarlyLaunchAntiMalwareDriverProtection { get; set; }

    public string WindowsPE { get; set; }

    public string SafeMode { get; set; }

    public string TestSigning { get; set; }

    public string CodeIntegrity { get; set; }

    public string OperatingSystemKernelDebugging { get; set; }

    /// <summary>
    /// This class never converts between the string LastUpdateDateTime and the nullable
    /// LastUpdateDateTimeUtc, so each one has to be set on its own.
    /// </summary>
    public string LastUpdateDateTime { get; set; }

    public DateTime? LastUpdateDateTimeUtc { get; set; }

    public string ContentNamespaceUrl { get; set; }

    public string DeviceHealthAttestationStatus { get; set; }

    public string ContentVersion { get; set; }

    public DateTime? IssuedDateTime { get; set; }

    public string AttestationIdentityKey { get; set; }

    public string HealthAttestationSupportedStatus { get; set; }

    /// <summary>
    /// A null count here means nothing was recorded, which is different from a value of zero.
    /// </summary>
    public long? ResetCount { get; set; }

    public string DataExcutionPolicy { get; set; }

    public string BitLockerStatus { get; set; }

    public string BootManagerVersion { get; set; }

    public string CodeIntegrityCheckVersion { get; set; }

    public string SecureBoot { get; set; }

    public string BootDebugging { get; set; }

    public long? RestartCount { get; set; }
}
