/*
 * Flags that combine, so AssetCleanup | UserCleanup gives 3; None is 0.
 */
using System;

namespace Ralvorix.Service.Domain.Enums
{
    [Flags]
    public enum BlockInOnPrem
    {
        None = 0,
        AssetCleanup = 1,
        UserCleanup = 2
    }
}
