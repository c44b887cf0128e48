/*
 * Abstract data holder for one ActiveSync device record. It has no behavior, so only derived
 * classes can be created, and every value is set and read through public properties. Apart from
 * Id, every property is nullable, so data that was not reported stays null rather than taking a
 * default such as an empty string or DateTime.MinValue.
 */
namespace Ralvorix.Service.Domain;

public abstract class ActiveSyncDevice
{
    /// <summary>
    /// Not nullable, so it reads 0 until it is assigned.
    /// </summary>
    public int Id { get; set; }

    public string? ClientType { get; set; }

    public string? DeviceAccessControlRule { get; set; }

    public string? DeviceAccessState { get; set; }

    public string? DeviceAccessStateReason { get; set; }

    public string? DeviceActiveSyncVersion { get; set; }

    public string? DeviceFriendlyName { get; set; }

    public string? Name { get; set; }

    public string? DeviceId { get; set; }

    public string? DeviceModel { get; set; }

    public string? DeviceOs { get; set; }

    public string? DevicePolicyApplicationStatus { get; set; }

    public string? DeviceType { get; set; }

    public string? DeviceUserAgent { get; set; }

    public DateTime? DeviceWipeRequestTime { get; set; }

    public DateTime? DeviceWipeSentTime { get; set; }

    public DateTime? DeviceWipeAckTime { get; set; }

    public DateTime? FirstSyncTime { get; set; }

    public Guid? Guid { get; set; }

    public string? Identity { get; set; }

    public DateTime? LastPolicyUpdateTime { get; set; }

    public DateTime? LastSyncAttemptTime { get; set; }

    public DateTime? LastSuccessSync { get; set; }

    public string? LastDeviceWipeRequestor { get; set; }

    public string? Mailbox { get; set; }

    public string? DeviceImei { get; set; }

    public string? DeviceOSLanguage { get; set; }

    public string? DevicePhoneNumber { get; set; }

    public string? DeviceMobileOperator { get; set; }

    /// <summary>
    /// Nullable, so an unknown folder count stays null and stays distinct from a real count of 0.
    /// </summary>
    public int? NumberOfFoldersSynced { get; set; }
}
