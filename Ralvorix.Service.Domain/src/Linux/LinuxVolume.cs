/*
 * Holds one volume of an asset, with its type, mount state and location.
 */
using System;

namespace Ralvorix.Service.Domain.Linux
{
    public class LinuxVolume : IEntity
    {
        public LinuxVolume()
        {
        }

        public int Id { get; set; }

        public int AssetId { get; set; }

        public string Type { get; set; }

        /// <summary>
        /// Size is text here, unlike the nullable long sizes of volume groups.
        /// </summary>
        public string Size { get; set; }

        public string Mounted { get; set; }

        public string Path { get; set; }

        public string MountPoint { get; set; }

        public string Label { get; set; }

        public System.DateTime LastChanged { get; set; }

        public Asset Asset { get; set; }
    }
}
