/*
 * Joins two byte arrays into a new array and leaves both inputs unchanged, so [1, 2] combined with
 * [3] gives [1, 2, 3].
 */
using System;

namespace Ralvorix.Service.Utilities.Extensions;

public static class ByteArrayExtensions {
    public static byte[] Combine(this byte[] first, byte[] second) {
        var bytes = new byte[first.Length + second.Length];
        Buffer.BlockCopy(first, 0, bytes, 0, first.Length);
        Buffer.BlockCopy(second, 0, bytes, first.Length, second.Length);
        return bytes;
    }
}
