/*
 * Enumerates three network kinds, numbered from one so zero matches no member.
 */
using System;

namespace Ralvorix.Service.Domain.Enums
{
    public enum NetworkType
    {
        Physical = 1,
        Virtual = 2,
        Console = 3
    }
}
