/*
 * Describes one feature, keyed by FeatUniId, by its name, its caption and the date it was added.
 */
using System;

namespace Ralvorix.Service.Domain
{
    public class FeatureUni
    {
        public int FeatUniId { get; set; }
        public string FeatureName { get; set; }
        public string FeatureCaption { get; set; }
        public DateTime AddedDate { get; set; }

    }
}
