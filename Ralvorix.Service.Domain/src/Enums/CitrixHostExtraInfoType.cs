/*
 * Host extra-info categories pinned to explicit values 1 through 10, so reordering members keeps
 * the stored codes, and zero names no category.
 */
namespace Ralvorix.Service.Domain.Enums
{
    public enum CitrixHostExtraInfoType
    {
#pragma warning disable CS1591
        BiosString = 1,
        Capability = 2,
        ChipsetInfo = 3,
        CpuInfo = 4,
        LicenseParameter = 5,
        LicenseServer = 6,
        OtherConfiguration = 7,
        SoftwareVersion = 8,
        SupportedBootloaders = 9,
        VirtualHardwarePlatformVersions = 10,
#pragma warning restore CS1591
    }
}
