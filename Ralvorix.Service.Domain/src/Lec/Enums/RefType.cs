/*
 * Reference-direction flags; the nonzero values are distinct bits, so they can be combined.
 */
using System;

namespace Ralvorix.Service.Domain.Lec.Enums
{
    [Flags]
    public enum RefType
    {
        None = 0,
        ReferencedBy = 1,
        RefAndRefBy = 2,
        References = 4
    }
}
