/*
 * Describes one rule of a network security group, linked through NetworkSecurityGroupId. It holds
 * type, access, direction, protocol, priority, port ranges and address prefixes; all rule fields
 * are strings except the integer Priority.
 */
namespace Ralvorix.Service.Domain.AzureScanning
{
    public class SecurityRule : AzureBaseType
    {
        public SecurityRule()
        {
        }

        public int NetworkSecurityGroupId { get; set; }
        public string RuleType { get; set; }
        public string Access { get; set; }
        public string Description { get; set; }
        public string Direction { get; set; }
        public string Protocol { get; set; }
        public int Priority { get; set; }
        public string DestinationPortRange { get; set; }
        public string SourcePortRange { get; set; }
        public string DestinationAddressPrefix { get; set; }
        public string SourceAddressPrefix { get; set; }
    }
}
