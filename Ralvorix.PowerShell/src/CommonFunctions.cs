/*
 * Turns a string into a SecureString and back, and expands a GZip buffer that carries its own
 * length. Reading a SecureString goes through an unmanaged BSTR that is wiped afterward. UnZip
 * sizes its output from a four-byte trailer.
 */
namespace Ralvorix.Service.Utilities.Unopinionated
{
	using System;
	using System.IO;
	using System.IO.Compression;
	using System.Runtime.InteropServices;
	using System.Security;

	public class CommonFunctions
    {
        #region Static Properties

        /// <summary>
        /// plainString must not be null, because foreach over it would throw; an empty string gives
        /// an empty SecureString.
        /// </summary>
        public static SecureString CreateSecureString(string plainString)
        {
            var secureString = new SecureString();

            foreach (
                var character in plainString)
            {
                secureString.AppendChar(
                    character);
            }

            return secureString;
        }

        public static string DecryptSecureString(SecureString secureString)
        {
            if (secureString == null)
            {
                throw new ArgumentNullException(nameof(secureString));
            }

            var intPtr = IntPtr.Zero;

            // The BSTR holds the secret as plain text in unmanaged memory, so the finally block
            // zeroes and frees it after the managed copy is made, even when that copy throws.
            try
            {
                intPtr = Marshal.SecureStringToBSTR(
                    secureString);

                return Marshal.PtrToStringBSTR(
                    intPtr);
            }
            finally
            {
                Marshal.ZeroFreeBSTR(
                    intPtr);
            }
        }

        /// <summary>
        /// Decompresses the source byte array using the GZip algorithm.
        /// The last four bytes of the source hold the decompressed length.
        /// </summary>
        /// <param name="gzBuffer">The source byte array.</param>
        /// <returns>The destination byte array.</returns>
        public static byte[] UnZip(byte[] gzBuffer)
        {
            using (var stream = new MemoryStream())
            {
                // The length comes from the final four bytes, in the platform's byte order, so the
                // buffer needs at least four bytes. For example, a 30-byte buffer reads its length
                // from bytes 26 to 29 and writes bytes 0 to 25 below.
                var dataLength = BitConverter.ToInt32(gzBuffer, gzBuffer.Length - 4);

                stream.Write(
                    gzBuffer,
                    0,
                    gzBuffer.Length - 4);

                var buffer = new byte[dataLength];

                // Rewinds after the write; without this the GZip stream would start at the end and
                // find no data.
                stream.Position = 0;

                using (
                    var gZipStream = new GZipStream(
                        stream,
                        CompressionMode.Decompress))
                {
                    var offset = 0;
                    int read;

                    // Read may return fewer bytes than asked, so this loops until the buffer is
                    // full or the stream ends; if data runs short, the tail stays zero.
                    while (offset < buffer.Length
                           && (read = gZipStream.Read(
                               buffer,
                               offset,
                               buffer.Length - offset)) > 0)
                    {
                        offset += read;
                    }
                }

                return buffer;
            }
        }
        #endregion //Static Properties
    }
}
