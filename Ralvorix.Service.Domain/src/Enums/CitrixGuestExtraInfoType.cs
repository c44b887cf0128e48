/*
 * Guest extra-info categories pinned to 1 through 6, so zero names none.
 */
namespace Ralvorix.Service.Domain.Enums
{
    public enum CitrixGuestExtraInfoType
    {
#pragma warning disable CS1591
        BiosString = 1,
        HvmBootParameter = 2,
        LastBootCpuFlag = 3,
        OtherConfiguration = 4,
        Platform = 5,
        XenstoreData = 6
#pragma warning restore CS1591
    }
}
