/*
 * Holds one product code id and type, linked to an instance by the int AwsInstanceId.
 */
using System;

namespace Ralvorix.Service.Domain.AWS.EC2
{
    public class ProductCode : IEntity
    {
        public int AwsInstanceId { get; set; }
        public int Id { get; set; }
        public string ProductCodeId { get; set; }
        public string ProductCodeType { get; set; }
        public DateTime LastChanged { get; set; }
    }
}
