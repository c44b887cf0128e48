/*
 * Feature links one asset to one shared FeatureUni entry by ID, with a last-changed time.
 * FeatureUni holds the name and caption and lists the Feature rows that point to it.
 */
using System;
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.Features
{
    public class Feature
    {
        public int FeatureID { get; set; }
        /// <summary>
        /// These IDs pair with the FeatureUni and Asset navigation properties below.
        /// </summary>
        public int FeatureUniID { get; set; }
        public int AssetID { get; set; }
        public DateTime Lastchanged { get; set; }

        public virtual FeatureUni FeatureUni { get; set; }
        public virtual Asset Asset { get; set; }
    }


    public class FeatureUni
    {
        public int Id { get; set; }

        public string FeatureName { get; set; }
        public string FeatureCaption { get; set; }
        public DateTime AddedDate { get; set; }

        public virtual List<Feature> Features { get; set; }
    }
}
