/*
 * Flags where All, value 3, equals Basic | Advanced.
 */
using System;

namespace Ralvorix.Service.Domain.Enums
{
    [Flags]
    public enum ForceMetrics
    {
        None = 0,
        Basic = 1,
        Advanced = 2,
        All = 3
    }
}
