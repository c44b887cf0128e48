/*
 * Row for one memory module of an asset, listed in LinuxAsset.MemoryModules. Socket, speed, sizes
 * and error status are text, with no parsing or checks here.
 */
using System;

namespace Ralvorix.Service.Domain.Linux
{
    public class LinuxMemoryModule : IEntity
    {
        public LinuxMemoryModule()
        {
        }
        public int Id { get; set; }
        public int AssetId { get; set; }
        public string Socket { get; set; }
        public string BankConnections { get; set; }
        public string CurrentSpeed { get; set; }
        public string Type { get; set; }
        public string InstalledSize { get; set; }
        public string EnabledSize { get; set; }
        public string ErrorStatus { get; set; }
        public DateTime LastChanged { get; set; }
        public Asset Asset { get; set; }
    }
}
