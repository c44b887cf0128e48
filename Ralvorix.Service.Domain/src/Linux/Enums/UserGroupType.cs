/*
 * Primary or secondary group membership, valued zero and one, with Description text.
 */
using System.ComponentModel;

namespace Ralvorix.Service.Domain.Linux.Enums
{
    public enum UserGroupType
    {
        [Description("Primary")]
        Primary = 0,
        [Description("Secondary")]
        Secondary = 1
    }
}
