// Stand-in for the string helper that Ralvorix.Service.Domain calls as o.bx(id) (Scanning/ScanningAsset.cs,
// ScanningTargets/AdUserPathScanningTarget.cs, ScanningTargets/BaseEventLogScanningTarget.cs).
// It decodes nothing: it returns a marker naming the id.
namespace Ralvorix.Service.Domain.Unopinionated
{
    public static class Obfuscation
    {
        public static string bx(int id)
        {
            return "hidden:" + id;
        }
    }
}
