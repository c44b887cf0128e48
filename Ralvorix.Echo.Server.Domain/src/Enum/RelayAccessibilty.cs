/*
 * Relay access verdicts: denied 0, allowed 1, override required 2.
 */
using System;

namespace Ralvorix.Echo.Server.Domain.Enum
{
    public enum RelayAccessibilty
    {
        Denied = 0,
        Allowed = 1,
        OverrideRequired = 2
    }
}
