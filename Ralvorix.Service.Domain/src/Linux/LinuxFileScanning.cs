/*
 * A file path to scan with an Enabled flag; unlike most rows here, it has no asset link.
 */
namespace Ralvorix.Service.Domain.Linux
{
    public class LinuxFileScanning : IEntity
    {
        public LinuxFileScanning()
        {
        }
        public int Id { get; set; }
        public string FilePath { get; set; }
        public bool Enabled { get; set; }
    }
}
