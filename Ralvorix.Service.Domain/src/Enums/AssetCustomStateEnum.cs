/*
 * Asset states start at Active = 1, so Stock is 9; only multi-word states carry Description text
 * with spaces or punctuation.
 */
using System.ComponentModel;

namespace Ralvorix.Service.Domain.Enums
{
    public enum AssetCustomStateEnum
    {
#pragma warning disable CS1591
        Active = 1,

        [Description("Non-active")]
        NonActive,

        Sold,

        Stolen,

        Broken,

        [Description("Don't show")]
        DontShow,

        Spare,

        [Description("In repair")]
        InRepair,

        Stock
#pragma warning restore CS1591
    }
}
