/*
 * Implementers render themselves as an XML string.
 */
namespace Ralvorix.Service.Domain
{
    public interface IScanResult
    {
        string ToXml();
    }
}
