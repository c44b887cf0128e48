/*
 * Scan rule holding one Linux file path.
 */
namespace Ralvorix.Echo.Server.Domain.Model
{
    public class LinuxFileScanning
    {
        public string FilePath { get; set; }
    }
}
