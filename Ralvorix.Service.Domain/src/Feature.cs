/*
 * Ties an asset id to a feature id as plain integers and records when it last changed.
 */
using System;

namespace Ralvorix.Service.Domain
{
    public class Feature
    {
        public int FeatureID { get; set; }
        public int FeatureUniID { get; set; }
        public int AssetID { get; set; }
        public DateTime Lastchanged { get; set; }
    }
}
