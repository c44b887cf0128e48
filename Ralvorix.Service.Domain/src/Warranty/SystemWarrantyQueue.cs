/*
 * Pairs an asset id with a timestamp and a cloud id, as a plain data holder with no behavior.
 */
using System;

namespace Ralvorix.Service.Domain.Warranty
{
    public class SystemWarrantyQueue : ICloud
    {
        public SystemWarrantyQueue()
        {
        }

        public int AssetId { get; set; }

        public DateTime TimeStamp { get; set; }

        public string CloudId { get; set; }
    }
}
