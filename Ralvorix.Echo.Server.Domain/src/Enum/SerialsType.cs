/*
 * Serial-number sources; Microsoft is 1, so Adobe is 2 and Text is 3.
 */
using System;

namespace Ralvorix.Echo.Server.Domain.Enum
{
    public enum SerialsType
    {
        Microsoft = 1,
        Adobe,
        Text
    }
}
