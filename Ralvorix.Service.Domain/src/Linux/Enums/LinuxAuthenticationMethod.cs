/*
 * Authentication methods for a Linux target, each carrying readable Description text. Undefined is
 * zero, so an unset default value means no method. NTLM and Kerberos each appear in both a
 * credential form and a single-sign-on form.
 */
using System.ComponentModel;

namespace Ralvorix.Service.Domain.Linux.Enums
{
    public enum LinuxAuthenticationMethod
    {
        [Description("Undefined")]
        Undefined = 0,
        [Description("Username and password")]
        UsernamePassword = 1,
        [Description("Private key")]
        PrivateKey = 2,
        [Description("NTLM with username and password")]
        NTLMUsernamePassword = 3,
        [Description("Kerberos v5 with username and password")]
        KerberosUsernamePassword = 4,
        [Description("Single sign on with NTLM")]
        NTLMSingleSignOn = 5,
        [Description("Single sign on with kerberos v5")]
        KerberosSingleSignOn = 6

    }
}
