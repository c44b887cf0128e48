/*
 * Stores one string value for an AdObject, selected by the int TypeId.
 */
using System;

namespace Ralvorix.Service.Domain.ActiveDirectory
{
    public class AdProperty
    {
        public int Id { get; set; }
        public int TypeId { get; set; }
        public int AdObjectId { get; set; }
        public string Value { get; set; }
        public DateTime LastChanged { get; set; }
    }
}
