/*
 * Scan records expose their content as an XML string through ToXml.
 */
using System.Xml.Serialization;

namespace Ralvorix.Echo.Client.BL.Scanning.Model
{
    public interface IScanRecord
    {
        string ToXml();
    }
}
