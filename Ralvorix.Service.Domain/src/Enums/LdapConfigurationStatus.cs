/*
 * LDAP configuration states, with Checking as the zero default and Disabled at -1.
 */
namespace Ralvorix.Service.Domain.Enums
{
    public enum LdapConfigurationStatus
    {
        Disabled = -1,
        Checking = 0,
        Success = 1,
        Failure = 2
    }
}
