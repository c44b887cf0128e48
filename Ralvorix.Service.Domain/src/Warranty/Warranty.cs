/*
 * Holds warranty lookup state for one asset. The last attempt time is always present, while the
 * last success and ship date may be null; it also keeps a purchase country, a force-update flag
 * and an error text.
 */
using System;

namespace Ralvorix.Service.Domain.Warranty
{
    public class Warranty
    {
        public Warranty()
        {
        }

        public int Id { get; set; }
        public int AssetId { get; set; }
        public DateTime LastWarrantyTry { get; set; }
        public DateTime? LastWarrantySuccess { get; set; }
        public string PurchaseCountry { get; set; }
        public DateTime? ShipDate { get; set; }
        public bool ForceUpdate { get; set; }
        public string Error { get; set; }
    }
}
