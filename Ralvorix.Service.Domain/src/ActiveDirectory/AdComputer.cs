/*
 * Links a directory computer object to an asset, with its OU, enabled flag and optional object
 * GUID.
 */
using System;

namespace Ralvorix.Service.Domain.ActiveDirectory
{
    public class AdComputer
    {
        public int Id { get; set; }
        public int AdObjectId { get; set; }
        public int AssetId { get; set; }
        public string Ou { get; set; }
        public bool IsEnabled { get; set; }
        public Guid? ObjectGUID { get; set; }
    }
}
