using System.ComponentModel;

namespace Ralvorix.Service.Domain.Linux.Enums
{
    public enum UserType
    {
        /// <summary>
        /// Normal is 0, the default value.
        /// </summary>
        [Description("Normal")]
        Normal = 0,
        [Description("System")]
        System = 1
    }
}
