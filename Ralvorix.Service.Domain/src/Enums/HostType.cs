/*
 * Host platform kinds; Unknown is 0, so it is the default value.
 */
namespace Ralvorix.Service.Domain.Enums
{
    public enum HostType
    {
        Unknown,
        Physical,
        VmWare,
        Azure,
        Aws,
        Intune,
        VMwareWorkspaceOneUem,
        AzureAd
    }
}
