/*
 * Contract for a scan result that renders itself as an XML string.
 */
namespace Ralvorix.Scanning.Windows.Wmi.Interfaces
{
    public interface IScanRecord
    {
        string ToXml();
    }
}
