/*
 * CPE part kinds pinned to 0 through 3, with Hardware as the default.
 */
namespace Ralvorix.Service.BL.Recognition
{
    public enum CpeType
    {
        Hardware = 0,
        Software = 1,
        Firmware = 2,
        OperatingSystem = 3
    }
}
