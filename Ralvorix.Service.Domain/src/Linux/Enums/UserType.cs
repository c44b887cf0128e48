/*
 * Linux account kinds; NON_SYSTEM displays as Normal through its Description.
 */
using System.ComponentModel;

namespace Ralvorix.Service.Domain.Linux.Enums
{
    public enum UserType
    {
        [Description("Normal")]
        NON_SYSTEM = 0,
        [Description("System")]
        SYSTEM = 1
    }
}
