/*
 * Holds a region's code, name and icon, and can copy itself.
 */
using System;

namespace Ralvorix.Service.Domain.AWS.EC2
{
    public class AwsRegion : IEntity
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string Icon { get; set; }
        public DateTime LastChanged { get; set; }
        /// <summary>
        /// Copies all five members. They are strings or value types, so later edits to the copy
        /// never reach the original, and the copy keeps the same Id.
        /// </summary>
        public AwsRegion Clone()
        {
            return new AwsRegion
            {
                Id = Id,
                Code = Code,
                Name = Name,
                Icon = Icon,
                LastChanged = LastChanged
            };
        }
    }
}
