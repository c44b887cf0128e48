/*
 * Container kinds pinned from Vpc = 1, making Ec2Classic 2.
 */
namespace Ralvorix.Service.Domain.Enums
{
    public enum AwsContainerType
    {
        Vpc = 1,
        Ec2Classic
    }
}
