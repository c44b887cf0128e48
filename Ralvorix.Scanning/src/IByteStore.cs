/*
 * Declares a disposable store addressed by integer index and read or written one byte at a time.
 */
using System;

internal interface IByteStore : IDisposable
{
    void WriteByte(int index, ref byte value);

    void ReadByte(int index, out byte value);
}
