/*
 * Scan rule naming one file to scan.
 */
namespace Ralvorix.Echo.Server.Domain.Model
{
    public class ScanFile
    {
        public string FileName { get; set; }
    }
}
