/*
 * Cloud prerequisite checks, with fixed values four to six rather than starting from one.
 */
namespace Ralvorix.Service.Domain.Lec.Enums
{
    public enum CloudPrerequisiteType
    {
        ScanningServerInternetAccess = 4,
        ScanningServerTls12 = 5,
        RalvorixVersion = 6
    }
}
