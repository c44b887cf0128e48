/*
 * Three modes numbered 0 to 2, each with display text in its Description; Disabled is the zero
 * default.
 */
using System.ComponentModel;

namespace Ralvorix.Service.Domain.Enums
{
    public enum AssetRadarMode
    {
        [Description("Disabled")]
        Disabled,
        [Description("Logging Only (no asset creation)")]
        LoggingOnly,
        [Description("Enabled (with asset creation)")]
        FullyEnabled
    }
}
