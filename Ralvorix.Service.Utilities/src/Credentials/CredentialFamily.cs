/*
 * Four base families; CredentialType reuses these numbers for its first four types.
 */
namespace Ralvorix.Service.Utilities.Credentials
{
    public enum CredentialFamily
    {
        Windows = 1,
        Snmp = 2,
        SSH = 3,
        Vmware = 4
    }
}
