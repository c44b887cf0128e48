/*
 * Wraps K4os LZ4 at its fastest level in two forms, with strings encoded as UTF-8 on both sides.
 * The Pickle and Unpickle pair uses the pickler's self-contained format. The Compress and
 * Decompress pair produces raw blocks, so the caller must keep the original byte length and pass
 * it to Decompress.
 */
using System;
using System.Text;
using K4os.Compression.LZ4;

namespace Ralvorix.Service.Utilities.Compression
{
    public static class LZ4
    {
        public static byte[] Pickle(string input)
        {
            return Pickle(Encoding.UTF8.GetBytes(input));
        }
        public static byte[] Pickle(byte[] input)
        {
            return LZ4Pickler.Pickle(input, LZ4Level.L00_FAST);
        }
        public static string UnpickleToString(byte[] input)
        {
            return Encoding.UTF8.GetString(Unpickle(input));
        }
        public static byte[] Unpickle(byte[] input)
        {
            return LZ4Pickler.Unpickle(input);
        }
        public static (int OriginalLength, byte[] Data) Compress(string input)
        {
            var bytes = Encoding.UTF8.GetBytes(input);
            // OriginalLength is the UTF-8 byte count, not the character count; "é" counts as 2.
            return (bytes.Length,Compress(bytes));
        }
        public static byte[] Compress(byte[] input)
        {
            // Output is first sized for the worst case, then copied to an exact-length array
            // unless the encoded data filled it completely.
            var output = new byte[LZ4Codec.MaximumOutputSize(input.Length)];
            var encodedLength = LZ4Codec.Encode(input, output, LZ4Level.L00_FAST);
            if(output.Length == encodedLength) return output;
            var zippedShortened = new byte[encodedLength];
            Array.Copy(output, zippedShortened, encodedLength);
            return zippedShortened;
        }
        public static string DecompressToString(byte[] input, long originalLength)
        {
            return Encoding.UTF8.GetString(Decompress(input, originalLength));
        }
        public static byte[] Decompress(byte[] input, long originalLength)
        {
            // originalLength must equal the uncompressed byte count; the returned array always has
            // exactly that length.
            var decodedBuffer = new byte[originalLength];
            LZ4Codec.Decode(input, 0, input.Length, decodedBuffer, 0, decodedBuffer.Length);
            return decodedBuffer;
        }
    }
}
