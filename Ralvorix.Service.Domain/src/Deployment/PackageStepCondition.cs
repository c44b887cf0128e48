/*
 * Holds one condition attached to a package step: an id, a type id, two specification strings and
 * a value.
 */
namespace Ralvorix.Service.Domain.Deployment
{
    public class PackageStepCondition
    {    
        public int ConditionId { get; set; }
        public int ConditionTypeId { get; set; }
        public string SpecificationOne { get; set; }
        public string SpecificationTwo { get; set; }
        public string Value { get; set; }
        /// <summary>
        /// These are nullable but start at 0, so a new instance reports 0 rather than null until
        /// they are set.
        /// </summary>
        public int? PackageStepId { get; set; } = 0;
        public int? ConditionNameId { get; set; } = 0;
    }
}
