/*
 * Extra user parameters pinned to 1 through 4, each carrying its lookup text, such as minpwdage,
 * in a Description attribute.
 */
using System.ComponentModel;

namespace Ralvorix.Service.Domain.Enums
{
    public enum ExtraAdUserParameter
    {
        [Description("domainControllers")]
        DomainControllers = 1,
        [Description("minpwdage")]
        MinimumPasswordAge = 2,
        [Description("maxpwdage")]
        MaximumPasswordAge = 3,
        [Description("lastLogons")]
        LastLogons = 4
    }
}
